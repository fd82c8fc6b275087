/*
 * Binds CaseDocDAL's by-case document lookups to CaseZlxqgztzsInfo rows.
 */
using Model;

namespace DAL
{
    public class CaseZlxqgztzsDAL : CaseDocDAL<CaseZlxqgztzsInfo>
    {
    }
}
