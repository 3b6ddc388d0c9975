/*
 * Message shape with a command, a type and a text message.
 */
namespace EscortService.escort.common.socket.response
{
    public class WsResponse
    {
        public string cmd { get; set; }

        public string type { get; set; }

        public string message { get; set; }
    }
}
