/*
 * Applies CustomErrorHandler to every controller that derives from it.
 */
using LantaFen.Models;
using System.Web;
using System.Web.Mvc;

namespace LantaFen.Controllers.Base
{
    [CustomErrorHandler]
    public class BaseController : Controller
    {
    }
}
