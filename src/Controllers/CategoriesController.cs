/*
 * Serves two read-only category pages: a list of a category's products and a single category's
 * details. List asks the product repository for products whose ViewState is true and whose CatId
 * matches the id. Details reads the category straight from the context and redirects to Error when
 * the id is missing or unknown.
 */
using LantaFen.Controllers.Base;
using LantaFen.Models;
using LantaFen.Models.Data;
using LantaFen.Models.Repositories;
using System.Linq;
using System.Web.Mvc;

namespace LantaFen.Controllers
{
    [NoDirectAccess]
    public class CategoriesController : BaseController
    {
        private CategoryRepository categoryRepository;
        private ProductRepository productRepository;
        private LantaFenEntities db = new LantaFenEntities();

        public CategoriesController() : base()
        {
            categoryRepository = new CategoryRepository(db);
            productRepository = new ProductRepository(db);
        }


        #region GET Actions
        public ActionResult List(long? id)
        {
            var model = productRepository.SearchFor(p => p.ViewState == true && p.CatId == id);
            return View(model.ToList());
        }

        public ActionResult Details(long? id)
        {
            if (id == null)
            {
                return RedirectToAction(actionName: "BadRequest",
                    controllerName: "Error",
                    new { id = 2 });
            }
            // Find looks up by primary key and returns null when no row matches, which leads to
            // the NotFound redirect.
            Category category = db.Categories.Find(id);
            if (category == null)
            {
                return RedirectToAction(actionName: "NotFound",
                    controllerName: "Error",
                    new { id = 2 });
            }
            return View(category);
        }
        #endregion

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
