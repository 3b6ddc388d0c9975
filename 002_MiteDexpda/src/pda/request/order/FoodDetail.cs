namespace MiteDex.pda.request.order {
    /**
     * @Description: 请求类
     */
    public class FoodDetail {

        /// <summary>
        /// 菜品主键 
        /// 修改已下单的菜品数量必穿 行ID
        /// </summary>
        public string itemKey { get; set; }

        /// <summary>
        /// 0：未保存 1：已下订单 2： 
        /// </summary>
        public int itemType { get; set; }

        /// <summary>
        /// 菜品是否分批 1 0
        /// 当前字段存在时表示此次点餐此菜品是分批菜标识
        /// </summary>
        public string isBatching { get; set; }

        /// <summary>
        /// 菜品主键
        /// </summary>
        public string foodKey { get; set; }

        /// <summary>
        /// 菜品名称
        /// </summary>
        public string foodName { get; set; }

        /// <summary>
        /// 菜品名称别名
        /// </summary>
        public string foodAliasName { get; set; }

        /// <summary>
        /// 原始菜品数量
        /// </summary>
        public string originalNumber { get; set; }

        /// <summary>
        /// 菜品数量
        /// </summary>
        public decimal foodNumber { get; set; }

        /// <summary>
        /// 赠送菜品数量
        /// 所属菜品 数量
        /// </summary>
        public string foodSendNumber { get; set; }

        /// <summary>
        /// 菜品分类名称
        /// </summary>
        public string foodCategoryName { get; set; }

        /// <summary>
        /// 头图,用于前端显示
        /// </summary>
        public string imgePath { get; set; }

        /// <summary>
        /// 微信头图
        /// </summary>
        public string wechatImageNormal { get; set; }

        /// <summary>
        /// 微信头图
        /// </summary>
        public string wechatImageWide { get; set; }

        /// <summary>
        /// 原始单位
        /// </summary>
        public string unit { get; set; }

        /// <summary>
        /// 单位
        /// </summary>
        public string unitKey { get; set; }

        /// <summary>
        /// 辅助单位
        /// </summary>
        public string unitAdjuvant { get; set; }

        /// <summary>
        /// 辅助单位数量
        /// </summary>
        public string unitAdjuvantNumber { get; set; }

        /// <summary>
        /// 原始菜品单价
        /// </summary>
        public string originalPrice { get; set; }

        /// <summary>
        // * 菜品单价（生成订单时，只传菜品单价，不要传优惠价及实际价，
        // * 原因是加价要加在菜品单价）,同一传 foodprice
        /// </summary>
        public decimal foodProPrice { get; set; }
        /// <summary>
        /// * 优惠价（ 非必传，手工折扣大于0时必传）
        /// </summary>
        public decimal foodPayPrice { get; set; }

        /// <summary>
        /// * 会员价（ 非必传）
        /// </summary>
        public decimal foodVipPrice { get; set; }

        /// <summary>
        /// 脆弱菜的  比如需要等待时间
        /// </summary>
        public string batchingFoodTagIDs { get; set; }
        /// <summary>
        /// 分批菜的节点
        /// </summary>
        public string batchingFoodJson { get; set; }

        /// <summary>
        /// 点菜点击提醒的消息
        /// clickAlertMess
        /// </summary>
        public string clickAlertMess { get; set; }

        /// <summary>
        /// 是否是套餐
        /// </summary>
        public int isSetFood { get; set; }

        /// <summary>
        /// 是否是套餐下的菜品（isSetFood=1或isSetFood=0）
        /// </summary>
        public string isSFDetail { get; set; }


        /// <summary>
        ///  【当isTempFood=1时】传时价菜的名字，不传则取默认名称“时价菜”
        ///  时价菜的品类可以不传，pos系统会直接取时价分类
        ///  
        ///  是时价菜：0否 1 是
        /// </summary>
        public int isTempFood { get; set; }


        /// <summary>
        /// 折扣率
        /// </summary>
        public string foodDiscountRate { get; set; }
        
        /// <summary>
        /// 点菜是否需要法人确认 (0/1)  1=需要 0=不需要
        /// </summary>
        public decimal isNeedConfirmFoodNumber { get; set; }

        /// <summary>
        /// 单制菜多选时，设置此参数为1 其余菜品设置为0
        /// </summary>
        public decimal makingMethodIsMultiple { get; set; }

        /// <summary>
        /// 赠送原因（下单赠菜必传）
        /// </summary>
        public string sendReason { get; set; }
        /// <summary>
        /// 菜品备注（输入的菜品口味做法备注，例如微辣，大份）
        /// 非必传
        /// </summary>
        public string foodRemark { get; set; }

        /// <summary>
        /// 【修改的事偶必传   非必传的情况】
        /// 如果始终没查到                 “子菜变父菜”  信息 表示修改操作不是“子菜变父菜？”还希望后端下调接口者继续掌控这个判断
        /// 套餐明细 子菜 改造的父菜 此参数必传。但在修改数量的时候切勿传 因为修改数量的时候 是不能改变 是否套餐的属性 传了会造成此菜丢失
        /// 关于上述判断又识别不过来的话还有个决绝办法  先发送订单再修改订单 
        /// </summary>
        public string modifyReason { get; set; }


        /// <summary>
        /// 父菜品ID key
        /// </summary>
        public string parentFoodFromItemKey { get; set; }

        /// <summary>
        /// 此道菜品的优惠价格
        /// </summary>
        public string foodSetDetailProPrice { get; set; }

        /// <summary>
        /// 时价菜使用  butterfly砍菜  存放菜品并不在原订单   未点菜
        /// </summary>
        public string tempFoodCategory { get; set; }

        /// <summary>
        /// Value-type fields such as this decimal default to 0, so an unset field still holds 0
        /// rather than null.
        /// </summary>
        public decimal sumAmount { get; set; }

        /// <summary>
        /// 是否制作中  1 已制作 2 部分制作 3 未制作
        /// </summary>
        public int makeStatus { get; set; }

        /// <summary>
        /// 普通菜    2,特价菜  1 赠菜  4 分单菜
        /// </summary>
        public string foodSubType { get; set; }
        /// <summary>
        /// 折扣ID
        /// </summary>
        public string promotionID { get; set; }
        /// <summary>
        /// This is a separate key from promotionID and promotionIDLst, so setting one of the three
        /// leaves the others at their own values.
        /// </summary>
        public string vipPromotionID { get; set; }

        /// <summary>
        /// 折扣IDS
        /// </summary>
        public string promotionIDLst { get; set; }

        /// <summary>
        /// 折扣码
        /// </summary>
        public string promotionCode { get; set; }

        /// <summary>
        /// 菜品条码
        /// </summary>
        public string foodBarCode { get; set; }

        /// <summary>
        /// 是不是点的组合菜  1 是   0 不是
        /// </summary>
        public int isCombinedFood { get; set; }


        /// <summary>
        /// This is distinct from batchingFoodTagIDs above. They are two separate JSON keys, so
        /// filling one does not fill the other.
        /// </summary>
        public string batchingFoodTagID { get; set; }


        /// <summary>
        /// Held as a string like several amount fields here, so any value is sent exactly as it was
        /// set, with no decimal formatting applied.
        /// </summary>
        public string takeMoney { get; set; }
    }
}
