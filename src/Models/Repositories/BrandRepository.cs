/*
 * Read access to brands. Lookups by ID and lists return only rows whose ViewState is true, and any
 * exception becomes null.
 */
using System;
using System.Linq;

namespace LantaFen.Models.Repositories
{
    public class BrandRepository : IRepository<Data.Brand>
    {
        Data.LantaFenEntities entities;

        public BrandRepository()
        {
            entities = new Data.LantaFenEntities();
        }

        public BrandRepository(Data.LantaFenEntities db)
        {
            entities = db;
        }
        public int Add(Data.Brand obj)
        {
            return -1;
        }

        public int Delete(long Id)
        {
            return -1;
        }

        public int Edit(long Id, Data.Brand obj)
        {
            return -1;
        }

        public Data.Brand Get(long Id)
        {
            try
            {
                // SingleOrDefault returns null when nothing matches and throws on duplicates,
                // which the catch also turns into null.
                var result = entities.Brands.SingleOrDefault(b => b.ID == Id && b.ViewState == true);
                return result;
            }
            catch (Exception)
            {
                return null;
            }

        }

        public IQueryable<Data.Brand> GetAll()
        {
            try
            {
                var result = entities.Brands.Where(b => b.ViewState == true);

                return result;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public IQueryable<Data.Brand> SearchFor(Func<Data.Brand, bool> predicate)
        {
            try
            {
                // A Func predicate makes Where run in memory over every brand, hidden ones
                // included. AsQueryable only wraps that sequence, so the database is read when the
                // result is enumerated.
                var result = entities.Brands.Where(predicate).AsQueryable();
                return result;
            }
            catch (Exception)
            {
                return null;
            }
        }

    }
}
