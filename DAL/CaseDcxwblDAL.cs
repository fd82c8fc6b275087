using System.Collections.Generic;
using Model;

namespace DAL
{
    public class CaseDcxwblDAL : BaseDAL<CaseDcxwblInfo>
    {
        public static List<CaseDcxwblInfo> FindListByCaseID(int caseID)
        {
            return Query("SELECT * FROM [" + Table + "] WHERE CaseID=@p0 ORDER BY ID", caseID);
        }
    }
}
