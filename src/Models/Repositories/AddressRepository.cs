/*
 * Data access for customer addresses over the Entity Framework context. Writes go through stored
 * procedures, and reads go through LINQ over the Addresses set. Each method catches any exception
 * and reports it as -1 or null, so those values can mean failure as well as not found.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace LantaFen.Models.Repositories
{
    public class AddressRepository : IRepository<Data.Address>
    {
        Data.LantaFenEntities entities;

        /// <summary>
        /// Owns a new context, while the other constructor shares a caller's context so several
        /// repositories can work on one.
        /// </summary>
        public AddressRepository()
        {
            entities = new Data.LantaFenEntities();
        }

        public AddressRepository(Data.LantaFenEntities db)
        {
            entities = db;
        }
        public int Add(Data.Address obj)
        {
            try
            {
                // The procedure's int is returned as is; -1 comes back only when the call throws.
                var result = entities.USP_AddressAdd(obj.AddressContent, obj.PostCode, obj.CustomerId);
                return result;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        public int Delete(long Id)
        {
            try
            {
                var result = entities.USP_AddressDelete(Id);
                return result;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        public int Edit(long Id, Data.Address obj)
        {
            try
            {

                var result = entities.USP_AddressEdit(Id, obj.AddressContent, obj.PostCode, obj.CustomerId);
                return result;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        public Data.Address Get(long Id)
        {
            try
            {
                // SingleOrDefault throws if two visible rows share the ID, and that is caught and
                // also yields null.
                var result = entities.Addresses
                            .SingleOrDefault(a => a.ID == Id && a.ViewState == true);
                return result;
            }
            catch (Exception)
            {
                return null;
            }

        }

        public List<Data.Address> GetByCustomer(long CustomerId)
        {
            try
            {
                // Unlike Get and GetAll, this method applies no ViewState filter.
                var result = entities.USP_AddressSelectByCustomerId(CustomerId).ToList();
                return result;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public IQueryable<Data.Address> GetAll()
        {
            try
            {
                // The query is deferred and runs when the caller enumerates it, so further filters
                // or paging still translate to SQL.
                var result = entities.Addresses.Where(o => o.ViewState == true);

                return result;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public IQueryable<Data.Address> SearchFor(Func<Data.Address, bool> predicate)
        {
            try
            {
                // The predicate is a Func, not an expression, so rows are loaded and filtered in
                // memory with no ViewState filter. ToList runs the query inside the try.
                var result = entities.Addresses.Where(predicate).ToList().AsQueryable();
                return result;
            }
            catch (Exception)
            {
                return null;
            }
        }

    }
}
