/*
 * Reads annotation types, annotations and menu notes from the database and converts the DTO rows
 * to BO lists with ConvertUtil. Each query uses a fresh client from DbHelper, which the using
 * block disposes afterwards. When no client is obtained, the methods return an empty list or
 * dictionary rather than null. groupMenuNote reads the same menu-note rows as queryMenuNote but
 * groups them by menuId through the private convert.
 */
using GalveVo.database;
using GalveVo.pda.dto;
using PosTunnel.pda.bo;
using System.Collections.Generic;
using System.Linq;
using ToolsCommon.escort.util;
namespace GalveVo.pda.service
{
    public class AnnotateService
    {
        static AnnotateService()
        {
            // Runs once, before the class is first used, and hands this class's type to LogUtil.
            LogUtil.init(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        }
        /// <summary>
        /// 查询注释类别
        /// </summary>
        /// <returns></returns>
        public static List<AnnotateTypeBO> queryAnnotateType()
        {
            using (SqlSugar.SqlSugarClient client = DbHelper.getInstance())
            {
                if (Assert.isNotNull(client))
                {
                    return ConvertUtil.toObject<List<AnnotateTypeBO>>(client.Queryable<AnnotateTypeDTO>().ToList());
                }
            }
            // Reached only when the client is null; an exception thrown by the query itself passes
            // on to the caller.
            return new List<AnnotateTypeBO>();
        }
        /// <summary>
        /// 查询注释
        /// </summary>
        /// <returns></returns>
        public static List<AnnotateBO> queryAnnotate()
        {
            using (SqlSugar.SqlSugarClient client = DbHelper.getInstance())
            {
                if (Assert.isNotNull(client))
                {
                    return ConvertUtil.toObject<List<AnnotateBO>>(client.Queryable<AnnotateDTO>().ToList());
                }
            }
            return new List<AnnotateBO>();
        }

        public static Dictionary<string, List<MenuNoteBO>>  groupMenuNote()
        {
            using (SqlSugar.SqlSugarClient client = DbHelper.getInstance())
            {
                var noteGroups = new Dictionary<string ,List<MenuNoteBO>>();
                if (Assert.isNotNull(client))
                {
                    // When the client is null, the empty dictionary created above is returned
                    // unchanged.
                    noteGroups = convert(ConvertUtil.toObject<List<MenuNoteBO>>(client.Queryable<MenuNoteDTO>().ToList()));
                }
                return noteGroups;
            }
        }

        public static List<MenuNoteBO> queryMenuNote()
        {
            using (SqlSugar.SqlSugarClient client = DbHelper.getInstance())
            {
                if (Assert.isNotNull(client))
                {
                    return ConvertUtil.toObject<List<MenuNoteBO>>(client.Queryable<MenuNoteDTO>().ToList());
                }
            }
            return new List<MenuNoteBO>();
        }

        /// <summary>
        /// Groups notes by menuId and keeps their row order within each group. For notes with
        /// menuId 5, 7, 5 the result is {5: [first, third], 7: [second]}. An empty list gives an
        /// empty dictionary, and a null menuId makes ContainsKey throw.
        /// </summary>
        private static Dictionary<string, List<MenuNoteBO>> convert(List<MenuNoteBO> list)
        {
            var notes = new Dictionary<string, List<MenuNoteBO>>();
            foreach (var it in list)
            {
                var key = it.menuId;
                if (Assert.isNotNull(notes))
                {
                    var newNs = new List<MenuNoteBO>();
                    if (notes.ContainsKey(key))
                    {
                        // Takes the existing list, so the Add below extends it in place and the
                        // reassignment stores the same list again.
                        newNs = notes[key];
                    }
                    newNs.Add(it);
                    notes[key] = newNs;
                }
            }
            return notes;
        }

    }
}
