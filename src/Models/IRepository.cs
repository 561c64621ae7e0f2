/*
 * Declares add, edit, delete, lookup and query operations for a repository of one class type, with
 * items keyed by long ids.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Web;

namespace LantaFen.Models
{
    public interface IRepository<T> where T : class
    {
        int Add(T obj);
        int Edit(long Id, T obj);
        int Delete(long Id);
        IQueryable<T> GetAll();
        T Get(long Id);
        IQueryable<T> SearchFor(Func<T, bool> predicate);
    }
}
