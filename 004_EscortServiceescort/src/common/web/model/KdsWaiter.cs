/*
 * Sign-in data for a kitchen-screen waiter: a code and a password.
 */
namespace EscortService.escort.common.web.model
{
    public class KdsWaiter
    {
        public string waiterCode { get; set; }

        public string waiterPwd { get; set; }
    }
}
