// Stand-in for the PagedList package, which no registry here serves: only the constructor that
// QueryOverExtensions.ToPagedList calls. It holds one page of items and where that page stands.
using System.Collections.Generic;

namespace PagedList
{
    public class PagedList<T> : List<T>
    {
        public int PageNumber { get; }
        public int PageSize { get; }

        public PagedList(IEnumerable<T> page, int pageNumber, int pageSize) : base(page)
        {
            PageNumber = pageNumber;
            PageSize = pageSize;
        }
    }
}
