/*
 * Handlers for Easy records and their lookup lists. SaveEasy carries most of the logic. It blocks
 * a repeat Type 1 record for the same IDCard, strips image URLs, loads the admin, department and
 * config row 1, and assigns a number when none is sent. It then fills the stored model from the
 * request, saves or edits it, and writes the office contact fields back to the admin. The delete,
 * sign, settle and case-delete handlers each make one DAL or BLL call and map its result to a
 * response.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Web;
using System.Dynamic;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Data.OleDb;
using System.Drawing.Imaging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UI.Tools
{
	/// <summary>
    /// API 的摘要说明
	/// 执法接口
    /// 2019.3.20
	/// </summary>
	public partial class API : IHttpHandler, System.Web.SessionState.IRequiresSessionState
    {
		private sealed partial class ApiActions
		{
			/// <summary>
			///执法-添加
			/// </summary>
			internal string SaveEasy(int AdminID)
			{
				int ID = Util.JobRequest.GetRequestInt("ID");
				string Num = Util.JobRequest.GetRequestString("Num");
				int EasyCauseActionID = Util.JobRequest.GetRequestInt("EasyCauseActionID");
				string EasyCauseActionName = Util.JobRequest.GetRequestString("EasyCauseActionName");
				string Brief = Util.JobRequest.GetRequestString("Brief");
				string Violated = Util.JobRequest.GetRequestString("Violated");
				string LegalBasis = Util.JobRequest.GetRequestString("LegalBasis");
				string Measure = Util.JobRequest.GetRequestString("Measure");
				string Defense = Util.JobRequest.GetRequestString("Defense");
				string Accept = Util.JobRequest.GetRequestString("Accept");
				string Grade = Util.JobRequest.GetRequestString("Grade");
				string Imgs = Util.JobRequest.GetRequestString("Imgs");
				int PersonType = Util.JobRequest.GetRequestInt("PersonType");
				string RealName = Util.JobRequest.GetRequestString("RealName");
				string Mobile = Util.JobRequest.GetRequestString("Mobile");
				string IDCard = Util.JobRequest.GetRequestString("IDCard");
				decimal Lat = Util.JobRequest.GetRequestDecimal("Lat");
				decimal Lng = Util.JobRequest.GetRequestDecimal("Lng");
				string Address = Util.JobRequest.GetRequestString("Address");
				decimal AFLat = Util.JobRequest.GetRequestDecimal("AFLat");
				decimal AFLng = Util.JobRequest.GetRequestDecimal("AFLng");
				string AFAddress = Util.JobRequest.GetRequestString("AFAddress");
				DateTime AFDate = Util.JobRequest.GetRequestDateTime("AFDate");
				int CorrectType = Util.JobRequest.GetRequestInt("CorrectType");
				DateTime CorrectDate = Util.JobRequest.GetRequestDateTime("CorrectDate");
				string CorrectContext = Util.JobRequest.GetRequestString("CorrectContext");
				int ExecuteType = Util.JobRequest.GetRequestInt("ExecuteType");
				int PunishType = Util.JobRequest.GetRequestInt("PunishType");
				decimal PunishMoney = Util.JobRequest.GetRequestDecimal("PunishMoney");
				int PerformType = Util.JobRequest.GetRequestInt("PerformType");
				DateTime ExtendDate = Util.JobRequest.GetRequestDateTime("ExtendDate");
				string BillNum = Util.JobRequest.GetRequestString("BillNum");
				string ZBRRealName = Util.JobRequest.GetRequestString("ZBRRealName");
				string ZBRLawNum = Util.JobRequest.GetRequestString("ZBRLawNum");
				string XBRRealName = Util.JobRequest.GetRequestString("XBRRealName");
				string XBRLawNum = Util.JobRequest.GetRequestString("XBRLawNum");
				string OfficeRealName = Util.JobRequest.GetRequestString("OfficeRealName");
				string OfficeMobile = Util.JobRequest.GetRequestString("OfficeMobile");
				string OfficeAddress = Util.JobRequest.GetRequestString("OfficeAddress");
				int State = Util.JobRequest.GetRequestInt("State");
				int Type = Util.JobRequest.GetRequestInt("Type");

				// For Type 1 only, a stored record with the same IDCard blocks the save. The
				// exceptions are when it is this record (same ID), none was found (ID 0), or the
				// IDCard sent is empty.
				if (Type == 1)
				{
					Model.EasyInfo exist = DAL.EasyDAL.FindOneByIDCard(IDCard);
					if (exist.ID != ID && exist.ID > 0 && !string.IsNullOrEmpty(IDCard))
					{
						return API.GetFaild("7天之内不能重复下责改");
					}
				}
				// Strips the site domain and the "_200" and "_1000" suffixes, so Common.Domain +
				// "/up/a_200.jpg" is stored as "/up/a.jpg".
				Imgs = Imgs.Replace(Util.Common.Domain, "").Replace("_200", "").Replace("_1000", "");
				// The last six characters of this token become SmsNum below, so the token needs at
				// least six characters.
				string token = Util.Common.GetToken();
				int ret = 0;
				Model.AdminInfo admin = DAL.AdminDAL.FindOneByID(AdminID);
				Model.DepartInfo depart = DAL.DepartDAL.FindOneByID(admin.DepartID);
				Model.ConfigInfo config = DAL.ConfigDAL.FindOneByID(1);
				// NumType 1 puts depart.Num inside the generated number, so a department number
				// that is not a number stops the save before anything is written.
				if (config.NumType == 1)
				{
					if (!Util.Validator.IsNumber(depart.Num))
					{
						return API.GetFaild("部门编号不能是字符");
					}
				}
				Model.EasyCauseActionInfo easyCauseAction = DAL.EasyCauseActionDAL.FindOneByID(EasyCauseActionID);
				DateTime now = DateTime.Now;
				// A Num sent by the client is kept, and an empty one is generated. FindDeleteNum
				// runs first and receives now by ref, so it can change the date used for the yy
				// prefix and OrderDate. A non-empty result from it is used as Num directly.
				if (Num == "")
				{
					int maxNum = 0;
					string deleteNum = DAL.EasyDAL.FindDeleteNum(config.NumType, admin.DepartID, Type, ref now);
					if (deleteNum == "")
					{
						// Schemes by NumType: 1 and 4 take MaxNum for this department, while 2 and
						// 3 take it across all departments. Any other NumType leaves Num empty.
						if (config.NumType == 1)
						{
							maxNum = DAL.EasyDAL.MaxNum(admin.DepartID, Type);
							if (maxNum == 0)
							{
								// The first scheme 1 number is the two-digit year, then
								// depart.Num, then EasyFirstNum zero-padded to ZeroCount. With Num
								// "03", EasyFirstNum "1" and ZeroCount 4, the part after the year
								// is "030001". Later numbers are the maximum plus one, unpadded.
								Num = string.Concat(now.ToString("yy"), depart.Num, depart.EasyFirstNum.PadLeft(config.ZeroCount, '0'));
							}
							else
							{
								Num = (maxNum + 1).ToString();
							}
						}
						else if (config.NumType == 2)
						{
							maxNum = DAL.EasyDAL.MaxNum(Type);
							if (maxNum == 0)
							{
								// Scheme 2 has no department part: the two-digit year followed by
								// the padded EasyFirstNum.
								Num = string.Concat(now.ToString("yy"), depart.EasyFirstNum.PadLeft(config.ZeroCount, '0'));
							}
							else
							{
								Num = (maxNum + 1).ToString();
							}
						}
						else if (config.NumType == 3)
						{
							maxNum = DAL.EasyDAL.MaxNum(Type);
							if (maxNum == 0)
							{
								Num = depart.EasyFirstNum.PadLeft(config.ZeroCount, '0');
							}
							else
							{
								// Schemes 3 and 4 pad every number, so maxNum 41 with ZeroCount 4
								// gives "0042".
								Num = (maxNum + 1).ToString().PadLeft(config.ZeroCount, '0');
							}
						}
						else if (config.NumType == 4)
						{
							maxNum = DAL.EasyDAL.MaxNum(admin.DepartID, Type);
							if (maxNum == 0)
							{
								Num = depart.EasyFirstNum.PadLeft(config.ZeroCount, '0');
							}
							else
							{
								Num = (maxNum + 1).ToString().PadLeft(config.ZeroCount, '0');
							}
						}
					}
					else
					{
						Num = deleteNum;
					}
				}
				// The stored record is loaded and overwritten, so fields not set here keep their
				// stored values.
				Model.EasyInfo info = DAL.EasyDAL.FindOneByID(ID);
				if (!(info.ID < 0))
				{
					info.ID = ID;
					info.AdminID = AdminID;
					info.DepartID = admin.DepartID;
					info.EasyCauseActionID = EasyCauseActionID;
					info.EasyCauseActionName = EasyCauseActionName;
					info.Brief = Brief;
					info.Violated = Violated;
					info.LegalBasis = LegalBasis;
					info.Measure = Measure;
					info.Defense = Defense;
					info.Accept = Accept;
					info.SmsNum = token.Substring(token.Length - 6, 6);
					info.Imgs = Util.Common.ClearDomain(Imgs);
					info.PersonType = PersonType;
					info.Num = Num;
					info.DocNum = depart.DocNum;
					info.RealName = RealName;
					info.Mobile = Mobile;
					info.IDCard = IDCard;
					info.Lat = Lat;
					info.Lng = Lng;
					info.Address = Address;
					info.AFLat = AFLat;
					info.AFLng = AFLng;
					info.AFAddress = AFAddress;
					info.AFDate = AFDate;
					info.CorrectType = CorrectType;
					info.CorrectDate = CorrectDate;
					info.CorrectContext = CorrectContext;
					info.ExecuteType = ExecuteType;
					info.PunishType = PunishType;
					info.PunishMoney = PunishMoney;
					info.PerformType = PerformType;
					info.ExtendDate = ExtendDate;
					info.BillNum = BillNum;
					info.ZBRRealName = ZBRRealName;
					info.ZBRLawNum = ZBRLawNum;
					info.XBRRealName = XBRRealName;
					info.XBRLawNum = XBRLawNum;
					info.OfficeRealName = OfficeRealName;
					info.OfficeMobile = OfficeMobile;
					info.OfficeAddress = OfficeAddress;
					info.State = State;
					info.Type = Type;
					info.Grade = Grade;
					// SignName keeps its stored value but is passed through
					// Util.Common.ClearDomain again before saving.
					info.SignName = Util.Common.ClearDomain(info.SignName);
					info.OrderDate = now;
				}
				if (ID == 0)
				{
					ret = DAL.EasyDAL.Save(info);
				}
				else
				{
					ret = DAL.EasyDAL.Edit(info);
				}
				if (ret > 0)
				{
					// The admin's office name, mobile and address are updated to the values just
					// sent. ret is then written into info.ID, so Info carries the DAL's return
					// value as the record ID.
					DAL.AdminDAL.UpdateOffice(AdminID, OfficeRealName, OfficeMobile, OfficeAddress);
					info.ID = ret;
					dynamic data = new ExpandoObject();
					data.Info = info;
					return API.GetSuccess("保存成功", data);
				}
				else
				{
					return API.GetFaild("保存失败");
				}
			}

			/// <summary>
			///执法-删除
			/// </summary>
			internal string DeleteEasy(int AdminID)
			{
				int ID = Util.JobRequest.GetRequestInt("ID");
				// The && short-circuits, so Delete runs only when IsVisible(ID, AdminID) is true.
				// A record the admin cannot see gives the failure response.
				bool ok = DAL.EasyDAL.IsVisible(ID, AdminID) && DAL.EasyDAL.Delete(ID);
				if (ok)
				{
					dynamic data = new ExpandoObject();
					return API.GetSuccess("删除成功", data);
				}
				else
				{
					return API.GetFaild("删除失败");
				}
			}

			/// <summary>
			///执法-签名
			/// </summary>
			internal string SaveSignName(int AdminID)
			{
				int ID = Util.JobRequest.GetRequestInt("ID");
				string SignName = Util.JobRequest.GetRequestString("SignName");
				// The value passes through ClearDomain before storing, as Imgs does in SaveEasy.
				SignName = Util.Common.ClearDomain(SignName);
				bool ok = DAL.EasyDAL.SaveSignName(ID, SignName);
				if (ok)
				{
					return API.GetSuccess("签名成功", "");
				}
				else
				{
					return API.GetFaild("签名失败");
				}
			}

			/// <summary>
			///执法-删除单证
			/// </summary>
			internal string DeleteCase(int AdminID)
			{
				int ID = Util.JobRequest.GetRequestInt("ID");
				// CaseBLL.Delete builds the whole response string, so its messages and success
				// rule come from there.
				return BLL.CaseBLL.Delete(AdminID, ID);
			}

			/// <summary>
			///执法-结案
			/// </summary>
			internal string SettleEasy(int AdminID)
			{
				int ID = Util.JobRequest.GetRequestInt("ID");
				// The boolean from Settle alone selects the response, with an empty string as data
				// on success.
				bool ok = DAL.EasyDAL.Settle(ID);
				if (ok)
				{
					return API.GetSuccess("结案成功", "");
				}
				else
				{
					return API.GetFaild("结案失败");
				}
			}

			/// <summary>
			///一般行政处罚案件-类别行为种类-列表
			/// </summary>
			internal string GetCauseActions(int AdminID)
			{
				int Count = 0;
				// Returns every cause action, unpaged.
				List<Model.CauseActionInfo> list = DAL.CauseActionDAL.FindAll();
				dynamic data = new ExpandoObject();
				data.List = list;
				data.Count = Count;
				return API.GetSuccess("获取成功", data);
			}

			/// <summary>
			///简易行政处罚案件-8种行为-列表
			/// </summary>
			internal string GetEasyCauseActions(int AdminID)
			{
				int Count = 0;
				List<Model.EasyCauseActionInfo> list = DAL.EasyCauseActionDAL.FindAll();
				dynamic data = new ExpandoObject();
				data.List = list;
				data.Count = Count;
				return API.GetSuccess("获取成功", data);
			}

			/// <summary>
			///简易行政处罚案件-8种行为-详情
			/// </summary>
			internal string GetEasyCauseAction(int AdminID)
			{
				int ID = Util.JobRequest.GetRequestInt("ID");
				// Returns the cause action for the request ID in Info, without a found check.
				Model.EasyCauseActionInfo info = DAL.EasyCauseActionDAL.FindOneByID(ID);
				dynamic data = new ExpandoObject();
				data.Info = info;
				return API.GetSuccess("获取成功", data);
			}
		}
	}
}
