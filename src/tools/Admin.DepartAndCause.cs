/*
 * Admin endpoints for departments, cause types, causes and cause ranges. Each method reads its
 * inputs from the current request through JobRequest, calls one or more DAL classes, and wraps the
 * outcome with GetSuccess or GetFaild into the response string. The save methods share one
 * pattern: an ID of 0 inserts a new record, and any other ID edits that record. Success means the
 * DAL reported a positive affected count. The paged queries return an object with List and Count,
 * and Count is filled by the DAL's out parameter. Cause pages also take their display names from
 * the full range and cause type lists, joined in memory.
 */
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Web;
using BLL;
using DAL;
using Util;

namespace UI.Tools
{
    public partial class Admin : IHttpHandler, System.Web.SessionState.IRequiresSessionState
    {
        private sealed partial class AdminActions
        {
            #region 删除部门
            /// <summary>
            /// 批量删除部门
            /// </summary>
            /// <returns></returns>
            internal string DeleteDeparts(int AdminID)
            {
                // The IDs value goes to CommonDAL.DeleteByIDs as one string, together with the
                // bracketed table name. The reply only reflects whether that call returned true.
                string IDs = Util.JobRequest.GetRequestString("IDs");
                bool b = CommonDAL.DeleteByIDs(IDs, "[m_depart]");
                if (b)
                {
                    return GetSuccess("删除成功", "");
                }
                else
                {
                    return GetFaild("删除失败");
                }
            }
            #endregion

            #region 修改部门列
            /// <summary>
            /// Writes the value sent as FirstNum into the column named by the request's Column
            /// field, for the m_depart row with the given ID. The column name comes from the
            /// request, so one endpoint can update any column by name.
            /// </summary>
            internal string UpdateDepartColumn(int AdminID)
            {
                int ID = Util.JobRequest.GetRequestInt("ID");
                string Column = Util.JobRequest.GetRequestString("Column");
                string FirstNum = Util.JobRequest.GetRequestString("FirstNum");
                bool b = DAL.CommonDAL.UpdateColumnByID(ID, Column, FirstNum, "m_depart");

                if (b)
                {
                    return GetSuccess("修改成功", "");
                }
                else
                {
                    return GetFaild("修改失败");
                }
            }
            #endregion

            #region 分页查询案由类型
            internal string GetCauseTypePage(int AdminID)
            {
                // The pager is built from request fields. FindPage fills count through its out
                // parameter, and count is returned as Count beside the page's list.
                Model.PagerInfo pager = Util.JobRequest.GetRequestPager();
                int count = 0;
                List<Model.CauseTypeInfo> list = DAL.CauseTypeDAL.FindPage(pager, out count);

                // An ExpandoObject gives the response the two dynamic properties List and Count.
                dynamic result = new ExpandoObject();
                result.List = list;
                result.Count = count;

                return GetSuccess("获取成功", result);
            }
            #endregion

            #region 保存案由类型
            internal string SaveCauseType(int AdminID)
            {
                int ID = Util.JobRequest.GetRequestInt("ID");
                string Name = Util.JobRequest.GetRequestString("Name");
                int Sort = Util.JobRequest.GetRequestInt("Sort");

                int affectCount = 0;
                Model.CauseTypeInfo info = new Model.CauseTypeInfo() {
                    ID = ID,
                    Name = Name,
                    Sort = Sort
                };

                // Example: ID 0 calls CauseTypeDAL.Save, and ID 12 calls Edit on record 12. In
                // both cases affectCount must be above 0 for success, so an edit that touches no
                // row reports 保存失败.
                if (ID == 0)//新增
                {
                    affectCount = DAL.CauseTypeDAL.Save(info);
                }
                else//编辑
                {
                    affectCount = DAL.CauseTypeDAL.Edit(info);
                }

                if (affectCount > 0)
                {
                    // The affected-row count, not the saved record, is the data sent back.
                    return GetSuccess("保存成功", affectCount);
                }
                else
                {
                    return GetFaild("保存失败");
                }
            }
            #endregion

            #region 删除案由类型
            /// <summary>
            /// 批量删除案由类型
            /// </summary>
            /// <returns></returns>
            internal string DeleteCauseTypes(int AdminID)
            {
                string IDs = Util.JobRequest.GetRequestString("IDs");
                // Same batch delete as for departments, run against m_cause_type.
                bool b = CommonDAL.DeleteByIDs(IDs, "[m_cause_type]");
                if (b)
                {
                    return GetSuccess("删除成功", "");
                }
                else
                {
                    return GetFaild("删除失败");
                }
            }
            #endregion

            #region 查询全部案由
            internal string GetCauseActions(int AdminID)
            {
                // Loads every cause with no paging or type filter, and returns them under List
                // with no Count.
                List<Model.CauseActionInfo> list = DAL.CauseActionDAL.FindAll();

                dynamic result = new ExpandoObject();
                result.List = list;

                return GetSuccess("获取成功", result);
            }
            #endregion

            #region 查询案由
            internal string GetCauseActionPage(int AdminID)
            {
                // The cause type from the request is passed to FindPage together with the pager,
                // so the page is limited by that type as well as by paging.
                var typeid = Util.JobRequest.GetRequestInt("CauseTypeID");

                var pager = Util.JobRequest.GetRequestPager();
                var count = 0;
                List<Model.CauseActionInfo> list = DAL.CauseActionDAL.FindPage(typeid, pager, out count);

                // Both lookup lists are loaded whole, once, before the loop. Filling the names for
                // each row therefore needs no further database call, only a linear search of these
                // lists.
                var typelist = DAL.CauseTypeDAL.FindAll();

                var rangelist = DAL.RangeDAL.FindAll();

                foreach (var info in list)
                {
                    // FirstOrDefault yields null when no range or type has a matching ID, and its
                    // result goes through BusinessHelper.Instance before Name is read. Example: a
                    // row with RangeID 3 gets the Name of the range whose ID is 3.
                    info.RangeName = BusinessHelper.Instance(rangelist.FirstOrDefault(x => x.ID == info.RangeID)).Name;
                    info.CauseTypeName = BusinessHelper.Instance(typelist.FirstOrDefault(x => x.ID == info.CauseTypeID)).Name;
                }

                // The names were set on the list objects in place, so List already carries
                // RangeName and CauseTypeName.
                dynamic getresult = new ExpandoObject();

                getresult.List = list;
                getresult.Count = count;

                return GetSuccess("获取成功", getresult);
            }
            #endregion

            #region 保存案由
            internal string SaveCauseAction(int AdminID)
            {
                int ID = Util.JobRequest.GetRequestInt("ID");
                int RangeID = Util.JobRequest.GetRequestInt("RangeID");
                int CauseTypeID = Util.JobRequest.GetRequestInt("CauseTypeID");

                int Num = Util.JobRequest.GetRequestInt("Num");
                string Name = Util.JobRequest.GetRequestString("Name");
                string WhichOne = Util.JobRequest.GetRequestString("WhichOne");
                string Violated = Util.JobRequest.GetRequestString("Violated");
                string Regular = Util.JobRequest.GetRequestString("Regular");
                string LegalBasis = Util.JobRequest.GetRequestString("LegalBasis");
                string Light = Util.JobRequest.GetRequestString("Light");
                string Commonly = Util.JobRequest.GetRequestString("Commonly");
                string Serious = Util.JobRequest.GetRequestString("Serious");
                string Effect = Util.JobRequest.GetRequestString("Effect");

                int affectCount = 0;

                // The name check rejects a name that belongs to another record. Example: editing
                // ID 5 with the name stored on record 5 passes, because the IDs match. Using the
                // name of record 7 fails, and so does a new record (ID 0) using that name. A found
                // ID of 0 or less counts as no match, and an empty Name skips the check.
                var findByName = DAL.CauseActionDAL.FindOneByName(Name);
                if (findByName.ID != ID && findByName.ID > 0 && !string.IsNullOrEmpty(Name))
                {
                    return GetFaild("案由【"+ Name + "】已存在");
                }
                // Sort always comes from CommonDAL.MaxSort for m_cause_action, for inserts and
                // edits alike. The request carries no sort value for causes.
                Model.CauseActionInfo info = new Model.CauseActionInfo()
                {
                    ID = ID,
                    RangeID = RangeID,
                    CauseTypeID = CauseTypeID,

                    Num = Num,
                    Name = Name,
                    WhichOne = WhichOne,
                    Regular = Regular,
                    Violated = Violated,
                    LegalBasis = LegalBasis,
                    Light = Light,
                    Commonly = Commonly,
                    Serious = Serious,
                    Effect = Effect,
                    Sort = CommonDAL.MaxSort("m_cause_action")
                };

                // An ID of 0 takes the insert path, and any other ID edits that record. The result
                // counts as success only when affectCount is above 0.
                if (ID == 0)//新增
                {
                    affectCount = DAL.CauseActionDAL.Save(info);
                }
                else//编辑
                {
                    affectCount = DAL.CauseActionDAL.Edit(info);
                }

                if (affectCount > 0)
                {
                    return GetSuccess("保存成功", affectCount);
                }
                else
                {
                    return GetFaild("保存失败");
                }
            }
            #endregion

            #region 删除案由
            /// <summary>
            /// 批量删除案由
            /// </summary>
            /// <returns></returns>
            internal string DeleteCauseActions(int AdminID)
            {
                string IDs = Util.JobRequest.GetRequestString("IDs");
                // Batch delete against m_cause_action, reported as true or false only.
                bool b = CommonDAL.DeleteByIDs(IDs, "[m_cause_action]");
                if (b)
                {
                    return GetSuccess("删除成功", "");
                }
                else
                {
                    return GetFaild("删除失败");
                }
            }
            #endregion

            #region 查询案由范围
            internal string GetRangePage(int AdminID)
            {
                var pager = Util.JobRequest.GetRequestPager();
                var count = 0;
                // Range paging works the same way as cause type paging: a list and an out count,
                // returned as List and Count.
                List<Model.RangeInfo> list = DAL.RangeDAL.FindPage(pager, out count);

                dynamic getresult = new ExpandoObject();
                getresult.List = list;
                getresult.Count = count;

                return GetSuccess("获取成功", getresult);
            }
            #endregion

            #region 保存案由范围
            internal string SaveRange(int AdminID)
            {
                int ID = Util.JobRequest.GetRequestInt("ID");
                string Name = Util.JobRequest.GetRequestString("Name");
                int Sort = Util.JobRequest.GetRequestInt("Sort");

                int affectCount = 0;
                // Unlike causes, ranges take Sort straight from the request.
                Model.RangeInfo info = new Model.RangeInfo()
                {
                    ID = ID,
                    Name = Name,
                    Sort = Sort
                };

                // ID 0 calls RangeDAL.Save, and any other ID calls Edit. The affected count
                // decides the reply and is returned as the data.
                if (ID == 0)//新增
                {
                    affectCount = DAL.RangeDAL.Save(info);
                }
                else//编辑
                {
                    affectCount = DAL.RangeDAL.Edit(info);
                }

                if (affectCount > 0)
                {
                    return GetSuccess("保存成功", affectCount);
                }
                else
                {
                    return GetFaild("保存失败");
                }
            }
            #endregion

            #region 删除案由范围
            /// <summary>
            /// 批量删除案由范围
            /// </summary>
            /// <returns></returns>
            internal string DeleteRanges(int AdminID)
            {
                string IDs = Util.JobRequest.GetRequestString("IDs");
                // Batch delete against m_range.
                bool b = CommonDAL.DeleteByIDs(IDs, "[m_range]");
                if (b)
                {
                    return GetSuccess("删除成功", "");
                }
                else
                {
                    return GetFaild("删除失败");
                }
            }
            #endregion
        }
    }
}
