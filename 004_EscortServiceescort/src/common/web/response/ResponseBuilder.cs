/*
 * Builds the BaseResponse objects the server sends; message and msg always carry the same text.
 */
namespace EscortService.escort.common.web.response
{
    public class ResponseBuilder
    {
        /// <summary>
        /// Success is code 200 with data; failures leave data unset.
        /// </summary>
        public static BaseResponse succ(object data)
        {
            return new BaseResponse() { code = ResponseCode.SUCCESS, message = "success", msg = "success", data = data };
        }

        public static BaseResponse fail(string msg)
        {
            return fail(ResponseCode.BUSINESS_FAIL, msg);
        }

        public static BaseResponse fail(int code, string msg)
        {
            return new BaseResponse() { code = code, message = msg, msg = msg };
        }
    }
}
