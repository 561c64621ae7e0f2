/*
 * Read access to categories. Lookups by ID and lists return only rows whose ViewState is true, and
 * any exception is reported as null.
 */
using System;
using System.Linq;

namespace LantaFen.Models.Repositories
{
    public class CategoryRepository : IRepository<Data.Category>
    {
        Data.LantaFenEntities entities;

        public CategoryRepository()
        {
            entities = new Data.LantaFenEntities();
        }

        public CategoryRepository(Data.LantaFenEntities db)
        {
            entities = db;
        }
        public int Add(Data.Category obj)
        {
            return -1;
        }

        public int Delete(long Id)
        {
            return -1;
        }

        public int Edit(long Id, Data.Category obj)
        {
            return -1;
        }

        public Data.Category Get(long Id)
        {
            try
            {
                // ToList loads every category before filtering, so the ID and ViewState test runs
                // in memory. SingleOrDefault gives null when nothing matches and throws on
                // duplicates, which the catch also turns into null.
                var result = entities.Categories.ToList()
                    .SingleOrDefault(o => o.ID == Id && o.ViewState);
                return result;
            }
            catch (Exception)
            {
                return null;
            }

        }

        public IQueryable<Data.Category> GetAll()
        {
            try
            {
                // The query is deferred and reaches the database only when enumerated, so callers
                // can still add SQL-side filters or paging.
                var result = entities.Categories.Where(o => o.ViewState == true);

                return result;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public IQueryable<Data.Category> SearchFor(Func<Data.Category, bool> predicate)
        {
            try
            {
                // With a Func predicate, filtering happens in memory over all categories,
                // ViewState false included, once the result is enumerated.
                var result = entities.Categories.Where(predicate).AsQueryable();
                return result;
            }
            catch (Exception)
            {
                return null;
            }
        }

    }
}
