namespace EscortService.escort.common.web.model
{
    /// <summary>
    /// Envelope of a kitchen screen's call: the device code, the waiter (a KdsWaiter) and the body.
    /// </summary>
    public class KdsRequest
    {
        public string device { get; set; }

        public KdsWaiter waiter { get; set; }

        public object body { get; set; }
    }
}
