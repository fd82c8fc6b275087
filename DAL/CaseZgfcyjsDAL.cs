/*
 * Binds CaseDocDAL's by-case document lookups to CaseZgfcyjsInfo rows.
 */
using Model;

namespace DAL
{
    public class CaseZgfcyjsDAL : CaseDocDAL<CaseZgfcyjsInfo>
    {
    }
}
