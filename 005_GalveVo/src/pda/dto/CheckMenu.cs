using System.Linq.Expressions;
using SqlSugar;

namespace GalveVo.pda.dto
{
    /// <summary>
    /// 查询菜品
    /// This class carries no SugarTable attribute, so it maps no table by itself.
    /// </summary>
    public class CheckMenu
    {
        //类别;menuId,menuName,categoryId,categoryName
        //价格（基本单位）;price1,unit1,price2,unit2,price3,unit3,quantity
        //菜品状态(0、正常 1、已沽清 2、已停售)
        //厨打点单打印机;scsn,scna
        // 毛利(进货价最高值与最低值之间)
        public int menuId { get; set; }
        public string menuName { get; set; }

        public int categoryId { get; set; }
        public string categoryName { get; set; }

        /// <summary>
        /// The same three price/unit pairs as MenuDTO, each price belonging to the unit with the
        /// same number. Only the prices are decimal; the units are text.
        /// </summary>
        public decimal price1 { get; set; }
        public string unit1 { get; set; }

        public decimal price2 { get; set; }
        public string unit2 { get; set; }

        public decimal price3 { get; set; }
        public string unit3 { get; set; }

        public decimal quantity { get; set; }

        public int scsn { get; set; }
        public string scna { get; set; }

        /// <summary>
        /// 毛利率
        /// </summary>
        public string profitrate { get; set; }

        /// <summary>
        /// 计算毛利的进货价
        /// </summary>
        public decimal eprofit1 { get; set; }
        /// <summary>
        /// 计算毛利的进货价
        /// </summary>
        public decimal eprofit2 { get; set; }
        /// <summary>
        /// 计算毛利的进货价
        /// </summary>
        public decimal eprofit3 { get; set; }
    }
}
