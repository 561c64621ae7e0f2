/*
 * Serves the public pages of the site: home, policy, about, shop and contact. Each action returns
 * its view without a model.
 */
using System;
using System.Net.Mail;
using System.Web;
using System.Web.Mvc;
using LantaFen.Models;
using LantaFen.Models.Data;
using LantaFen.Models.Repositories;

namespace LantaFen.Controllers
{
    /// <summary>
    /// Unlike ClientsController, this controller has no NoDirectAccess attribute.
    /// </summary>
    public class HomeController : Base.BaseController
    {

        // Home Page
        public ActionResult Index()
        {
            return View();
        }

        // Policy
        public ActionResult Policy()
        {
            return View();
        }

        public ActionResult About()
        {
            return View();
        }


        //Shop Page
        public ActionResult Shop()
        {

            return View();
        }


        // Contact

        public ActionResult Contact()
        {
            return View();
        }

    }
}
