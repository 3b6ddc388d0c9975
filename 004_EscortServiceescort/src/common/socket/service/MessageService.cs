using EscortService.escort.common.socket.response;
using ToolsCommon.escort.util;
using WebSocketSharp.Server;

namespace EscortService.escort.common.socket.service
{
    /// <summary>
    /// The WebSocket service the screens connect to; distribute sends a message to every one of them.
    /// </summary>
    public class MessageService : WebSocketBehavior
    {
        private static WebSocketSessionManager sessions;

        protected override void OnOpen()
        {
            sessions = Sessions;
        }

        public static void distribute(WsResponse response)
        {
            string message = ConvertUtil.toString(response);
            LogUtil.info("推送消息：" + message);
            if (Assert.isNotNull(sessions))
            {
                sessions.Broadcast(message);
            }
        }
    }
}
