/*
 * Binds TwoStepAuditDAL to CaseXxdjbczjspbInfo rows, adding no members of its own.
 */
using Model;

namespace DAL
{
    public class CaseXxdjbczjspbDAL : TwoStepAuditDAL<CaseXxdjbczjspbInfo>
    {
    }
}
