/*
 * Binds CaseDocDAL's by-case document lookups to CaseXqtgcltzsInfo rows.
 */
using Model;

namespace DAL
{
    public class CaseXqtgcltzsDAL : CaseDocDAL<CaseXqtgcltzsInfo>
    {
    }
}
