/*
 * Binds CaseDocDAL's by-case document lookups to CaseXqccjdsInfo rows.
 */
using Model;

namespace DAL
{
    public class CaseXqccjdsDAL : CaseDocDAL<CaseXqccjdsInfo>
    {
    }
}
