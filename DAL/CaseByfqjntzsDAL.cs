/*
 * Data access for CaseByfqjntzsInfo rows, all inherited from CaseDocDAL.
 */
using Model;

namespace DAL
{
    public class CaseByfqjntzsDAL : CaseDocDAL<CaseByfqjntzsInfo>
    {
    }
}
