/*
 * Describes one MSGErsalType record and holds the IndicatorLoop and MessageContentLoop objects
 * linked to it. The constructor creates both sets empty.
 */
namespace AppAviationForm
{
    using System;
    using System.Collections.Generic;
    
    public class MSGErsalType
    {
        public MSGErsalType()
        {
            this.IndicatorLoop = new HashSet<IndicatorLoop>();
            this.MessageContentLoop = new HashSet<MessageContentLoop>();
        }
    
        public int MSGErsalTypeID { get; set; }
        public string MSGErsalTypeName { get; set; }
        public string CreatedBy { get; set; }
        public Nullable<System.DateTime> CreatedDate { get; set; }
        /// <summary>
        /// DepaID and SematID are both nullable, so a record may carry either one, both or neither.
        /// FieldNameEN and TableNameEN are free strings that nothing here checks.
        /// </summary>
        public Nullable<int> DepaID { get; set; }
        public Nullable<int> SematID { get; set; }
        public string FieldNameEN { get; set; }
        public string TableNameEN { get; set; }
    
        public virtual ICollection<IndicatorLoop> IndicatorLoop { get; set; }
        public virtual ICollection<MessageContentLoop> MessageContentLoop { get; set; }
    }
}
