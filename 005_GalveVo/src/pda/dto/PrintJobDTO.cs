/*
 * Maps rows of the PrintJob table: a job for an order with a bill type, an operation type, a task
 * index, a pre-output flag and a time text.
 */
using System.Linq.Expressions;
using SqlSugar;

namespace GalveVo.pda.dto
{
    [SugarTable("PrintJob")]
    public class PrintJobDTO
    {

        [SugarColumn(IsPrimaryKey = true, IsIdentity = true)]
        public int id { get; set; }
        public int orderId { get; set; }
        public string billType { get; set; }
        public string operateType { get; set; }
        /// <summary>
        /// The KDS rush step stores the id of the related errorPrint row here, with isPreOut set to
        /// 1.
        /// </summary>
        public int taskIndex { get; set; }
        public int isPreOut { get; set; }
        public string odtm { get; set; }
    }
}
