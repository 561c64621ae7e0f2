/*
 * Checks that each Home page renders inside the shared layout, shown by the Shop link present on
 * every one, and what a page outside Home does when the request has no Referer.
 */
using Xunit;

namespace LantaFen.Tests
{
    [Collection("site")]
    public class HomeTests
    {
        readonly Site site;
        public HomeTests(Site site) { this.site = site; }

        [Theory]
        [InlineData("/", "Welcome to LantaFen")]
        [InlineData("/Home/Policy", "<h2>Policy</h2>")]
        [InlineData("/Home/About", "<h2>About</h2>")]
        [InlineData("/Home/Shop", "<h2>Shop</h2>")]
        [InlineData("/Home/Contact", "<h2>Contact</h2>")]
        public void HomePagesRenderThroughTheLayout(string path, string text)
        {
            var page = Site.Get(site.Visitor(), path);
            Assert.Contains(text, page);
            Assert.Contains("<a href=\"/Home/Shop\">Shop</a>", page);
        }

        [Fact]
        public void PageOutsideHomeWithoutRefererGoesToHomeIndex()
        {
            var client = site.Visitor();
            client.DefaultRequestHeaders.Referrer = null;
            // Site.Visitor normally sends the site root as Referer, and Site.Login relies on
            // /Clients/Login showing its form then. Without a Referer, the same path ends on the
            // home page.
            Assert.Contains("Welcome to LantaFen", Site.Get(client, "/Clients/Login"));
        }
    }
}
