/*
 * Describes one Shahr, optionally under an Ostan through the nullable OstanID and the Ostan
 * reference. Its Company objects sit in a set created empty by the constructor.
 */
namespace AppAviationForm
{
    using System;
    using System.Collections.Generic;
    
    public class Shahr
    {
        public Shahr()
        {
            this.Company = new HashSet<Company>();
        }
    
        public int ShahrID { get; set; }
        public string ShahrName { get; set; }
        public string CreatedBy { get; set; }
        public Nullable<System.DateTime> CreatedDate { get; set; }
        public Nullable<int> OstanID { get; set; }
    
        public virtual ICollection<Company> Company { get; set; }
        public virtual Ostan Ostan { get; set; }
    }
}
