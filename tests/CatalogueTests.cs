/*
 * Checks catalogue pages as an anonymous visitor against the data in the fresh database Site
 * starts with: category 1 Carpets, category 2 Tea and Spices, and products looked up by numeric
 * code. Only visitors are used, so no registration or session state is involved.
 */
using Xunit;

namespace LantaFen.Tests
{
    [Collection("site")]
    public class CatalogueTests
    {
        readonly Site site;
        public CatalogueTests(Site site) { this.site = site; }

        [Fact]
        public void ShopListsTheCategoriesAndACategoryPageMarksItsOwn()
        {
            var client = site.Visitor();
            Assert.Contains("<a href=\"/Categories/List/2\">Tea and Spices</a>", Site.Get(client, "/Home/Shop"));
            var page = Site.Get(client, "/Categories/List/2");
            // The list page marks its own category's item with class "active" and leaves the
            // others bare, so both forms are matched exactly.
            Assert.Contains("<li class=\"active\"><a href=\"/Categories/List/2\">Tea and Spices</a></li>", page);
            Assert.Contains("<li><a href=\"/Categories/List/1\">Carpets</a></li>", page);
        }

        [Fact]
        public void ListShowsTheVisibleGoodsOfThatCategoryOnly()
        {
            var page = Site.Get(site.Visitor(), "/Categories/List/1");
            // Products link by code in the query string, not by a route id.
            Assert.Contains("<a href=\"/Goods/GoodsDetails?code=101\">Silk Rug", page);
            Assert.DoesNotContain("Old Runner", page);
            Assert.DoesNotContain("Saffron", page);
        }

        [Fact]
        public void DetailsShowTheCategoryName()
        {
            Assert.Contains("<h2>Carpets</h2>", Site.Get(site.Visitor(), "/Categories/Details/1"));
            Assert.Contains("<h2>Not found</h2>", Site.Get(site.Visitor(), "/Categories/Details/99"));
        }

        [Fact]
        public void GoodsDetailsShowTheProductAndAQuantityForm()
        {
            var page = Site.Get(site.Visitor(), "/Goods/GoodsDetails?code=202");
            Assert.Contains("<h2>Saffron (Zaferan)</h2>", page);
            Assert.Contains("Price: 85", page);
            Assert.Contains("Brand: Golestan", page);
            Assert.Contains("Unit: Kilogram", page);
            // CheckoutTests posts this Quantity field to add the product to the pending order.
            Assert.Contains("name=\"Quantity\"", page);
        }

        [Theory]
        [InlineData("/Goods/GoodsDetails?code=999")]
        [InlineData("/Goods/GoodsDetails")]
        public void UnknownOrMissingCodeLandsOnNotFound(string path)
        {
            var page = Site.Get(site.Visitor(), path);
            // Get throws on a non-success status, so the response itself succeeded. The body
            // begins with the code the error page writes first, which starts with 2 here rather
            // than being 404.
            Assert.StartsWith("2", page);
            Assert.Contains("<h2>Not found</h2>", page);
        }
    }
}
