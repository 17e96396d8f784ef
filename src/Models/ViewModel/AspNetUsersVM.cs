/*
 * Holds one user record for display and editing, combining identity account data with profile,
 * status and location values.
 */
namespace AppAviationForm.Models.ViewModel
{
    using System;

    public class AspNetUsersVM
    {
        /// <summary>
        /// Id through UserName match the columns of the ASP.NET Identity user table. The properties
        /// after UserName are extra profile data.
        /// </summary>
        public string Id { get; set; }
        public string Email { get; set; }
        public bool EmailConfirmed { get; set; }
        public string PasswordHash { get; set; }
        public string SecurityStamp { get; set; }
        public string PhoneNumber { get; set; }
        public bool PhoneNumberConfirmed { get; set; }
        public bool TwoFactorEnabled { get; set; }
        /// <summary>
        /// In ASP.NET Identity, a user is locked out while this UTC time lies in the future, if
        /// LockoutEnabled is true.
        /// </summary>
        public Nullable<System.DateTime> LockoutEndDateUtc { get; set; }
        public bool LockoutEnabled { get; set; }
        public int AccessFailedCount { get; set; }
        public string UserName { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        /// <summary>
        /// Phone is a separate property from PhoneNumber, and nothing here keeps the two in step.
        /// </summary>
        public string Phone { get; set; }
        public string WebSite { get; set; }
        public string Address { get; set; }
        public int UserID { get; set; }
        public string UserToken { get; set; }
        public Nullable<System.DateTime> UserTokenDate { get; set; }
        /// <summary>
        /// IsActive, IsApprove and IsOnline are nullable, so null means the state is not set and is
        /// distinct from false.
        /// </summary>
        public Nullable<bool> IsActive { get; set; }
        public Nullable<bool> IsApprove { get; set; }
        public Nullable<bool> IsOnline { get; set; }
        public Nullable<System.DateTime> LoginDate { get; set; }
        public string ImageUrl { get; set; }
        public string NicName { get; set; }
        /// <summary>
        /// Latitude and Longitude are text, so they must be parsed before any distance arithmetic.
        /// </summary>
        public string Latitude { get; set; }
        public string Longitude { get; set; }
        public string NF { get; set; }
        public string NFU { get; set; }
        public Nullable<int> GoodsCount { get; set; }
        public Nullable<double> Distance { get; set; }
    }
}
