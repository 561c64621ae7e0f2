// Stand-in for the PagedList package, which no registry here serves: only the constructor that
// QueryOverExtensions.ToPagedList calls. It holds the page of the whole set it is given.
using System.Collections.Generic;
using System.Linq;

namespace PagedList
{
    public class PagedList<T> : List<T>
    {
        public PagedList(IEnumerable<T> superset, int pageNumber, int pageSize)
            : base(superset.Skip((pageNumber - 1) * pageSize).Take(pageSize))
        {
        }
    }
}
