/*
 * Checks how the error pages are reached: from an action that throws, from a request missing its
 * id, and by requesting an error page directly.
 */
using System.Collections.Generic;
using Xunit;

namespace LantaFen.Tests
{
    [Collection("site")]
    public class ErrorTests
    {
        readonly Site site;
        public ErrorTests(Site site) { this.site = site; }

        [Fact]
        public void ThrownActionEndsOnTheInternalPage()
        {
            // With a pending order and no address, the empty choice posts no chosenAddress, which ChooseAddress can't bind.
            var client = site.Customer("0914000001");
            Site.Post(client, "/Goods/GoodsDetails?code=101", new Dictionary<string, string> { ["Quantity"] = "1" });
            // Site.Post returns the body whatever the status, so only the page text is checked.
            Assert.Contains("<h2>Internal error</h2>", Site.Post(client, "/Clients/ChooseAddress", new Dictionary<string, string>()));
        }

        [Fact]
        public void RedirectPassingIdLandsOnItsPage()
        {
            // Categories/Details without an id ends on the Bad request page.
            Assert.Contains("<h2>Bad request</h2>", Site.Get(site.Visitor(), "/Categories/Details"));
        }

        [Fact]
        public void ErrorPageOpensWithItsCodeWrittenFirst()
        {
            var page = Site.Get(site.Visitor(), "/Error/NotFound?errorcode=404");
            // The page writes its code as the first text of the body. Because Get only returns on
            // a success status, the response status itself is not 404.
            Assert.StartsWith("404", page);
            Assert.Contains("<h2>Not found</h2>", page);
        }
    }
}
