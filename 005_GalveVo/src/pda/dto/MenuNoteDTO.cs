/*
 * Maps rows of the CookMode table to menu notes. Each note links a menu item and an annotation
 * type with a type code and a value. No column is marked as the key.
 */
using System;
using System.Linq.Expressions;
using SqlSugar;

namespace GalveVo.pda.dto
{
    [Serializable]
    [SugarTable("CookMode")]
    public class MenuNoteDTO
    {
        public int noteId { get; set; }

        public int menuId { get; set; }

        public int annotateTypeId { get; set; }

        /// <summary>
        /// 备注类型[1、做法  2、口味3、金额件]
        /// </summary>
        public int aType { get; set; }

        public decimal aValue { get; set; }
    }



}
