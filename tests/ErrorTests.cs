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
            // Logged out, NewAddress reads the name of a customer that is not there.
            Assert.Contains("<h2>Internal error</h2>", Site.Get(site.Visitor(), "/Addresses/NewAddress"));
        }

        [Fact]
        public void RedirectPassingIdLandsOnItsPage()
        {
            Assert.Contains("<h2>Bad request</h2>", Site.Get(site.Visitor(), "/Categories/Details"));
        }

        [Fact]
        public void ErrorPageOpensWithItsCodeWrittenFirst()
        {
            var page = Site.Get(site.Visitor(), "/Error/NotFound?errorcode=404");
            Assert.StartsWith("404", page);
            Assert.Contains("<h2>Not found</h2>", page);
        }
    }
}
