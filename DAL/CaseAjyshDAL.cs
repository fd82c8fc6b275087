/*
 * Data access for CaseAjyshInfo rows, all inherited from CaseDocDAL.
 */
using Model;

namespace DAL
{
    public class CaseAjyshDAL : CaseDocDAL<CaseAjyshInfo>
    {
    }
}
