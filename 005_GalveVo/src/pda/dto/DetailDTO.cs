/*
 * Maps rows of the Detail table: one ordered item of an order, with its menu item, unit, price,
 * quantity, discount, notes, printer and income fields. The KDS services read and write this table
 * through raw SQL rather than through this class.
 */
using System;
using System.Linq.Expressions;
using SqlSugar;

namespace GalveVo.pda.dto
{
    //ID, OrderID, UkNO, AddNum, CatGoid, CategoryName, MenuID, MenuName, Unit, Price, Quantity, Discount, Amount, 
    //  Describe, OutTag, CookMode, PalmId, Type, IsPreOut,scsn,scna,otde,oddt,mnty,msid,smid,RecordUpdated,origdis,
    //  pretyp,odsrate,nottj,ccdt,tableid, addParentId,isAddIncome, addIncomeType, incomeValue, incomeAmount,spare1,
    //  titype,posid,borrowtime,multiOrderId,pkmechine, weight,spmenid,stockMenu,spstockMenu,spstockQuantity,takeFoodDetailId,urgentMenu

    [SugarTable("Detail")]
    public class DetailDTO
    {

        /// <summary>
        /// Generated by the database on insert, so new rows leave it unset.
        /// </summary>
        [SugarColumn(IsPrimaryKey = true, IsIdentity = true)]
        public int id { get; set; }
        /// <summary>
        /// Links the row to Orders.id. The KDS rush flow inserts copies of rows with this value
        /// negated.
        /// </summary>
        public int orderId { get; set; }
        public int addNum { get; set; }

        public int categoryId { get; set; }
        public string categoryname { get; set; }

        public int menuId { get; set; }
        public string menuname { get; set; }

        public string unit { get; set; }

        public decimal price { get; set; }
        public decimal quantity { get; set; }
        public decimal discount { get; set; }


        public decimal amount { get; set; }
        public string describe { get; set; }
        /// <summary>
        /// 划菜标识
        /// </summary>
        public int outTag { get; set; }
        public string cookMode { get; set; }
        public string palmId { get; set; }
        public int type { get; set; }
        public int isPreOut { get; set; }

        //厨打点单打印机
        public int scsn { get; set; }

        public string scna { get; set; }

        public string otde { get; set; }
        public string oddt { get; set; }

        public int mnty { get; set; }

        // 打印称号
        public int msid { get; set; }
        public int smid { get; set; }

        /// <summary>
        /// 负单标识
        /// </summary>
        public int recordUpdated { get; set; }

        public decimal origDis { get; set; }
        public string pretyp { get; set; }
        public decimal odsRate { get; set; }
        public int notTj { get; set; }
        public int tableId { get; set; }
        public int addParentId { get; set; }

        public int isAddIncome { get; set; }
         public int addIncomeType { get; set; }

        public decimal incomeValue { get; set; }
        public decimal incomeAmount { get; set; }
        public string spare1 { get; set; }
        public int tiChengType { get; set; }
        public int posId { get; set; }
        public string borrowTime { get; set; }

        //菜单项是否修改
        [SugarColumn(IsIgnore = true)]
        public int isModify { get; set; }
    }





}
