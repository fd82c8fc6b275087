/*
 * Binds CaseDocDAL's by-case document lookups to CaseXckytInfo rows.
 */
using Model;

namespace DAL
{
    public class CaseXckytDAL : CaseDocDAL<CaseXckytInfo>
    {
    }
}
