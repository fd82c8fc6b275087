/*
 * Binds CaseDocDAL's by-case document lookups to CaseDzsjzjtqblInfo rows.
 */
using Model;

namespace DAL
{
    public class CaseDzsjzjtqblDAL : CaseDocDAL<CaseDzsjzjtqblInfo>
    {
    }
}
