/*
 * Filter for KDS order queries by table id and order id.
 */
namespace PosTunnel.kds.filter
{
    public class KdsOrderFilter
    {
        public string tableId { get; set; }
        public string orderId { get; set; }
    }
}
