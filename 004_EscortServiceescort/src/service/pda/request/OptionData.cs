/*
 * Carries the table id and waiter credentials sent in query and print request bodies.
 */
namespace EscortService.escort.service.pda.request
{
    public class OptionData
    {
        public string tableId { get; set; }

        public string waiterCode { get; set; }

        public string waiterPwd { get; set; }
    }
}
