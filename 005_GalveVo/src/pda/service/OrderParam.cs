/*
 * Groups values about one order, such as its id, table, staff user and guest count, into a single
 * object of settable properties with no logic of its own.
 */
using PosTunnel.pda.bo;
using PosTunnel.constant;
using GalveVo.pda.dto;
using SqlSugar;
using GalveVo.database;
using ToolsCommon.escort.util;

namespace GalveVo.pda.service
{
    public class OrderParam
    {
        public string serial { get; set; }
        public int orderId { get; set; }
        public int station { get; set; }
        public int peopleNum{ get; set; }
        public TableBO table{ get; set; }
        public UserDTO user{ get; set; }
        public string describe{ get; set; }
        public int addNum{ get; set; }
        public int obtyp{ get; set; }
    }
}
