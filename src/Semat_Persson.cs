/*
 * Joins one Semat to one Persson through the nullable SematID and PerssonID, with IsActive and
 * IsSelect flags. A Persson can therefore hold several Semat entries, and a Semat can be held by
 * several Perssons. Many record types link to this join row, including messages, message loops,
 * templates and archive rows, so it carries twelve collections. The constructor creates all twelve
 * empty.
 */
namespace AppAviationForm
{
    using System;
    using System.Collections.Generic;
    
    public class Semat_Persson
    {
        public Semat_Persson()
        {
            this.DabirKhaneh_SPID = new HashSet<DabirKhaneh_SPID>();
            this.IndicatorLoop = new HashSet<IndicatorLoop>();
            this.Message = new HashSet<Message>();
            this.MessageContent = new HashSet<MessageContent>();
            // Tafviz and Tafviz1 are distinct sets of the same type, so adding a Tafviz to one
            // leaves the other unchanged.
            this.Tafviz = new HashSet<Tafviz>();
            this.Tafviz1 = new HashSet<Tafviz>();
            this.TBLSemat = new HashSet<TBLSemat>();
            this.Template = new HashSet<Template>();
            this.MessageContentAccess = new HashSet<MessageContentAccess>();
            this.TBLArchive = new HashSet<TBLArchive>();
            this.TBLArchiveAccess = new HashSet<TBLArchiveAccess>();
            this.MessageLoop = new HashSet<MessageLoop>();
        }
    
        public int Semat_PerssonID { get; set; }
        public Nullable<int> SematID { get; set; }
        public Nullable<long> PerssonID { get; set; }
        /// <summary>
        /// IsActive and IsSelect are nullable bools. Null is a third state that filters such as
        /// IsActive == true exclude.
        /// </summary>
        public Nullable<bool> IsActive { get; set; }
        public Nullable<bool> IsSelect { get; set; }
        public string CreatedBy { get; set; }
        public Nullable<System.DateTime> CreatedDate { get; set; }
    
        public virtual ICollection<DabirKhaneh_SPID> DabirKhaneh_SPID { get; set; }
        public virtual ICollection<IndicatorLoop> IndicatorLoop { get; set; }
        public virtual ICollection<Message> Message { get; set; }
        public virtual ICollection<MessageContent> MessageContent { get; set; }
        public virtual Persson Persson { get; set; }
        public virtual Semat Semat { get; set; }
        public virtual ICollection<Tafviz> Tafviz { get; set; }
        public virtual ICollection<Tafviz> Tafviz1 { get; set; }
        public virtual ICollection<TBLSemat> TBLSemat { get; set; }
        public virtual ICollection<Template> Template { get; set; }
        public virtual ICollection<MessageContentAccess> MessageContentAccess { get; set; }
        public virtual ICollection<TBLArchive> TBLArchive { get; set; }
        public virtual ICollection<TBLArchiveAccess> TBLArchiveAccess { get; set; }
        public virtual ICollection<MessageLoop> MessageLoop { get; set; }
    }
}
