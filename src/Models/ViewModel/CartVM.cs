/*
 * Holds one cart for display, joining two goods with their images, prices and owners, plus the
 * cart's approval state and action history.
 */
namespace AppAviationForm.Models.ViewModel
{
    using System;
    using System.Collections.Generic;

    public class CartVM
    {
        public long id { get; set; }
        public string CreatedBy { get; set; }
        public Nullable<System.DateTime> CreatedDate { get; set; }
        public Nullable<long> Order_id { get; set; }
        /// <summary>
        /// Goods_id and MyGoods_id pair with the unprefixed and My-prefixed name, image, owner and
        /// price properties below.
        /// </summary>
        public Nullable<long> Goods_id { get; set; }
        public Nullable<long> MyGoods_id { get; set; }
        public string Descr { get; set; }
        public Nullable<bool> IsActive { get; set; }
        public Nullable<bool> IsApprove { get; set; }
        public Nullable<System.DateTime> ApproveDate { get; set; }
        public string ApproveBy { get; set; }
        public Nullable<bool> IsRulesApprove { get; set; }
        public Nullable<bool> IsRulesApproveMy { get; set; }
        public Nullable<int> DeliveryMethodList_id { get; set; }
        public Nullable<bool> IsOpen { get; set; }
        /// <summary>
        /// TotalPrice is a decimal, while MinPrice and MaxPrice on each side are text. Any
        /// comparison between them needs parsing first.
        /// </summary>
        public Nullable<decimal> TotalPrice { get; set; }
        public string GoodName { get; set; }
        public string GoodImage { get; set; }
        public string GoodCreatedBy { get; set; }
        public string MinPrice { get; set; }
        public string MaxPrice { get; set; }
        public string MyGoodName { get; set; }
        public string MyGoodImage { get; set; }
        public string MyGoodCreatedBy { get; set; }
        public string MyMinPrice { get; set; }
        public string MyMaxPrice { get; set; }
        public string OwnerText { get; set; }
        public string MyOwnerText { get; set; }
        /// <summary>
        /// The Last* values are plain strings, including the dates, so they sort as text rather
        /// than as time.
        /// </summary>
        public string LastMyActionName { get; set; }
        public string LastMyApproveDate { get; set; }
        public string LastActionName { get; set; }
        public string LastApproveDate { get; set; }
        /// <summary>
        /// CartActions holds a single action, while CartActionsAll holds the full list. Either can
        /// be null when not filled.
        /// </summary>
        public CartActionVM CartActions { get; set; }
        public List<CartActionVM> CartActionsAll { get; set; }
    }
}
