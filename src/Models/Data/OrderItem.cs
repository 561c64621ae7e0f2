/*
 * One order line holding a product, quantity, price and discount, tied to its order by OrderId.
 * The context's delete sets ViewState false instead of removing the line.
 */
namespace LantaFen.Models.Data
{
    using System;
    
    public partial class OrderItem
    {
        public long ID { get; set; }
        public Nullable<long> ProductId { get; set; }
        public int Quantity { get; set; }
        public float Price { get; set; }
        public float Discount { get; set; }
        public Nullable<long> OrderId { get; set; }
        public bool ViewState { get; set; }
    
        public virtual Product Product { get; set; }
    }
}
