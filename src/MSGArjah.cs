/*
 * Holds one MSGArjah record's id, name and creation stamp, with its linked Message objects in a
 * set the constructor starts empty.
 */
namespace AppAviationForm
{
    using System;
    using System.Collections.Generic;
    
    public class MSGArjah
    {
        public MSGArjah()
        {
            this.Message = new HashSet<Message>();
        }
    
        public int MSGArjahID { get; set; }
        public string MSGArjahName { get; set; }
        public string CreatedBy { get; set; }
        public Nullable<System.DateTime> CreatedDate { get; set; }
    
        public virtual ICollection<Message> Message { get; set; }
    }
}
