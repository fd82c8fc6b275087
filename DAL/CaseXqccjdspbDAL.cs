/*
 * Binds AuditDAL to CaseXqccjdspbInfo rows, adding no members of its own.
 */
using Model;

namespace DAL
{
    public class CaseXqccjdspbDAL : AuditDAL<CaseXqccjdspbInfo>
    {
    }
}
