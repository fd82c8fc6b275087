/*
 * Adds to the by-case lookups for CaseXczpjsmInfo a bulk update of Back.
 */
using Model;

namespace DAL
{
    public class CaseXczpjsmDAL : CaseDocDAL<CaseXczpjsmInfo>
    {
        /// <summary>把该案件所有行的 Back 改为 back</summary>
        public static int UpdateBack(int caseID, string back)
        {
            // Every row of the case changes, not only the latest, and Execute's result is returned
            // unchanged.
            return Execute("UPDATE [" + Table + "] SET Back=@p0 WHERE CaseID=@p1", back, caseID);
        }
    }
}
