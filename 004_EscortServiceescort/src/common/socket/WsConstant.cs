/*
 * String constants for socket messages: the sound command and the TV type.
 */
namespace EscortService.escort.common.socket
{
    public class WsConstant
    {
        public static readonly string CMD_SOUND = "sound";

        public static readonly string TYPE_TV = "tv";
    }
}
