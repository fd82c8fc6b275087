/*
 * Binds CaseDocDAL's by-case document lookups to CaseQzdInfo rows.
 */
using Model;

namespace DAL
{
    public class CaseQzdDAL : CaseDocDAL<CaseQzdInfo>
    {
    }
}
