/*
 * Binds CaseDocDAL's by-case document lookups to CaseXzjdlxcgsInfo rows.
 */
using Model;

namespace DAL
{
    public class CaseXzjdlxcgsDAL : CaseDocDAL<CaseXzjdlxcgsInfo>
    {
    }
}
