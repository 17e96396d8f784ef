/*
 * Describes one MSGLanguage record and the Template objects that refer to it. The set is created
 * empty in the constructor, so a fresh instance never starts with a null collection.
 */
namespace AppAviationForm
{
    using System;
    using System.Collections.Generic;
    
    public class MSGLanguage
    {
        public MSGLanguage()
        {
            this.Template = new HashSet<Template>();
        }
    
        public int MSGLanguageID { get; set; }
        public string MSGLanguageName { get; set; }
        public string CreatedBy { get; set; }
        public Nullable<System.DateTime> CreatedDate { get; set; }
    
        public virtual ICollection<Template> Template { get; set; }
    }
}
