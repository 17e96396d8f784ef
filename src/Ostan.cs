/*
 * Describes one Ostan record, optionally tied to a Country through the nullable CountryID and the
 * Country reference. Its Shahr objects sit in a set created empty.
 */
namespace AppAviationForm
{
    using System;
    using System.Collections.Generic;
    
    public class Ostan
    {
        public Ostan()
        {
            // Shahr does not override Equals, so this set treats two separate Shahr instances as
            // distinct even when their ShahrID values match.
            this.Shahr = new HashSet<Shahr>();
        }
    
        public int OstanID { get; set; }
        public string OstanName { get; set; }
        public string CreatedBy { get; set; }
        public Nullable<System.DateTime> CreatedDate { get; set; }
        public Nullable<int> CountryID { get; set; }
    
        public virtual Country Country { get; set; }
        public virtual ICollection<Shahr> Shahr { get; set; }
    }
}
