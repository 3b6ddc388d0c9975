/*
 * Maps the Tables table, one dining table per row, linked to a hall through hallId.
 */
using System;
using SqlSugar;

namespace GalveVo.kds.dto
{
    [Serializable]
    [SqlSugar.SugarTable("Tables")]
	public class KdsTableDTO
	{
		[SqlSugar.SugarColumn(IsPrimaryKey = true)]
        public int id { get; set; }
        public int hallId { get; set; }
		public string code { get; set; }
		public string name { get; set; }
		public string status { get; set; }
		/// <summary>
		/// The table type is stored in the tatyp column.
		/// </summary>
		[SqlSugar.SugarColumn(ColumnName = "tatyp")]
		public string type { get; set; }
		public int capacity { get; set; }
	}

}
