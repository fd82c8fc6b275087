/*
 * Binds CaseDocDAL's by-case document lookups to CaseXzdchInfo rows.
 */
using Model;

namespace DAL
{
    public class CaseXzdchDAL : CaseDocDAL<CaseXzdchInfo>
    {
    }
}
