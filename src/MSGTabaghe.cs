/*
 * Holds one MSGTabaghe record's id, name and creation stamp, plus a Message set that starts empty.
 */
namespace AppAviationForm
{
    using System;
    using System.Collections.Generic;
    
    public class MSGTabaghe
    {
        public MSGTabaghe()
        {
            this.Message = new HashSet<Message>();
        }
    
        public int MSGTabagheID { get; set; }
        public string MSGTabagheName { get; set; }
        public string CreatedBy { get; set; }
        public Nullable<System.DateTime> CreatedDate { get; set; }
    
        public virtual ICollection<Message> Message { get; set; }
    }
}
