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

        private static Dictionary<string, Func<int, string>> hs = new Dictionary<string, Func<int, string>>();

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";

            string Act = JobRequest.GetRequestString("Act");
            string Timestamp = JobRequest.GetRequestString("Timestamp");
            string Token = JobRequest.GetRequestString("Token");
            string result = string.Empty;

            if (Common.OutTime(Timestamp))
            {
                result = Common.GetFaild("链接已过期");
            }
            else
            {
                if (Common.CheckSign())
                {
                    int AdminID = 0;
                    if (!hs.ContainsKey(Act))
                    {
                        result = Common.GetFaild("接口不存在");
                    }
                    else if (Common.NoCheckToken.Contains(Act))
                    {
                        if (!string.IsNullOrEmpty(Token))
                        {
                            AdminID = AdminDAL.CheckToken(Token);
                        }
                        result = hs[Act](AdminID);
                    }
                    else
                    {
                        AdminID = AdminDAL.CheckToken(Token);
                        if (AdminID == 0)
                        {
                            result = Common.GetFaild("登录过期, 请重新登录", Error.F401);
                        }
                        else
                        {
                            result = hs[Act](AdminID);
                        }

                    }

                }
                else
                {
                    result = Common.GetFaild("身份验证失败", Error.F402);
                }
            }
            context.Response.Write(result);
            context.Response.End();
        }

        static API()
        {
            hs.Add("Init_Home", ParkHandlers.Instance.InitHome);
            hs.Add("Login", ParkHandlers.Instance.Login);
            hs.Add("Update_Pwd", ParkHandlers.Instance.UpdatePwd);
            hs.Add("Send_RegistSmsCode", ParkHandlers.Instance.SendRegistSmsCode);
            hs.Add("Send_BackPwdSmsCode", ParkHandlers.Instance.SendMobileCode);
            hs.Add("Find_AdminInfo", ParkHandlers.Instance.LoadAdminMenu);
            hs.Add("Find_CaseAuditList", ParkHandlers.Instance.GetAuditCases);
            hs.Add("Find_CaseSearchList", ParkHandlers.Instance.GetCasesByState);
            hs.Add("Find_SheetMenu", ParkHandlers.Instance.BuildMenuResult);
            hs.Add("Find_AnnexInfo", ParkHandlers.Instance.GetCaseInfo);
            hs.Add("Find_CaseInfo", ParkHandlers.Instance.GetCaseDetail);
            hs.Add("Save_CaseLaspb", ParkHandlers.Instance.SubmitLaspbAudit);
            hs.Add("Save_CaseXzcfgzspb", ParkHandlers.Instance.SubmitXzcfgzspbAudit);
            hs.Add("Save_CaseXzcfjdspb", ParkHandlers.Instance.SubmitPenaltyApprovalAudit);
            hs.Add("Save_CaseAjjaspb", ParkHandlers.Instance.SubmitCaseJudgmentAudit);
            hs.Add("Save_CaseAjysspb", ParkHandlers.Instance.SubmitHearingApprovalAudit);
            hs.Add("Save_CaseCssbtzfhyjs", ParkHandlers.Instance.SubmitTwoStepApprovalAudit);
            hs.Add("Save_CaseZybyfqspb", ParkHandlers.Instance.SubmitDetentionApprovalAudit);
            hs.Add("Save_CaseXxdjbczjspb", ParkHandlers.Instance.SubmitRegistrationAudit);
            hs.Add("Settle_Case", ParkHandlers.Instance.SettleCase);
            hs.Add("Cancel_Audit", ParkHandlers.Instance.CancelCaseAudit);
            hs.Add("Find_Guide", ParkHandlers.Instance.GetGuidePageResult);
            hs.Add("Find_GuideInfo", ParkHandlers.Instance.GetGuideInfoResult);
            hs.Add("Save_Guide", ParkHandlers.Instance.SaveGuide);
            hs.Add("Delete_Guide", ParkHandlers.Instance.DeleteGuide);
            hs.Add("Find_Easy", ParkHandlers.Instance.QueryEasyPage);
            hs.Add("Find_EasyInfo", ParkHandlers.Instance.BuildCaseDocument);
            hs.Add("Save_Easy", ParkHandlers.Instance.SaveEasy);
            hs.Add("Delete_Easy", ParkHandlers.Instance.DeleteEasy);
            hs.Add("Save_SignName", ParkHandlers.Instance.SaveSignName);
            hs.Add("Delete_Case", ParkHandlers.Instance.DeleteCase);
            hs.Add("Settle_Easy", ParkHandlers.Instance.SettleEasy);
            hs.Add("Find_CauseAction", ParkHandlers.Instance.GetCauseActions);
            hs.Add("Find_EasyCauseAction", ParkHandlers.Instance.GetEasyCauseActions);
            hs.Add("Find_EasyCauseActionInfo", ParkHandlers.Instance.GetEasyCauseAction);
            hs.Add("Save_EasyCauseAction", ParkHandlers.Instance.SaveCauseAction);
            hs.Add("Delete_EasyCauseAction", ParkHandlers.Instance.DeleteCauseAction);
            hs.Add("Find_Park", ParkHandlers.Instance.FindParkPage);
            hs.Add("Find_ParkByCarNum", ParkHandlers.Instance.GetParkStateCounts);
            hs.Add("Init_Park", ParkHandlers.Instance.LoadParkTemplate);
            hs.Add("Find_ParkInfo", ParkHandlers.Instance.BuildParkNotice);
            hs.Add("Save_Park", ParkHandlers.Instance.SavePark);
            hs.Add("Delete_Park", ParkHandlers.Instance.DeletePark);
            hs.Add("Cancel_Park", ParkHandlers.Instance.CancelPark);
            hs.Add("Save_ParkSignName", ParkHandlers.Instance.SaveSignName2);
            hs.Add("Save_ParkSignNameOfH5", ParkHandlers.Instance.SaveEncryptedSignName);
            hs.Add("ChuFa_Park", ParkHandlers.Instance.PunishPark);
            hs.Add("Pay_Park", ParkHandlers.Instance.PayPark);
            hs.Add("Find_CaseZfzfyj", ParkHandlers.Instance.GetCasePage);
            hs.Add("Find_CaseZfzfyjInfo", ParkHandlers.Instance.GetCase);
            hs.Add("Save_CaseZfzfyj", ParkHandlers.Instance.SaveCase);
            hs.Add("Delete_CaseZfzfyj", ParkHandlers.Instance.DeleteCase2);
            hs.Add("Find_CaseZdfzajjttljl", ParkHandlers.Instance.ListZdfzCasePage);
            hs.Add("Find_CaseZdfzajjttljlInfo", ParkHandlers.Instance.GetZdfzCase);
            hs.Add("Save_CaseZdfzajjttljl", ParkHandlers.Instance.SaveZdfzCase);
            hs.Add("Delete_CaseZdfzajjttljl", ParkHandlers.Instance.DeleteZdfzCase);
            hs.Add("Find_CaseJcfkjds", ParkHandlers.Instance.ListJcfkjdsCasePage);
            hs.Add("Find_CaseJcfkjdsInfo", ParkHandlers.Instance.GetJcfkjdsCase);
            hs.Add("Save_CaseJcfkjds", ParkHandlers.Instance.SaveJcfkjdsCase);
            hs.Add("Delete_CaseJcfkjds", ParkHandlers.Instance.DeleteJcfkspbCase);
            hs.Add("Find_CaseJcfkspb", ParkHandlers.Instance.ListJcfkspbCases);
            hs.Add("Find_CaseJcfkspbInfo", ParkHandlers.Instance.GetJcfkspbCase);
            hs.Add("Save_CaseJcfkspb", ParkHandlers.Instance.SaveJcfkspbCase);
            hs.Add("Delete_CaseJcfkspb", ParkHandlers.Instance.DeleteXqccgzspbCase);
            hs.Add("Find_CaseXqccgzspb", ParkHandlers.Instance.ListXqccgzspbCases);
            hs.Add("Find_CaseXqccgzspbInfo", ParkHandlers.Instance.GetXqccgzspbCase);
            hs.Add("Save_CaseXqccgzspb", ParkHandlers.Instance.SaveCaseXqccgzspb);
            hs.Add("Delete_CaseXqccgzspb", ParkHandlers.Instance.DeleteCaseXqccgzspb);
            hs.Add("Find_CaseFzshyjs", ParkHandlers.Instance.ListCaseFzshyjs);
            hs.Add("Find_CaseFzshyjsInfo", ParkHandlers.Instance.GetCaseFzshyjs);
            hs.Add("Save_CaseFzshyjs", ParkHandlers.Instance.SaveCaseFzshyjs);
            hs.Add("Delete_CaseFzshyjs", ParkHandlers.Instance.DeleteCaseFzshyjs);
            hs.Add("Update_Client", ParkHandlers.Instance.GetLatestUpgrade);
            hs.Add("Upload_HeadImg", ParkHandlers.Instance.UploadHeadImage);
            hs.Add("Find_ConfigInfo", ParkHandlers.Instance.BuildConfigResponse);
            hs.Add("Find_CityData", ParkHandlers.Instance.BuildAreaListResponse);
        }

        public bool IsReusable
        {
            get
            {
                return false;
            }
        }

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

        private static int NextSecureNumber(int minValue, int maxValue)
        {
            byte[] buffer = new byte[4];
            using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
            {
                rng.GetBytes(buffer);
            }
            uint range = (uint)(maxValue - minValue);
            return (int)(minValue + BitConverter.ToUInt32(buffer, 0) % range);
        }


        #region 附件
        /// <summary>
        /// 上传证件照
        /// </summary>
        public static void UploadAnnex(int sid, int userid, int tableid, string imgs)
        {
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

        private sealed partial class ParkHandlers
        {
            public static readonly ParkHandlers Instance = new ParkHandlers();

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
                    if (CaseType == 0 || !roleInfo.ModelPower.Split(',').Contains(CaseType.ToString()))
                    {
                        CaseType = DataConvert.ToInt(roleInfo.ModelPower.Split(',')[0]);
                    }
                }
                else {
                    CaseType = 0;
                }
                ConfigInfo configInfo = ConfigDAL.FindOneByID(1);
                dynamic result = DAL.CaseDAL.FindRemindCount(AdminID);
                result.CaseType = CaseType;
                result.SysName = Common.SysName[CaseType];
                result.SysList = Common.ToList(roleInfo.ModelPower);
                result.ComName = "示例单位";
                return Common.GetSuccess("获取成功", result);

            }

            internal string Login(int AdminID)
            {
                try
                {
                    string UserName = JobRequest.GetRequestString("UserName");
                    string UserPwd = JobRequest.GetRequestString("UserPwd");
                    int Source = JobRequest.GetRequestInt("Source");
                    AdminInfo admininfo = AdminDAL.Login(UserName, UserPwd);
                    RoleInfo roleInfo = RoleDAL.FindOneByID(admininfo.RoleID);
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
