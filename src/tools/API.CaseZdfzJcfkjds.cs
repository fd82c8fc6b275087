/*
 * ApiActions handlers for two record kinds, grouped in regions. CaseZdfzajjttljl has list, get,
 * save and delete, and CaseJcfkjds has list, get and save. Lists read a pager and return List and
 * Count, and gets return one record in Info. Saves map the request onto a model and choose insert
 * or update by ID. Every answer is a string from GetSuccess or GetFaild, and the DAL result
 * decides which.
 */
using DAL;
using Model;
using System;
using System.Collections.Generic;
using System.Dynamic;
using Util;

namespace UI.Tools
{
    public partial class API
    {
        private sealed partial class ApiActions
        {

            #region 重点复制案件询问回复专用笔录

            /// <summary>
            /// The pager is parsed from the request. FindPage fills count through its out
            /// parameter, and that total is sent as Count with the page's rows as List.
            /// </summary>
            internal string ListZdfzCasePage(int AdminID)
            {
                PagerInfo pager = JobRequest.GetRequestPager();
                int count = 0;
                List<CaseZdfzajjttljlInfo> list = CaseZdfzajjttljlDAL.FindPage(pager, out count);
                dynamic data = new ExpandoObject();
                data.List = list;
                data.Count = count;
                return GetSuccess("获取成功", data);
            }

            /// <summary>
            /// Looks up one row by the request ID and returns it as Info without checking that one
            /// was found.
            /// </summary>
            internal string GetZdfzCase(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");
                CaseZdfzajjttljlInfo info = CaseZdfzajjttljlDAL.FindOneByID(ID);
                dynamic data = new ExpandoObject();
                data.Info = info;
                return GetSuccess("获取成功", data);
            }

            /// <summary>
            /// All request fields, including BeginDate, EndDate and SaveDate, are stored exactly as
            /// sent. BeginDate and EndDate are not compared, and empty text fields are accepted.
            /// </summary>
            internal string SaveZdfzCase(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");
                int CaseID = JobRequest.GetRequestInt("CaseID");
                string Back = JobRequest.GetRequestString("Back");
                DateTime BeginDate = JobRequest.GetRequestDateTime("BeginDate");
                DateTime EndDate = JobRequest.GetRequestDateTime("EndDate");
                string Address = JobRequest.GetRequestString("Address");
                string DiscussReason = JobRequest.GetRequestString("DiscussReason");
                string Anchor = JobRequest.GetRequestString("Anchor");
                string AnchorDuty = JobRequest.GetRequestString("AnchorDuty");
                string Recorder = JobRequest.GetRequestString("Recorder");
                string RecorderDuty = JobRequest.GetRequestString("RecorderDuty");
                string JoinAndDuty = JobRequest.GetRequestString("JoinAndDuty");
                string AttendAndDuty = JobRequest.GetRequestString("AttendAndDuty");
                string BasicCase = JobRequest.GetRequestString("BasicCase");
                string OpinionAndReason = JobRequest.GetRequestString("OpinionAndReason");
                string Conclusion = JobRequest.GetRequestString("Conclusion");
                string Signatory = JobRequest.GetRequestString("Signatory");
                DateTime SaveDate = JobRequest.GetRequestDateTime("SaveDate");


                int rst = 0;
                CaseZdfzajjttljlInfo info = new CaseZdfzajjttljlInfo
                {
                    ID = ID,
                    CaseID = CaseID,
                    Back = Back,
                    BeginDate = BeginDate,
                    EndDate = EndDate,
                    Address = Address,
                    DiscussReason = DiscussReason,
                    Anchor = Anchor,
                    AnchorDuty = AnchorDuty,
                    Recorder = Recorder,
                    RecorderDuty = RecorderDuty,
                    JoinAndDuty = JoinAndDuty,
                    AttendAndDuty = AttendAndDuty,
                    BasicCase = BasicCase,
                    OpinionAndReason = OpinionAndReason,
                    Conclusion = Conclusion,
                    Signatory = Signatory,
                    SaveDate = SaveDate
                };

                // An ID of 0 means a new row and calls Save. Any other ID calls Update for the row
                // with that ID, so clients editing a row must send back the ID they received.
                if (ID == 0)
                {
                    rst = CaseZdfzajjttljlDAL.Save(info);
                }
                else
                {
                    rst = CaseZdfzajjttljlDAL.Update(info);
                }
                // Success needs a positive DAL return. The model built from the request, not a
                // reloaded row, is returned in Info.
                if (rst > 0)
                {
                    dynamic data = new ExpandoObject();
                    data.Info = info;
                    return GetSuccess("保存成功", data);
                }
                else
                {
                    return GetFaild("保存失败");
                }
            }

            /// <summary>
            /// Passes the ID and the table [m_case_zdfzajjttljl] to CommonDAL.DeleteByID, and its
            /// boolean selects the response.
            /// </summary>
            internal string DeleteZdfzCase(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");

                bool rst = CommonDAL.DeleteByID(ID, "[m_case_zdfzajjttljl]");


                if (rst == true)
                {
                    dynamic data = new ExpandoObject();
                    return GetSuccess("删除成功", data);
                }
                else
                {
                    return GetFaild("删除失败");
                }
            }

            #endregion


            #region 立案处罚行政处罚决定书
            /// <summary>
            /// Same paging shape as ListZdfzCasePage, backed by CaseJcfkjdsDAL.FindPage with the
            /// total filled through out.
            /// </summary>
            internal string ListJcfkjdsCasePage(int AdminID)
            {
                PagerInfo pager = JobRequest.GetRequestPager();
                int count = 0;
                List<CaseJcfkjdsInfo> list = CaseJcfkjdsDAL.FindPage(pager, out count);
                dynamic data = new ExpandoObject();
                data.List = list;
                data.Count = count;
                return GetSuccess("获取成功", data);
            }

            /// <summary>
            /// Returns the CaseJcfkjds row for the request ID in Info, without a found check.
            /// </summary>
            internal string GetJcfkjdsCase(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");
                CaseJcfkjdsInfo info = CaseJcfkjdsDAL.FindOneByID(ID);
                dynamic data = new ExpandoObject();
                data.Info = info;
                return GetSuccess("获取成功", data);
            }

            /// <summary>
            /// PenaltyMoney is read as a decimal, so amounts such as 200.50 keep their exact
            /// fractional part. The CuiGao fields and SaveDate are taken as sent.
            /// </summary>
            internal string SaveJcfkjdsCase(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");
                int CaseID = JobRequest.GetRequestInt("CaseID");
                string Back = JobRequest.GetRequestString("Back");
                DateTime CuiGaoDate = JobRequest.GetRequestDateTime("CuiGaoDate");
                string CuiGaoDocNum = JobRequest.GetRequestString("CuiGaoDocNum");
                DateTime CuiGaoSendDate = JobRequest.GetRequestDateTime("CuiGaoSendDate");
                string CuiGaoSendType = JobRequest.GetRequestString("CuiGaoSendType");
                decimal PenaltyMoney = JobRequest.GetRequestDecimal("PenaltyMoney");
                DateTime SaveDate = JobRequest.GetRequestDateTime("SaveDate");


                int rst = 0;
                CaseJcfkjdsInfo info = new CaseJcfkjdsInfo
                {
                    ID = ID,
                    CaseID = CaseID,
                    Back = Back,
                    CuiGaoDate = CuiGaoDate,
                    CuiGaoDocNum = CuiGaoDocNum,
                    CuiGaoSendDate = CuiGaoSendDate,
                    CuiGaoSendType = CuiGaoSendType,
                    PenaltyMoney = PenaltyMoney,
                    SaveDate = SaveDate
                };

                // ID 0 inserts through Save, and any other ID updates through Update. Deletion for
                // this kind is DeleteJcfkjdsCase, which targets [m_case_jcfkjds].
                if (ID == 0)
                {
                    rst = CaseJcfkjdsDAL.Save(info);
                }
                else
                {
                    rst = CaseJcfkjdsDAL.Update(info);
                }
                // A positive return sends the built model back in Info. Zero or less gives the
                // save-failure response.
                if (rst > 0)
                {
                    dynamic data = new ExpandoObject();
                    data.Info = info;
                    return GetSuccess("保存成功", data);
                }
                else
                {
                    return GetFaild("保存失败");
                }
            }
            #endregion
        }
    }
}
