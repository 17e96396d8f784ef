/*
 * Describes one Semat: its name, an optional parent id and level, and optional Depa, SematBase and
 * Company links. It is the shared end of many relations and holds nine collections, all created
 * empty by the constructor. Two of those sets both contain SematTree rows, one for each role a
 * Semat can play in such a row.
 */
namespace AppAviationForm
{
    using System;
    using System.Collections.Generic;
    
    public class Semat
    {
        public Semat()
        {
            this.Depa_Semat = new HashSet<Depa_Semat>();
            this.MessageContent = new HashSet<MessageContent>();
            // Semat_Persson and SematTree do not override Equals, so these sets compare by
            // reference. Adding one instance twice keeps a single entry.
            this.Semat_Persson = new HashSet<Semat_Persson>();
            // Each SematTree row carries two Semat references, Semat and Semat1, so a Semat can
            // sit on either side of a row. The two sets keep those sides apart.
            this.SematTree = new HashSet<SematTree>();
            this.SematTree1 = new HashSet<SematTree>();
            this.TBLSemat = new HashSet<TBLSemat>();
            this.Template = new HashSet<Template>();
            this.MessageContentAccess = new HashSet<MessageContentAccess>();
            this.TBLArchiveAccess = new HashSet<TBLArchiveAccess>();
        }
    
        public int SematID { get; set; }
        public string SematName { get; set; }
        /// <summary>
        /// ParentID and LVL are nullable ints stored on the row itself. They are separate from the
        /// SematTree sets and not kept in sync with them here.
        /// </summary>
        public Nullable<int> ParentID { get; set; }
        public Nullable<int> LVL { get; set; }
        public string CreatedBy { get; set; }
        public Nullable<System.DateTime> CreatedDate { get; set; }
        public Nullable<int> DepaID { get; set; }
        public Nullable<int> SematBaseID { get; set; }
        public Nullable<int> CompanyID { get; set; }
    
        public virtual Company Company { get; set; }
        public virtual Depa Depa { get; set; }
        public virtual ICollection<Depa_Semat> Depa_Semat { get; set; }
        public virtual ICollection<MessageContent> MessageContent { get; set; }
        public virtual ICollection<Semat_Persson> Semat_Persson { get; set; }
        public virtual SematBase SematBase { get; set; }
        public virtual ICollection<SematTree> SematTree { get; set; }
        public virtual ICollection<SematTree> SematTree1 { get; set; }
        public virtual ICollection<TBLSemat> TBLSemat { get; set; }
        public virtual ICollection<Template> Template { get; set; }
        public virtual ICollection<MessageContentAccess> MessageContentAccess { get; set; }
        public virtual ICollection<TBLArchiveAccess> TBLArchiveAccess { get; set; }
    }
}
