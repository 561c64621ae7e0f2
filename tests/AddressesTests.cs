/*
 * Drives the address pages of the running site as logged-in customers and checks the HTML they
 * return. Each test registers its own phone number through site.Customer, so addresses from other
 * tests on the shared database never show in its lists. Address ids are not known in advance. IdOf
 * scrapes them from the list, whose regex needs the Details link to follow the content and post
 * code cells with no "/" in between.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace LantaFen.Tests
{
    /// <summary>
    /// The "site" collection gives all these classes one shared Site and runs them one after
    /// another, not in parallel.
    /// </summary>
    [Collection("site")]
    public class AddressesTests
    {
        readonly Site site;
        public AddressesTests(Site site) { this.site = site; }

        /// <summary>
        /// HttpClient follows the redirect after the post, so the result is the page the post ends
        /// on, here the customer's address list.
        /// </summary>
        static string Add(HttpClient client, string content, string postCode) => Site.Post(client, "/Addresses/NewAddress",
            new Dictionary<string, string> { ["AddressContent"] = content, ["PostCode"] = postCode });

        /// <summary>The id of the address with this content, read from the list's Details link.</summary>
        static string IdOf(HttpClient client, string content) =>
            Regex.Match(Site.Get(client, "/Addresses/GetAddresses"), content + "</td>[^/]*</td>[^/]*/Addresses/Details/(\\d+)").Groups[1].Value;

        [Fact]
        public void NewAddressesAreListedUnderTheCustomersName()
        {
            var client = site.Customer("0912000001");
            Add(client, "12 Ferdowsi St", "11111");
            // The address goes to the customer in session, whatever owner the form carries.
            var page = Site.Post(client, "/Addresses/NewAddress",
                new Dictionary<string, string> { ["AddressContent"] = "3 Hafez Ave", ["PostCode"] = "71111", ["CustomerId"] = "999999" });
            // The heading carries the name that Site.Register used, which shows the list belongs
            // to the logged-in customer and not to the CustomerId posted in the form.
            Assert.Contains("Addresses of Sara Ahmadi", page);
            Assert.Contains("<td>12 Ferdowsi St</td>", page);
            Assert.Contains("<td>3 Hafez Ave</td>", page);
            Assert.Contains("<td>71111</td>", page);
            Assert.Contains("/Addresses/EditAddress/", page);
            Site.Get(client, "/Clients/Logout");
            // With no customer in the session, the list is refused with the Bad request page
            // instead of showing empty.
            Assert.Contains("<h2>Bad request</h2>", Site.Get(client, "/Addresses/GetAddresses"));
        }

        [Fact]
        public void DetailsShowTheAddress()
        {
            var client = site.Customer("0912000002");
            Add(client, "5 Saadi St", "22222");
            var page = Site.Get(client, "/Addresses/Details/" + IdOf(client, "5 Saadi St"));
            Assert.Contains("Address: 5 Saadi St", page);
            // A missing id gives Bad request while an id with no address gives Not found, so the
            // two pages separate a malformed request from an unknown record.
            Assert.Contains("<h2>Bad request</h2>", Site.Get(client, "/Addresses/Details"));
            Assert.Contains("<h2>Not found</h2>", Site.Get(client, "/Addresses/Details/999999"));
        }

        [Fact]
        public void EditSavesTheNewText()
        {
            var client = site.Customer("0912000003");
            Add(client, "7 Khayyam St", "33333");
            // A second address means IdOf has to pick the right row among several.
            Add(client, "8 Rumi St", "44444");
            var id = IdOf(client, "7 Khayyam St");
            // The edit form comes prefilled with the stored text.
            Assert.Contains("value=\"7 Khayyam St\"", Site.Get(client, "/Addresses/EditAddress/" + id));
            var page = Site.Post(client, "/Addresses/EditAddress/" + id,
                new Dictionary<string, string> { ["AddressContent"] = "9 Khayyam St", ["PostCode"] = "33334" });
            Assert.Contains("<td>9 Khayyam St</td>", page);
            // The old text is gone from the whole list, so the row was changed in place rather
            // than a new one being added.
            Assert.DoesNotContain("7 Khayyam St", page);
        }

        [Fact]
        public void DeleteHidesTheAddress()
        {
            var client = site.Customer("0912000004");
            Add(client, "1 Attar St", "55555");
            Add(client, "2 Nezami St", "66666");
            // An empty field set still carries the anti-forgery token, which Site.Post copies from
            // the delete form.
            var page = Site.Post(client, "/Addresses/DeleteAddress/" + IdOf(client, "1 Attar St"), new Dictionary<string, string>());
            Assert.DoesNotContain("1 Attar St", page);
            Assert.Contains("<td>2 Nezami St</td>", page);
        }

        [Fact]
        public void AnotherCustomersAddressIsRefused()
        {
            var owner = site.Customer("0912000005");
            Add(owner, "4 Parvin St", "77777");
            var id = IdOf(owner, "4 Parvin St");
            var other = site.Customer("0912000006");
            Add(other, "6 Sohrab St", "88888");
            // Another customer's address id gives Not found, the same page as an id that matches
            // no address.
            Assert.Contains("<h2>Not found</h2>", Site.Get(other, "/Addresses/Details/" + id));
            Assert.Contains("<h2>Not found</h2>", Site.Get(other, "/Addresses/EditAddress/" + id));
            // The delete form is read for this customer's own address, so its token is valid, but
            // the post goes to the owner's address through Site.Post's action argument.
            var page = Site.Post(other, "/Addresses/DeleteAddress/" + IdOf(other, "6 Sohrab St"), new Dictionary<string, string>(),
                "/Addresses/DeleteAddress/" + id);
            Assert.Contains("<h2>Bad request</h2>", page);
            // The owner's list still shows the address, so the refused delete changed nothing.
            Assert.Contains("<td>4 Parvin St</td>", Site.Get(owner, "/Addresses/GetAddresses"));
        }
    }
}
