/*
 * Holds one attachment on a message, with its file links, read flag and a text copy of its
 * creation date.
 */
namespace AppAviationForm.Models.ViewModel
{
    using System;
    public class MessageAttachVM
    {
        /// <summary>
        /// MessageAttachID is not nullable, while MessageID is nullable, so an attachment can exist
        /// with no message set.
        /// </summary>
        public long MessageAttachID { get; set; }
        public Nullable<System.DateTime> CreatedDate { get; set; }
        public string CreatedPDate { get; set; }
        public string CreatedBy { get; set; }
        public Nullable<long> MessageID { get; set; }
        /// <summary>
        /// A null IsRead is distinct from false.
        /// </summary>
        public Nullable<bool> IsRead { get; set; }
        public string AttachURL { get; set; }
        public Nullable<int> MessageContentID { get; set; }
        public string ContentType { get; set; }
        public string Pasv { get; set; }
        public string MessageContentPasv { get; set; }
        public string Mozoe { get; set; }
        public string FileContentURL { get; set; }
    }
}
