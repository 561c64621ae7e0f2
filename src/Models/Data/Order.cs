/*
 * An order tying a customer and a delivery address to its lines. The constructor starts OrderItems
 * empty so lines can be added to a new order at once. It has no ViewState flag.
 */
namespace LantaFen.Models.Data
{
    using System;
    using System.Collections.Generic;
    
    public partial class Order
    {
        public Order()
        {
            this.OrderItems = new HashSet<OrderItem>();
        }
    
        public long ID { get; set; }
        public Nullable<long> CustomerId { get; set; }
        public Nullable<long> AddressId { get; set; }
    
        public virtual Customer Customer { get; set; }
        public virtual Address Address { get; set; }
        public virtual ICollection<OrderItem> OrderItems { get; set; }
    }
}
