/*
 * Two nullable counters, where null is distinct from zero.
 */
namespace AppAviationForm.Models.ViewModel
{
    using System;

    public class ToolbarCountVM
    {
        public Nullable<int> MessageCount { get; set; } 
        public Nullable<int> CartCount { get; set; } 
    }
}
