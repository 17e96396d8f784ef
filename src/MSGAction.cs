/*
 * Describes one MSGAction record by numeric id, name and creation stamp. Its related MessageAction
 * and MessageContentAction objects sit in two collections that the constructor creates empty, so a
 * new instance can be enumerated or added to at once.
 */
namespace AppAviationForm
{
    using System;
    using System.Collections.Generic;
    
    public class MSGAction
    {
        public MSGAction()
        {
            this.MessageAction = new HashSet<MessageAction>();
            this.MessageContentAction = new HashSet<MessageContentAction>();
        }
    
        public int MSGActionID { get; set; }
        public string MSGActionName { get; set; }
        public string CreatedBy { get; set; }
        public Nullable<System.DateTime> CreatedDate { get; set; }
    
        public virtual ICollection<MessageAction> MessageAction { get; set; }
        public virtual ICollection<MessageContentAction> MessageContentAction { get; set; }
    }
}
