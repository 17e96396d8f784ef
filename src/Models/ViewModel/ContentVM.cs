/*
 * Holds one content entry whose body is kept in three text forms, plus its type and author.
 */
namespace AppAviationForm.Models.ViewModel
{
    using System;

    public class ContentVM
    {
        public int id { get; set; }
        public string Title { get; set; }
        public Nullable<DateTime> CreatedDate { get; set; }
        public string Body { get; set; }
        /// <summary>
        /// Body, BodyHtml and BodyHtmlStr are independent properties; setting one does not update
        /// the others.
        /// </summary>
        public string BodyHtml { get; set; }
        public string CreatedBy { get; set; }
        public Nullable<int> ContentType_id { get; set; }
        public string BodyHtmlStr { get; set; }
    }
}
