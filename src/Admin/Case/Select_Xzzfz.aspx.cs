/*
 * Reads CaseID and Method from the query string and loads config record 1. It then builds UserList
 * from the users that have a nonempty LawImg, first within the current admin's department (its
 * DepartIDs) and, if none qualify there, across all users.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace UI.Admin.Case {
    public class Select_Xzzfz:BLL.BaseAdmin {
        protected void Page_Load( object sender,EventArgs e ) {

            CaseID = Util.JobRequest.GetRequestInt( "CaseID" );
            Method = Util.JobRequest.GetRequestString( "Method" );

            config = DAL.ConfigDAL.FindOneByID( 1 );
            Model.DepartInfo depart = DAL.DepartDAL.FindOneByID( BLL.BusinessHelper.MyAdmin.DepartID );
            // Only users whose LawImg is not the empty string are kept.
            UserList = DAL.UserDAL.FindListByDepartIDs( depart.DepartIDs ).Where( x => x.LawImg != "" ).ToList();
            // An empty department result falls back to every user with a LawImg. The list can
            // still end up empty if no user has one.
            if( UserList.Count() == 0 ) {
                UserList = DAL.UserDAL.FindAll().Where( x => x.LawImg != "" ).ToList();
            }
        }

        public Model.CaseInfo caseinfo = new Model.CaseInfo();
        public Model.ConfigInfo config = new Model.ConfigInfo();
        public Model.AnnexInfo annex = new Model.AnnexInfo();
        public List<string> Imgs = new List<string>();

        public List<Model.UserInfo> UserList = new List<Model.UserInfo>();
        public int CaseID = 0;
        public string Method = "";
        public string Back = "";
    }
}
