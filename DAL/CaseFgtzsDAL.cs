/*
 * Binds CaseDocDAL's by-case document lookups to CaseFgtzsInfo rows.
 */
using Model;

namespace DAL
{
    public class CaseFgtzsDAL : CaseDocDAL<CaseFgtzsInfo>
    {
    }
}
