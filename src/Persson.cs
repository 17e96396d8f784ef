/*
 * Describes one Persson: identity and contact strings, an active flag, account-related strings,
 * stored Emza bytes with a URL beside them, and an optional Company. It ties to one AspNetUsers
 * entry and gathers five collections of related records. The constructor creates all five
 * collections empty.
 */
namespace AppAviationForm
{
    using System;
    using System.Collections.Generic;
    
    public class Persson
    {
        public Persson()
        {
            this.MessageContent = new HashSet<MessageContent>();
            this.Semat_Persson = new HashSet<Semat_Persson>();
            this.Template = new HashSet<Template>();
            this.MessageContentAccess = new HashSet<MessageContentAccess>();
            this.TBLArchiveAccess = new HashSet<TBLArchiveAccess>();
        }
    
        /// <summary>
        /// PerssonID is a long, wider than most ids here. Semat_Persson.PerssonID uses
        /// Nullable&lt;long&gt; to match it.
        /// </summary>
        public long PerssonID { get; set; }
        public string UserName { get; set; }
        public string CreatedBy { get; set; }
        public Nullable<System.DateTime> CreatedDate { get; set; }
        public string FirstName { get; set; }
        public string Family { get; set; }
        public string SID { get; set; }
        public string MelliCode { get; set; }
        public string Tel { get; set; }
        public string Mobile { get; set; }
        public string Email { get; set; }
        /// <summary>
        /// IsActive is nullable, so code deciding whether a Persson is active must choose how to
        /// treat null.
        /// </summary>
        public Nullable<bool> IsActive { get; set; }
        public string Type { get; set; }
        public string UserId { get; set; }
        public string RandomString { get; set; }
        public string PASS { get; set; }
        /// <summary>
        /// EmzaContent holds raw bytes while EmzaContentURL is a separate string, and nothing here
        /// keeps the two in step.
        /// </summary>
        public byte[] EmzaContent { get; set; }
        public string EmzaContentURL { get; set; }
        public string PIMGContentURL { get; set; }
        public Nullable<int> CompanyID { get; set; }
    
        public virtual AspNetUsers AspNetUsers { get; set; }
        public virtual Company Company { get; set; }
        public virtual ICollection<MessageContent> MessageContent { get; set; }
        public virtual ICollection<Semat_Persson> Semat_Persson { get; set; }
        public virtual ICollection<Template> Template { get; set; }
        public virtual ICollection<MessageContentAccess> MessageContentAccess { get; set; }
        public virtual ICollection<TBLArchiveAccess> TBLArchiveAccess { get; set; }
    }
}
