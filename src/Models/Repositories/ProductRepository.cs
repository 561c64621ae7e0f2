/*
 * Reads products through a context that the caller supplies and owns. GetAll returns a database
 * query limited to visible products that has not run yet, while SearchFor filters in memory.
 */
using System;
using System.Linq;

namespace LantaFen.Models.Repositories
{
    public class ProductRepository
    {
        Data.LantaFenEntities entities;

        public ProductRepository(Data.LantaFenEntities db)
        {
            entities = db;
        }

        public IQueryable<Data.Product> GetAll()
        {
            try
            {
                // Nothing runs here; the database executes the query when the caller enumerates it
                // or composes it further.
                var result = entities.Products.Where(p => p.ViewState == true);

                return result;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public IQueryable<Data.Product> SearchFor(Func<Data.Product, bool> predicate)
        {
            try
            {
                // Passing a Func selects Enumerable.Where rather than Queryable.Where, so every
                // product row is loaded and tested in memory, hidden ones included unless the
                // predicate checks ViewState. AsQueryable only wraps that in-memory sequence.
                var result = entities.Products.Where(predicate).AsQueryable();
                return result;
            }
            catch (Exception)
            {
                return null;
            }
        }

    }
}
