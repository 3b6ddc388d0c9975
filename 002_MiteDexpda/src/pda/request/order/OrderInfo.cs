using MiteDex.pda.dto;
using System.Collections.Generic;

namespace MiteDex.pda.request.order {
    /// <summary>
    /// 订单信息
    /// </summary>
    public class OrderInfo {
        /// <summary>
        /// 普通单传空
        /// 结账单订单key必传。
        /// 追加单需传原订单key
        /// 修改菜品起始时间必须传 否则订单的起始时间还是一开台时间
        /// </summary>
        public string saasOrderKey { get; set; }

        /// <summary>
        /// 外卖订单必传
        /// 营业模式：1 堂食（标准 零 舍） 2 外卖 3 打包 4 宴席 5 企业消费
        /// </summary>
        public int bizModel { get; set; }

        /// <summary>
        /// 单据整体备注
        /// 非必传
        /// </summary>
        public string allFoodRemark { get; set; }

        /// <summary>
        /// 菜品
        /// </summary>
        public List<FoodDetail> foodLst { get; set; }

        /// <summary>
        /// 当天订单序号:创建订单时为站点流水号，追加菜品时取订单流水号
        /// </summary>
        public string saasOrderNo { get; set; }

        /// <summary>
        /// 订单备注
        /// 非必传
        /// </summary>
        public string saasOrderRemark { get; set; }

        /// <summary>
        /// 餐桌名称必传
        /// </summary>
        public string tableName { get; set; }

        /// <summary>
        /// 自取方式
        /// (10，堂食 20，骑手配送 30，顾客自提)，
        /// </summary>
        public string selfWay { get; set; }

        /// <summary>
        /// 订单来源10=机采，11=安卓服务，12=小程序，13=PAD，14=PC，15=扫码点餐
        /// </summary>
        public string channelKey { get; set; }

        /// <summary>
        /// 机采订单=1（pos机采） 其他根据枚举查
        /// </summary>
        public string channelName { get; set; }

        /// <summary>
        /// 渠道订单号，
        /// 例如美团外卖订单号：5937812942566*014376796432
        /// </summary>
        public string channelOrderKey { get; set; }

        /// <summary>
        /// 就餐类型(0,普通，1，外卖，2，微信外卖)
        /// </summary>
        public int orderSubType { get; set; }

        /// <summary>
        /// 人数
        /// 人数,pad端等其他渠道开台必传
        /// </summary>
        public int person { get; set; }


        /// <summary>
        /// 操作员工ID
        /// </summary>
        public string createBy { get; set; }

        /// <summary>
        /// 开始时间：业务日起始时间【必须准确】用于根据时间小项统计订单
        /// </summary>
        public string startTime { get; set; }

        /// <summary>
        /// 报表归属日 （非必传）
        /// </summary>
        public string reportDate { get; set; }

        /// <summary>
        /// 性别：0=未知，1=男，2=女
        /// </summary>

        public string userSex { get; set; }


        /// <summary>
        /// 员工餐(0否,1是)
        /// </summary>

        public int staffMealFlag { get; set; }


        /// <summary>
        /// crm支付渠道：（100-支付宝、200-美团、300-拉卡拉、400-大众点评、500-微信、600-百度、700优惠券、800-饿了么、900-其他项目，1000-IC资产）
        /// </summary>
        public int crmChannelID { get; set; }


        /// <summary>
        /// 内部使用 传1
        /// </summary>
        public int isRetail { get; set; }


        /// <summary>
        /// 能力开放
        /// result.submitDataRange == '2'仅前端存储  '1' 提交到数据库
        /// </summary>
        public int submitDataRange { get; set; }

        /// <summary>
        /// //若赠菜，则告知是历史单的赠菜 还是当前单的赠菜，12-美团(历史订单赠菜)、11-当前订单历史赠菜、10-pos自行赠菜；
        /// 当点菜赠菜操作传字段：timeNameStart
        /// 上述第一次标记打印之后，每次打印 或标记打印 ,都要传timeNameStart
        /// 退菜（父菜单退时候不用传，暂时止子菜单需要传）操作、加订单备注操作不用传；
        /// </summary>
        public string timeNameStart { get; set; }

        /// <summary>
        /// 如果是外卖订单,deliveryTime必填，值1 1分钟后 2 2分钟 以此类推  6-配餐前30分钟 7-配餐前40分钟 8配餐前50分钟 9配餐前60分钟（可以累加，就递增）
        /// </summary>
        public int deliveryTime { get; set; }
    }
}
