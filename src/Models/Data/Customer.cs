/*
 * A customer with contact details, a password and a ViewState flag that the context's delete
 * clears instead of removing the row.
 */
namespace LantaFen.Models.Data
{
    using System.Collections.Generic;
    
    public partial class Customer
    {
        public Customer()
        {
            // Orders starts as an empty set, so a new customer's collection is never null.
            this.Orders = new HashSet<Order>();
        }
    
        public long ID { get; set; }
        public string FName { get; set; }
        public string LName { get; set; }
        public string Phone { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public bool ViewState { get; set; }
    
        public virtual ICollection<Order> Orders { get; set; }
    }
}
