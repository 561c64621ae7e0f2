/*
 * Shows one product, looked up by code, as an empty order line, and on post adds the submitted
 * line to the order kept in session before redirecting to checkout. The repository is built on the
 * controller's own context, which Dispose releases.
 */
using LantaFen.Controllers.Base;
using LantaFen.Models;
using LantaFen.Models.Data;
using LantaFen.Models.Repositories;
using System.Linq;
using System.Web;
using System.Web.Mvc;
namespace LantaFen.Controllers
{
    [NoDirectAccess]
    public class GoodsController : BaseController
    {


        ProductRepository productRepository;
        LantaFenEntities db = new LantaFenEntities();

        public GoodsController()
        {
            productRepository = new ProductRepository(db);
        }

        public ActionResult GoodsDetails(int? code)
        {
            if (code != null)
            {
                // Checking with Any first means the product below is never null; SingleOrDefault
                // still throws if two products share the code.
                if (productRepository.GetAll().Any(p => p.Code == code))
                {
                    var product = productRepository.GetAll().SingleOrDefault(p => p.Code == code);
                    // The line starts with zero quantity, discount and price, and the post action
                    // sets the price.
                    OrderItem orderItem = new OrderItem
                    {
                        Product = product,
                        ProductId = product.ID,
                        Quantity = 0,
                        ViewState = true,
                        Discount = 0,
                        Price = 0
                    };
                    return View(orderItem);
                }
            }
            // A null or unknown code both lead to the Error controller's NotFound with errorcode
            // 2.
            return RedirectToAction("NotFound", "Error", new { errorcode = 2 });
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult GoodsDetails(OrderItem orderItem)
        {
            // The line joins the pending order in session, which is made when there is none.
            var product = productRepository.GetAll().SingleOrDefault(p => p.ID == orderItem.ProductId);
            orderItem.Product = product;
            // The price comes from the stored product, replacing any value posted with the form.
            orderItem.Price = product.Price;
            orderItem.ViewState = true;
            Order order = (Order)Session["order"] ?? new Order();
            order.OrderItems.Add(orderItem);
            // Writing back keeps a newly made order in session.
            Session["order"] = order;
            return RedirectToAction("Checkout", "Clients");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The repository shares this context, so it must not be used after this.
                db.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
