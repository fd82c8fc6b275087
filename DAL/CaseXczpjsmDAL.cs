using System.Collections.Generic;
using Model;

namespace DAL
{
    public class CaseXczpjsmDAL : BaseDAL<CaseXczpjsmInfo>
    {
        public static List<CaseXczpjsmInfo> FindListByCaseID(int caseID)
        {
            return Query("SELECT * FROM [" + Table + "] WHERE CaseID=@p0 ORDER BY ID", caseID);
        }

        /// <summary>把该案件所有行的 Back 改为 back</summary>
        public static int UpdateBack(int caseID, string back)
        {
            return Execute("UPDATE [" + Table + "] SET Back=@p0 WHERE CaseID=@p1", back, caseID);
        }
    }
}
