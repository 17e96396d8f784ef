/*
 * Records a link between two Indicator objects, keyed by the long ids IndicatorIDNew and
 * IndicatorIDSlc, with an APType value and a creation stamp.
 */
namespace AppAviationForm
{
    using System;
    
    public class PeiroAtf
    {
        public int PeiroAtfID { get; set; }
        public string CreatedBy { get; set; }
        public Nullable<System.DateTime> CreatedDate { get; set; }
        public Nullable<long> IndicatorIDNew { get; set; }
        public Nullable<long> IndicatorIDSlc { get; set; }
        public Nullable<int> APType { get; set; }
    
        public virtual Indicator Indicator { get; set; }
        public virtual Indicator Indicator1 { get; set; }
    }
}
