/*
 * Serves a single HTTP endpoint whose requests name an action in "Act", and answers each one with
 * a text body built by Common. A request is refused if its timestamp has expired or the signature
 * check fails. Otherwise the action is looked up in a static table of delegates built once in the
 * static constructor. Actions in Common.NoCheckToken run with an admin ID from an optional token,
 * or 0 if there is none; every other action needs a token that AdminDAL.CheckToken resolves to a
 * non-zero ID. Each delegate gets that ID, reads its own parameters through JobRequest and returns
 * the finished response string. The nested ApiActions singleton holds the action bodies, and
 * static helpers wrap Common's reply formatters and save uploaded attachment paths.
 */
using DAL;
using Model;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Security.Cryptography;
using System.Web;
using System.Web.SessionState;
using System.Web.UI.WebControls;
using Util;

namespace UI.Tools
{
    /// <summary>
    /// API 的摘要说明
    /// </summary>
    public partial class API : IHttpHandler, IRequiresSessionState
    {

        /// <summary>
        /// Maps exact, case-sensitive action names to handlers that take the caller's admin ID and
        /// return the response body. It is filled only in the static constructor and is only read
        /// while requests are served.
        /// </summary>
        private static Dictionary<string, Func<int, string>> Handlers = new Dictionary<string, Func<int, string>>();

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";

            string Act = JobRequest.GetRequestString("Act");
            string Timestamp = JobRequest.GetRequestString("Timestamp");
            string Token = JobRequest.GetRequestString("Token");
            string result = string.Empty;

            // Expiry is checked first, so an outdated request is refused before its signature,
            // action name or token is looked at.
            if (Common.OutTime(Timestamp))
            {
                result = Common.GetFaild("链接已过期");
            }
            else
            {
                if (Common.CheckSign())
                {
                    int AdminID = 0;
                    // An unknown action is rejected before any token lookup, so it costs no
                    // database call.
                    if (!Handlers.ContainsKey(Act))
                    {
                        result = Common.GetFaild("接口不存在");
                    }
                    else if (Common.NoCheckToken.Contains(Act))
                    {
                        // A token-exempt action still resolves a token when one is sent, so its
                        // handler can tell an anonymous call (ID 0) from a signed-in one.
                        if (!string.IsNullOrEmpty(Token))
                        {
                            AdminID = AdminDAL.CheckToken(Token);
                        }
                        result = Handlers[Act](AdminID);
                    }
                    else
                    {
                        // Protected actions pass the token as received. A result of 0 is the only
                        // failure signal and yields the F401 login-expired reply instead of
                        // running the handler.
                        AdminID = AdminDAL.CheckToken(Token);
                        if (AdminID == 0)
                        {
                            result = Common.GetFaild("登录过期, 请重新登录", Error.F401);
                        }
                        else
                        {
                            result = Handlers[Act](AdminID);
                        }

                    }

                }
                else
                {
                    // A failed signature check gets its own F402 code, which sets it apart from an
                    // expired login.
                    result = Common.GetFaild("身份验证失败", Error.F402);
                }
            }
            // Every branch above sets result exactly once, so exactly one body is written before
            // the response is ended.
            context.Response.Write(result);
            context.Response.End();
        }

        /// <summary>
        /// Runs once, before the table is first used. Dictionary.Add throws on a repeated key, so
        /// each action name may appear only once. Every delegate is bound to the shared
        /// ApiActions.Instance, and the action name, not the method name, is what clients send.
        /// </summary>
        static API()
        {
            Handlers.Add("Init_Home", ApiActions.Instance.InitHome);
            Handlers.Add("Login", ApiActions.Instance.Login);
            Handlers.Add("Update_Pwd", ApiActions.Instance.UpdatePwd);
            Handlers.Add("Send_RegistSmsCode", ApiActions.Instance.SendRegistSmsCode);
            Handlers.Add("Send_BackPwdSmsCode", ApiActions.Instance.SendBackPwdSmsCode);
            Handlers.Add("Find_AdminInfo", ApiActions.Instance.GetAdminInfo);
            Handlers.Add("Find_CaseAuditList", ApiActions.Instance.GetAuditCases);
            Handlers.Add("Find_CaseSearchList", ApiActions.Instance.GetCasesByState);
            Handlers.Add("Find_SheetMenu", ApiActions.Instance.BuildMenuResult);
            Handlers.Add("Find_AnnexInfo", ApiActions.Instance.GetAnnexInfo);
            Handlers.Add("Find_CaseInfo", ApiActions.Instance.GetCaseDetail);
            Handlers.Add("Save_CaseLaspb", ApiActions.Instance.SubmitLaspbAudit);
            Handlers.Add("Save_CaseXzcfgzspb", ApiActions.Instance.SubmitXzcfgzspbAudit);
            Handlers.Add("Save_CaseXzcfjdspb", ApiActions.Instance.SubmitXzcfjdspbAudit);
            Handlers.Add("Save_CaseAjjaspb", ApiActions.Instance.SubmitAjjaspbAudit);
            Handlers.Add("Save_CaseAjysspb", ApiActions.Instance.SubmitAjysspbAudit);
            Handlers.Add("Save_CaseCssbtzfhyjs", ApiActions.Instance.SubmitCssbtzfhyjsAudit);
            Handlers.Add("Save_CaseZybyfqspb", ApiActions.Instance.SubmitZybyfqspbAudit);
            Handlers.Add("Save_CaseXxdjbczjspb", ApiActions.Instance.SubmitXxdjbczjspbAudit);
            Handlers.Add("Settle_Case", ApiActions.Instance.SettleCase);
            Handlers.Add("Cancel_Audit", ApiActions.Instance.CancelCaseAudit);
            Handlers.Add("Find_Guide", ApiActions.Instance.GetGuidePageResult);
            Handlers.Add("Find_GuideInfo", ApiActions.Instance.GetGuideInfoResult);
            Handlers.Add("Save_Guide", ApiActions.Instance.SaveGuide);
            Handlers.Add("Delete_Guide", ApiActions.Instance.DeleteGuide);
            Handlers.Add("Find_Easy", ApiActions.Instance.QueryEasyPage);
            Handlers.Add("Find_EasyInfo", ApiActions.Instance.BuildEasyDocument);
            Handlers.Add("Save_Easy", ApiActions.Instance.SaveEasy);
            Handlers.Add("Delete_Easy", ApiActions.Instance.DeleteEasy);
            Handlers.Add("Save_SignName", ApiActions.Instance.SaveSignName);
            Handlers.Add("Delete_Case", ApiActions.Instance.DeleteCase);
            Handlers.Add("Settle_Easy", ApiActions.Instance.SettleEasy);
            Handlers.Add("Find_CauseAction", ApiActions.Instance.GetCauseActions);
            Handlers.Add("Find_EasyCauseAction", ApiActions.Instance.GetEasyCauseActions);
            Handlers.Add("Find_EasyCauseActionInfo", ApiActions.Instance.GetEasyCauseAction);
            Handlers.Add("Save_EasyCauseAction", ApiActions.Instance.SaveEasyCauseAction);
            Handlers.Add("Delete_EasyCauseAction", ApiActions.Instance.DeleteEasyCauseAction);
            Handlers.Add("Find_Park", ApiActions.Instance.FindParkPage);
            Handlers.Add("Find_ParkByCarNum", ApiActions.Instance.GetParksByCarNum);
            Handlers.Add("Init_Park", ApiActions.Instance.LoadParkTemplate);
            Handlers.Add("Find_ParkInfo", ApiActions.Instance.BuildParkNotice);
            Handlers.Add("Save_Park", ApiActions.Instance.SavePark);
            Handlers.Add("Delete_Park", ApiActions.Instance.DeletePark);
            Handlers.Add("Cancel_Park", ApiActions.Instance.CancelPark);
            Handlers.Add("Save_ParkSignName", ApiActions.Instance.SaveParkSignName);
            Handlers.Add("Save_ParkSignNameOfH5", ApiActions.Instance.SaveEncryptedSignName);
            Handlers.Add("ChuFa_Park", ApiActions.Instance.PunishPark);
            Handlers.Add("Pay_Park", ApiActions.Instance.PayPark);
            Handlers.Add("Find_CaseZfzfyj", ApiActions.Instance.ListZfzfyjCasePage);
            Handlers.Add("Find_CaseZfzfyjInfo", ApiActions.Instance.GetZfzfyjCase);
            Handlers.Add("Save_CaseZfzfyj", ApiActions.Instance.SaveZfzfyjCase);
            Handlers.Add("Delete_CaseZfzfyj", ApiActions.Instance.DeleteZfzfyjCase);
            Handlers.Add("Find_CaseZdfzajjttljl", ApiActions.Instance.ListZdfzCasePage);
            Handlers.Add("Find_CaseZdfzajjttljlInfo", ApiActions.Instance.GetZdfzCase);
            Handlers.Add("Save_CaseZdfzajjttljl", ApiActions.Instance.SaveZdfzCase);
            Handlers.Add("Delete_CaseZdfzajjttljl", ApiActions.Instance.DeleteZdfzCase);
            Handlers.Add("Find_CaseJcfkjds", ApiActions.Instance.ListJcfkjdsCasePage);
            Handlers.Add("Find_CaseJcfkjdsInfo", ApiActions.Instance.GetJcfkjdsCase);
            Handlers.Add("Save_CaseJcfkjds", ApiActions.Instance.SaveJcfkjdsCase);
            Handlers.Add("Delete_CaseJcfkjds", ApiActions.Instance.DeleteJcfkjdsCase);
            Handlers.Add("Find_CaseJcfkspb", ApiActions.Instance.ListJcfkspbCases);
            Handlers.Add("Find_CaseJcfkspbInfo", ApiActions.Instance.GetJcfkspbCase);
            Handlers.Add("Save_CaseJcfkspb", ApiActions.Instance.SaveJcfkspbCase);
            Handlers.Add("Delete_CaseJcfkspb", ApiActions.Instance.DeleteJcfkspbCase);
            Handlers.Add("Find_CaseXqccgzspb", ApiActions.Instance.ListXqccgzspbCases);
            Handlers.Add("Find_CaseXqccgzspbInfo", ApiActions.Instance.GetXqccgzspbCase);
            Handlers.Add("Save_CaseXqccgzspb", ApiActions.Instance.SaveCaseXqccgzspb);
            Handlers.Add("Delete_CaseXqccgzspb", ApiActions.Instance.DeleteCaseXqccgzspb);
            Handlers.Add("Find_CaseFzshyjs", ApiActions.Instance.ListCaseFzshyjs);
            Handlers.Add("Find_CaseFzshyjsInfo", ApiActions.Instance.GetCaseFzshyjs);
            Handlers.Add("Save_CaseFzshyjs", ApiActions.Instance.SaveCaseFzshyjs);
            Handlers.Add("Delete_CaseFzshyjs", ApiActions.Instance.DeleteCaseFzshyjs);
            Handlers.Add("Update_Client", ApiActions.Instance.GetLatestUpgrade);
            Handlers.Add("Upload_HeadImg", ApiActions.Instance.UploadHeadImage);
            Handlers.Add("Find_ConfigInfo", ApiActions.Instance.BuildConfigResponse);
            Handlers.Add("Find_CityData", ApiActions.Instance.BuildAreaListResponse);
        }

        /// <summary>
        /// ASP.NET creates a new handler per request. The dispatch table is static and is not
        /// affected by this.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// These pass-through helpers let the nested ApiActions code call GetSuccess and GetFaild
        /// unqualified, and they return Common's formatted strings unchanged.
        /// </summary>
        public static string GetSuccess(string msg, object data)
        {
            return Common.GetSuccess(msg, data);
        }
        public static string GetSuccess(string msg, object data, int count)
        {
            return Common.GetSuccess(msg, data, count);
        }
        public static string GetFaild(string msg)
        {
            return Common.GetFaild(msg);
        }
        public static string GetFaild(string msg, int code)
        {
            return Common.GetFaild(msg, code);
        }

        /// <summary>
        /// Fills four bytes from the cryptographic generator, reads them as an unsigned int and
        /// reduces it modulo the range. The result therefore lies in [minValue, maxValue), and
        /// maxValue itself is never returned. maxValue must be greater than minValue, because a
        /// range of 0 makes the modulo divide by zero.
        /// </summary>
        private static int NextSecureNumber(int minValue, int maxValue)
        {
            byte[] buffer = new byte[4];
            using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
            {
                rng.GetBytes(buffer);
            }
            // Example: for 100000 and 999999 the range is 899999, so results run from 100000 to
            // 999998 and always have six digits.
            uint range = (uint)(maxValue - minValue);
            return (int)(minValue + BitConverter.ToUInt32(buffer, 0) % range);
        }


        #region 附件
        /// <summary>
        /// 上传证件照
        /// </summary>
        public static void UploadAnnex(int sid, int userid, int tableid, string imgs)
        {
            // imgs is a comma-separated list, and each item is split on '*' with the stored path
            // in the first part. A blank or whitespace-only string saves nothing. Each path is
            // mapped to disk and saved as an AnnexInfo of Type 1 stamped with the current time.
            string[] imglist = imgs.Split(',');
            if (imgs.Trim() != "")
            {
                foreach (string item in imglist)
                {
                    string[] itemmodel = item.Split('*');
                    var FilerAddres = System.Web.HttpContext.Current.Server.MapPath(itemmodel[0]);
                    System.IO.FileInfo fi = new System.IO.FileInfo(FilerAddres);
                    AnnexInfo info = new AnnexInfo()
                    {
                        Path = itemmodel[0],
                        Type = 1,
                        CreateDate = DateTime.Now
                    };
                    AnnexDAL.Save(info);
                }
            }
        }
        /// <summary>
        /// 上传附件
        /// </summary>
        public static void UploadFile(int sid, int userid, int tableid, string imgs)
        {
            // Takes the same comma and '*' format as UploadAnnex, but records every path with Type
            // 2, which sets general attachments apart from Type 1 certificate photos.
            string[] imglist = imgs.Split(',');
            if (imgs.Trim() != "")
            {
                foreach (string item in imglist)
                {
                    string[] itemmodel = item.Split('*');
                    var FilerAddres = System.Web.HttpContext.Current.Server.MapPath(itemmodel[0]);
                    System.IO.FileInfo fi = new System.IO.FileInfo(FilerAddres);
                    AnnexInfo info = new AnnexInfo()
                    {
                        Path = itemmodel[0],
                        Type = 2,
                        CreateDate = DateTime.Now
                    };
                    AnnexDAL.Save(info);

                }
            }
        }

        #endregion

        private sealed partial class ApiActions
        {
            /// <summary>
            /// The single shared instance whose methods the static constructor binds into the
            /// dispatch table.
            /// </summary>
            public static readonly ApiActions Instance = new ApiActions();

            /// <summary>
            /// Chooses the case type the admin's home screen opens on from the comma-separated
            /// module list. The admin's own ModelPower, when not empty, replaces the role's list in
            /// the loaded role object only.
            /// </summary>
            internal string InitHome(int AdminID)
            {
                int CaseType = JobRequest.GetRequestInt("CaseType");
                AdminInfo adminInfo = AdminDAL.FindOneByID(AdminID);
                RoleInfo roleInfo = RoleDAL.FindOneByID(adminInfo.RoleID);
                if (adminInfo.ModelPower != "")
                {
                    roleInfo.ModelPower = adminInfo.ModelPower;
                }
                if (roleInfo.ModelPower.Trim() != "")
                {
                    // A missing (0) or unlisted request falls back to the first listed module.
                    // Example: with ModelPower "3,5", CaseType 7 becomes 3, while CaseType 5 stays
                    // 5. An empty list forces 0.
                    if (CaseType == 0 || !roleInfo.ModelPower.Split(',').Contains(CaseType.ToString()))
                    {
                        CaseType = DataConvert.ToInt(roleInfo.ModelPower.Split(',')[0]);
                    }
                }
                else {
                    CaseType = 0;
                }
                ConfigInfo configInfo = ConfigDAL.FindOneByID(1);
                // The remind-count object is dynamic, so the extra fields are added to it
                // directly. Common.SysName must hold an entry for 0 and for every module number
                // that can appear in a list.
                dynamic result = DAL.CaseDAL.FindRemindCount(AdminID);
                result.CaseType = CaseType;
                result.SysName = Common.SysName[CaseType];
                result.SysList = Common.ToList(roleInfo.ModelPower);
                result.ComName = "示例单位";
                return Common.GetSuccess("获取成功", result);

            }

            /// <summary>
            /// Authenticates by user name and password alone and ignores the passed admin ID. Any
            /// exception is caught and its message returned as a failure reply.
            /// </summary>
            internal string Login(int AdminID)
            {
                try
                {
                    string UserName = JobRequest.GetRequestString("UserName");
                    string UserPwd = JobRequest.GetRequestString("UserPwd");
                    int Source = JobRequest.GetRequestInt("Source");
                    AdminInfo admininfo = AdminDAL.Login(UserName, UserPwd);
                    RoleInfo roleInfo = RoleDAL.FindOneByID(admininfo.RoleID);
                    // An admin with ID 0 is how AdminDAL.Login signals that no account matched the
                    // credentials.
                    if (admininfo.ID == 0)
                    {
                        return GetFaild("用户名或密码错误");
                    }
                    dynamic result = new ExpandoObject();
                    result.Admin = admininfo;
                    result.AuditNum = roleInfo.AuditNum;
                    return GetSuccess("登陆成功", result);
                }
                catch (Exception ex)
                {

                    return Common.GetFaild(ex.Message);
                }

            }

            /// <summary>
            /// Changes the password of the admin identified by the request token. The old password
            /// must match the stored hash, and the new one is hashed before it is written.
            /// </summary>
            internal string UpdatePwd(int AdminID)
            {
                int UserID = JobRequest.GetRequestInt("UserID");
                string OldPwd = JobRequest.GetRequestString("OldPwd");
                string NewPwd = JobRequest.GetRequestString("NewPwd");
                int Source = JobRequest.GetRequestInt("Source");
                AdminInfo adminInfo = AdminDAL.FindOneByID(AdminID);
                if (!PasswordHash.Verify(OldPwd, adminInfo.UserPwd))
                {
                    return GetFaild("旧密码错误");
                }
                else
                {
                    NewPwd = PasswordHash.Hash(NewPwd);
                    // The update targets the UserPwd column of [m_admin] by the admin's ID. A
                    // false result becomes a failure reply.
                    bool flag = CommonDAL.UpdateColumnByID(adminInfo.ID, "UserPwd", NewPwd, "[m_admin]");
                    if (flag)
                    {
                        return GetSuccess("修改成功", "");
                    }
                    else
                    {
                        return GetFaild("修改失败");
                    }
                }
            }

            /// <summary>
            /// Refuses a mobile number already bound to an account and caps sends at five per
            /// number per day. Otherwise it creates a six-digit code and hands the number and code
            /// to SmsCodeDAL.SmsCode.
            /// </summary>
            internal string SendRegistSmsCode(int AdminID)
            {
                string Mobile = JobRequest.GetRequestString("Mobile");
                bool exists = UserDAL.CheckMobile(Mobile);
                if (exists)
                {
                    return Common.GetFaild("该手机号已绑定其他账号，不能重复绑定");
                }
                else
                {
                    SmsCodeInfo smsCodeInfo = SmsCodeDAL.FindOneByMobile(Mobile);
                    // The limit test uses >=, so the fifth send is allowed and the sixth on the
                    // same day is refused.
                    if (smsCodeInfo.TodaySendCount >= 5)
                    {
                        return Common.GetFaild("当日验证码接收数量已达到上限5条");
                    }
                    else
                    {
                        string SmsCode = NextSecureNumber(100000, 999999).ToString();
                        bool flag = true;
                        flag = SmsCodeDAL.SmsCode(Mobile, SmsCode);
                        if (flag)
                        {
                            // The success data is an empty object, so the code itself never
                            // travels back in the reply.
                            dynamic result = new ExpandoObject();
                            return Common.GetSuccess("发送成功", result);
                        }
                        else
                        {
                            return Common.GetFaild("发送失败");
                        }
                    }
                }
            }
        }
    }
}
