/*
 * Pairs two nullable ids, id and Parent_id, with a single Parvandeh reference.
 */
namespace AppAviationForm
{
    using System;
    
    public class ParvandehTree
    {
        public int ParvandehTreeID { get; set; }
        public Nullable<int> id { get; set; }
        public Nullable<int> Parent_id { get; set; }
    
        public virtual Parvandeh Parvandeh { get; set; }
    }
}
