/*
 * Holds three read-only string keys, one each for the PDA, PAD and KDS modes.
 */
using System;

namespace PosTunnel.constant
{
    public class Module
    {

        //PDA菜品模式
        public static readonly String PDA = "module-pda";

        //PAD菜品模式
        public static readonly String PAD = "module-pad";
        
        //KDS模式
        public static readonly String KDS="module-kds";

    }
}
