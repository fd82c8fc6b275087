/*
 * Gives CaseAjjaspbInfo rows the two-step approval flow, which skips level Three.
 */
using Model;

namespace DAL
{
    public class CaseAjjaspbDAL : TwoStepAuditDAL<CaseAjjaspbInfo>
    {
    }
}
