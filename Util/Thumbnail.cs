namespace Util
{
    /// <summary>
    /// 头像缩略图
    /// </summary>
    public static class Thumbnail
    {
        /// <summary>
        /// 居中裁剪为 width×height 的 JPEG
        /// </summary>
        public static void MakeThumbnailImage(string src, string dst, int width, int height)
        {
            ImageHelper.MakeThumbnail(src, dst, width, height, "Cut", 90);
        }
    }
}
