/*
 * Binds TwoStepAuditDAL to CaseZybyfqspbInfo rows, adding no members of its own.
 */
using Model;

namespace DAL
{
    public class CaseZybyfqspbDAL : TwoStepAuditDAL<CaseZybyfqspbInfo>
    {
    }
}
