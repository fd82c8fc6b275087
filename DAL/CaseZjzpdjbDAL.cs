using System.Collections.Generic;
using Model;

namespace DAL
{
    public class CaseZjzpdjbDAL : BaseDAL<CaseZjzpdjbInfo>
    {
        public static List<CaseZjzpdjbInfo> FindListByCaseID(int caseID)
        {
            return Query("SELECT * FROM [" + Table + "] WHERE CaseID=@p0 ORDER BY ID", caseID);
        }
    }
}
