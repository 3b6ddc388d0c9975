using SqlSugar;
using System;

namespace EscortService.escort.service.model.kds
{
    /// <summary>
    /// Row in kds_option_task; buildTvSound saves one per announced option, and buildOrderStatus
    /// reads the newest one for an order to override its status.
    /// </summary>
    [SugarTable("kds_option_task")]
    public class KdsOptionTask
    {
        [SugarColumn(IsPrimaryKey = true, IsIdentity = true)]
        public int id { set; get; }
        public string tableId { set; get; }
        public string orderId { set; get; }
        public int optionType { set; get; }
        public DateTime? createTime { set; get; }
        public string remark { set; get; }
    }
}
