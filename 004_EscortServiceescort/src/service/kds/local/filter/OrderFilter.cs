/*
 * The base paging filter under its own type, adding no fields.
 */
namespace EscortService.escort.service.kds.local.filter {
    using EscortService.escort.service.model;
    public class OrderFilter : BaseFilter {

    }
}
