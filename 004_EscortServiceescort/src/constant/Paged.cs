/*
 * Shared page size of 13 rows, held in a mutable static field.
 */
namespace EscortService.escort.constant
{
    public class Paged
    {
        public static int pageSize = 13;
    }
}
