/*
 * Binds CaseDocDAL's by-case document lookups to CaseXzcfjdsInfo rows.
 */
using Model;

namespace DAL
{
    public class CaseXzcfjdsDAL : CaseDocDAL<CaseXzcfjdsInfo>
    {
    }
}
