/*
 * String identifiers that tell the PDA, PAD, KS and KDS client modules apart.
 */
namespace EscortService.escort.constant
{
    public class ModuleType
    {
        public static readonly string PDA = "module-pda";

        public static readonly string PAD = "module-pad";

        public static readonly string KS = "module-ks";

        public static readonly string KDS = "module-kds";
    }
}
