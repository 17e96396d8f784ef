/*
 * Holds one RespondType record's id, name and creation stamp, with the Message objects using it in
 * a set that starts empty.
 */
namespace AppAviationForm
{
    using System;
    using System.Collections.Generic;
    
    public class RespondType
    {
        public RespondType()
        {
            this.Message = new HashSet<Message>();
        }
    
        public int RespondTypeID { get; set; }
        public string CreatedBy { get; set; }
        public Nullable<System.DateTime> CreatedDate { get; set; }
        public string RespondTypeName { get; set; }
    
        public virtual ICollection<Message> Message { get; set; }
    }
}
