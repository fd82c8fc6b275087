/*
 * Binds AuditDAL to CaseXzcfgzspbInfo rows, adding no members of its own.
 */
using Model;

namespace DAL
{
    public class CaseXzcfgzspbDAL : AuditDAL<CaseXzcfgzspbInfo>
    {
    }
}
