/*
 * Binds CaseDocDAL's by-case document lookups to CaseTztzsInfo rows.
 */
using Model;

namespace DAL
{
    public class CaseTztzsDAL : CaseDocDAL<CaseTztzsInfo>
    {
    }
}
