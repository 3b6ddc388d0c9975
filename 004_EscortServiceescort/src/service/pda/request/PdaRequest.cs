/*
 * Device request envelope; serial identifies a submission and body holds action-specific data.
 */
namespace EscortService.escort.service.pda.request
{
    public class PdaRequest
    {
        public string device { get; set; }

        public string serial { get; set; }

        public string tableName { get; set; }

        public object body { get; set; }
    }
}
