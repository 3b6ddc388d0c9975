/*
 * Code a reply must carry, alongside success true, to be accepted.
 */
namespace MiteDex.pda.response {
    public class ResponseCode {
        public static readonly string SUCCESS = "000";
    }
}
