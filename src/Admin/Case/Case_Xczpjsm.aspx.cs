/*
 * Loads config record 1 and, for a non-zero id, the case, its pictures, and every Xczpjsm entry
 * linked to that case. The entries are fetched as a list, so a case can have several.
 */
using BLL;
using DAL;
using Model;
using System;
using System.Collections.Generic;
using System.Reflection;
using Util;

namespace UI.Admin.Case
{
    public class Case_Xczpjsm : BaseAdmin
    {
        public CaseInfo info = new CaseInfo();
        public List<CaseXczpjsmInfo> list = new List<CaseXczpjsmInfo>();
        public ConfigInfo config = new ConfigInfo();
        public List<string> Imgs = new List<string>();//图片链接列表
        protected void Page_Load(object sender, EventArgs e)
        {
            config = ConfigDAL.FindOneByID(1);
            var id = Util.JobRequest.GetRequestInt("id");
            if (id != 0)
            {
                info = CaseBLL.FindOneByID(id);
                // With an id of 0 this stays an empty list.
                list = CaseXczpjsmDAL.FindListByCaseID(id);
                Imgs = AnnexDAL.FindOneByCaseIDAndMethod(id, MethodBase.GetCurrentMethod().DeclaringType.Name).ImgList;
            }
        }
    }
}
