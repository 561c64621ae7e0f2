/*
 * Shared MVC plumbing used across the site. Two action results hand a request to another URL on
 * the server, and the route-based one builds the URL and passes it to the URL-based one. Two
 * filters act around actions: one logs an exception and then redirects to an error page chosen by
 * response status, and the other turns away requests that lack a same-host referrer. Html helpers
 * render menu items marked active for the current route, an extension pages NHibernate QueryOver
 * results, and a static class turns strings into Base64 AES ciphertext and back, using a key
 * derived from fixed constants.
 */
using System;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.Routing;

namespace LantaFen.Models
{
    /// <summary>
    /// Common class to hold commonly used and reusable functionalities
    /// </summary>
    public class GeneralClasses { }

    /// <summary>
    /// Transfers the request to a route on the server. The URL is resolved from the route table
    /// when the result executes, not when it is built, and is then handed to TransferResult.
    /// </summary>
    public class TransferToRouteResult : ActionResult
    {
        public string RouteName { get; set; }

        public RouteValueDictionary RouteValues { get; set; }

        /// <summary>
        /// Constructor for a route (controller & action type pair)
        /// </summary>
        /// <param name="routeValues">e.g. new { controller = "Home", action = "Error" }</param>
        public TransferToRouteResult(RouteValueDictionary routeValues)
            : this(null, routeValues)
        { }

        /// <summary>
        /// Constructor for a named route
        /// </summary>
        /// <param name="routeName">the name  of the route</param>
        /// <param name="routeValues">the parameters your route needs</param>
        public TransferToRouteResult(string routeName, RouteValueDictionary routeValues)
        {
            // Nulls are replaced here, so the properties are never null when ExecuteResult reads
            // them.
            RouteName = routeName ?? string.Empty;
            RouteValues = routeValues ?? new RouteValueDictionary();
        }

        /// <summary>
        /// Implement the ExecuteResult to use the TransferResult
        /// </summary>
        /// <param name="context"></param>
        public override void ExecuteResult(ControllerContext context)
        {
            if (context == null)
            {
                throw new System.ArgumentNullException("context");
            }
            // RouteUrl resolves the path from the registered routes in the current request's
            // context, so ambient values of the current request can fill in an omitted controller
            // or action.
            var urlHelper = new UrlHelper(context.RequestContext);
            var destinationUrl = urlHelper.RouteUrl(RouteName, RouteValues);
            var xferRes = new TransferResult(destinationUrl);
            xferRes.ExecuteResult(context);
        }
    }

    /// <summary>
    /// Runs another URL inside the same request instead of sending a redirect to the browser, so
    /// the address the client sees does not change.
    /// </summary>
    public class TransferResult : ActionResult
    {
        public string Url { get; private set; }
        public TransferResult(string url)
        {
            Url = url;
        }

        public override void ExecuteResult(ControllerContext context)
        {
            if (context == null)
            {
                throw new System.ArgumentNullException("context");
            }
            var httpContext = HttpContext.Current;
            // In integrated mode, TransferRequest re-runs the full pipeline for Url, and passing
            // true as the second argument keeps the form and query-string data.
            if (HttpRuntime.UsingIntegratedPipeline)
            {
                // to allow the ability to update the Http header
                httpContext.Server.TransferRequest(Url, true);
            }
            else
            {
                // Old pipeline
                httpContext.RewritePath(Url, false);
                // Classic mode cannot re-enter the pipeline, so after RewritePath the MVC handler
                // is invoked directly on the current context to route and execute the new path.
                IHttpHandler httpHandler = new MvcHttpHandler();
                httpHandler.ProcessRequest(HttpContext.Current);
            }

        }
    }

    /// <summary>
    /// Handle error
    /// All errors therein will be type of Internal Server Error (500)
    /// </summary>
    public class CustomErrorHandler : HandleErrorAttribute
    {
        /// <summary>
        /// The order matters. The exception is logged first, then the base HandleErrorAttribute may
        /// render the error view and set status 500, and only then is the status read to pick a
        /// redirect. For example, an unhandled exception with custom errors on leaves status 500
        /// and sends the client to /Error/Internal. A status outside 400, 401, 403, 404 and 500
        /// keeps the response the base handler produced.
        /// </summary>
        public override void OnException(ExceptionContext filterContext)
        {
            Log(filterContext.Exception);
            base.OnException(filterContext);
            var response = HttpContext.Current.Response;
            if (response.StatusCode == 500)
                HttpContext.Current.Response.Redirect("/Error/Internal");
            else
            if (response.StatusCode == 400)
                HttpContext.Current.Response.Redirect("/Error/BadRequest");
            else
            if (response.StatusCode == 401)
                HttpContext.Current.Response.Redirect("/Error/Unauthorized");
            else
            if (response.StatusCode == 403)
                HttpContext.Current.Response.Redirect("/Error/NoPermissions");
            else
            if (response.StatusCode == 404)
                HttpContext.Current.Response.Redirect("/Error/NotFound");
        }
        void Log(System.Exception exception)
        {
        }
    }

    /// <summary>
    /// Can be applied to a controller or an action, once per target, and Inherited lets derived
    /// controllers pick it up too.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, Inherited = true, AllowMultiple = false)]
    public class NoDirectAccessAttribute : ActionFilterAttribute
    {
        /// <summary>
        /// Redirects to Home/Index unless the request came from a page on the same host. For
        /// example, a URL typed into the address bar has no referrer and is redirected, and so is a
        /// referrer from another host. Only host names are compared, so differences in scheme or
        /// port pass.
        /// </summary>
        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            // The null check must come first: the || short-circuits, so UrlReferrer.Host is read
            // only when a referrer exists.
            if (filterContext.HttpContext.Request.UrlReferrer == null || filterContext.HttpContext.Request.Url.Host != filterContext.HttpContext.Request.UrlReferrer.Host)
            {
                // Setting Result stops the action from running and sends the redirect instead.
                filterContext.Result = new RedirectToRouteResult(new RouteValueDictionary(new { controller = "Home", action = "Index" }));
            }
        }
    }

    public static class MenuHelper
    {
        /// <summary>
        /// Wraps an ActionLink in an li and adds the active class when both names exactly equal the
        /// current route's action and controller, case included. For example, when the current
        /// route values are Index and Home, MenuLink("Home", "Index", "Home") gets class active,
        /// but MenuLink("Home", "index", "Home") does not.
        /// </summary>
        public static MvcHtmlString MenuLink(this HtmlHelper htmlHelper, string linkText, string actionName, string controllerName)
        {

            // GetRequiredString throws when the route has no action or controller value, so these
            // helpers need a route that supplies both.
            var currentAction = htmlHelper.ViewContext.RouteData.GetRequiredString("action");
            var currentController = htmlHelper.ViewContext.RouteData.GetRequiredString("controller");

            var li = new TagBuilder("li");
            var link = htmlHelper.ActionLink(linkText, actionName, controllerName);

            if (actionName == currentAction && controllerName == currentController)
            {
                li.AddCssClass("active");
            }
            li.InnerHtml = link.ToHtmlString();
            return MvcHtmlString.Create(li.ToString());
        }

        /// <summary>
        /// Works like MenuLink, but active also requires the link's id to equal the last segment of
        /// the request path. The object named htmlattributes is passed to ActionLink as route
        /// values, so its id becomes part of the link. For example, path /Products/List/7 with new
        /// { id = 7 } gives "7" on both sides. With no id, the link's value is null and never
        /// matches.
        /// </summary>
        public static MvcHtmlString MenuLinkCategory(this HtmlHelper htmlHelper, string linkText, string actionName, string controllerName,object htmlattributes, HttpRequestBase request)
        {
            var currentAction = htmlHelper.ViewContext.RouteData.GetRequiredString("action");
            var currentController = htmlHelper.ViewContext.RouteData.GetRequiredString("controller");

            var currentCategory = request.Path.Substring(request.Path.LastIndexOf('/') + 1);
            // The id is compared as text, so an int 7 and a string "7" both match.
            var linkCategory = new RouteValueDictionary(htmlattributes)["id"]?.ToString();

            var li = new TagBuilder("li");
            var link = htmlHelper.ActionLink(linkText, actionName, controllerName, htmlattributes, null);

            if (actionName == currentAction && controllerName == currentController && linkCategory == currentCategory)
            {
                li.AddCssClass("active");
            }

            li.InnerHtml = link.ToHtmlString();
            return MvcHtmlString.Create(li.ToString());
        }
    }

    public static class QueryOverExtensions
    {
        /// <summary>
        /// Future defers the query so NHibernate can batch it with other pending futures in the
        /// session. Rows load when PagedList enumerates the sequence, and the page is cut from them
        /// in memory rather than in SQL. pageIndex is passed straight through as the page argument
        /// of PagedList.
        /// </summary>
        public static PagedList.PagedList<T> ToPagedList<T>(this NHibernate.IQueryOver<T, T> queryOver, int pageIndex, int pageSize)
        {
            var query = queryOver.Future<T>();
            return new PagedList.PagedList<T>(query, pageIndex, pageSize);
        }
    }





    /// <summary>
    /// Deliver message from view model to View
    /// </summary>
    public class MessageVM
    {
        /// <summary>
        /// Gets or sets the name of the CSS class of the message label.
        /// </summary>
        /// <value>
        /// The name of the CSS class.
        /// </value>
        public string CssClassName { get; set; }
        /// <summary>
        /// Gets or sets the message to display to the user.
        /// </summary>
        /// <value>
        /// The message.
        /// </value>
        public string Message { get; set; }
    }
    /// <summary>
    /// Symmetric, reversible string encryption. The same input always gives the same Base64 output
    /// because the key and IV are re-derived from the fixed GlobalPasswordSettings values on every
    /// call, so stored values can be compared in encrypted form or decrypted back.
    /// </summary>
    public class SecurePassword
    {
        /// <summary>
        /// These values feed the key and IV derivation in both Encrypt and Decrypt. Changing any of
        /// them leaves earlier ciphertexts undecryptable and stops them from matching new ones.
        /// </summary>
        public static class GlobalPasswordSettings
        {
            public const string strPassword = "PASSWORD_PLACEHOLDER";

            /// <summary>
            /// The string permutation
            /// </summary>
            public const string strPermutation = "PERMUTATION_PLACEHOLDER";
            /// <summary>
            /// The byte permutation1
            /// </summary>
            public const int bytePermutation1 = 0x21;
            /// <summary>
            /// The byte permutation2
            /// </summary>
            public const int bytePermutation2 = 0x60;
            /// <summary>
            /// The byte permutation3
            /// </summary>
            public const int bytePermutation3 = 0x17;
            /// <summary>
            /// The byte permutation4
            /// </summary>
            public const int bytePermutation4 = 57;
        }
        /// <summary>
        /// Encrypts the strings.
        /// </summary>
        /// <param name="strData">The string data.</param>
        /// <returns>The encrypted string.</returns>
        public static string Encrypt(string strData)
        {
            // Converts to UTF-8 bytes, encrypts, then encodes as Base64. With PKCS7 the ciphertext
            // is a whole number of 16-byte blocks and always gains padding: 5 input bytes give 16
            // bytes and 24 Base64 characters, and 16 bytes give 32. A null strData throws before
            // any encryption.
            return System.Convert.ToBase64String(Encrypt(System.Text.Encoding.UTF8.GetBytes(strData)));
        }
        /// <summary>
        /// Decrypts the strings.
        /// </summary>
        /// <param name="strData">The string data.</param>
        /// <returns>The decrypted string.</returns>
        public static string Decrypt(string strData)
        {
            // Exact reverse of Encrypt(string). Input that is not valid Base64 throws
            // FormatException, and ciphertext made with other settings normally throws on padding.
            return System.Text.Encoding.UTF8.GetString(Decrypt(System.Convert.FromBase64String(strData)));
        }
        /// <summary>
        /// Encrypts the strings.
        /// </summary>
        /// <param name="strData">The string data.</param>
        /// <returns>The encrypted byte strings.</returns>
        public static byte[] Encrypt(byte[] strData)
        {
            // Derives from the permutation string and the four salt bytes. Decrypt builds the same
            // derivation, which is why the pair round-trips.
            var passwordDeriveBytes = new System.Security.Cryptography.PasswordDeriveBytes(
                GlobalPasswordSettings.strPermutation,
                new byte[]
                    {
                        GlobalPasswordSettings.bytePermutation1,
                        GlobalPasswordSettings.bytePermutation2,
                        GlobalPasswordSettings.bytePermutation3,
                        GlobalPasswordSettings.bytePermutation4
                    }
                );

            var memoryStream = new System.IO.MemoryStream();
            var aes = new System.Security.Cryptography.AesManaged();
            aes.Padding = System.Security.Cryptography.PaddingMode.PKCS7;



            // The key comes first, then the IV, from the same derivation stream. AesManaged
            // defaults give 256/8 = 32 key bytes, then 128/8 = 16 IV bytes. Decrypt must draw them
            // in the same order and sizes, or it gets a different key and IV.
            aes.Key = passwordDeriveBytes.GetBytes(aes.KeySize / 8);
            aes.IV = passwordDeriveBytes.GetBytes(aes.BlockSize / 8);

            var cryptoStream = new System.Security.Cryptography.CryptoStream(
                memoryStream,
                aes.CreateEncryptor(),
                System.Security.Cryptography.CryptoStreamMode.Write
                );
            cryptoStream.Write(strData, 0, strData.Length);
            // Close flushes the final padded block into memoryStream, so reading before it would
            // lose the tail. ToArray still works after the MemoryStream has been closed along with
            // the CryptoStream.
            cryptoStream.Close();
            return memoryStream.ToArray();
        }
        /// <summary>
        /// Decrypts the specified string data.
        /// </summary>
        /// <param name="strData">The string data.</param>
        /// <returns>The decrypted data.</returns>
        public static byte[] Decrypt(byte[] strData)
        {
            var passwordDeriveBytes = new System.Security.Cryptography.PasswordDeriveBytes(
                GlobalPasswordSettings.strPermutation,
                new byte[]
                    {
                        GlobalPasswordSettings.bytePermutation1,
                        GlobalPasswordSettings.bytePermutation2,
                        GlobalPasswordSettings.bytePermutation3,
                        GlobalPasswordSettings.bytePermutation4
                    });

            var memoryStream = new System.IO.MemoryStream();
            var aes = new System.Security.Cryptography.AesManaged();

            aes.Padding = System.Security.Cryptography.PaddingMode.PKCS7;



            aes.Key = passwordDeriveBytes.GetBytes(aes.KeySize / 8);
            aes.IV = passwordDeriveBytes.GetBytes(aes.BlockSize / 8);

            var cryptoStream = new System.Security.Cryptography.CryptoStream(
                memoryStream,
                aes.CreateDecryptor(),
                System.Security.Cryptography.CryptoStreamMode.Write
                );
            // The decryptor is also driven in Write mode: ciphertext is written in and plaintext
            // collects in memoryStream. Padding is checked when the stream closes, so a wrong key
            // or altered input throws there.
            cryptoStream.Write(strData, 0, strData.Length);
            cryptoStream.Close();
            return memoryStream.ToArray();
        }
    }
}
