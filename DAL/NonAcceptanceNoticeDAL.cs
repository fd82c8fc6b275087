/*
 * Gives CaseBysltztzsInfo its data access through CaseDocDAL, adding no members.
 */
using Model;

namespace DAL
{
    public class NonAcceptanceNoticeDAL : CaseDocDAL<CaseBysltztzsInfo>
    {
    }
}
