/*
 * Binds CaseDocDAL's by-case document lookups to CaseZyfqjntzsInfo rows.
 */
using Model;

namespace DAL
{
    public class CaseZyfqjntzsDAL : CaseDocDAL<CaseZyfqjntzsInfo>
    {
    }
}
