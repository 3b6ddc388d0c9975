namespace EscortService.escort.common.web.request
{
    /// <summary>
    /// Body of every call to the cloud: HttpUtil fills version and macSerial before sending.
    /// </summary>
    public class BaseRequest
    {
        public object body { get; set; }

        public string version { get; set; }

        public string macSerial { get; set; }
    }
}
