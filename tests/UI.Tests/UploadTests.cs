/*
 * Tests the upload handler end to end against the shared Site. Each test posts a multipart form
 * with a handle query value, then checks the JSON or text reply and the files that appear under
 * Root. Jpeg makes small one-colour JPEGs in memory. Post builds the request with an optional file
 * part and UploadKey header, and Local maps a returned path or URL to a file on disk. Files from
 * earlier tests stay in the upload folders, so counts are taken as differences.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Xunit;

namespace UI.Tests
{
    /// <summary>tools/Upload.ashx: each handle group, through the site.</summary>
    [Collection("site")]
    public class UploadTests
    {
        private readonly Site site;

        public UploadTests(Site site)
        {
            this.site = site;
        }

        /// <summary>
        /// Only the size matters; the image is one flat colour.
        /// </summary>
        private static byte[] Jpeg(int width, int height)
        {
            using (Bitmap bmp = new Bitmap(width, height))
            using (MemoryStream ms = new MemoryStream())
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.SteelBlue);
                }
                bmp.Save(ms, ImageFormat.Jpeg);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// A null file sends a form with no parts; name becomes the file name in the part, and
        /// uploadKey, when given, goes in an UploadKey header.
        /// </summary>
        private HttpResponseMessage Post(string query, byte[] file, string name, string uploadKey = null)
        {
            MultipartFormDataContent form = new MultipartFormDataContent();
            if (file != null)
            {
                form.Add(new ByteArrayContent(file), "file", name);
            }
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, "/tools/Upload.ashx?" + query) { Content = form };
            if (uploadKey != null)
            {
                request.Headers.Add("UploadKey", uploadKey);
            }
            return site.Client.SendAsync(request).Result;
        }

        private string Local(string url)
        {
            string path = new Uri(new Uri(site.BaseUrl), url).AbsolutePath;
            return Path.Combine(site.Root, path.TrimStart('/'));
        }

        [Fact]
        public void ImagesAreSavedWithTheirThreeThumbnails()
        {
            JObject reply = Site.Parse(Post("handle=upload_file_o", Jpeg(1200, 800), "a.jpg"));
            string path = (string)reply["data"]["Path"];
            // Uploads of this handle go into a folder named by today's local date.
            Assert.StartsWith("/upload/" + DateTime.Now.ToString("yyyy-MM-dd") + "/", path);
            // The empty suffix checks the original; the others are inserted before ".jpg", e.g.
            // "x.jpg" gives "x_200.jpg".
            foreach (string suffix in new[] { "", "_200", "_500", "_1000" })
            {
                Assert.True(File.Exists(Local(path.Replace(".jpg", suffix + ".jpg"))), suffix);
            }
            using (Image small = Image.FromFile(Local(path.Replace(".jpg", "_200.jpg"))))
            {
                // The 1200-wide original gives a thumbnail exactly 200 wide.
                Assert.Equal(200, small.Width);
            }
        }

        [Fact]
        public void AVideoGoesThroughTheImageHandleUnharmed()
        {
            // These bytes are not an image, so the handle must store them untouched, byte for
            // byte.
            byte[] video = new byte[] { 0, 0, 0, 24, 102, 116, 121, 112, 109, 112, 52, 50 };
            JObject reply = Site.Parse(Post("handle=upload_file_t", video, "clip.mp4"));
            Assert.True((bool)reply["State"]);
            Assert.Equal(video, File.ReadAllBytes(Local((string)reply["data"]["Path"])));
        }

        [Fact]
        public void TheSignatureIsTurnedAndThumbnailed()
        {
            // A 300 by 100 image is posted; the handle returns a full URL built from the
            // UploadHost set in Site.
            JObject reply = Site.Parse(Post("handle=upload_file_signname", Jpeg(300, 100), "sign.png"));
            string path = (string)reply["data"]["Path"];
            Assert.StartsWith("http", path);
            using (Image saved = Image.FromFile(Local(path)))
            {
                // Width and height come back swapped, so the image was turned a quarter turn
                // before saving.
                Assert.Equal(100, saved.Width);
                Assert.Equal(300, saved.Height);
            }
            Assert.True(File.Exists(Local(path.Replace(".png", "_200.png"))));
        }

        [Fact]
        public void FilesAreFiledUnderTheirHandlesFolder()
        {
            // Each pair is a handle and the folder its returned Path must contain.
            foreach (string[] c in new[] { new[] { "upload_file_z", "/upload/zfzpic/" }, new[] { "upload_file_audio", "/upload/audio/" }, new[] { "upload_file_video", "/upload/video/" },
                new[] { "upload_file_x", "/upload/idcard/" }, new[] { "upload_file_b", "/upload/blicense/" } })
            {
                JObject reply = Site.Parse(Post("handle=" + c[0], Jpeg(50, 50), "f.jpg"));
                Assert.Contains(c[1], (string)reply["data"]["Path"]);
                Assert.True(File.Exists(Local((string)reply["data"]["Path"])), c[0]);
            }
            // For this handle data is the path string itself, not an object with Path.
            JObject editor = Site.Parse(Post("handle=upload_file_by_tinymce", Jpeg(50, 50), "e.jpg"));
            Assert.True(File.Exists(Local((string)editor["data"])));
            // This handle answers in plain text, not JSON: the stored path, a '*', then the posted
            // file name, so the part before '*' is the file to find.
            string apk = Post("handle=upload_file_apk", new byte[] { 80, 75, 3, 4 }, "app.apk").Content.ReadAsStringAsync().Result;
            Assert.EndsWith("*app.apk", apk);
            Assert.True(File.Exists(Local(apk.Substring(0, apk.IndexOf('*')))));
        }

        [Fact]
        public void APostWithNoFileSavesNothing()
        {
            // A post with no file part still succeeds, but no path is returned.
            JObject reply = Site.Parse(Post("handle=upload_file_o", null, null));
            Assert.True((bool)reply["State"]);
            Assert.Null(reply["data"]["Path"]);
        }

        [Fact]
        public void APageFileIsNotStored()
        {
            foreach (string handle in new[] { "upload_file_o", "upload_file_audio", "upload_file_by_tinymce" })
            {
                // The same .aspx file is refused by an image handle, a media handle and the editor
                // handle.
                Assert.False((bool)Site.Parse(Post("handle=" + handle, new byte[] { 65, 66 }, "note.aspx"))["State"], handle);
            }
            // CreateDirectory makes sure the upload folder exists, so GetFiles does not throw when
            // nothing has been uploaded yet; the search covers every subfolder.
            Assert.Empty(Directory.GetFiles(Directory.CreateDirectory(Path.Combine(site.Root, "upload")).FullName, "*.aspx", SearchOption.AllDirectories));
        }

        [Fact]
        public void EveryFileOfAPostIsKept()
        {
            string dir = Directory.CreateDirectory(Path.Combine(site.Root, "upload", "zfzpic")).FullName;
            // Other tests also write to zfzpic, so the count before the post is the baseline.
            int before = Directory.GetFiles(dir).Length;
            MultipartFormDataContent form = new MultipartFormDataContent();
            // Twenty parts share the field name and the file name "f.jpg"; twenty new files means
            // each part gets its own stored name.
            for (int i = 0; i < 20; i++)
            {
                form.Add(new ByteArrayContent(new byte[] { (byte)i }), "file", "f.jpg");
            }
            Assert.True((bool)Site.Parse(site.Client.PostAsync("/tools/Upload.ashx?handle=upload_file_z", form).Result)["State"]);
            Assert.Equal(before + 20, Directory.GetFiles(dir).Length);
        }

        [Fact]
        public void CodeFilesAreWrittenInsideTheSiteOnly()
        {
            // without the sync key (Web.config UploadKey) nothing is written
            Assert.False((bool)Site.Parse(Post("handle=upload_file_code&path=static/deploy/", new byte[] { 65 }, "x.aspx"))["State"]);
            Assert.False(File.Exists(Path.Combine(site.Root, "static", "deploy", "x.aspx")));
            // With the key header a .txt file is written at the given path relative to Root, with
            // exactly the posted bytes.
            JObject reply = Site.Parse(Post("handle=upload_file_code&path=static/deploy/", new byte[] { 65, 66 }, "x.txt", "change-this-upload-key"));
            Assert.True((bool)reply["State"]);
            Assert.Equal("AB", File.ReadAllText(Path.Combine(site.Root, "static", "deploy", "x.txt")));
            // A path leaving Root through ".." is refused with 400, and nothing appears beside
            // Root in its parent folder.
            HttpResponseMessage outside = Post("handle=upload_file_code&path=../outside/", new byte[] { 65 }, "y.txt", "change-this-upload-key");
            Assert.Equal(400, (int)outside.StatusCode);
            Assert.False(File.Exists(Path.Combine(Path.GetDirectoryName(site.Root), "outside", "y.txt")));
        }
    }
}
