/*
 * Fetches the food list and the note list from the HTTP backend. It turns them into DTO lists and
 * lookup dictionaries and keeps the results in static tuples that act as a shared cache.
 * httpLoadFood and httpLoadNote post again only when at least 30 seconds have passed since their
 * last successful load; otherwise they hand back the cached tuple. A successful food load also
 * refreshes the notes. The analysis methods fill a new tuple completely and then assign it to the
 * cache field in one step. makingNote bypasses the cache, posts the food request again and returns
 * making-method annotations with duplicate names removed.
 */
using System;
using System.Collections.Generic;
using MiteDex.pda.dto;
using MiteDex.pda.request;
using MiteDex.pda.response;
using MiteDex.pda.response.food;
using MiteDex.pda.response.note;
using MiteDex.pda.util;
using static MiteDex.pda.util.MoreTuple;
using PosTunnel.pda.bo;
using ToolsCommon.escort.util;

namespace MiteDex.pda.service
{
    public class FoodHttpService
    {
        //(菜品大类列表,菜品列表,做法列表,菜品字典)
        private static FourTuple<List<CategoryDTO>, List<MenuDTO>, List<MenuNoteDTO>,
            Dictionary<string, FoodItem>> cacheFoodTuple =
            new FourTuple<List<CategoryDTO>, List<MenuDTO>, List<MenuNoteDTO>,
                Dictionary<string, FoodItem>>();

        //(备注列表,备注字典【备注类型_备注名称,备注】,备注项字典)
        private static ThreeTuple<List<AnnotateDTO>, Dictionary<string, AnnotateDTO>, Dictionary<string, NoteItem>> cacheNoteTuple =
            new ThreeTuple<List<AnnotateDTO>, Dictionary<string, AnnotateDTO>, Dictionary<string, NoteItem>>();

        /// <summary>
        /// Shared refresh interval in seconds for both caches. timeout compares the elapsed time
        /// against it with &gt;=, so exactly 30 seconds already counts as stale.
        /// </summary>
        private static int second = 30; // 30秒超时
        /// <summary>
        /// Both timestamps start 30 seconds in the past, so the first httpLoadFood or httpLoadNote
        /// call already sees a stale cache and fetches. They move forward only after a successful
        /// parse, so a failed request leaves the cache stale and the next call tries again.
        /// </summary>
        private static DateTime foodBeforeTime = DateTime.Now.AddSeconds(-second),
                               noteBeforeTime = DateTime.Now.AddSeconds(-second);

        static FoodHttpService()
        {
            // Registers this type with LogUtil in the static constructor, before any of its
            // methods log.
            LogUtil.init(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        }

        /// <summary>
        /// Decides whether a cache is stale. Example: a beforeTime 12 seconds ago gives 12 &lt; 30,
        /// so false and the cache is reused; 45 seconds ago gives true. Duration() takes the
        /// absolute value, so a timestamp in the future also counts by its distance from now.
        /// </summary>
        private static bool timeout(DateTime beforeTime)
        {
            String error = "";
            // Every staleness check first runs the default login. Its error is dropped here, so a
            // failed login only shows up when the following request fails.
            PeopleService.httpDefaultLogin(out error);
            TimeSpan ts = DateTime.Now.Subtract(beforeTime).Duration();
            return ts.TotalSeconds >= second;
        }

        /// <summary>
        /// Returns the note cache, refreshing it first when it is stale. On a network, response or
        /// parse failure, error is set and the previous cached tuple is still returned, so callers
        /// must check error to know whether the data is fresh.
        /// </summary>
        public static ThreeTuple<List<AnnotateDTO>, Dictionary<string, AnnotateDTO>, Dictionary<string, NoteItem>>
            httpLoadNote(out string error)
        {
            error = "";
            try
            {
                if (timeout(noteBeforeTime))
                {
                    BaseRequest request = new BaseRequest();
                    string cnt = HttpUtil.getInstance().post(ConstantUrl.buildUrl(ConstantUrl.NOTE), request, out error);
                    // The body is parsed only when post reported no error.
                    if (Assert.isBlank(error))
                    {
                        BaseResponse<NoteData> response = ConvertUtil.toObject<BaseResponse<NoteData>>(cnt);
                        // Both the success flag and the SUCCESS code must hold. Otherwise the
                        // server message becomes the error, and the cache and timestamp stay
                        // unchanged.
                        if (response.success && response.code.Equals(ResponseCode.SUCCESS))
                        {
                            analysisNote(response.data);
                            // The timestamp is set after analysisNote, so an exception during
                            // analysis leaves the cache stale and the next call retries.
                            noteBeforeTime = DateTime.Now;
                        }
                        else
                        {
                            error = response.msg;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                error = "拉取注释异常";
                LogUtil.error("拉取注释数据异常", e);
            }

            return cacheNoteTuple;
        }

        /// <summary>
        /// Rebuilds the note data from the records into a list and two dictionaries. The
        /// collections are filled before the tuple is assigned to cacheNoteTuple. If records is
        /// null, the cache becomes a new tuple with none of its members assigned.
        /// </summary>
        private static void analysisNote(NoteData noteData)
        {
            ThreeTuple<List<AnnotateDTO>, Dictionary<string, AnnotateDTO>, Dictionary<string, NoteItem>> tuple =
                new ThreeTuple<List<AnnotateDTO>, Dictionary<string, AnnotateDTO>, Dictionary<string, NoteItem>>();
            List<NoteItem> noteItems = noteData.records;
            if (Assert.isNotNull(noteItems))
            {
                List<AnnotateDTO> annotateDtos = new List<AnnotateDTO>();
                Dictionary<string, AnnotateDTO> annotateDic = new Dictionary<string, AnnotateDTO>();
                Dictionary<string, NoteItem> noteItemDic = new Dictionary<string, NoteItem>();
                foreach (NoteItem item in noteItems)
                {
                    AnnotateDTO annotateDto = ConvertUtil.toObject<AnnotateDTO>(item);
                    // Note types above 30 are dropped entirely and appear in none of the three
                    // collections.
                    if (annotateDto.notesType > 30)
                    {
                        continue;
                    }

                    // Type 10 is stored as 0, which changes both the keys and the type ids.
                    // Example: notesType 10 with name X is keyed 0_X, while type 20 with name X
                    // stays 20_X, the form FoodService.convertMenuNote looks up.
                    annotateDto.notesType = annotateDto.notesType == 10 ? 0 : annotateDto.notesType;
                    annotateDtos.Add(annotateDto);
                    // Duplicate type and name keys overwrite, so the last such record wins in the
                    // dictionary while the list keeps every record.
                    annotateDic[string.Format("{0}_{1}", annotateDto.notesType, annotateDto.notesName)] = annotateDto;
                    // Keyed by the raw record's itemID; when an itemID repeats, the last record is
                    // kept.
                    noteItemDic[item.itemID] = item;
                }

                tuple.first = annotateDtos;
                tuple.second = annotateDic;
                tuple.third = noteItemDic;
            }

            cacheNoteTuple = tuple;
        }

        /// <summary>
        /// Returns the food cache, refreshing it first when it is stale. Like httpLoadNote, it
        /// returns the old cache alongside the error when a refresh fails.
        /// </summary>
        public static FourTuple<List<CategoryDTO>, List<MenuDTO>, List<MenuNoteDTO>,
                    Dictionary<string, FoodItem>>
            httpLoadFood(out string error)
        {
            error = "";
            try
            {
                if (timeout(foodBeforeTime))
                {
                    BaseRequest request = new BaseRequest();
                    string cnt = HttpUtil.getInstance().post(ConstantUrl.buildUrl(ConstantUrl.FOOD), request, out error);
                    if (Assert.isBlank(error))
                    {
                        BaseResponse<FoodData> response = ConvertUtil.toObject<BaseResponse<FoodData>>(cnt);
                        if (response.success && response.code.Equals(ResponseCode.SUCCESS))
                        {
                            analysisFood(response.data);
                            foodBeforeTime = DateTime.Now;
                            // After a successful food refresh the notes are refreshed too, and
                            // this overwrites error. The caller therefore sees the note refresh
                            // result, even though the food cache has already been replaced.
                            httpLoadNote(out error);
                        }
                        else
                        {
                            error = response.msg;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                error = "拉取菜品异常";
                LogUtil.error("拉取菜品数据异常", e);
            }

            return cacheFoodTuple;
        }

        /// <summary>
        /// Flattens food records into categories and menus without duplicates, the making-method
        /// details of each menu, and a code-to-record dictionary. It then assigns the finished
        /// tuple to cacheFoodTuple.
        /// </summary>
        private static void analysisFood(FoodData foodData)
        {
            FourTuple<List<CategoryDTO>, List<MenuDTO>, List<MenuNoteDTO>, Dictionary<string, FoodItem>>
                tuple =
                    new FourTuple<List<CategoryDTO>, List<MenuDTO>, List<MenuNoteDTO>, Dictionary<string, FoodItem>>();
            List<FoodItem> records = foodData.records;
            if (Assert.isNotNull(records))
            {
                List<CategoryDTO> categoryDtos = new List<CategoryDTO>();
                Dictionary<string, CategoryDTO> categoryDic = new Dictionary<string, CategoryDTO>();
                List<MenuDTO> menuDtos = new List<MenuDTO>();
                Dictionary<string, MenuDTO> menuDic = new Dictionary<string, MenuDTO>();
                List<MenuNoteDTO> noteDtos = new List<MenuNoteDTO>();
                Dictionary<string, FoodItem> foodDic = new Dictionary<string, FoodItem>();

                foreach (FoodItem item in records)
                {
                    string cateCode = item.foodCategoryCode;
                    string menuCode = item.foodCode;
                    CategoryDTO categoryDto = ConvertUtil.toObject<CategoryDTO>(item);
                    MenuDTO menuDto = ConvertUtil.toObject<MenuDTO>(item);
                    // Categories are deduplicated by foodCategoryCode. The first record with a
                    // given code supplies its CategoryDTO, and the list keeps first-seen order.
                    if (!categoryDic.ContainsKey(cateCode))
                    {
                        categoryDtos.Add(categoryDto);
                        categoryDic[cateCode] = categoryDto;
                    }

                    // Menus are deduplicated by foodCode, and making-method details are collected
                    // only from a menu's first record. Example: two records with foodCode A add
                    // A's details once.
                    if (!menuDic.ContainsKey(menuCode))
                    {
                        // Each detail is stamped with the menu code, so entries in the flat note
                        // list can be traced back to their menu.
                        List<MakingGroupDTO> makingGroups =
                            ConvertUtil.toObject<List<MakingGroupDTO>>(menuDto.makingMethodGroupList);
                        if (Assert.isNotNull(makingGroups))
                        {
                            foreach (MakingGroupDTO group in makingGroups)
                            {
                                List<MenuNoteDTO> detailList = group.detailList;
                                if (Assert.isNotNull(detailList))
                                {
                                    foreach (MenuNoteDTO detail in detailList)
                                    {
                                        detail.menuId = menuCode;
                                        noteDtos.Add(detail);
                                    }
                                }
                            }
                        }

                        menuDtos.Add(menuDto);
                        menuDic[menuCode] = menuDto;
                    }

                    // Unlike the menu list, this dictionary takes every record, so the last record
                    // with a given foodCode wins.
                    foodDic[menuCode] = item;
                }

                tuple.first = categoryDtos;
                tuple.second = menuDtos;
                tuple.third = noteDtos;
                tuple.fourth = foodDic;
            }

            cacheFoodTuple = tuple;
        }

        /// <summary>
        /// 组装做法
        /// </summary>
        /// <param name="error"></param>
        /// <returns></returns>
        public static List<AnnotateBO> makingNote(out string error)
        {
            error = "";
            // Posts the food request on every call. It ignores both caches and the timestamps and
            // does no default-login check first.
            List<AnnotateBO> annotateBos = new List<AnnotateBO>();
            try
            {
                BaseRequest request = new BaseRequest();
                string cnt = HttpUtil.getInstance().post(ConstantUrl.buildUrl(ConstantUrl.FOOD), request, out error);
                if (Assert.isBlank(error))
                {
                    BaseResponse<FoodData> response = ConvertUtil.toObject<BaseResponse<FoodData>>(cnt);
                    if (response.success && response.code.Equals(ResponseCode.SUCCESS))
                    {
                        List<FoodItem> foodItems = response.data.records;
                        // An empty record list returns the empty result with no error.
                        if (Assert.isEmpty(foodItems))
                        {
                            return annotateBos;
                        }

                        // Making methods are deduplicated by notesName across all menus. The first
                        // occurrence fixes the price type and value, and later details with the
                        // same name are skipped.
                        Dictionary<String, AnnotateBO> makings = new Dictionary<string, AnnotateBO>();
                        foreach (FoodItem foodItem in foodItems)
                        {
                            MenuDTO menu = ConvertUtil.toObject<MenuDTO>(foodItem);
                            if (Assert.isNull(menu))
                            {
                                continue;
                            }

                            List<MakingGroupDTO> groups = ConvertUtil.toObject<List<MakingGroupDTO>>(menu.makingMethodGroupList);
                            if (Assert.isNull(groups))
                            {
                                continue;
                            }

                            foreach (MakingGroupDTO group in groups)
                            {
                                List<MenuNoteDTO> notes = group.detailList;
                                if (Assert.isNull(notes))
                                {
                                    continue;
                                }

                                foreach (MenuNoteDTO note in notes)
                                {
                                    if (makings.ContainsKey(note.notesName))
                                    {
                                        continue;
                                    }

                                    // The note name serves as the id, and the type id is 20, the
                                    // making-method type in FoodService.filterNoteType. A null
                                    // addPriceType becomes an empty string.
                                    AnnotateBO annotateBo = new AnnotateBO
                                    {
                                        id = note.notesName,
                                        name = note.notesName,
                                        annotateTypeId = "20",
                                        type = note.addPriceType ?? "",
                                        value = note.addPriceValue
                                    };
                                    annotateBos.Add(annotateBo);
                                    makings[note.notesName] = annotateBo;
                                }
                            }
                        }
                    }
                    else
                    {
                        error = response.msg;
                    }
                }
            }
            catch (Exception e)
            {
                // On an exception, the list built so far is still returned along with the error.
                error = "拉取菜品异常";
                LogUtil.error("拉取菜品数据异常", e);
            }

            return annotateBos;
        }
    }
}
