/*
 * Describes one permission entry: its name, description and sort position, and flags for whether
 * it is shown, used as a menu or report, or limited to admins. It also holds the area, controller,
 * action or report it refers to, along with the AspNetRoles that hold it.
 */
namespace AppAviationForm
{
    using System;
    using System.Collections.Generic;
    
    public class Permissions
    {
        public Permissions()
        {
            this.AspNetRoles = new HashSet<AspNetRoles>();
        }
    
        /// <summary>
        /// The key here is the lowercase id, not a PermissionsID, so queries must use that name.
        /// </summary>
        public int id { get; set; }
        public string PermissionName { get; set; }
        public string PermissionDescription { get; set; }
        public Nullable<int> SortIndex { get; set; }
        /// <summary>
        /// IsAdminAdd, IsShow, IsReport, IsMenu and IsAdmin are nullable, so a missing value is
        /// null rather than false. A filter such as IsMenu == true leaves null rows out.
        /// </summary>
        public Nullable<bool> IsAdminAdd { get; set; }
        public Nullable<bool> IsShow { get; set; }
        public string CreatedBy { get; set; }
        public Nullable<System.DateTime> CreatedDate { get; set; }
        public Nullable<bool> IsReport { get; set; }
        public string AreaName { get; set; }
        public string ControllerName { get; set; }
        public string ActionName { get; set; }
        public string ReportName { get; set; }
        public Nullable<bool> IsMenu { get; set; }
        public Nullable<bool> IsAdmin { get; set; }
        public string ReportURL { get; set; }
        public string Description { get; set; }
    
        public virtual ICollection<AspNetRoles> AspNetRoles { get; set; }
    }
}
