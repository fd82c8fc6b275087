/*
 * Binds CaseDocDAL's by-case document lookups to CaseDcxwblInfo rows.
 */
using Model;

namespace DAL
{
    public class CaseDcxwblDAL : CaseDocDAL<CaseDcxwblInfo>
    {
    }
}
