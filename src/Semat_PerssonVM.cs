/*
 * Flattens a Semat_Persson row into one object with no logic. It carries the names and ids of the
 * related Company, Depa, Semat, SematBase and Persson, plus a TafvizID, a folder count and a
 * BackColor display value.
 */
using System;

namespace AppAviationForm
{
    public class Semat_PerssonVM
    {
        public int Semat_PerssonID { get; set; }
        public Nullable<int> SematID { get; set; }
        public Nullable<long> PerssonID { get; set; }
        public Nullable<bool> IsActive { get; set; }
        public Nullable<bool> IsSelect { get; set; }

        public Nullable<int> TafvizID { get; set; }
        public string CompanyName { get; set; }
        public Nullable<int> CompanyID { get; set; }
        public Nullable<int> DepaID { get; set; }
        public string DepaName { get; set; }
        public Nullable<bool> IsINT { get; set; }

        public int sematID { get; set; }
        public string SematName { get; set; }
        public string SematBaseName { get; set; }

        public string UserName { get; set; }
        public string FirstName { get; set; }
        public string Family { get; set; }
        public Nullable<int> UserId { get; set; }

        /// <summary>
        /// SN_PN is a single string that this class neither builds nor splits.
        /// </summary>
        public string SN_PN { get; set; }

        /// <summary>
        /// FolderCNT is nullable, so null means no count was set, which differs from 0.
        /// </summary>
        public Nullable<int> FolderCNT { get; set; }

        public Nullable<long> IndSemat_PerssonID { get; set; }

        public string BackColor { get; set; }
    }
}
