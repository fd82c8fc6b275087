/*
 * Binds CaseDocDAL's by-case document lookups to CaseLatzsInfo rows.
 */
using Model;

namespace DAL
{
    public class CaseLatzsDAL : CaseDocDAL<CaseLatzsInfo>
    {
    }
}
