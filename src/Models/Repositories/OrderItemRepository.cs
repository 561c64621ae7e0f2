/*
 * Order line items over the Entity Framework context. Adding and deleting go through stored
 * procedures, and reads go through LINQ over OrderItems limited to rows whose ViewState is true.
 * Every exception is reported as -1 or null.
 */
using System;
using System.Linq;

namespace LantaFen.Models.Repositories
{
    public class OrderItemRepository : IRepository<Data.OrderItem>
    {
        Data.LantaFenEntities entities;

        public OrderItemRepository()
        {
            entities = new Data.LantaFenEntities();
        }

        public OrderItemRepository(Data.LantaFenEntities db)
        {
            entities = db;
        }
        public int Add(Data.OrderItem obj)
        {
            try
            {
                // Price and Discount are passed exactly as set on obj; nothing is computed here.
                var result = entities.USP_OrderItemsAdd(obj.ProductId, obj.Quantity, obj.Price, obj.Discount, obj.OrderId);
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
                var result = entities.USP_OrderItemsDelete(Id);
                return result;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        public int Edit(long Id, Data.OrderItem obj)
        {
            try
            {
                return 0;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        public Data.OrderItem Get(long Id)
        {
            try
            {
                // SingleOrDefault returns null when no visible item has this ID and throws when
                // several do, which is caught and also gives null.
                var result = entities.OrderItems.SingleOrDefault(o => o.ID == Id && o.ViewState == true);
                return result;
            }
            catch (Exception)
            {
                return null;
            }

        }

        public IQueryable<Data.OrderItem> GetAll()
        {
            try
            {
                // The query is deferred and runs at enumeration, so paging or filters added by the
                // caller still translate to SQL.
                var result = entities.OrderItems.Where(o => o.ViewState == true);

                return result;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public IQueryable<Data.OrderItem> SearchFor(Func<Data.OrderItem, bool> predicate)
        {
            try
            {
                // With a Func predicate, filtering happens in memory over all order items, without
                // checking ViewState, when the result is enumerated.
                var result = entities.OrderItems.Where(predicate).AsQueryable();
                return result;
            }
            catch (Exception)
            {
                return null;
            }
        }

    }
}
