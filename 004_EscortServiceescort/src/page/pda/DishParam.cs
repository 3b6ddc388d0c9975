/*
 * Table and waiter credentials read from DishForm's text boxes for a test order.
 */
namespace EscortService.escort.page.pda
{
    public class DishParam { 

        public string tableId { get; set; }

        public string waiterCode { get; set; }

        public string waiterPwd { get; set; }
        
    }
}
