/*
 * Describes one MSGAhamiat record by id, name and creation stamp. The Message objects tied to it
 * sit in a set that starts empty rather than null.
 */
namespace AppAviationForm
{
    using System;
    using System.Collections.Generic;
    
    public class MSGAhamiat
    {
        public MSGAhamiat()
        {
            this.Message = new HashSet<Message>();
        }
    
        public int MSGAhamiatID { get; set; }
        public string MSGAhamiatName { get; set; }
        public string CreatedBy { get; set; }
        public Nullable<System.DateTime> CreatedDate { get; set; }
    
        public virtual ICollection<Message> Message { get; set; }
    }
}
