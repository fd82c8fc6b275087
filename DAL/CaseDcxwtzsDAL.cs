/*
 * Binds CaseDocDAL's by-case document lookups to CaseDcxwtzsInfo rows.
 */
using Model;

namespace DAL
{
    public class CaseDcxwtzsDAL : CaseDocDAL<CaseDcxwtzsInfo>
    {
    }
}
