/*
 * Binds CaseDocDAL's by-case document lookups to CaseXxdjbccljdsInfo rows.
 */
using Model;

namespace DAL
{
    public class CaseXxdjbccljdsDAL : CaseDocDAL<CaseXxdjbccljdsInfo>
    {
    }
}
