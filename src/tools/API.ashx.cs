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
            hs.Add("Init_Home", ApiActions.Instance.InitHome);
            hs.Add("Login", ApiActions.Instance.Login);
            hs.Add("Update_Pwd", ApiActions.Instance.UpdatePwd);
            hs.Add("Send_RegistSmsCode", ApiActions.Instance.SendRegistSmsCode);
            hs.Add("Send_BackPwdSmsCode", ApiActions.Instance.SendMobileCode);
            hs.Add("Find_AdminInfo", ApiActions.Instance.LoadAdminMenu);
            hs.Add("Find_CaseAuditList", ApiActions.Instance.GetAuditCases);
            hs.Add("Find_CaseSearchList", ApiActions.Instance.GetCasesByState);
            hs.Add("Find_SheetMenu", ApiActions.Instance.BuildMenuResult);
            hs.Add("Find_AnnexInfo", ApiActions.Instance.GetCaseInfo);
            hs.Add("Find_CaseInfo", ApiActions.Instance.GetCaseDetail);
            hs.Add("Save_CaseLaspb", ApiActions.Instance.SubmitLaspbAudit);
            hs.Add("Save_CaseXzcfgzspb", ApiActions.Instance.SubmitXzcfgzspbAudit);
            hs.Add("Save_CaseXzcfjdspb", ApiActions.Instance.SubmitPenaltyApprovalAudit);
            hs.Add("Save_CaseAjjaspb", ApiActions.Instance.SubmitCaseJudgmentAudit);
            hs.Add("Save_CaseAjysspb", ApiActions.Instance.SubmitHearingApprovalAudit);
            hs.Add("Save_CaseCssbtzfhyjs", ApiActions.Instance.SubmitTwoStepApprovalAudit);
            hs.Add("Save_CaseZybyfqspb", ApiActions.Instance.SubmitDetentionApprovalAudit);
            hs.Add("Save_CaseXxdjbczjspb", ApiActions.Instance.SubmitRegistrationAudit);
            hs.Add("Settle_Case", ApiActions.Instance.SettleCase);
            hs.Add("Cancel_Audit", ApiActions.Instance.CancelCaseAudit);
            hs.Add("Find_Guide", ApiActions.Instance.GetGuidePageResult);
            hs.Add("Find_GuideInfo", ApiActions.Instance.GetGuideInfoResult);
            hs.Add("Save_Guide", ApiActions.Instance.SaveGuide);
            hs.Add("Delete_Guide", ApiActions.Instance.DeleteGuide);
            hs.Add("Find_Easy", ApiActions.Instance.QueryEasyPage);
            hs.Add("Find_EasyInfo", ApiActions.Instance.BuildCaseDocument);
            hs.Add("Save_Easy", ApiActions.Instance.SaveEasy);
            hs.Add("Delete_Easy", ApiActions.Instance.DeleteEasy);
            hs.Add("Save_SignName", ApiActions.Instance.SaveSignName);
            hs.Add("Delete_Case", ApiActions.Instance.DeleteCase);
            hs.Add("Settle_Easy", ApiActions.Instance.SettleEasy);
            hs.Add("Find_CauseAction", ApiActions.Instance.GetCauseActions);
            hs.Add("Find_EasyCauseAction", ApiActions.Instance.GetEasyCauseActions);
            hs.Add("Find_EasyCauseActionInfo", ApiActions.Instance.GetEasyCauseAction);
            hs.Add("Save_EasyCauseAction", ApiActions.Instance.SaveCauseAction);
            hs.Add("Delete_EasyCauseAction", ApiActions.Instance.DeleteCauseAction);
            hs.Add("Find_Park", ApiActions.Instance.FindParkPage);
            hs.Add("Find_ParkByCarNum", ApiActions.Instance.GetParkStateCounts);
            hs.Add("Init_Park", ApiActions.Instance.LoadParkTemplate);
            hs.Add("Find_ParkInfo", ApiActions.Instance.BuildParkNotice);
            hs.Add("Save_Park", ApiActions.Instance.SavePark);
            hs.Add("Delete_Park", ApiActions.Instance.DeletePark);
            hs.Add("Cancel_Park", ApiActions.Instance.CancelPark);
            hs.Add("Save_ParkSignName", ApiActions.Instance.SaveSignName2);
            hs.Add("Save_ParkSignNameOfH5", ApiActions.Instance.SaveEncryptedSignName);
            hs.Add("ChuFa_Park", ApiActions.Instance.PunishPark);
            hs.Add("Pay_Park", ApiActions.Instance.PayPark);
            hs.Add("Find_CaseZfzfyj", ApiActions.Instance.GetCasePage);
            hs.Add("Find_CaseZfzfyjInfo", ApiActions.Instance.GetCase);
            hs.Add("Save_CaseZfzfyj", ApiActions.Instance.SaveCase);
            hs.Add("Delete_CaseZfzfyj", ApiActions.Instance.DeleteCase2);
            hs.Add("Find_CaseZdfzajjttljl", ApiActions.Instance.ListZdfzCasePage);
            hs.Add("Find_CaseZdfzajjttljlInfo", ApiActions.Instance.GetZdfzCase);
            hs.Add("Save_CaseZdfzajjttljl", ApiActions.Instance.SaveZdfzCase);
            hs.Add("Delete_CaseZdfzajjttljl", ApiActions.Instance.DeleteZdfzCase);
            hs.Add("Find_CaseJcfkjds", ApiActions.Instance.ListJcfkjdsCasePage);
            hs.Add("Find_CaseJcfkjdsInfo", ApiActions.Instance.GetJcfkjdsCase);
            hs.Add("Save_CaseJcfkjds", ApiActions.Instance.SaveJcfkjdsCase);
            hs.Add("Delete_CaseJcfkjds", ApiActions.Instance.DeleteJcfkspbCase);
            hs.Add("Find_CaseJcfkspb", ApiActions.Instance.ListJcfkspbCases);
            hs.Add("Find_CaseJcfkspbInfo", ApiActions.Instance.GetJcfkspbCase);
            hs.Add("Save_CaseJcfkspb", ApiActions.Instance.SaveJcfkspbCase);
            hs.Add("Delete_CaseJcfkspb", ApiActions.Instance.DeleteXqccgzspbCase);
            hs.Add("Find_CaseXqccgzspb", ApiActions.Instance.ListXqccgzspbCases);
            hs.Add("Find_CaseXqccgzspbInfo", ApiActions.Instance.GetXqccgzspbCase);
            hs.Add("Save_CaseXqccgzspb", ApiActions.Instance.SaveCaseXqccgzspb);
            hs.Add("Delete_CaseXqccgzspb", ApiActions.Instance.DeleteCaseXqccgzspb);
            hs.Add("Find_CaseFzshyjs", ApiActions.Instance.ListCaseFzshyjs);
            hs.Add("Find_CaseFzshyjsInfo", ApiActions.Instance.GetCaseFzshyjs);
            hs.Add("Save_CaseFzshyjs", ApiActions.Instance.SaveCaseFzshyjs);
            hs.Add("Delete_CaseFzshyjs", ApiActions.Instance.DeleteCaseFzshyjs);
            hs.Add("Update_Client", ApiActions.Instance.GetLatestUpgrade);
            hs.Add("Upload_HeadImg", ApiActions.Instance.UploadHeadImage);
            hs.Add("Find_ConfigInfo", ApiActions.Instance.BuildConfigResponse);
            hs.Add("Find_CityData", ApiActions.Instance.BuildAreaListResponse);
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

        private sealed partial class ApiActions
        {
            public static readonly ApiActions Instance = new ApiActions();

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
