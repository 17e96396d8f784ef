namespace AppAviationForm
{
    using System;
    
    /// <summary>
    /// One sign of life from a device: who used it, when, and its push token.
    /// </summary>
    public class UserLog
    {
        public Nullable<System.DateTime> CreatedDate { get; set; }
        public string DeviceSerialNo { get; set; }
        public string DeviceIMEI { get; set; }
        public string UserName { get; set; }
        public string TokenFCM { get; set; }
    }
}
