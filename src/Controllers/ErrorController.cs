using System.Web.Mvc;

namespace LantaFen.Controllers
{
    /// <summary>
    /// Error pages take an errorcode from the route or query. Because it is a non-nullable int, a
    /// request without it fails model binding.
    /// </summary>
    [Models.NoDirectAccess]
    public class ErrorController : Base.BaseController
    {

        // GET: Error 404
        public ActionResult NotFound(int errorcode)
        {
            // Writes the raw code into the response before the view is rendered.
            int dadashi = errorcode;
            Response.Write(dadashi);
            return View();
        }


        // GET: Error 400
        public ActionResult BadRequest(int errorcode)
        {

            return View();
        }


        // GET: Error 403

        public ActionResult NoPermissions(int errorcode)
        {
            return View();
        }

        // GET: Error 401
        public ActionResult Unauthorized(int errorcode)
        {

            return View();
        }

        // GET: Error 500
        public ActionResult Internal(int errorcode)
        {

            return View();
        }
        public ActionResult Error(int errorcode)
        {

            return View();
        }



    }
}
