/*
 * Stores the delivery address confirmation for a case. Recipient identity, postal address and
 * electronic contact fields are read from the request into a CaseSddzjfsqrsInfo and written by
 * CaseSddzjfsqrsDAL. Whether the record is inserted or updated depends only on the incoming ID.
 * After a positive result, the case stage is advanced to the one configured for "Case_Sddzjfsqrs"
 * in the sheet menu, and attachments are saved under that key, following the same sequence as the
 * other document-saving actions in AdminActions.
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
            /// 送达地址确认书
            /// </summary>
            internal string SaveCaseSddzjfsqrs(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");
                int CaseID = JobRequest.GetRequestInt("CaseID");
                string Back = JobRequest.GetRequestString("Back");
                string ReceiveName = JobRequest.GetRequestString("ReceiveName");
                string ReceiveMobile = JobRequest.GetRequestString("ReceiveMobile");
                string ReceiveCardType = JobRequest.GetRequestString("ReceiveCardType");
                string ReceiveIDCard = JobRequest.GetRequestString("ReceiveIDCard");
                string ReceiveAddress = JobRequest.GetRequestString("ReceiveAddress");
                string ReceivePostCode = JobRequest.GetRequestString("ReceivePostCode");
                // IsESend is read as an int and stored as-is; the EMobile, EFax and EMail values
                // are saved whether or not it is set, since nothing here checks it.
                int IsESend = JobRequest.GetRequestInt("IsESend");
                string EMobile = JobRequest.GetRequestString("EMobile");
                string EFax = JobRequest.GetRequestString("EFax");
                string EMail = JobRequest.GetRequestString("EMail");
                DateTime SaveDate = JobRequest.GetRequestDateTime("SaveDate");

                CaseSddzjfsqrsInfo oCaseSddzjfsqrsInfo = new CaseSddzjfsqrsInfo();
                oCaseSddzjfsqrsInfo.ID = ID;
                oCaseSddzjfsqrsInfo.CaseID = CaseID;
                oCaseSddzjfsqrsInfo.Back = Back;
                oCaseSddzjfsqrsInfo.ReceiveName = ReceiveName;
                oCaseSddzjfsqrsInfo.ReceiveMobile = ReceiveMobile;
                oCaseSddzjfsqrsInfo.ReceiveCardType = ReceiveCardType;
                oCaseSddzjfsqrsInfo.ReceiveIDCard = ReceiveIDCard;
                oCaseSddzjfsqrsInfo.ReceiveAddress = ReceiveAddress;
                oCaseSddzjfsqrsInfo.ReceivePostCode = ReceivePostCode;
                oCaseSddzjfsqrsInfo.IsESend = IsESend;
                oCaseSddzjfsqrsInfo.EMobile = EMobile;
                oCaseSddzjfsqrsInfo.EFax = EFax;
                oCaseSddzjfsqrsInfo.EMail = EMail;
                oCaseSddzjfsqrsInfo.SaveDate = SaveDate;


                // ID 0 inserts a new confirmation and the returned key becomes ID; a nonzero ID
                // updates the existing row.
                if (ID == 0)
                {
                    ID = CaseSddzjfsqrsDAL.Save(oCaseSddzjfsqrsInfo);
                }
                else
                {
                    ID = CaseSddzjfsqrsDAL.Update(oCaseSddzjfsqrsInfo);
                }
                // For example, an update of ID 7 that returns 7 sets the stage and saves
                // attachments before returning success with 7, while a return of 0 gives only the
                // failure response.
                if (ID > 0)
                {
                    SheetMenuInfo oSheetMenuInfo;
                    oSheetMenuInfo = SheetMenuDAL.FindOneByMethod("Case_Sddzjfsqrs");
                    CaseDAL.UpdateStage(CaseID, oSheetMenuInfo.Stage);

                    //附件保存
                    AnnexBLL.Save(CaseID, "Case_Sddzjfsqrs");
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
