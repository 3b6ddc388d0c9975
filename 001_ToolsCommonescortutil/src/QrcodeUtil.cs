/*
 * Declares an empty QrcodeUtil class with no members.
 */
namespace ToolsCommon.escort.util
{
    public class QrcodeUtil
    {
    }
}
