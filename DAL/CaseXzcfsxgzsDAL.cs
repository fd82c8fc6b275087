/*
 * Binds CaseDocDAL's by-case document lookups to CaseXzcfsxgzsInfo rows.
 */
using Model;

namespace DAL
{
    public class CaseXzcfsxgzsDAL : CaseDocDAL<CaseXzcfsxgzsInfo>
    {
    }
}
