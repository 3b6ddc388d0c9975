using SqlSugar;
using System;

namespace EscortService.escort.service.model.kds
{
    /// <summary>
    /// SqlSugar entity for kds_task: one dish entry for a table and POS order, with menu code and
    /// name, a nullable remind count, a take-out flag, and the time and user of the last action.
    /// </summary>
    [SugarTable("kds_task")]
    public class KdsTask
    {
        [SugarColumn(IsPrimaryKey = true, IsIdentity = true)]
        public int id { set; get; }
        public string tableCode { set; get; }
        public string tableName { set; get; }
        public string posOrderId { set; get; }
        public string posOrderCode { set; get; }
        public string menuCode { set; get; }
        public string menuName { set; get; }
        public int? remindNum { set; get; }
        public bool? takeOut { set; get; }
        public DateTime? optionTime { set; get; }
        public string optionMan { set; get; }
    }

}
