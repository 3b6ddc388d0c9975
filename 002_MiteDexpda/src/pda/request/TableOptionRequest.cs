namespace MiteDex.pda.request {
    /// <summary>
    /// 餐台操作请求类
    /// </summary>
    public class TableOptionRequest : BaseRequest {
        /// <summary>
        /// 操作类型：
        /// KT 开台
        /// JC 并台 
        /// YT 移台
        /// TZLK 直接基价入库(直接厨打已下单数据：当前开台明细+新下单数据)
        /// PlatIn 平台IN
        /// </summary>
        public string actionType { get; set; }

        /// <summary>
        /// 用餐人数
        /// 1~99
        /// </summary>
        public int person { get; set; }

        /// <summary>
        /// 备注（非必传）
        /// </summary>
        public string saasOrderRemark { get; set; }

        /// <summary>
        /// 在移台和并台时使用(录入原始餐台)
        /// </summary>
        public string fromTableName { get; set; }

        /// <summary>
        /// 用餐来源码（非必传）：主要用于区分餐桌来源，主要用于区分是否绑定终端，例如：扫码用餐绑定的是手机ID、PAD扫码下单绑定的是PAD本身以及线上外卖类订单没有餐台
        /// </summary>
        public string empCode { get; set; }

        /// <summary>
        /// 就餐类型：0=普通，1=外卖，2=微信外卖
        /// </summary>
        public int orderSubType { get; set; }

        /// <summary>
        /// 订单来源10=机采，11=安卓服务，12=小程序，13=PAD，14=PC，15=扫码点餐
        /// </summary>
        public string channelKey { get; set; }

        /// <summary>
        /// 机采订单=1（pos机采） 其他根据枚举查 枚举ChannelNameEnum里
        /// </summary>
        public string channelName { get; set; }

        /// <summary>
        /// 性别0=未知，1=男，2=女
        /// </summary>
        public int userSex
        {
            // This is an int here but a string in OrderInfo, so the same sex code is sent as a
            // JSON number here and as text there.
            get;set;
        }
    }
}
