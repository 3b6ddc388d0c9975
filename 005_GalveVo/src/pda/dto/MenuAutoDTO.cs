/*
 * Maps rows of the MenuAuto table: a menu item, its unit, a calculation mode, a quantity and a
 * plan number. No column is marked as the key.
 */
using System.Linq.Expressions;
using SqlSugar;

namespace GalveVo.pda.dto
{
    [SugarTable("MenuAuto")]
    public class MenuAutoDTO
    {
        public int menuId { get; set; }

        public string menuUnit { get; set; }

        public int calMode { get; set; }

        public decimal menuQuan { get; set; }


        public int autoPlan { get; set; }

    }
}
