/*
 * Covers registering, logging in, editing and deleting customers through the site's forms, plus
 * one in-process check of Models.SecurePassword. Each test uses a phone number that no other test
 * uses, because all of them share one database and login looks customers up by phone.
 */
using System.Collections.Generic;
using Xunit;

namespace LantaFen.Tests
{
    [Collection("site")]
    public class ClientsTests
    {
        readonly Site site;
        public ClientsTests(Site site) { this.site = site; }

        [Fact]
        public void RegisterGoesToLoginWithTheMessage()
        {
            var client = site.Visitor();
            var page = Site.Register(client, "0911000001");
            // Registering ends on the login page, which carries the success message.
            Assert.Contains("New client has been registered successfully.", page);
            Assert.Contains("<h2>Login</h2>", page);
        }

        [Fact]
        public void StoredPasswordDecryptsToWhatWasTyped()
        {
            // Runs in-process without the site; Decrypt must give back exactly what Encrypt was
            // given.
            Assert.Equal("secret", Models.SecurePassword.Decrypt(Models.SecurePassword.Encrypt("secret")));
        }

        [Fact]
        public void LoginShowsTheCustomersMenuAndLoggedInVisitorsAreTurnedAway()
        {
            var client = site.Visitor();
            Site.Register(client, "0911000002");
            var page = Site.Login(client, "0911000002");
            Assert.Contains("Welcome to LantaFen", page);
            Assert.Contains("My addresses", page);
            // A logged-in customer who opens Login lands on the home page, while NewClient answers
            // Bad request.
            Assert.Contains("Welcome to LantaFen", Site.Get(client, "/Clients/Login"));
            Assert.Contains("<h2>Bad request</h2>", Site.Get(client, "/Clients/NewClient"));
        }

        [Fact]
        public void WrongPasswordShowsTheFormAgain()
        {
            var client = site.Visitor();
            Site.Register(client, "0911000003");
            var page = Site.Login(client, "0911000003", "wrong");
            Assert.Contains("Password or phone number is not correct.", page);
            // No Logout link means the failed attempt left the visitor logged out.
            Assert.DoesNotContain("Logout", page);
        }

        [Fact]
        public void LogoutShowsTheVisitorsMenu()
        {
            var client = site.Customer("0911000004");
            var page = Site.Get(client, "/Clients/Logout");
            Assert.Contains("Register", page);
            Assert.DoesNotContain("Logout", page);
        }

        [Fact]
        public void EditSavesAndTheNextLoginUsesTheNewPhone()
        {
            var client = site.Customer("0911000005");
            var page = Site.Post(client, "/Clients/EditClient", new Dictionary<string, string>
                { ["FName"] = "Zahra", ["LName"] = "Karimi", ["Phone"] = "0911000055", ["Email"] = "z@example.com" });
            Assert.Contains("Editting was successful.", page);
            Assert.Contains("value=\"Zahra\"", page);
            Site.Get(client, "/Clients/Logout");
            // The new phone works with the old password, so the edit changed the phone and kept
            // the password.
            Assert.Contains("Logout", Site.Login(client, "0911000055"));
            Site.Get(client, "/Clients/Logout");
            // Once logged out, the edit page is refused.
            Assert.Contains("<h2>Bad request</h2>", Site.Get(client, "/Clients/EditClient"));
        }

        [Fact]
        public void DeleteHidesTheCustomerAndLoginFailsAfter()
        {
            var client = site.Customer("0911000006");
            var page = Site.Post(client, "/Clients/DeleteClient", new Dictionary<string, string>());
            // Deleting ends logged out on the home page. The row is only hidden, yet login with
            // that phone then fails.
            Assert.Contains("Welcome to LantaFen", page);
            Assert.DoesNotContain("Logout", page);
            Assert.Contains("Password or phone number is not correct.", Site.Login(client, "0911000006"));
        }
    }
}
