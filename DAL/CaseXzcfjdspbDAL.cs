/*
 * Binds AuditDAL to CaseXzcfjdspbInfo rows, adding no members of its own.
 */
using Model;

namespace DAL
{
    public class CaseXzcfjdspbDAL : AuditDAL<CaseXzcfjdspbInfo>
    {
    }
}
