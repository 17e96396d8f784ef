/*
 * Connects two SematBase objects through the SematBase and SematBase1 references, alongside a
 * nullable id and Parent_id pair.
 */
namespace AppAviationForm
{
    using System;
    
    public class SematBaseTree
    {
        public int SematBaseTreeID { get; set; }
        public Nullable<int> id { get; set; }
        public Nullable<int> Parent_id { get; set; }
    
        public virtual SematBase SematBase { get; set; }
        public virtual SematBase SematBase1 { get; set; }
    }
}
