/*
 * Data access for CaseByxzcfsxgzsInfo rows, all inherited from CaseDocDAL.
 */
using Model;

namespace DAL
{
    public class CaseByxzcfsxgzsDAL : CaseDocDAL<CaseByxzcfsxgzsInfo>
    {
    }
}
