/*
 * Reads a picture's EXIF orientation and draws resized copies with GDI+. The three public
 * thumbnail methods only choose the output format and background, then hand off to Make. Make
 * works out a source rectangle and a target size, draws one into the other with bicubic
 * resampling, and saves PNG or quality-set JPEG. Any exception while loading, drawing or saving is
 * swallowed, so an unreadable file yields no thumbnail and no error.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace Util
{
    /// <summary>
    /// 图片处理。不是图片的文件（如视频）不处理，也不报错
    /// </summary>
    public static class ImageHelper
    {
        /// <summary>
        /// EXIF 方向值（"6" 为需顺时针旋转 90 度），没有或不是图片时为 ""
        /// </summary>
        public static string GetImgDirect(string path)
        {
            try
            {
                using (Image image = Image.FromFile(path))
                {
                    // 0x0112 is the EXIF Orientation tag; a picture without it gives "" rather
                    // than a default value.
                    if (Array.IndexOf(image.PropertyIdList, 0x0112) < 0)
                    {
                        return "";
                    }
                    // 值按文件自身的字节序给出（"MM" 为大端），方向值只有 1-8
                    int value = BitConverter.ToUInt16(image.GetPropertyItem(0x0112).Value, 0);
                    // On a little-endian machine, a big-endian file's value 6 reads as 0x0600 =
                    // 1536, and shifting right by 8 gives back 6; values up to 0xFF are already in
                    // order.
                    return (value > 0xFF ? value >> 8 : value).ToString();
                }
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// 生成缩略图（JPEG，quality 为质量）。mode："Cut" 居中裁剪为 width×height，"Auto" 等比缩放到不超过 width×height
        /// </summary>
        public static void MakeThumbnail(string src, string dst, int width, int height, string mode, int quality)
        {
            Make(src, dst, width, height, mode, quality, false, Color.White);
        }

        /// <summary>
        /// 生成缩略图（PNG，白底），参数同 MakeThumbnail
        /// </summary>
        public static void MakeThumbnailSunmi(string src, string dst, int width, int height, string mode, int quality)
        {
            Make(src, dst, width, height, mode, quality, true, Color.White);
        }

        /// <summary>
        /// 签名缩略图（PNG，透明底），参数同 MakeThumbnail
        /// </summary>
        public static void MakeThumbnailSignName(string src, string dst, int width, int height, string mode, int quality)
        {
            Make(src, dst, width, height, mode, quality, true, Color.Transparent);
        }

        private static void Make(string src, string dst, int width, int height, string mode, int quality, bool png, Color background)
        {
            try
            {
                using (Image original = Image.FromFile(src))
                {
                    int ow = original.Width, oh = original.Height;
                    // x, y, sw, sh is the part of the source that gets drawn (the whole picture
                    // unless cut); tw, th is the output size (the requested box unless shrunk).
                    int x = 0, y = 0, sw = ow, sh = oh, tw = width, th = height;
                    if (mode == "Cut")
                    {
                        // Cut drops the excess of the wider side, centred: 400×200 into 100×100
                        // has ratio 2 > 1, so sw = 200 and x = 100, while 200×400 gives sh = 200
                        // and y = 100. The long casts keep the products from overflowing int.
                        if ((double)ow / oh > (double)width / height)
                        {
                            sw = (int)((long)oh * width / height);
                            x = (ow - sw) / 2;
                        }
                        else
                        {
                            sh = (int)((long)ow * height / width);
                            y = (oh - sh) / 2;
                        }
                    }
                    else if (ow <= width && oh <= height)
                    {
                        // Any mode other than "Cut" scales; a picture that already fits keeps its
                        // own size and is never enlarged.
                        tw = ow;
                        th = oh;
                    }
                    else if ((double)ow / oh > (double)width / height)
                    {
                        // Wider than the box, the width stays and the height follows the ratio:
                        // 800×400 into 200×200 gives 200×100, and 400×800 in the branch below
                        // gives 100×200. Math.Max keeps a very thin result at least one pixel.
                        th = Math.Max(1, (int)((long)oh * width / ow));
                    }
                    else
                    {
                        tw = Math.Max(1, (int)((long)ow * height / oh));
                    }

                    using (Bitmap bitmap = new Bitmap(tw, th))
                    using (Graphics g = Graphics.FromImage(bitmap))
                    {
                        g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                        g.SmoothingMode = SmoothingMode.HighQuality;
                        // The background only shows where the source has transparent pixels; the
                        // new Bitmap is 32bpp ARGB, so Color.Transparent survives into the PNG.
                        g.Clear(background);
                        g.DrawImage(original, new Rectangle(0, 0, tw, th), new Rectangle(x, y, sw, sh), GraphicsUnit.Pixel);
                        if (png)
                        {
                            bitmap.Save(dst, ImageFormat.Png);
                        }
                        else
                        {
                            ImageCodecInfo jpeg = Array.Find(ImageCodecInfo.GetImageEncoders(), e => e.FormatID == ImageFormat.Jpeg.Guid);
                            using (EncoderParameters parameters = new EncoderParameters(1))
                            {
                                // GDI+ takes the JPEG quality as a long in the range 0 to 100.
                                parameters.Param[0] = new EncoderParameter(Encoder.Quality, (long)quality);
                                bitmap.Save(dst, jpeg, parameters);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // 不是图片（或无法读取）：不生成缩略图
            }
        }
    }
}
