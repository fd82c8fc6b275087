/*
 * Admin operations for four record kinds (has-read marks, audit records, guides and parks), each
 * exposed as page, save and delete methods on a nested class of the Admin HTTP handler. Every
 * method reads its parameters through JobRequest, calls the matching DAL class, and returns the
 * string built by Admin.GetSuccess or Admin.GetFaild. Saves share one rule: a request ID of 0
 * inserts a new row and any other ID updates that row, and success means at least one affected
 * row. Deletes share TryParseIDList, which rebuilds the client's comma list before it reaches
 * CommonDAL.DeleteByIDs. SaveGuide alone derives a document number from the configuration, the
 * caller's department and the existing numbers.
 */
namespace UI.Tools
{
    using BLL;
    using DAL;
    using Model;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using System.Web.SessionState;
    using Util;

    public partial class Admin : IHttpHandler, IRequiresSessionState
    {
        private sealed partial class AdminActions
        {
            /// <summary>
            /// Returns one page of has-read rows plus the total row count, with the page taken from
            /// the request by JobRequest.GetRequestPager. AdminID is not used as a filter here.
            /// </summary>
            internal string GetHasReadPage(int AdminID)
            {
                PagerInfo pager = JobRequest.GetRequestPager();
                int dataCount = 0;
                var dataList = HasReadDAL.FindPage(pager, out dataCount);

                // The list and count go into an ExpandoObject so the success payload carries them
                // as List and Count members; every page method in this class returns this same
                // shape.
                dynamic resultObj = new System.Dynamic.ExpandoObject();
                resultObj.List = dataList;
                resultObj.Count = dataCount;

                return Admin.GetSuccess("获取成功", resultObj);
            }

            /// <summary>
            /// AdminID comes from the caller rather than the request, so the saved row is always
            /// tied to the acting admin whatever the client posts.
            /// </summary>
            internal string SaveHasRead(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");
                int CaseID = JobRequest.GetRequestInt("CaseID");
                string Method = JobRequest.GetRequestString("Method");
                int IsHandle = JobRequest.GetRequestInt("IsHandle");

                int affectedRow = 0;
                HasReadInfo info = new HasReadInfo()
                {
                    ID = ID,
                    AdminID = AdminID,
                    CaseID = CaseID,
                    Method = Method,
                    IsHandle = IsHandle
                };
                // ID 0 marks a new record. Any other value goes to Update, so a nonzero ID with no
                // matching row yields whatever Update returns for zero rows and ends in the
                // failure message.
                if (ID == 0)
                {
                    affectedRow = HasReadDAL.Save(info);
                }
                else
                {
                    affectedRow = HasReadDAL.Update(info);
                }

                if (affectedRow > 0)
                {
                    return Admin.GetSuccess("保存成功", affectedRow);
                }
                else
                {
                    return Admin.GetFaild("保存失败");
                }
            }

            /// <summary>
            /// Rebuilds a comma-separated ID string from integers parsed out of IDs. Empty parts
            /// are dropped and each part is trimmed, so " 3,,5 " becomes "3,5"; any part that is
            /// not an integer, such as "3,a", makes the whole call return false.
            /// </summary>
            private static bool TryParseIDList(string IDs, out string idList)
            {
                idList = "";
                // A null or empty input counts as valid and yields an empty list, so delete
                // callers pass an empty string on to DeleteByIDs in that case.
                if (string.IsNullOrEmpty(IDs))
                {
                    return true;
                }
                List<int> ids = new List<int>();
                foreach (string part in IDs.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    int id;
                    if (!int.TryParse(part.Trim(), out id))
                    {
                        return false;
                    }
                    ids.Add(id);
                }
                idList = string.Join(",", ids);
                return true;
            }

            internal string DeleteHasRead(int AdminID)
            {
                string IDs = JobRequest.GetRequestString("IDs");
                // The parsed list replaces the raw request value, so only the rebuilt integer list
                // reaches DeleteByIDs; a parse failure returns the delete-failed message without
                // calling it.
                if (!TryParseIDList(IDs, out IDs))
                {
                    return Admin.GetFaild("删除失败");
                }

                // The table name is fixed here and not taken from the request; DeleteGuides and
                // DeleteAuditRecords follow the same pattern with their own tables.
                bool bSuccess = CommonDAL.DeleteByIDs(IDs, "[m_has_read]");
                if (bSuccess)
                {
                    return Admin.GetSuccess("删除成功", "");
                }
                else
                {
                    return Admin.GetFaild("删除失败");
                }
            }

            internal string GetAuditRecordPage(int AdminID)
            {
                PagerInfo pager = JobRequest.GetRequestPager();
                int dataCount = 0;
                var dataList = AuditRecordDAL.FindPage(pager, out dataCount);

                dynamic resultObj = new System.Dynamic.ExpandoObject();
                resultObj.List = dataList;
                resultObj.Count = dataCount;

                return Admin.GetSuccess("获取成功", resultObj);
            }

            /// <summary>
            /// Only the ID is read from the request, so the info object passed to Save or Update
            /// carries no other request values.
            /// </summary>
            internal string SaveAuditRecord(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");

                int affectedRow = 0;
                AuditRecordInfo info = new AuditRecordInfo()
                {
                    ID = ID,
                };
                if (ID == 0)
                {
                    affectedRow = AuditRecordDAL.Save(info);
                }
                else
                {
                    affectedRow = AuditRecordDAL.Update(info);
                }

                if (affectedRow > 0)
                {
                    return Admin.GetSuccess("保存成功", affectedRow);
                }
                else
                {
                    return Admin.GetFaild("保存失败");
                }
            }

            internal string DeleteAuditRecords(int AdminID)
            {
                string IDs = JobRequest.GetRequestString("IDs");
                if (!TryParseIDList(IDs, out IDs))
                {
                    return Admin.GetFaild("删除失败");
                }

                bool bSuccess = CommonDAL.DeleteByIDs(IDs, "[m_audit_record]");
                if (bSuccess)
                {
                    return Admin.GetSuccess("删除成功", "");
                }
                else
                {
                    return Admin.GetFaild("删除失败");
                }
            }

            internal string GetGuidePage(int AdminID)
            {
                PagerInfo pager = JobRequest.GetRequestPager();
                int dataCount = 0;
                var dataList = GuideDAL.FindPage(pager, out dataCount);
                // Department names are loaded in one query for all DepartIDs on the page, then
                // matched in memory, instead of one lookup per row.
                var departList = DepartDAL.FindListByIDs(string.Join(",", dataList.Select(x => x.DepartID)));
                foreach (var info in dataList)
                {
                    // FirstOrDefault yields null when no department matches; the name is read from
                    // what BusinessHelper.Instance returns for that value.
                    info.DepartName =
                        BusinessHelper.Instance<DepartInfo>(departList.FirstOrDefault(x => x.ID == info.DepartID)).Name;
                }
                dynamic resultObj = new System.Dynamic.ExpandoObject();
                resultObj.List = dataList;
                resultObj.Count = dataCount;

                return Admin.GetSuccess("获取成功", resultObj);
            }

            internal string SaveGuide(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");
                string RealName = JobRequest.GetRequestString("RealName");
                string LegalName = JobRequest.GetRequestString("LegalName");
                string Address = JobRequest.GetRequestString("Address");
                string PersonName = JobRequest.GetRequestString("PersonName");
                string Mobile = JobRequest.GetRequestString("Mobile");
                string Purpose = JobRequest.GetRequestString("Purpose");
                string Type = JobRequest.GetRequestString("Type");
                string IsAgree = JobRequest.GetRequestString("IsAgree");
                string SignName = JobRequest.GetRequestString("SignName");
                DateTime SignDate = JobRequest.GetRequestDateTime("SignDate");
                string ContactName = JobRequest.GetRequestString("ContactName");
                string ContactPhone = JobRequest.GetRequestString("ContactPhone");
                DateTime ContactDate = JobRequest.GetRequestDateTime("ContactDate");
                string Context = JobRequest.GetRequestString("Context");
                DateTime GuardDate = JobRequest.GetRequestDateTime("GuardDate");
                string ZBRRealName = JobRequest.GetRequestString("ZBRRealName");
                string XBRRealName = JobRequest.GetRequestString("XBRRealName");

                // The admin's department drives both the number prefix and DepartID on the saved
                // guide. AdminDAL.FindOneByID, DepartDAL.FindOneByID and config row 1 are
                // dereferenced without null checks.
                AdminInfo admin = AdminDAL.FindOneByID(AdminID);
                DepartInfo depart = DepartDAL.FindOneByID(admin.DepartID);
                ConfigInfo config = ConfigDAL.FindOneByID(1);
                int Numint = 0;
                // For NumType 1 the department number is placed inside an integer document number,
                // so it must be numeric; this check rejects the request with a message instead.
                if (config.NumType == 1)
                {
                    if (!Validator.IsNumber(depart.Num))
                    {
                        return Admin.GetFaild("部门编号不能是字符");
                    }
                }
                DateTime OrderDate = DateTime.Now;
                string Num = "";

                // FindDeleteNum supplies a number to reuse, 0 meaning none, and sets OrderDate. It
                // runs even on edits, so OrderDate from this call is always what the saved info
                // carries.
                Numint = GuideDAL.FindDeleteNum(config.NumType,admin.DepartID, out OrderDate);
                // A fresh number is generated only for a new guide with nothing to reuse; a new
                // guide with a reusable number takes the else-if branch, and edits leave Num
                // empty.
                if (ID == 0 && Numint == 0)
                {
                    string Prefix = "";
                    // NumType 1 to 3 number per department and use the department number as
                    // prefix; higher types use the global maximum and no prefix.
                    if (config.NumType <= 3)
                    {
                        Numint = GuideDAL.MaxNum(admin.DepartID);
                        Prefix = depart.Num;
                    }
                    else
                    {
                        Numint = GuideDAL.MaxNum();
                    }
                    // NumType 1 and 2 build numbers as two-digit year, prefix and a zero-padded
                    // sequence. NumType 3 and above just add one to the maximum and pad it to
                    // ZeroCount digits, for example maximum 41 with ZeroCount 4 gives "0042".
                    if (config.NumType <= 2)
                    {
                        // When the maximum already starts with this year and prefix, that text is
                        // removed and the remainder incremented. With year "24", prefix "05" and
                        // maximum 2405012, removal leaves "012", so the sequence becomes 13.
                        if (Numint.ToString().Contains(DateTime.Now.ToString("yy") + Prefix))
                        {
                            Numint = DataConvert.ToInt((Numint.ToString().Replace(DateTime.Now.ToString("yy") + Prefix, "")))+1;
                        }
                        else
                        {
                            // Otherwise the last ZeroCount digits of a positive maximum are
                            // incremented, and a maximum of 0 starts the sequence at 1.
                            if (Numint > 0)
                            {
                                Numint = DataConvert.ToInt(
                              Numint.ToString().Substring(
                             Numint.ToString().Length - config.ZeroCount, config.ZeroCount)) + 1;
                            }
                            else
                            {
                                Numint = 1;
                            }
                        }
                        // Continuing the example with ZeroCount 3, "24" + "05" + "013" gives Num
                        // "2405013". The concatenation is parsed back into an int, so it has to
                        // fit that range.
                        Numint = DataConvert.ToInt(DateTime.Now.ToString("yy") + Prefix + Numint.ToString().PadLeft(config.ZeroCount, '0'));
                        Num = Numint.ToString();
                    }
                    else
                    {
                        Num = (Numint + 1).ToString().PadLeft(config.ZeroCount, '0');
                    }
                }
                else if (ID == 0)
                {
                    // A reused number is padded to ZeroCount digits but gets no year or prefix
                    // added here.
                    Num = Numint.ToString().PadLeft(config.ZeroCount, '0');
                }
                int affectedRow = 0;
                GuideInfo info = new GuideInfo()
                {
                    ID = ID,
                    AdminID = AdminID,
                    DepartID = admin.DepartID,
                    Num = Num,
                    DocNum = depart.DocNum,
                    RealName = RealName,
                    LegalName = LegalName,
                    Address = Address,
                    PersonName = PersonName,
                    Mobile = Mobile,
                    Purpose = Purpose,
                    Type = Type,
                    IsAgree = IsAgree,
                    SignName = SignName,
                    SignDate = SignDate,
                    ContactName = ContactName,
                    ContactPhone = ContactPhone,
                    ContactDate = ContactDate,
                    Context = Context,
                    GuardDate = GuardDate,
                    ZBRRealName = ZBRRealName,
                    XBRRealName = XBRRealName,
                    OrderDate = OrderDate
                };
                // New guides go to Save and existing ones to Edit; both receive the same info,
                // including the empty Num and the OrderDate of an edit.
                if (ID == 0)
                {
                    affectedRow = GuideDAL.Save(info);
                }
                else
                {
                    affectedRow = GuideDAL.Edit(info);
                }

                if (affectedRow > 0)
                {
                    return Admin.GetSuccess("保存成功", affectedRow);
                }
                else
                {
                    return Admin.GetFaild("保存失败");
                }
            }

            internal string DeleteGuides(int AdminID)
            {
                string IDs = JobRequest.GetRequestString("IDs");
                if (!TryParseIDList(IDs, out IDs))
                {
                    return Admin.GetFaild("删除失败");
                }

                bool bSuccess = CommonDAL.DeleteByIDs(IDs, "[m_guide]");
                if (bSuccess)
                {
                    return Admin.GetSuccess("删除成功", "");
                }
                else
                {
                    return Admin.GetFaild("删除失败");
                }
            }

            /// <summary>
            /// Returns one page of parks filtered by the two name fields, DepartID, State and the
            /// calling AdminID; the DAL decides how each filter applies.
            /// </summary>
            internal string GetParkPage(int AdminID)
            {
                string ZBRRealName = JobRequest.GetRequestString("ZBRRealName");
                string XBRRealName = JobRequest.GetRequestString("XBRRealName");
                int DepartID = JobRequest.GetRequestInt("DepartID");
                int State = JobRequest.GetRequestInt("State");
                PagerInfo pager = JobRequest.GetRequestPager();
                int dataCount = 0;
                var dataList = ParkDAL.FindPage(ZBRRealName, XBRRealName, DepartID,AdminID,State,pager, out dataCount);
                var departList = DepartDAL.FindListByIDs(string.Join(",", dataList.Select(x => x.DepartID)));
                // All admins are loaded so each row's HandleID can be matched to a handler name in
                // memory, alongside the batched department lookup.
                var adminList = AdminDAL.FindAll();
                foreach (var info in dataList)
                {
                    info.DepartName =
                        BusinessHelper.Instance<DepartInfo>(departList.FirstOrDefault(x => x.ID == info.DepartID)).Name;
                    // A HandleID with no matching admin goes through BusinessHelper.Instance the
                    // same way as a missing department.
                    info.HandleName =
                       BusinessHelper.Instance<AdminInfo>(adminList.FirstOrDefault(x => x.ID == info.HandleID)).RealName;
                }
                dynamic resultObj = new System.Dynamic.ExpandoObject();
                resultObj.List = dataList;
                resultObj.Count = dataCount;

                return Admin.GetSuccess("获取成功", resultObj);
            }

            /// <summary>
            /// Creates or updates a park record from the posted fields, stamping the calling
            /// AdminID; State, HandleID and HandleDate are taken as posted.
            /// </summary>
            internal string SavePark(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");
                int DepartID = JobRequest.GetRequestInt("DepartID");
                string CarNum = JobRequest.GetRequestString("CarNum");
                string CarColor = JobRequest.GetRequestString("CarColor");
                string CarType = JobRequest.GetRequestString("CarType");
                decimal Lat = JobRequest.GetRequestDecimal("Lat");
                decimal Lng = JobRequest.GetRequestDecimal("Lng");
                string Address = JobRequest.GetRequestString("Address");
                string Imgs = JobRequest.GetRequestString("Imgs");
                string ZBRRealName = JobRequest.GetRequestString("ZBRRealName");
                string ZBRLawNum = JobRequest.GetRequestString("ZBRLawNum");
                int State = JobRequest.GetRequestInt("State");
                int HandleID = JobRequest.GetRequestInt("HandleID");
                DateTime HandleDate = JobRequest.GetRequestDateTime("HandleDate");
                // Every occurrence of Common.Domain and of the "_200" and "_1000" markers is
                // removed from the image list before it is stored.
                Imgs = Imgs.Replace(Common.Domain, "").Replace("_200", "").Replace("_1000", "");

                int affectedRow = 0;
                ParkInfo info = new ParkInfo()
                {
                    ID = ID,
                    AdminID = AdminID,
                    DepartID = DepartID,
                    CarNum = CarNum,
                    CarColor = CarColor,
                    CarType = CarType,
                    Lat = Lat,
                    Lng = Lng,
                    Address = Address,
                    Imgs = Imgs,
                    ZBRRealName = ZBRRealName,
                    ZBRLawNum = ZBRLawNum,
                    State = State,
                    HandleID= HandleID,
                    HandleDate = HandleDate
                };
                // ID 0 inserts through ParkDAL.Save; any other ID updates through ParkDAL.Update,
                // and zero affected rows returns the save-failed message.
                if (ID == 0)
                {
                    affectedRow = ParkDAL.Save(info);
                }
                else
                {
                    affectedRow = ParkDAL.Update(info);
                }

                if (affectedRow > 0)
                {
                    return Admin.GetSuccess("保存成功", affectedRow);
                }
                else
                {
                    return Admin.GetFaild("保存失败");
                }
            }
        }
    }
}
