using System.Web.Mvc;

namespace LantaFen.Controllers
{
    /// <summary>
    /// Error pages take an optional errorcode from the query. Redirects that pass none (or pass it
    /// under another name, such as id) still land on their page, with errorcode 0.
    /// </summary>
    [Models.NoDirectAccess]
    public class ErrorController : Base.BaseController
    {

        // GET: Error 404
        public ActionResult NotFound(int errorcode = 0)
        {
            // Writes the raw code into the response before the view is rendered.
            Response.Write(errorcode);
            return View();
        }


        // GET: Error 400
        public ActionResult BadRequest(int errorcode = 0)
        {

            return View();
        }


        // GET: Error 403

        public ActionResult NoPermissions(int errorcode = 0)
        {
            return View();
        }

        // GET: Error 401
        public ActionResult Unauthorized(int errorcode = 0)
        {

            return View();
        }

        // GET: Error 500
        public ActionResult Internal(int errorcode = 0)
        {

            return View();
        }
        public ActionResult Error(int errorcode = 0)
        {

            return View();
        }



    }
}
