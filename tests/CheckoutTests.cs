/*
 * Follows an order from the goods page to checkout. Posting a quantity on GoodsDetails adds a line
 * to the client's pending order and answers with the lines so far. Checkout then needs a logged-in
 * customer and, through ChooseAddress, one of that customer's addresses. Each client has its own
 * cookies, so each test keeps its own pending order.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace LantaFen.Tests
{
    [Collection("site")]
    public class CheckoutTests
    {
        readonly Site site;
        public CheckoutTests(Site site) { this.site = site; }

        /// <summary>
        /// The product code stays in the query string of the post, and Site.Post reads the goods
        /// page first for its token.
        /// </summary>
        static string Order(HttpClient client, int code, int quantity) => Site.Post(client, "/Goods/GoodsDetails?code=" + code,
            new Dictionary<string, string> { ["Quantity"] = quantity.ToString() });

        [Fact]
        public void OrderedLinesAreListedAtCheckout()
        {
            var client = site.Visitor();
            Order(client, 101, 2);
            var page = Order(client, 202, 3);
            // Both lines appear on the page from the second order, so a new order adds to the
            // earlier lines instead of replacing them.
            Assert.Contains("<tr><td>Silk Rug</td><td>2</td><td>1200</td></tr>", page);
            Assert.Contains("<tr><td>Saffron</td><td>3</td><td>85</td></tr>", page);
        }

        [Fact]
        public void CheckoutAsksAVisitorToLogInAndNeedsAnOrder()
        {
            var client = site.Visitor();
            // With nothing ordered, checkout answers Bad request.
            Assert.Contains("<h2>Bad request</h2>", Site.Get(client, "/Clients/Checkout"));
            var page = Order(client, 102, 1);
            // A visitor with an order is offered Login and Register links and no address choice.
            Assert.Contains("<a href=\"/Clients/Login\">Login</a> or <a href=\"/Clients/NewClient\">Register</a>", page);
            Assert.DoesNotContain("Choose an address", page);
        }

        [Fact]
        public void LoginWithAPendingOrderReturnsToCheckoutShowingTheCustomer()
        {
            var client = site.Visitor();
            Site.Register(client, "0913000001");
            Order(client, 101, 1);
            // With an order pending, login ends on Checkout instead of the home page that
            // ClientsTests sees.
            var page = Site.Login(client, "0913000001");
            Assert.Contains("<h2>Checkout</h2>", page);
            Assert.Contains("Customer: Sara Ahmadi", page);
            Assert.Contains("<a href=\"/Clients/ChooseAddress\">Choose an address</a>", page);
        }

        [Fact]
        public void ChosenAddressIsShownAtCheckout()
        {
            var client = site.Customer("0913000002");
            // Choosing an address before anything is ordered is refused.
            Assert.Contains("<h2>Bad request</h2>", Site.Get(client, "/Clients/ChooseAddress"));
            foreach (var content in new[] { "10 Vali Asr St", "11 Azadi Sq" })
                Site.Post(client, "/Addresses/NewAddress", new Dictionary<string, string> { ["AddressContent"] = content, ["PostCode"] = "12345" });
            Order(client, 201, 1);
            var choose = Site.Get(client, "/Clients/ChooseAddress");
            Assert.Contains("<select id=\"chosenAddress\" name=\"chosenAddress\">", choose);
            // Each option's value is an address id, taken here for the second address by its text.
            var id = Regex.Match(choose, "<option value=\"(\\d+)\">Address: 11 Azadi Sq").Groups[1].Value;
            var page = Site.Post(client, "/Clients/ChooseAddress", new Dictionary<string, string> { ["chosenAddress"] = id });
            Assert.Contains("Send to: 11 Azadi Sq - Postal Code: 12345", page);
        }

        [Fact]
        public void LogoutDropsThePendingOrder()
        {
            var client = site.Customer("0913000003");
            Order(client, 101, 1);
            Site.Get(client, "/Clients/Logout");
            // Logout drops the order together with the login, so checkout is back to Bad request.
            Assert.Contains("<h2>Bad request</h2>", Site.Get(client, "/Clients/Checkout"));
        }
    }
}
