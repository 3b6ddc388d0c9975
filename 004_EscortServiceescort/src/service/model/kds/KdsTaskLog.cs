/*
 * SqlSugar entity for kds_task_log, recording an action, its time, user and remark against a
 * nullable task id.
 */
using SqlSugar;
using System;

namespace EscortService.escort.service.model.kds
{
    [SugarTable("kds_task_log")]
    public class KdsTaskLog
    {
        [SugarColumn(IsPrimaryKey = true, IsIdentity = true)]
        public int id { set; get; }
        public int? taskId { set; get; }
        public string optionAction { set; get; }
        public DateTime? optionTime { set; get; }
        public string optionMan { set; get; }
        public string remark { set; get; }
    }
}
