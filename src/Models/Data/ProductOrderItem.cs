using System.Web;

namespace LantaFen.Models.Data
{
    /// <summary>
    /// کلاس پیوند محصول با کالای سفارش
    /// </summary>
    public class ProductOrderItem
    {
        public Product product { get; set; }
        public OrderItem orderItem { get; set; }

        /// <summary>
        /// Both parts are created up front, so views can bind to product and orderItem members
        /// without null checks.
        /// </summary>
        public ProductOrderItem()
        {
            product = new Product();
            orderItem = new OrderItem();
        }
    }
}
