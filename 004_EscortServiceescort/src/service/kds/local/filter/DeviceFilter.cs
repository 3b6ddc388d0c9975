/*
 * Paging filter that also carries a type string for callers.
 */
namespace EscortService.escort.service.kds.local.filter {
    using EscortService.escort.service.model;
    public class DeviceFilter : BaseFilter {
        public string type { get; set; }

    }
}
