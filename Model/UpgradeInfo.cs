/*
 * Describes an app release. A full package (AppName, AppSize, AppUrl) goes with an integer
 * VersionCode and a VersionName, and a separate WgtUrl and WgtCode pair goes alongside, with text
 * in Context.
 */
namespace Model
{
    /// <summary>
    /// 版本升级
    /// </summary>
    public class UpgradeInfo : BaseInfo
    {
        public int ID { get; set; }
        public string AppName { get; set; }
        public string AppSize { get; set; }
        public string AppUrl { get; set; }
        public string Context { get; set; }
        public int VersionCode { get; set; }
        public string VersionName { get; set; }
        public int WgtCode { get; set; }
        public string WgtUrl { get; set; }
    }
}
