/*
 * Holds one property value for a goods item, keyed by goods, category, property list and list-data
 * ids.
 */
namespace AppAviationForm.Models.ViewModel
{
    using System;

    public class SuggestionVM
    {
        public long id { get; set; }
        public Nullable<System.DateTime> CreatedDate { get; set; }
        /// <summary>
        /// The id properties use different widths (long, int, long), which must match when they are
        /// compared or joined.
        /// </summary>
        public Nullable<long> Goods_id { get; set; }
        public Nullable<int> GoodCategory_id { get; set; }
        public Nullable<int> PropertiesList_id { get; set; }
        public Nullable<long> PropertiesListData_id { get; set; }
        public string PropertyValue { get; set; }
        public string GoodCategoryTitle { get; set; } 

    }
}
