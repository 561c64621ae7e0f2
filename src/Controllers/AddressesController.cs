/*
 * Lets the customer stored in Session["login"] list, view, add, edit and delete their own
 * addresses. Each action reads that session object first. A missing customer or id sends the user
 * to Error/BadRequest, and an address that does not exist or has another CustomerId sends them to
 * Error/NotFound, though the delete POST uses BadRequest for both. Both repositories wrap the one
 * context held by the controller, so their reads and writes go through the same LantaFenEntities
 * instance, which is released in Dispose. Add, Edit and Delete return an integer that counts as
 * success when above -1, and success leads back to GetAddresses.
 */
using LantaFen.Controllers.Base;
using LantaFen.Models;
using LantaFen.Models.Data;
using LantaFen.Models.Repositories;
using System;
using System.Collections.Generic;
using System.Data.Entity.Core;
using System.Linq;
using System.Web.Mvc;

namespace LantaFen.Controllers
{
    [NoDirectAccess]
    public class AddressesController : BaseController
    {
        private AddressRepository addressRepository;
        private CustomerRepository customerRepository;
        /// <summary>
        /// Created together with the controller so both repositories in the constructor can be
        /// built on it; this one context serves every action of this controller instance.
        /// </summary>
        private LantaFenEntities db = new LantaFenEntities();

        public AddressesController() : base()
        {
            addressRepository = new AddressRepository(db);
            customerRepository = new CustomerRepository(db);

        }

        #region GET Actions

        /// <summary>
        /// گرفتن لیست آدرس های مشتری فعلی
        /// </summary>
        public ActionResult GetAddresses()
        {
            // A missing session key yields null, which the check below turns into a BadRequest
            // redirect rather than a null dereference.
            var c = (Customer)Session["login"];
            if (c == null)
            {
                return RedirectToAction(actionName: "BadRequest",
                        controllerName: "Error",
                        new { id = 2 });
            }
            ViewBag.Client = c.FName + " " + c.LName;
            var model = addressRepository.GetByCustomer(c.ID);
            // A null result from the repository is shown as an empty list, so the view receives a
            // list in both branches.
            if (model is null)
                return View(new List<Address>());
            return View(model.ToList());
        }

        /// <summary>
        /// نمایش جزئیات مربوط به یک آدرس
        /// </summary>
        public ActionResult Details(long? id)
        {
            if (id == null)
            {
                return RedirectToAction(actionName: "BadRequest",
                    controllerName: "Error",
                    new { id = 2 });
            }
            Address address = addressRepository.Get(id.Value);
            var customer = (Customer)Session["login"];
            // A missing address and one owned by another customer get the same NotFound redirect,
            // so the response does not tell the two cases apart.
            if (address == null || customer == null || address.CustomerId != customer.ID)
            {
                return RedirectToAction(actionName: "NotFound",
                    controllerName: "Error",
                    new { id = 2 });
            }
            return View(address);
        }

        /// <summary>
        /// درخواست به سرور برای ایجاد آدرس جدید
        /// </summary>
        [HttpGet]
        public ActionResult NewAddress()
        {
            var customer = (Customer)Session["login"];
            if (customer == null)
            {
                return RedirectToAction(actionName: "BadRequest",
                    controllerName: "Error",
                    new { id = 2 });
            }
            ViewBag.CustomerName = customer.FName + " " + customer.LName;
            var model = new Address();
            // The new address is pre-bound to the logged-in customer; the POST action sets the
            // owner again regardless of what the form sends back.
            model.CustomerId = customer.ID;
            return View(model);
        }
        #endregion

        #region POST Actions

        /// <summary>
        /// درخواست به سرور برای ایجاد آدرس جدید
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult NewAddress(Address address)
        {
            var customer = (Customer)Session["login"];
            if (customer == null)
            {
                return RedirectToAction(actionName: "BadRequest",
                    controllerName: "Error",
                    new { id = 2 });
            }
            // The owner comes from the session, not the form, so a posted CustomerId cannot attach
            // the address to another customer.
            address.CustomerId = customer.ID;
            if (ModelState.IsValid)
            {
                var result = addressRepository.Add(address);
                // Any result above -1 counts as success; for example, a result of -1 skips the
                // redirect and the form is shown again with the posted values.
                if (result > -1)
                    return RedirectToAction(nameof(GetAddresses));
                
            }
            return View(address);
        }

        /// <summary>
        /// نمایش صفحه ویرایش یک آدرس توسط کاربر
        /// </summary>
        /// <param name="id">کد یکتای آدرس</param>
        public ActionResult EditAddress(long? id)
        {
            var customer = (Customer)Session["login"];
            if (customer == null)
            {
                return RedirectToAction(actionName: "BadRequest",
                    controllerName: "Error",
                    new { id = 2 });
            }
            ViewBag.CustomerName = customer.FName + " " + customer.LName;
            if (id == null)
            {
                return RedirectToAction(actionName: "BadRequest",
                    controllerName: "Error",
                    new { id = 2 });
            }
            var address = addressRepository.Get(id.Value);
            if (address == null || address.CustomerId != customer.ID)
            {
                return RedirectToAction(actionName: "NotFound",
                    controllerName: "Error",
                    new { id = 2 });
            }
            return View(address);
        }

        /// <summary>
        /// ویرایش آدرس توسط کاربر
        /// </summary>
        /// <param name="address">آدرس جدید</param>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult EditAddress(Address address)
        {
            // Cleared first so a message left over from an earlier request is not shown with this
            // one.
            TempData["UserMessage"] = null;
            var customer = (Customer)Session["login"];
            // Ownership is checked against the stored record found by the posted ID, not against
            // the CustomerId in the posted data.
            var existing = addressRepository.Get(address.ID);
            if (existing == null || customer == null || existing.CustomerId != customer.ID)
            {
                return RedirectToAction(actionName: "NotFound",
                    controllerName: "Error",
                    new { id = 2 });
            }
            // Same rule as on creation: the session customer stays the owner whatever CustomerId
            // was posted.
            address.CustomerId = customer.ID;
            var result = addressRepository.Edit(address.ID, address);
            if (result > -1)
            {
                return RedirectToAction(nameof(GetAddresses));
            }
            
            // On failure the message travels in TempData and the edit form is redisplayed with the
            // user's values.
            TempData["UserMessage"] = new MessageVM() { CssClassName = "alert-danger", Message = "Editting the address faced error." };
            return View(address);
        }

        /// <summary>
        /// نمایش آدرس برای حذف
        /// </summary>
        /// <param name="id">کد یکتاه آدرس</param>
        public ActionResult DeleteAddress(long? id)
        {
            if (id == null)
            {
                return RedirectToAction(actionName: "BadRequest",
                    controllerName: "Error",
                    new { id = 2 });
            }
            // The GET side of delete only shows a confirmation page; nothing is removed until the
            // POST action below.
            Address address = addressRepository.Get(id.Value);
            var customer = (Customer)Session["login"];
            if (address == null || customer == null || address.CustomerId != customer.ID)
            {
                return RedirectToAction(actionName: "NotFound",
                    controllerName: "Error",
                    new { id = 2 });
            }
            ViewBag.CustomerName = customer.FName + " " + customer.LName;
            return View(address);
        }

        /// <summary>
        /// حذف یک آدرس
        /// </summary>
        /// <param name="id">کد یکتای آدرس</param>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult DeleteAddress(long id)
        {
            TempData["UserMessage"] = null;
            var address = addressRepository.Get(id);
            var customer = (Customer)Session["login"];
            // Unlike the GET actions, a missing or foreign address here leads to BadRequest rather
            // than NotFound.
            if (address == null || customer == null || address.CustomerId != customer.ID)
                return RedirectToAction(actionName: "BadRequest",
                    controllerName: "Error",
                    new { id = 2 });
            if (address != null && address.CustomerId == customer.ID)
            {
                // A failure signalled by the return value and one thrown as an exception both end
                // with the same message and the confirmation page for the same address.
                try
                {
                    var result = addressRepository.Delete(address.ID);
                    if (result > -1)
                    {
                        return RedirectToAction("GetAddresses");
                    }

                    TempData["UserMessage"] = new MessageVM() { CssClassName = "alert-danger", Message = "Removing the address faced error." };
                    return View(address);
                }
                catch (Exception)
                {
                    TempData["UserMessage"] = new MessageVM() { CssClassName = "alert-danger", Message = "Removing the address faced error." };
                    return View(address);
                }
            }
            return RedirectToAction(actionName: "BadRequest",
            controllerName: "Error",
            new { id = 2 });
        }
        #endregion

        /// <summary>
        /// The context is disposed only when called with disposing set to true, and this happens
        /// before the base controller cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                db.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
