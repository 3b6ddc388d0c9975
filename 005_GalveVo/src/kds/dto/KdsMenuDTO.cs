/*
 * Maps the menu table, where each dish row carries up to three price and unit pairs.
 */
using SqlSugar;
using System;

namespace GalveVo.kds.dto
{
    [Serializable]
    [SqlSugar.SugarTable("menu")]
    public class KdsMenuDTO
    {
        [SqlSugar.SugarColumn(IsPrimaryKey = true)]
        public int id { get; set; }

        public string name { get; set; }

        public int categoryId { get; set; }

        /// <summary>
        /// Each price has its own unit column alongside it: price1 with unit1, price2 with unit2,
        /// price3 with unit3.
        /// </summary>
        public decimal price1 { get; set; }

        public string unit1 { get; set; }

        public decimal price2 { get; set; }

        public string unit2 { get; set; }

        public decimal price3 { get; set; }

        public string unit3 { get; set; }

        public decimal quantity { get; set; }
    }
}
