/*
 * Binds CaseDocDAL's by-case document lookups to CaseXcjckyblInfo rows.
 */
using Model;

namespace DAL
{
    public class CaseXcjckyblDAL : CaseDocDAL<CaseXcjckyblInfo>
    {
    }
}
