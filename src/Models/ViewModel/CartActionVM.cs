/*
 * Holds one action step recorded on a cart, with the same approval data kept twice: once plain and
 * once under a My prefix.
 */
namespace AppAviationForm.Models.ViewModel
{
    using System;

    public class CartActionVM
    {
        public long id { get; set; }
        public Nullable<System.DateTime> CreatedDate { get; set; }
        /// <summary>
        /// Cart_id has the same type as CartVM.id.
        /// </summary>
        public Nullable<long> Cart_id { get; set; }
        public string ActionName { get; set; }
        public Nullable<bool> Approve { get; set; }
        public Nullable<System.DateTime> ApproveDate { get; set; }
        /// <summary>
        /// The string dates are separate properties, so they are not derived from the DateTime ones
        /// and can differ if only one side is set.
        /// </summary>
        public string ApprovePDate { get; set; }
        public Nullable<bool> MyApprove { get; set; }
        public Nullable<System.DateTime> MyApproveDate { get; set; }
        public string MyApprovePDate { get; set; }
        public string RelatedCode { get; set; }
        public string MyRelatedCode { get; set; }
        public string Descr { get; set; }
        public string MyDescr { get; set; }
        /// <summary>
        /// StepNo is nullable, so a step with no number is allowed.
        /// </summary>
        public Nullable<int> StepNo { get; set; }
        public string CreatedPDate { get; set; }
        public string ActionNameFa { get; set; }

    }
}
