namespace EscortService.escort.common.web.response
{
    /// <summary>
    /// Answer of the PDA and KDS handlers, and of the cloud. A failure carries its text in both
    /// message and msg.
    /// </summary>
    public class BaseResponse
    {
        public int code { get; set; }

        public string message { get; set; }

        public string msg { get; set; }

        public object data { get; set; }
    }
}
