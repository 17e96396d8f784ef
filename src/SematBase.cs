/*
 * Describes one SematBase with a name, creation stamp and optional Company. It gathers the Semat
 * records built on it plus two sets of SematBaseTree rows, all created empty.
 */
namespace AppAviationForm
{
    using System;
    using System.Collections.Generic;
    
    public class SematBase
    {
        public SematBase()
        {
            this.Semat = new HashSet<Semat>();
            // Two SematBaseTree sets exist because each SematBaseTree row references two SematBase
            // objects, SematBase and SematBase1, so a SematBase can appear on either side.
            this.SematBaseTree = new HashSet<SematBaseTree>();
            this.SematBaseTree1 = new HashSet<SematBaseTree>();
        }
    
        public int SematBaseID { get; set; }
        public string SematBaseName { get; set; }
        public string CreatedBy { get; set; }
        public Nullable<System.DateTime> CreatedDate { get; set; }
        public Nullable<int> CompanyID { get; set; }
    
        public virtual Company Company { get; set; }
        public virtual ICollection<Semat> Semat { get; set; }
        public virtual ICollection<SematBaseTree> SematBaseTree { get; set; }
        public virtual ICollection<SematBaseTree> SematBaseTree1 { get; set; }
    }
}
