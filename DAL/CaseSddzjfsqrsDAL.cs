/*
 * Binds CaseDocDAL's by-case document lookups to CaseSddzjfsqrsInfo rows.
 */
using Model;

namespace DAL
{
    public class CaseSddzjfsqrsDAL : CaseDocDAL<CaseSddzjfsqrsInfo>
    {
    }
}
