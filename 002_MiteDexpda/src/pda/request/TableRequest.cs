namespace MiteDex.pda.request {
    /**
     * @Description: 查询餐桌
     */
    public class TableRequest : BaseRequest {

        /// <summary>
        /// 餐桌号
        /// </summary>
        public string tableName { get; set; }
    }
}
