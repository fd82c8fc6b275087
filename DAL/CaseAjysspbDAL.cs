/*
 * Gives CaseAjysspbInfo rows the approval flow over all six levels.
 */
using Model;

namespace DAL
{
    public class CaseAjysspbDAL : AuditDAL<CaseAjysspbInfo>
    {
    }
}
