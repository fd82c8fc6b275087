/*
 * Saves the on-site inspection sketch form. Posted text and date fields for the image, photo,
 * maker, party, evidence and inquest sections are copied onto a new record, which is inserted when
 * ID is 0 and updated otherwise. Only a positive returned id moves the case to the stage SheetMenu
 * lists for Case_Xckyt and saves attachments under that key. Any other result returns a failure
 * message and leaves the case untouched.
 */
using System;
using System.Web;
using System.Web.SessionState;
using Util;
using Model;
using BLL;
using DAL;
using Newtonsoft.Json;

namespace UI.Tools
{
    public partial class Admin : IHttpHandler, IRequiresSessionState
    {
        private sealed partial class AdminActions
        {
            /// <summary>
            /// 保存现场勘验图
            /// </summary>
            internal string SaveCaseXckyt(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");
                int CaseID = JobRequest.GetRequestInt("CaseID");
                string Back = JobRequest.GetRequestString("Back");
                string Img = JobRequest.GetRequestString("Img");
                string PhotoContext = JobRequest.GetRequestString("PhotoContext");
                DateTime PhotoDate = JobRequest.GetRequestDateTime("PhotoDate");
                string MakeName = JobRequest.GetRequestString("MakeName");
                string PersonName = JobRequest.GetRequestString("PersonName");
                DateTime PersonDate = JobRequest.GetRequestDateTime("PersonDate");
                string EvidenceName = JobRequest.GetRequestString("EvidenceName");
                DateTime EvidenceDate = JobRequest.GetRequestDateTime("EvidenceDate");
                string InquestName = JobRequest.GetRequestString("InquestName");
                DateTime InquestDate = JobRequest.GetRequestDateTime("InquestDate");
                string PersonAddress = JobRequest.GetRequestString("PersonAddress");
                string PersonPhone = JobRequest.GetRequestString("PersonPhone");

                // Img goes through Common.ClearDomain before it is stored, so the record keeps the
                // cleaned value rather than the posted one.
                Img = Common.ClearDomain(Img);

                // The record is built only from request values, not from the stored record, so an
                // update receives exactly what was posted for each field.
                CaseXckytInfo oCaseXckytInfo = new CaseXckytInfo();
                oCaseXckytInfo.ID = ID;
                oCaseXckytInfo.CaseID = CaseID;
                oCaseXckytInfo.Back = Back;
                oCaseXckytInfo.Img = Img;
                oCaseXckytInfo.PhotoContext = PhotoContext;
                oCaseXckytInfo.PhotoDate = PhotoDate;
                oCaseXckytInfo.MakeName = MakeName;
                oCaseXckytInfo.PersonName = PersonName;
                oCaseXckytInfo.PersonDate = PersonDate;
                oCaseXckytInfo.EvidenceName = EvidenceName;
                oCaseXckytInfo.EvidenceDate = EvidenceDate;
                oCaseXckytInfo.InquestName = InquestName;
                oCaseXckytInfo.InquestDate = InquestDate;
                oCaseXckytInfo.PersonAddress = PersonAddress;
                oCaseXckytInfo.PersonPhone = PersonPhone;



                // When ID is 0, Save returns the new id; otherwise ID is replaced by Update's
                // return value. Either way, the result is tested below before the case is touched.
                if (ID == 0)
                {
                    ID = CaseXckytDAL.Save(oCaseXckytInfo);
                }
                else
                {
                    ID = CaseXckytDAL.Update(oCaseXckytInfo);
                }
                if (ID > 0)
                {
                    SheetMenuInfo oSheetMenuInfo;
                    oSheetMenuInfo = SheetMenuDAL.FindOneByMethod("Case_Xckyt");
                    CaseDAL.UpdateStage(CaseID, oSheetMenuInfo.Stage);

                    //附件保存
                    AnnexBLL.Save(CaseID, "Case_Xckyt");
                    return GetSuccess("保存成功", ID);
                }
                else
                {
                    return GetFaild("保存失败");
                }
            }
        }
    }

}
