/*
 * Declares a public class that has no members.
 */
namespace PosTunnel.constant
{
    public    class TableStatus
    {
        
    }
}
