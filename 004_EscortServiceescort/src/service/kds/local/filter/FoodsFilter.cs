/*
 * Base paging filter extended with a cateCode string for callers to read.
 */
namespace EscortService.escort.service.kds.local.filter {
    using EscortService.escort.service.model;
    public class FoodsFilter : BaseFilter {
        public string cateCode {
            get;
            set;
        }
    }
}
