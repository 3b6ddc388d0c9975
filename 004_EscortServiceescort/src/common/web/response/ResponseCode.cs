/*
 * Result codes placed in the response body, separate from the HTTP status the server sets.
 */
namespace EscortService.escort.common.web.response
{
    public class ResponseCode
    {
        public const int SUCCESS = 200;

        public const int PARAM_IS_NULL = 400;

        public const int PARAM_ERROR = 401;

        public const int BUSINESS_ERROR = 500;

        public const int BUSINESS_FAIL = 501;
    }
}
