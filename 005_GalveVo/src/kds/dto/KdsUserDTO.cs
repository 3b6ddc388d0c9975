/*
 * Maps the PeopleInfo table, keyed on its workNum column.
 */
using SqlSugar;
using System;

namespace GalveVo.kds.dto
{
    [Serializable]
    [SqlSugar.SugarTable("PeopleInfo")]
    public class KdsUserDTO
    {
        /// <summary>
        /// The code property reads the workNum column.
        /// </summary>
        [SqlSugar.SugarColumn(ColumnName = "workNum", IsPrimaryKey = true)]
        public string code { get; set; }

        [SqlSugar.SugarColumn(ColumnName = "name")]
        public string name { get; set; }

        /// <summary>
        /// The pwd property reads the column named code.
        /// </summary>
        [SqlSugar.SugarColumn(ColumnName = "code")]
        public string pwd { get; set; }
    }
}
