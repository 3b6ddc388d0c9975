/*
 * Serves the PDA's data download requests. A JSON parameter is parsed into a PdaRequest, the
 * device must already be registered, and the named table is loaded through BasicDataService and
 * wrapped in a DownResponse. Every outcome, including thrown exceptions, becomes a BaseResponse
 * rather than being propagated, so callers always get a reply. limitMenu follows the same pattern
 * for the sell-out list but does no device check.
 */
using EscortService.escort.common.web.response;
using EscortService.escort.service.pda.request;
using EscortService.escort.service.pda.response;
using EscortService.escort.service.pda.plugin;
using PosTunnel.pda.bo;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ToolsCommon.escort.util;

namespace EscortService.escort.service.pda
{
    public class DownLoadService
    {
        static DownLoadService()
        {
            LogUtil.init(MethodBase.GetCurrentMethod().DeclaringType);
        }


        public static BaseResponse downData(string param)
        {
            BaseResponse rvo = ResponseBuilder.fail("初始化");
            try
            {
                PdaRequest request = ConvertUtil.toObject<PdaRequest>(param);
                if (string.IsNullOrEmpty(request.device) || string.IsNullOrEmpty(request.tableName))
                {
                    rvo = ResponseBuilder.fail(ResponseCode.PARAM_IS_NULL, "参数不完整");
                    return rvo;
                }
                // Registration is checked by code through DeviceService. An unknown device gets
                // the same PARAM_IS_NULL code as missing fields, with a different message.
                if (DeviceService.query(request.device) == null)
                {
                    rvo = ResponseBuilder.fail(ResponseCode.PARAM_IS_NULL, "此设备未注册");
                    return rvo;
                }
                string error = "";                
                // Starts empty so that a loader reporting no error but returning null still yields
                // a success with size 0.
                List<Object> dataList = new List<Object>();
                // Table names are matched exactly and case-sensitively, so "Menu" falls through to
                // the PARAM_ERROR branch.
                if (request.tableName.Equals("category"))
                {
                    List<CategoryBO> categoryList = BasicDataService.getInstance().loadCategory(out error);
                    if (Assert.isBlank(error) && Assert.isNotNull(categoryList))
                    {
                        // ConvertAll only upcasts each element, so all five tables fit the same
                        // List<Object> payload.
                        dataList = categoryList.ConvertAll(it => it as Object);
                    }
                }
                else if (request.tableName.Equals("menu"))
                {
                    List<MenuBO> menuList = BasicDataService.getInstance().loadMenu(out error);
                    if (Assert.isBlank(error) && Assert.isNotNull(menuList))
                    {
                        dataList = menuList.ConvertAll(it => it as Object);
                    }
                }
                else if (request.tableName.Equals("annotateType"))
                {
                    List<AnnotateTypeBO> annotateTypeList = BasicDataService.getInstance().loadAnnotateType(out error);
                    if (Assert.isBlank(error) && Assert.isNotNull(annotateTypeList))
                    {
                        dataList = annotateTypeList.ConvertAll(it => it as Object);
                    }
                }
                else if (request.tableName.Equals("annotate"))
                {
                    List<AnnotateBO> annotateList = BasicDataService.getInstance().loadAnnotate(out error);
                    if (Assert.isBlank(error) && Assert.isNotNull(annotateList))
                    {
                        dataList = annotateList.ConvertAll(it => it as Object);
                    }
                }
                else if (request.tableName.Equals("menuNote"))
                {
                    List<MenuNoteBO> menuNoteList = BasicDataService.getInstance().loadMenuNote(out error);
                    if (Assert.isBlank(error) && Assert.isNotNull(menuNoteList))
                    {
                        dataList = menuNoteList.ConvertAll(it => it as Object);
                    }
                }
                else
                {
                    rvo = ResponseBuilder.fail(ResponseCode.PARAM_ERROR, "指定数据不存在:" + request.tableName);
                    return rvo;
                }
                // error holds whatever the chosen loader wrote through its out parameter. A
                // non-blank value discards any data and returns BUSINESS_ERROR with that text.
                if (Assert.isBlank(error))
                {
                    rvo = ResponseBuilder.succ(new DownResponse()
                    {
                        table = request.tableName
                        ,
                        size = dataList.Count
                        ,
                        data = dataList
                    });
                }
                else
                {
                    rvo = ResponseBuilder.fail(ResponseCode.BUSINESS_ERROR, error);
                }
            }
            catch (Exception ex)
            {
                // Parse failures and loader exceptions land here. The client gets a fixed message,
                // while the exception itself is only written to the log.
                rvo = ResponseBuilder.fail(ResponseCode.BUSINESS_ERROR, "下载数据接口异常");
                LogUtil.error("下载数据组装异常", ex);
            }
            return rvo;
        }



        /// <summary>
        /// 估清查询
        /// </summary>
        public static BaseResponse limitMenu(string param)
        {
            BaseResponse rvo = ResponseBuilder.fail("初始化");
            try
            {                
                string error = "";
                // Unlike downData, the request is not parsed here, so no device code or
                // registration is required.
                List<MenuBO> limitList = BasicDataService.getInstance().loadLimitMenu(out error);
                if (Assert.isBlank(error))
                {
                    // table is left unset here, and the list is passed directly as data. If the
                    // loader returns null with a blank error, reading Count throws and the catch
                    // below answers BUSINESS_ERROR.
                    rvo = ResponseBuilder.succ(new DownResponse()
                    {                        
                        size = limitList.Count
                        ,
                        data = limitList
                    });
                }
                else
                {
                    rvo = ResponseBuilder.fail(ResponseCode.BUSINESS_ERROR, error);
                }
            }
            catch (Exception ex)
            {
                rvo = ResponseBuilder.fail(ResponseCode.BUSINESS_ERROR, "估清数据接口异常");
                LogUtil.error("估清数据组装异常", ex);
            }
            return rvo;
        }
    }
}
