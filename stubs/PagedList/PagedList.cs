// Stand-in for the PagedList package, which no registry here serves: only the constructor that
// QueryOverExtensions.ToPagedList calls. It holds the one page of items it is given.
using System.Collections.Generic;

namespace PagedList
{
    public class PagedList<T> : List<T>
    {
        public PagedList(IEnumerable<T> page, int pageNumber, int pageSize) : base(page)
        {
        }
    }
}
