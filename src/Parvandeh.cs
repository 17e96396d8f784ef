/*
 * Describes one Parvandeh record that may belong to a DabirKhaneh. It acts as the hub for six
 * related collections: tree rows, message contents, properties, archive rows, archive access rows
 * and DocTypeArc rows. The constructor creates all six empty, so a new instance can be filled
 * without null checks.
 */
namespace AppAviationForm
{
    using System;
    using System.Collections.Generic;
    
    public class Parvandeh
    {
        public Parvandeh()
        {
            // ParvandehTree and ParvandehProperty do not override Equals, so their sets compare
            // entries by reference. Adding one instance twice keeps a single entry.
            this.ParvandehTree = new HashSet<ParvandehTree>();
            this.MessageContent = new HashSet<MessageContent>();
            this.ParvandehProperty = new HashSet<ParvandehProperty>();
            this.TBLArchive = new HashSet<TBLArchive>();
            this.TBLArchiveAccess = new HashSet<TBLArchiveAccess>();
            this.DocTypeArc = new HashSet<DocTypeArc>();
        }
    
        public int ParvandehID { get; set; }
        public string ParvandehName { get; set; }
        /// <summary>
        /// DabirKhanehID is nullable, so a Parvandeh can exist without any DabirKhaneh.
        /// </summary>
        public Nullable<int> DabirKhanehID { get; set; }
        public string CreatedBy { get; set; }
        public Nullable<System.DateTime> CreatedDate { get; set; }
    
        public virtual DabirKhaneh DabirKhaneh { get; set; }
        public virtual ICollection<ParvandehTree> ParvandehTree { get; set; }
        public virtual ICollection<MessageContent> MessageContent { get; set; }
        public virtual ICollection<ParvandehProperty> ParvandehProperty { get; set; }
        public virtual ICollection<TBLArchive> TBLArchive { get; set; }
        public virtual ICollection<TBLArchiveAccess> TBLArchiveAccess { get; set; }
        public virtual ICollection<DocTypeArc> DocTypeArc { get; set; }
    }
}
