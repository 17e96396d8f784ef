/*
 * Describes one property attached to a Parvandeh. It carries two name fields, key and nullability
 * flags, a length, a field type and an optional RegexList, and gathers the MessageContentData
 * objects linked to it in a set created empty.
 */
namespace AppAviationForm
{
    using System;
    using System.Collections.Generic;
    
    public class ParvandehProperty
    {
        public ParvandehProperty()
        {
            this.MessageContentData = new HashSet<MessageContentData>();
        }
    
        public int ParvandehPropertyID { get; set; }
        public string CreatedBy { get; set; }
        public Nullable<System.DateTime> CreatedDate { get; set; }
        public Nullable<int> ParvandehID { get; set; }
        public string PropertyName { get; set; }
        public string PropertyNameEn { get; set; }
        public Nullable<int> CompanyID { get; set; }
        /// <summary>
        /// IsPrimaryKey, IsNullable, IsForeignKey and IsRequired are nullable bools with three
        /// states each. Tests should compare with true or false explicitly rather than assume null
        /// means false.
        /// </summary>
        public Nullable<bool> IsPrimaryKey { get; set; }
        public Nullable<bool> IsNullable { get; set; }
        public Nullable<bool> IsForeignKey { get; set; }
        /// <summary>
        /// DataLength is nullable. Null means no length is stored, which is not the same as a
        /// stored 0.
        /// </summary>
        public Nullable<int> DataLength { get; set; }
        public Nullable<int> FieldTypeID { get; set; }
        public Nullable<int> RegexListID { get; set; }
        public Nullable<bool> IsRequired { get; set; }
    
        public virtual FieldType FieldType { get; set; }
        public virtual Parvandeh Parvandeh { get; set; }
        public virtual RegexList RegexList { get; set; }
        public virtual ICollection<MessageContentData> MessageContentData { get; set; }
    }
}
