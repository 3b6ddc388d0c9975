/*
 * Paging filter: optional free-text match, page number defaulting to 1, page size defaulting to
 * Paged.pageSize.
 */
using EscortService.escort.constant;

namespace EscortService.escort.service
{
    public class BaseFilter
    {
        public string dataLike { get; set; }
        public int pageIndex { get; set; }
        public int pageSize { get; set; }
        public BaseFilter()
        {
            pageIndex = 1;
            pageSize = Paged.pageSize;
        }
    }
}
