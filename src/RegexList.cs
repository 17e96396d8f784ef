/*
 * Describes one RegexList entry with two name fields and an AlertText. It lists the
 * DocTypeArcProperty and ParvandehProperty objects that reference it, both sets created empty.
 */
namespace AppAviationForm
{
    using System;
    using System.Collections.Generic;
    
    public class RegexList
    {
        public RegexList()
        {
            this.DocTypeArcProperty = new HashSet<DocTypeArcProperty>();
            this.ParvandehProperty = new HashSet<ParvandehProperty>();
        }
    
        public int RegexListID { get; set; }
        public string RegexListNameFa { get; set; }
        public string CreatedBy { get; set; }
        public Nullable<System.DateTime> CreatedDate { get; set; }
        /// <summary>
        /// RegexListName is a plain string that this class neither compiles nor checks.
        /// </summary>
        public string RegexListName { get; set; }
        public string AlertText { get; set; }
    
        public virtual ICollection<DocTypeArcProperty> DocTypeArcProperty { get; set; }
        public virtual ICollection<ParvandehProperty> ParvandehProperty { get; set; }
    }
}
