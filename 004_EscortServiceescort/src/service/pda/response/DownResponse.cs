/*
 * Pairs a table name with its data and item count.
 */
namespace EscortService.escort.service.pda.response
{
    public class DownResponse
    {
        public string table { get; set; }

        public object data { get; set; }

        public int size { get; set; }
    }
}
