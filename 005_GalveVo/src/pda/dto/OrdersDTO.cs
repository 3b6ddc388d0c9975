/*
 * Maps rows of the Orders table: one order with its hall, table, time, amounts, discount, payment
 * state, staff fields and several extra payment and source fields. The KDS order services query
 * and update this table through raw SQL that uses these column names. In that SQL, isPayoff limits
 * results to unpaid orders, tableId joins Tables and hallId joins Hall. Most fields are plain
 * column copies with no logic attached.
 */
using System.Linq.Expressions;
using SqlSugar;

namespace GalveVo.pda.dto
{
    [SugarTable("Orders")]
    public class OrdersDTO
    {
        //STAID, ID, OrderDateTime, CheckOutDateTime, HallId, TableId, PeopleNum, FactAmount, Amount, 
        //  DiscountType, Discount, PalmId, Describe, OptMan, IsModify, IsPayoff, PrintLanguage, InvoicePoundage, InvoiceAmount,
        //  ndam, dsam, addfee, payway, op, billcode, type, directdsamount, hborderid, oddment , giftCouponParValue,
        //  aodptag , waiter, chWaiter, pji , tipa , RecordUpdated , orcd, hcam, zsam , mdam , ljam , tcam,spam1,spam2,spam3,spare1,spare2,spare3,customerId,
        //  iscount,alldiscount,ordertype,cardid,codepath,newid,yxtype,customertype,ssAmount,nonssAmount,ordermemo,orderLabel,receiveCash,receiveQrCode

        [SugarColumn(IsPrimaryKey = true, IsIdentity = true)]
        public int id { get; set; }
        public int stationId { get; set; }
        /// <summary>
        /// Held as a string, not as a DateTime, so callers parse it themselves if they need a date
        /// value. The KDS order query returns it as dishTime.
        /// </summary>
        public string orderDateTime { get; set; }
        public string checkOutDateTime { get; set; }
        /// <summary>
        /// Joined to hall.id when the KDS rush step builds its printed order label.
        /// </summary>
        public int hallId { get; set; }
        /// <summary>
        /// The KDS order query joins this to Tables.id to get the table's name, status and type.
        /// </summary>
        public int tableId { get; set; }
        public int peopleNum { get; set; }
        public decimal factAmount { get; set; }
        public decimal amount { get; set; }
        public int discountType { get; set; }
        public decimal discount { get; set; }
        public string palmId { get; set; }
        public string describe { get; set; }
        public string optMan { get; set; }
        public int isModify { get; set; }

        /// <summary>
        /// The KDS order query selects only rows where this is 0.
        /// </summary>
        public int isPayoff { get; set; }

        public string printLanguage { get; set; }
        public decimal invoicePoundage { get; set; }
        public decimal invoiceAmount { get; set; }
        public decimal ndamount { get; set; }
        public decimal dsamount { get; set; }
        public decimal addfee { get; set; }
        public string payway { get; set; }
        public string op { get; set; }
        public string billcode { get; set; }
        public string type { get; set; }
        public decimal directDsamount { get; set; }
        public string hborderId { get; set; }
        public decimal oddment { get; set; }
        public decimal giftCouponParValue { get; set; }
        public int aodptag { get; set; }
        public string waiter { get; set; }
        public string chWaiter { get; set; }
        public int pji { get; set; }
        public int tipa { get; set; }
        public int recordUpdated { get; set; }
        public string orcd { get; set; }
        public decimal hcam { get; set; }
        public decimal zsam { get; set; }
        public decimal mdam { get; set; }
        public decimal ljam { get; set; }
        public decimal tcam { get; set; }

        //第三方账户自定义支付方式
        public decimal spam1 { get; set; }
        public decimal spam2 { get; set; }
        public decimal spam3 { get; set; }

        //招行账户信息
        public string spare1 { get; set; }
        //自助机订单数据
        public string spare2 { get; set; }
        //自助机退款数据
        public string spare3 { get; set; }
        //任客CRM建档时会员卡代号
        public string customerId { get; set; }


        //已超帐
        public int isCount { get; set; }
        //已全单优惠
        public string alldiscount { get; set; }
        //订单类别  wx--微信点餐；jcgg--叫餐广告；dycc--多次点菜；zzdy--自助打印；db--打包；qx--取消
        public string orderTtype { get; set; }
        //订单未用
        public string cardid { get; set; }
        //订单未用
        public string codePath { get; set; }
        //订单数据序号
        public int newid { get; set; }
        //字典表餐饮物流来源名称
        public string yxtype { get; set; }
        //客户类型
        public string customerType { get; set; }
        //订单历史转存时已结算金额（有微商平台类型v平台不能通过sGroup字段找到）
        public decimal ssamount { get; set; }
        //订单历史转存时未结算金额
        public decimal nonSsamount { get; set; }
        //订单单据备注
        public string orderMemo { get; set; }
    }
}
