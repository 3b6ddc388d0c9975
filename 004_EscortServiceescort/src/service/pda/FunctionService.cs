/*
 * Handles the PDA's device-level calls: registering a device, returning its configuration,
 * reporting the current app version, logging a user in and accepting uploaded log archives. Each
 * entry point takes the raw request string, parses it into a PdaRequest, validates the device code
 * and builds a BaseResponse. Exceptions are caught and answered with BUSINESS_ERROR, and the
 * finally block logs the serialized response on every path, early returns included. Registration
 * and configuration both attach the shared PdaHome record from HomeService to the device before
 * returning it.
 */
using System;
using System.IO;
using System.Reflection;
using EscortService.escort.service.pda.request;
using EscortService.escort.service.pda.response;
using EscortService.escort.service.pda.plugin;
using EscortService.escort.service.model.pda;
using EscortService.escort.service.model.system;
using EscortService.escort.service.system;
using EscortService.escort.common.web.response;
using EscortService.escort.constant;
using PosTunnel.pda.bo;
using ToolsCommon.escort.util;

namespace EscortService.escort.service.pda
{
    /// <summary>
    /// 功能服务
    /// </summary>
    public class FunctionService
    {
        static FunctionService()
        {
            LogUtil.init(MethodBase.GetCurrentMethod().DeclaringType);
        }


        /// <summary>
        /// 注册设备
        /// </summary>
        public static BaseResponse enrollDevice(string param)
        {
            BaseResponse rvo = ResponseBuilder.fail("初始化");
            try
            {
                PdaRequest request = ConvertUtil.toObject<PdaRequest>(param);
                if (string.IsNullOrEmpty(request.device))
                {
                    rvo = ResponseBuilder.fail(ResponseCode.PARAM_IS_NULL, "设备编码不能为空");
                    return rvo;
                }
                // A device already on record skips the seat check entirely, so re-enrolling an
                // existing code always succeeds and never uses up a seat.
                PdaDevice device = DeviceService.query(request.device);
                if (device == null)
                {
                    // count is the number of registered devices and num is the PDA allowance read
                    // from ShopService. Registration needs num to be strictly greater than count:
                    // with num 5 and count 4 the fifth device is saved, and with count 5 it is
                    // refused.
                    int count = DeviceService.totalNum();
                    int num = EscortService.escort.service.system.ShopService.moduleUseNum(EscortService.escort.constant.ModuleType.PDA);
                    if (num > count)
                    {                        
                        device = new EscortService.escort.service.model.pda.PdaDevice() { code = request.device };
                        // saveOrUpdate returns the same object with id set from the insert, so the
                        // response carries the new database id.
                        device = DeviceService.saveOrUpdate(device);
                    }
                    else
                    {
                        rvo = EscortService.escort.common.web.response.ResponseBuilder.fail(EscortService.escort.common.web.response.ResponseCode.BUSINESS_FAIL, "设备注册点数已用完");
                        return rvo;
                    }
                }
                // config is filled on every call from the single PdaHome row. The device therefore
                // gets the current shared settings rather than anything stored per device.
                device.config = HomeService.query();
                rvo = ResponseBuilder.succ(device);
            }
            catch (Exception ex)
            {
                rvo = ResponseBuilder.fail(ResponseCode.BUSINESS_ERROR, "设备注册接口异常");
                LogUtil.error("设备注册异常", ex);
            }
            finally
            {
                LogUtil.info("设备注册接口：" + ConvertUtil.toString(rvo));
            }
            return rvo;
        }


        /// <summary>
        /// 配置查询
        /// </summary>
        public static BaseResponse loadConfig(string param)
        {
            BaseResponse rvo = ResponseBuilder.fail("初始化");
            try
            {
                PdaRequest request = ConvertUtil.toObject<PdaRequest>(param);
                if (string.IsNullOrEmpty(request.device))
                {
                    rvo = ResponseBuilder.fail(ResponseCode.PARAM_IS_NULL, "设备编码不能为空");
                    return rvo;
                }
                PdaDevice device = DeviceService.query(request.device);
                // Unlike enrollDevice, this call does not register an unknown code; it refuses it
                // with BUSINESS_FAIL.
                if (device == null)
                {
                    rvo = ResponseBuilder.fail(ResponseCode.BUSINESS_FAIL, "设备信息不存在");
                    return rvo;
                }
                device.config = HomeService.query();
                rvo = ResponseBuilder.succ(device);
            }
            catch (Exception ex)
            {
                rvo = ResponseBuilder.fail(ResponseCode.BUSINESS_ERROR, "设备配置接口异常");
                LogUtil.error("设备配置异常", ex);
            }
            finally
            {
                LogUtil.info("设备配置接口：" + ConvertUtil.toString(rvo));
            }
            return rvo;
        }


        /// <summary>
        /// 版本查询
        /// </summary>
        public static BaseResponse checkVersion(string param)
        {
            BaseResponse rvo = ResponseBuilder.fail("初始化");
            try
            {
                PdaRequest request = ConvertUtil.toObject<PdaRequest>(param);
                if (string.IsNullOrEmpty(request.device))
                {
                    rvo = ResponseBuilder.fail(ResponseCode.PARAM_IS_NULL, "设备编码不能为空");
                    return rvo;
                }
                // The device code is required but is not checked against registered devices. Only
                // the PDA software type selects the version record.
                SysVersion version = VersionService.queryVersion(SoftType.PDA().code);
                if (Assert.isNotNull(version))
                {
                    int code = 0;
                    // A version code that is not a plain integer, such as "1.2", leaves code at 0
                    // instead of failing the call.
                    int.TryParse(version.code, out code);
                    rvo = ResponseBuilder.succ(new PdaVersion()
                    {
                        versionCode = code
                        ,
                        remark = version.remark
                        ,
                        downLoadUrl = version.filePath
                    });
                }
                else
                {
                    rvo = ResponseBuilder.fail("版本数据为空");
                }
            }
            catch (Exception ex)
            {
                rvo = ResponseBuilder.fail(ResponseCode.BUSINESS_ERROR, "版本接口异常");
                LogUtil.error("版本异常", ex);
            }
            finally
            {
                LogUtil.info("版本接口：" + ConvertUtil.toString(rvo));
            }
            return rvo;
        }


        /// <summary>
        /// 用户登录
        /// </summary>
        public static BaseResponse peopleLogin(string param)
        {
            BaseResponse rvo = ResponseBuilder.fail("初始化");
            try
            {
                PdaRequest request = ConvertUtil.toObject<PdaRequest>(param);
                // Both a device code and a body are required. The body is converted again into
                // UserBO, and any error text from UserService is returned as a plain failure.
                if (Assert.isBlank(request.device) || Assert.isNull(request.body))
                {
                    rvo = ResponseBuilder.fail(ResponseCode.PARAM_IS_NULL, "设备编码不能为空");
                    return rvo;
                }
                UserBO user = ConvertUtil.toObject<UserBO>(request.body);
                string error = "";
                UserBO backUser = UserService.getInstance().login(user, out error);
                if (Assert.isNotBlank(error))
                {
                    rvo = ResponseBuilder.fail(error);
                }
                else
                {
                    rvo = ResponseBuilder.succ(backUser);
                }
            }
            catch (Exception ex)
            {
                rvo = ResponseBuilder.fail(ResponseCode.BUSINESS_ERROR, "设备配置接口异常");
                LogUtil.error("设备配置异常", ex);
            }
            finally
            {
                LogUtil.info("设备配置接口：" + ConvertUtil.toString(rvo));
            }
            return rvo;
        }

        /// <summary>
        /// 日志上传
        /// </summary>
        public static BaseResponse softLog(string param)
        {
            BaseResponse rvo = ResponseBuilder.fail("初始化");
            try
            {
                PdaRequest request = ConvertUtil.toObject<PdaRequest>(param);
                if (Assert.isBlank(request.device) || Assert.isNull(request.body))
                {
                    rvo = ResponseBuilder.fail(ResponseCode.PARAM_IS_NULL, "设备编码不能为空");
                    return rvo;
                }
                // The archive name comes straight from the device code, so each device maps to one
                // file; code A01 gives pda.log/A01.zip.
                string logFile = string.Format("pda.log/{0}.zip", request.device);
                // Rejects device codes that contain path segments. A code like "../x" resolves
                // outside pda.log and is answered with PARAM_ERROR before anything is written.
                if (!isInsideFolder("pda.log", logFile))
                {
                    rvo = ResponseBuilder.fail(ResponseCode.PARAM_ERROR, "设备编码不合法");
                    return rvo;
                }
                // The body's string form is handed, together with the target path, to
                // Base64Util.fileDecode.
                string fileStr = request.body.ToString();
                Base64Util.fileDecode(logFile, fileStr);
                rvo = ResponseBuilder.succ("日志上传完成");
            }
            catch (Exception ex)
            {
                rvo = ResponseBuilder.fail(ResponseCode.BUSINESS_ERROR, "日志接口异常");
                LogUtil.error("日志保存异常", ex);
            }
            finally
            {
                LogUtil.info("日志保存接口：" + ConvertUtil.toString(rvo));
            }
            return rvo;
        }

        /// <summary>
        /// Resolves both paths to absolute form against the process's current directory and checks
        /// that the file lies under the folder. A separator is appended to the base so that a
        /// sibling such as pda.logs does not pass as a prefix match. The comparison ignores case.
        /// </summary>
        private static bool isInsideFolder(string folder, string file)
        {
            string basePath = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(file);
            return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }
    }
}
