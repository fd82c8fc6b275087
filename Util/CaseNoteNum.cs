/*
 * Two named integer constants, One and Two, for approval progress values.
 */
namespace Util
{
    /// <summary>
    /// 案件审批进度（CaseInfo.NoteNum）
    /// </summary>
    public static class CaseNoteNum
    {
        public const int One = 1;
        public const int Two = 2;
    }
}
