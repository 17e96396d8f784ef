namespace AppAviationForm
{
    using System;
    
    /// <summary>
    /// One folder of a position holder's cartable, with the name the lists show.
    /// </summary>
    public class TBLSematVM
    {
        public int TBLSematID { get; set; }
        public Nullable<int> Semat_PerssonID { get; set; }
        public string IconText { get; set; }
        public string MSGTypeName { get; set; }
    }
}
