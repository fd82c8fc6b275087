/*
 * Binds CaseDocDAL's by-case document lookups to CaseZjzpdjbInfo rows.
 */
using Model;

namespace DAL
{
    public class CaseZjzpdjbDAL : CaseDocDAL<CaseZjzpdjbInfo>
    {
    }
}
