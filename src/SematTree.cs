/*
 * Connects two Semat objects through Semat and Semat1, alongside a nullable id and Parent_id pair.
 */
namespace AppAviationForm
{
    using System;
    
    public class SematTree
    {
        public int SematTreeID { get; set; }
        public Nullable<int> id { get; set; }
        public Nullable<int> Parent_id { get; set; }
    
        public virtual Semat Semat { get; set; }
        public virtual Semat Semat1 { get; set; }
    }
}
