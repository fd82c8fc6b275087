/*
 * Binds CaseDocDAL's by-case document lookups to CaseQzzxsqsInfo rows.
 */
using Model;

namespace DAL
{
    public class CaseQzzxsqsDAL : CaseDocDAL<CaseQzzxsqsInfo>
    {
    }
}
