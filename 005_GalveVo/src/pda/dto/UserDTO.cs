/*
 * Maps rows of the PeopleInfo table to staff logins: a work number as the key, a name, and a
 * secret held in the code column.
 */
using System;
using System.Linq.Expressions;
using SqlSugar;

namespace GalveVo.pda.dto
{
    [Serializable]
    [SugarTable("PeopleInfo")]
    public class UserDTO
    {
        /// <summary>
        /// The property code reads column workNum, while column code is read into pwd below, so the
        /// names cross over.
        /// </summary>
        [SugarColumn(ColumnName = "workNum",IsPrimaryKey =true)]
        public string code { get; set; }
        [SugarColumn(ColumnName = "name")]
        public string name { get; set; }
        
        [SugarColumn(ColumnName = "code")]
        public string pwd { get; set; }

    
    }
}
