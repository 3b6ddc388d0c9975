/*
 * Memberless base class extended by ShopService and VersionService.
 */
namespace EscortService.escort.service
{
    public class BaseService
    {
        public BaseService()
        {
        }
    }
}
