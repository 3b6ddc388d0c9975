/*
 * Integer states of an order: 0 when created, 1 when done, 2 once uploaded.
 */
namespace EscortService.escort.constant
{
    public class OrderStatus
    {
        public static readonly int CREATE = 0;
        public static readonly int DONE = 1;
        public static readonly int ONLINE = 2;//单据上传成功
    }
}
