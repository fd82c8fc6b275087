/*
 * Data access for CaseByxzcfjdsInfo rows, all inherited from CaseDocDAL.
 */
using Model;

namespace DAL
{
    public class CaseByxzcfjdsDAL : CaseDocDAL<CaseByxzcfjdsInfo>
    {
    }
}
