/*
 * Entity for one product row: names, description, stock quantity, fee and price, codes, expiry
 * date, picture path and two display flags, with optional brand, unit and category links. The
 * constructor starts OrderItems as an empty HashSet, so order items can be added to a newly
 * created product without a null check.
 */
namespace LantaFen.Models.Data
{
    using System;
    using System.Collections.Generic;
    
    public partial class Product
    {
        public Product()
        {
            this.OrderItems = new HashSet<OrderItem>();
        }
    
        public long ID { get; set; }
        public string LatinName { get; set; }
        public string PersianName { get; set; }
        public Nullable<long> BrandId { get; set; }
        public string Description { get; set; }
        public Nullable<int> Quantity { get; set; }
        public float Fee { get; set; }
        public float Price { get; set; }
        public int Code { get; set; }
        public Nullable<long> UnitId { get; set; }
        public Nullable<int> StockCode { get; set; }
        public Nullable<System.DateTime> ExpireDate { get; set; }
        public Nullable<long> CatId { get; set; }
        public string PicAddress { get; set; }
        /// <summary>
        /// CategoriesController lists only products that have ViewState set to true.
        /// </summary>
        public bool ViewState { get; set; }
        public bool toShow { get; set; }
        public Nullable<long> Category_ID { get; set; }
    
        public virtual Brand Brand { get; set; }
        public virtual Category Category { get; set; }
        public virtual Unit Unit { get; set; }
        public virtual ICollection<OrderItem> OrderItems { get; set; }
    }
}
