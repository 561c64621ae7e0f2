/*
 * Runs the customer side of the shop: registration, login and logout, choosing a delivery address,
 * checkout, and editing or deleting the customer's own record. State between requests lives in two
 * session keys. Session["login"] holds the logged-in Customer and Session["order"] holds a pending
 * Order. Login attaches a pending order to the customer and goes on to Checkout, and ChooseAddress
 * sets the order's address before returning to Checkout. Every repository uses the one
 * LantaFenEntities context owned by the controller. A missing session value sends the user to the
 * Error controller's BadRequest page with errorcode 2.
 */
using System;
using System.Collections.Generic;
using System.Net.Mail;
using System.Web;
using System.Web.Mvc;
using LantaFen.Models;
using LantaFen.Models.Data;
using LantaFen.Models.Repositories;


namespace LantaFen.Controllers
{
    [NoDirectAccess]
    public class ClientsController : Base.BaseController
    {
        /// <summary>
        /// One context per controller instance. It is shared by all five repositories and disposed
        /// in Dispose.
        /// </summary>
        private LantaFenEntities db = new LantaFenEntities();
        private CustomerRepository customerRepository;
        private OrderRepository orderRepository;
        private CategoryRepository categoryRepository;
        private ProductRepository productRepository;
        private AddressRepository addressRepository;


        public ClientsController()
        {
            // Every repository gets the same db instance, so their queries and changes go through
            // one context.
            orderRepository = new OrderRepository(db);
            categoryRepository = new CategoryRepository(db);
            productRepository = new ProductRepository(db);
            customerRepository = new CustomerRepository(db);
            addressRepository = new AddressRepository(db);

        }

        //New Client
        public ActionResult NewClient()
        {
            // The registration form is only for visitors who are not logged in. A logged-in
            // customer is sent to BadRequest instead.
            if (Session["login"] == null)
                return View(new Customer());
            else
                return RedirectToAction("BadRequest", "Error", new { errorcode = 2 });

        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult NewClient(Customer customer)
        {

            // Clearing the message first means an invalid model goes back without an old message.
            TempData["UserMessage"] = null;
            ViewBag.login = false;

            if (ModelState.IsValid)
            {
                try
                {
                    // A result greater than zero counts as success. Zero or less gives the error
                    // message, and an exception gives the same message through the catch block.
                    int result = customerRepository.Add(customer);
                    if (result > 0)
                    {
                        ViewBag.login = true;
                        TempData["UserMessage"] = new MessageVM()
                        {
                            CssClassName = "alert-success",
                            Message = "New client has been registered successfully."
                        };
                        // The success message is stored in TempData so it survives this redirect
                        // and is shown on the Login page.
                        return RedirectToAction("Login");
                    }
                    else
                    {
                        TempData["UserMessage"] = new MessageVM()
                        {
                            CssClassName = "alert-danger",
                            Message = "Registration faced an error."
                        };
                    }
                }
                catch (Exception)
                {
                    TempData["UserMessage"] = new MessageVM()
                    {
                        CssClassName = "alert-danger",
                        Message = "Registration faced an error."
                    };
                }
            }
           // An invalid model, a failed add or an exception all return to the referring page, with
           // any message carried in TempData.
           return Redirect(Request.UrlReferrer.ToString());
        }


        public ActionResult ChooseAddress()
        {
            // Choosing an address needs both a pending order and a logged-in customer.
            if (Session["order"] == null || Session["login"] == null)
            {
                return RedirectToAction("BadRequest", "Error", new { errorcode = 2 });

            }


            Customer customer = (Customer)Session["login"];
            ViewBag.Client = customer.FName + " " + customer.LName;

            List<Address> customerAddress = addressRepository.GetByCustomer(customer.ID);
            // A null list sends the customer to create an address first.
            if (customerAddress == null)
            {
                return RedirectToAction("NewAddress", "Addresses");
            }
            else
            {
                // Each address becomes a select item whose Value is the address ID. For an address
                // with ID 7, the value "7" is posted back and bound to chosenAddress in the POST
                // action.
                List<SelectListItem> addressList = new List<SelectListItem>();
                foreach (Address a in customerAddress)
                {
                    addressList.Add(new SelectListItem
                    {
                        Value = a.ID.ToString(),
                        Text = "Address: " + a.AddressContent + " - Postal Code: " + a.PostCode
                    });
                }
                return View(addressList);
            }
        }


        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult ChooseAddress(int chosenAddress)
        {
            if (Session["order"] == null)
            {
                return RedirectToAction("BadRequest", "Error", new { errorcode = 2 });

            }

            // Both the foreign key and the loaded Address entity are set on the session order, so
            // Checkout can show the address details.
            Order order = (Order)Session["order"];
            order.AddressId = chosenAddress;
            order.Address = addressRepository.Get(chosenAddress);

            return RedirectToAction("Checkout");
        }


        // Checkout Now

        public ActionResult Checkout()
        {
            // An empty Customer is the model for anonymous visitors. It is replaced by the session
            // customer when someone is logged in, and ViewBag.login tells the view which case
            // applies.
            Customer customer = new Customer();

            if (Session["order"] == null)
            {
                return RedirectToAction("BadRequest", "Error", new { errorcode = 2 });

            }

            Order order = (Order)Session["order"];
            // The order travels in ViewData alongside the Customer model.
            ViewData["order"] = order;

            //Login Part
            
            if (Session["login"] != null)
            {
                ViewBag.login = true;
                Session["order"] = order;

                customer = (Customer)Session["login"];

            }
            else
            {
                ViewBag.login = false;
            }

            return View(customer);
        }

        //login and logout

        public ActionResult Login()
        {
            // A customer who is already logged in skips the form: on to Checkout if an order is
            // pending, otherwise to the home page.
            if (Session["login"] != null)
            {
                if (Session["order"] != null)
                    return RedirectToAction("Checkout");
                return RedirectToAction("Index", "Home");
            }
            else
                return View();
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Login(string phone, string password, string returnUrl)
        {
            // A null result means the phone and password did not match. The form is then shown
            // again with an error message.
            Customer customer = customerRepository.LoginCustomer(phone, password);

            if (customer != null)
            {
                if (Session["order"] != null)
                {
                    // The pending order is linked both ways, added to the customer's Orders and
                    // given its CustomerId and Customer, so checkout goes on under this customer.
                    Order order = (Order)Session["order"];
                    customer.Orders.Add(order);
                    order.CustomerId = customer.ID;
                    order.Customer = customer;
                    Session["order"] = order;
                    Session.Add("login", customer);
                    return RedirectToAction("Checkout");
                }
                Session.Add("login", customer);
                return RedirectToAction("Index", "Home");
            }

            TempData["UserMessage"] = new MessageVM()
            {
                CssClassName = "alert-danger",
                Message = "Password or phone number is not correct."
            };
            return View();
        }


        public ActionResult Logout()
        {
            // Removing every key logs the customer out and also drops any pending order.
            Session.RemoveAll();

            return RedirectToAction("Index", "Home");

        }

        // Customer Page
        public ActionResult EditClient()
        {
            Customer customer = new Customer();
            if (Session["login"] != null)
            {
                // The edit form is filled from the session copy of the customer.
                customer = ((Customer)Session["login"]);
                return View(customer);
            }

            return RedirectToAction("BadRequest", "Error", new { errorcode = 2 });
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult EditClient([Bind(Include = "ID,FName,LName,Phone,Email")] Customer customer)
        {
            // Everything is keyed to the session user. The assignment below overwrites the ID posted
            // from the form, so a user cannot edit another customer's record.
            Customer loggedIn = (Customer)Session["login"];
            if (loggedIn == null)
            {
                return RedirectToAction("BadRequest", "Error", new { errorcode = 2 });
            }
            customer.ID = loggedIn.ID;

            try
            {
                TempData["UserMessage"] = null;
                // A result greater than zero counts as success. Otherwise the view shows an error
                // message, and an exception leads to the Internal error page.
                int result = customerRepository.Edit(customer.ID, customer);

                if (result > 0)
                {
                    // The bound fields are copied onto the session copy, which keeps the other
                    // properties of the stored customer.
                    loggedIn.FName = customer.FName;
                    loggedIn.LName = customer.LName;
                    loggedIn.Phone = customer.Phone;
                    loggedIn.Email = customer.Email;
                    TempData["UserMessage"] = new MessageVM
                    {
                        CssClassName = "alert-success",
                        Message = "Editting was successful."
                    };
                }
                else
                {
                    TempData["UserMessage"] = new MessageVM
                    {
                        CssClassName = "alert-dark",
                        Message = "Editting faced an error."
                    };
                }
            }
            catch (Exception)
            {
                return RedirectToAction("Internal", "Error", new { errorcode = 2 });
            }

            // The view gets the bound customer, so it shows the values that were just posted.
            return View(customer);
        }


        // Delete Customer
        public ActionResult DeleteClient()
        {


            Customer customer = new Customer();
            if (Session["login"] != null)
            {
                customer = ((Customer)Session["login"]);
                return View(customer);
            }

            return RedirectToAction("BadRequest", "Error", new { errorcode = 2 });
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult DeleteClient(string backurl)
        {
            TempData["UserMessage"] = null;

            // Only the logged-in customer's own record can be deleted, because the ID comes from
            // the session.
            Customer customer = (Customer)Session["login"];
            if (customer != null)
            {
                try
                {
                    int result = customerRepository.Delete(customer.ID);

                    // Any result of zero or more counts as success. The session is then cleared
                    // and the user goes to the home page.
                    if (result > -1)
                    {
                        Session.RemoveAll();
                        return RedirectToAction("Index", "Home");
                    }
                    else
                    {
                        TempData["UserMessage"] = new MessageVM
                        {
                            CssClassName = "alert-dark",
                            Message = "Deleting user faced an error."
                        };
                        // On failure the confirmation view is shown again with the session
                        // customer and the message.
                        return View(customer);
                    }
                }
                catch (Exception)
                {
                    TempData["UserMessage"] = new MessageVM
                    {
                        CssClassName = "alert-dark",
                        Message = "Deleting user faced an error."
                    };
                    return View(customer);
                }
            }
            else
            {
                return RedirectToAction("BadRequest", "Error", new { errorcode = 2 });
            }


        }

        protected override void Dispose(bool disposing)
        {
            // The shared context is released only on an explicit dispose, before the base class
            // cleans up.
            if (disposing)
            {
                db.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
