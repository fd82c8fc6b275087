/*
 * Runs a private copy of the site for the UI tests and removes it afterwards. The constructor
 * finds the repository root and copies src into a new temp folder. It then builds the SQLite
 * database, points DAL at it, and rewrites Web.config and nginx.conf for two newly picked ports.
 * Finally it launches the Mono FastCGI server and nginx and polls the upload handler until it
 * answers. Call and Parse send signed form posts through the shared Client and check the replies,
 * and Dispose stops nginx, kills the started processes and deletes the copy.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;
using Xunit;

namespace UI.Tests
{
    /// <summary>
    /// The site as ./run serves it (fastcgi-mono-server4 behind nginx), from a copy of src/ with a fresh database
    /// made from App_Data/schema.sql. Tests send signed requests to it and read the rows through DAL.
    /// </summary>
    public class Site : IDisposable
    {
        public const string SignKey = "change-this-sign-key";
        /// <summary>
        /// Temp folder holding the copied site; nginx serves it as its root, so uploaded files land
        /// under it.
        /// </summary>
        public readonly string Root;
        public readonly string BaseUrl;
        public readonly HttpClient Client;
        private readonly List<Process> processes = new List<Process>();

        public Site()
        {
            // Walks up from the test output folder until the folder holding Program.sln is found;
            // TrimEnd makes GetDirectoryName drop the last folder rather than just a trailing
            // slash.
            string repo = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(repo, "Program.sln")))
            {
                repo = Path.GetDirectoryName(repo.TrimEnd('/'));
            }
            // A new GUID per instance keeps runs from sharing a folder.
            Root = Path.Combine(Path.GetTempPath(), "uitest-" + Guid.NewGuid().ToString("N"));
            // Copy leaves out .db and .log files and the obj and upload folders, so the copy
            // starts with no database and no uploads.
            Copy(Path.Combine(repo, "src"), Root);
            string db = Path.Combine(Root, "App_Data", "app.db");
            // WaitForExit makes sure the schema is in app.db before the site or DAL opens it.
            Start("sqlite3", db + " \".read " + Path.Combine(Root, "App_Data", "schema.sql") + "\"").WaitForExit();
            DAL.DbHelper.ConnectionString = "Data Source=" + db;

            // Both ports come from FreePort, so each instance gets its own pair instead of the
            // fixed 8080 and 9000.
            int http = FreePort(), fastcgi = FreePort();
            BaseUrl = "http://127.0.0.1:" + http;
            string config = Path.Combine(Root, "Web.config");
            // Group 1 keeps the attribute text up to the opening quote of the value, and only the
            // old value is replaced, so UploadHost becomes this instance's BaseUrl; uploads that
            // return full URLs then point here.
            File.WriteAllText(config, System.Text.RegularExpressions.Regex.Replace(File.ReadAllText(config), "(key=\"UploadHost\" value=\")[^\"]*", "${1}" + BaseUrl));
            // Rewrites the four fixed strings of the repository's nginx.conf: temp prefix, listen
            // port, FastCGI upstream port and document root; any string not found exactly is left
            // as it was.
            File.WriteAllText(Path.Combine(Root, "nginx.conf"), File.ReadAllText(Path.Combine(repo, "nginx.conf"))
                .Replace("/tmp/site-nginx", Path.Combine(Root, "nginx")).Replace("127.0.0.1:8080", "127.0.0.1:" + http)
                .Replace("127.0.0.1:9000", "127.0.0.1:" + fastcgi).Replace("root src;", "root " + Root + ";"));
            processes.Add(Start("fastcgi-mono-server4", "/applications=/:" + Root + " /socket=tcp:127.0.0.1:" + fastcgi));
            // -p makes the relative nginx.conf and its paths resolve under Root; daemon off keeps
            // the master as the started process, so it can be tracked and killed.
            processes.Add(Start("nginx", "-p " + Root + " -c nginx.conf -g \"daemon off;\""));
            Client = new HttpClient { BaseAddress = new Uri(BaseUrl), Timeout = TimeSpan.FromMinutes(3) };
            // Up to 240 waits of 500 ms, about two minutes; at i = 240 the filter no longer
            // catches, so the last failure leaves the constructor.
            for (int i = 0; ; i++)
            {
                try
                {
                    if (Client.GetAsync("/tools/Upload.ashx").Result.IsSuccessStatusCode)
                    {
                        break;
                    }
                    // A non-success status is turned into an exception so it takes the same retry
                    // path as a refused connection.
                    throw new HttpRequestException("not up yet");
                }
                catch (Exception) when (i < 240)
                {
                    Thread.Sleep(500);
                }
            }
        }

        private static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from))
            {
                if (!file.EndsWith(".db") && !file.EndsWith(".log"))
                {
                    File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
                }
            }
            foreach (string dir in Directory.GetDirectories(from))
            {
                if (Path.GetFileName(dir) != "obj" && Path.GetFileName(dir) != "upload")
                {
                    Copy(dir, Path.Combine(to, Path.GetFileName(dir)));
                }
            }
        }

        /// <summary>
        /// Binding to port 0 lets the OS pick a free port; it is read and then released for nginx
        /// or the FastCGI server to take.
        /// </summary>
        private static int FreePort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        private static Process Start(string file, string args)
        {
            // Output is redirected and drained by the empty handlers below so a child never stalls
            // on a full pipe.
            ProcessStartInfo info = new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            Process p = Process.Start(info);
            p.OutputDataReceived += (s, e) => { };
            p.ErrorDataReceived += (s, e) => { };
            p.BeginOutputReadLine();
            p.BeginErrorReadLine();
            return p;
        }

        /// <summary>
        /// Lowercase hex MD5 of act, then timestamp, then SignKey, as UTF-8: always 32 characters.
        /// </summary>
        public static string Sign(string act, string timestamp)
        {
            using (MD5 md5 = MD5.Create())
            {
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(act + timestamp + SignKey)).Select(b => b.ToString("x2")));
            }
        }

        /// <summary>Posts a signed form to a handler (tools/Admin.ashx, tools/API.ashx) and gives its reply as JSON.</summary>
        public JObject Call(string handler, string act, string token, params string[] fields)
        {
            // Timestamp is whole Unix seconds in UTC.
            string timestamp = DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString();
            List<KeyValuePair<string, string>> form = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("Act", act),
                new KeyValuePair<string, string>("Timestamp", timestamp),
                new KeyValuePair<string, string>("Sign", Sign(act, timestamp)),
                new KeyValuePair<string, string>("Token", token ?? "")
            };
            // Extra fields come as name, value, name, value; an odd count throws
            // IndexOutOfRangeException on the last name.
            for (int i = 0; i < fields.Length; i += 2)
            {
                form.Add(new KeyValuePair<string, string>(fields[i], fields[i + 1]));
            }
            return Parse(Client.PostAsync("/tools/" + handler, new FormUrlEncodedContent(form)).Result);
        }

        public static JObject Parse(HttpResponseMessage reply)
        {
            // The body is read before the assertion so a failing status shows the body in the
            // message.
            string text = reply.Content.ReadAsStringAsync().Result;
            Assert.True(reply.IsSuccessStatusCode, text);
            return JObject.Parse(text);
        }

        public void Dispose()
        {
            // nginx stops its workers itself; a killed master would leave them running
            try { Start("nginx", "-p " + Root + " -c nginx.conf -s stop").WaitForExit(5000); } catch (Exception) { }
            // Kills the FastCGI server and the nginx master if still running; errors are ignored
            // so the rest of the cleanup still runs.
            foreach (Process p in processes)
            {
                try { p.Kill(); p.WaitForExit(5000); } catch (Exception) { }
            }
            try { Directory.Delete(Root, true); } catch (Exception) { }
        }
    }

    /// <summary>
    /// Every class marked [Collection("site")] gets this one Site, built before the first test and
    /// disposed after the last.
    /// </summary>
    [CollectionDefinition("site")]
    public class SiteCollection : ICollectionFixture<Site>
    {
    }
}
