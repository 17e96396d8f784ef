/*
 * Describes one MSGType record that can link to other MSGType records, carrying name, table,
 * class, level and sort data plus the TBLSemat objects tied to it.
 */
namespace AppAviationForm
{
    using System;
    using System.Collections.Generic;
    
    public class MSGType
    {
        public MSGType()
        {
            // MSGType does not override Equals, so this set compares by reference. Adding the same
            // instance twice keeps one entry, but two separate instances with equal MSGTypeID are
            // both kept.
            this.MSGType1 = new HashSet<MSGType>();
            this.TBLSemat = new HashSet<TBLSemat>();
        }
    
        public int MSGTypeID { get; set; }
        public string MSGTypeName { get; set; }
        public Nullable<int> ParentID { get; set; }
        public string CreatedBy { get; set; }
        public Nullable<System.DateTime> CreatedDate { get; set; }
        public string TableName { get; set; }
        public string ClassName { get; set; }
        /// <summary>
        /// LVL and SortIndex are nullable, so any ordering by them must decide where null values
        /// go.
        /// </summary>
        public Nullable<int> LVL { get; set; }
        public string MSGTypeEN { get; set; }
        public Nullable<int> SortIndex { get; set; }
    
        /// <summary>
        /// MSGType1 and MSGType2 both point back to MSGType: one is a collection and the other a
        /// single instance, so records of this type can reference each other one-to-many.
        /// </summary>
        public virtual ICollection<MSGType> MSGType1 { get; set; }
        public virtual MSGType MSGType2 { get; set; }
        public virtual ICollection<TBLSemat> TBLSemat { get; set; }
    }
}
