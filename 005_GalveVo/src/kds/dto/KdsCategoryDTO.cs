/*
 * Maps rows of the Category table, keyed by id, to a category id and name.
 */
using SqlSugar;
using System;

namespace GalveVo.kds.dto
{
    [Serializable]
    [SugarTable("Category")]
    public class KdsCategoryDTO
    {
        [SugarColumn(IsPrimaryKey = true)]
        public int id{get;set;}
        
        public string name {get;set;}
    }
}
