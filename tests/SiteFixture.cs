using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>
    /// Serves a copy of the assembled site (with a fresh database) through serve.sh on free
    /// loopback ports, shared by the HTTP tests.
    /// </summary>
    public sealed class SiteFixture : IDisposable
    {
        private readonly Process server;
        public readonly string Root;
        public readonly string BaseUrl;

        public SiteFixture()
        {
            Root = Path.Combine(Path.GetTempPath(), "backend-site-" + Guid.NewGuid().ToString("N"));
            Process.Start("cp", "-r \"" + TestDatabase.SiteDir + "\" \"" + Root + "\"").WaitForExit();
            int port = FreePort(), fastcgiPort = FreePort();
            BaseUrl = "http://127.0.0.1:" + port + "/";
            string script = Path.Combine(Path.GetDirectoryName(TestDatabase.SiteDir), "serve.sh");
            server = Process.Start(new ProcessStartInfo("bash", "\"" + script + "\" \"" + Root + "\" " + port + " " + fastcgiPort)
            { UseShellExecute = false, RedirectStandardOutput = true });
            // the first request compiles App_Code and the page: wait until the login page answers
            for (int i = 0; i < 120; i++)
            {
                try
                {
                    if (new SiteClient(this).Get("Admins/Login.aspx").Contains("txtfAccount")) return;
                }
                catch (HttpRequestException) { }
                catch (AggregateException) { } // .Result wraps a refused connection while nginx starts
                Thread.Sleep(1000);
            }
            throw new InvalidOperationException("The site did not start.");
        }

        public void Dispose()
        {
            Process.Start("kill", "-TERM " + server.Id).WaitForExit();
            server.WaitForExit(10000);
            Directory.Delete(Root, true);
        }

        /// <summary>Runs SQL on the served site's database (test data the pages cannot make).</summary>
        public void Sql(string sql)
        {
            Process p = Process.Start(new ProcessStartInfo("sqlite3", "\"" + Path.Combine(Root, "App_Data", "backend.db") + "\"")
            { UseShellExecute = false, RedirectStandardInput = true });
            p.StandardInput.WriteLine(sql + ";");
            p.StandardInput.Close();
            p.WaitForExit();
        }

        private static int FreePort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }
    }

    [CollectionDefinition("site")]
    public class SiteCollection : ICollectionFixture<SiteFixture> { }

    /// <summary>
    /// A browser-like client: keeps cookies, posts a page's form back with its hidden fields.
    /// </summary>
    public sealed class SiteClient
    {
        private readonly SiteFixture site;
        private readonly HttpClient http;
        public readonly CookieContainer Cookies = new CookieContainer();
        public string LastUrl;

        public SiteClient(SiteFixture site)
        {
            this.site = site;
            http = new HttpClient(new HttpClientHandler { CookieContainer = Cookies, AllowAutoRedirect = true });
        }

        public string Get(string path)
        {
            return Read(http.GetAsync(site.BaseUrl + path).Result);
        }

        /// <summary>Posts the form of the page last read from path, with its hidden fields and these values.</summary>
        public string Post(string path, string page, IDictionary<string, string> values)
        {
            Dictionary<string, string> form = HiddenFields(page);
            foreach (KeyValuePair<string, string> v in values) form[v.Key] = v.Value;
            return Read(http.PostAsync(site.BaseUrl + path, new FormUrlEncodedContent(form)).Result);
        }

        /// <summary>The page's hidden inputs, as a browser posts them back.</summary>
        public static Dictionary<string, string> HiddenFields(string page)
        {
            Dictionary<string, string> fields = new Dictionary<string, string>();
            foreach (Match input in Regex.Matches(page, "<input[^>]*type=\"hidden\"[^>]*>"))
                fields[Regex.Match(input.Value, "name=\"([^\"]+)\"").Groups[1].Value] =
                    WebUtility.HtmlDecode(Regex.Match(input.Value, "value=\"([^\"]*)\"").Groups[1].Value);
            return fields;
        }

        public string Post(string path, IDictionary<string, string> values)
        {
            return Post(path, Get(path), values);
        }

        /// <summary>Logs in as a browser does: the user reads the code off the code image and types it.</summary>
        public string Login(string account, string password)
        {
            string page = Get("Admins/Login.aspx");
            return Post("Admins/Login.aspx", page, new Dictionary<string, string>
            {
                { "txtfAccount", account }, { "txtfPwd", password }, { "verycode", CheckCode() }, { "btnLogin", "登录" }
            });
        }

        /// <summary>Fetches code images until one can be read, as a user asks for another, and reads its code.</summary>
        public string CheckCode()
        {
            string code = null;
            while (code == null)
                code = ReadCode(http.GetAsync(site.BaseUrl + "Admins/CheckCode.aspx").Result.Content.ReadAsByteArrayAsync().Result);
            return code;
        }

        /// <summary>
        /// Reads the code as CheckCode.aspx draws it (dark blue, sans-serif 12 bold at 2,2, over silver
        /// lines): left to right, the character whose drawing, after the ones read, matches the image's
        /// dark-blue pixels best. Null where a user could not read it either: the code runs off the
        /// image, or its drawing does not match the image.
        /// </summary>
        public static string ReadCode(byte[] gif)
        {
            bool[,] image;
            using (Bitmap b = new Bitmap(new MemoryStream(gif))) image = Ink(b);
            string code = "";
            for (int n = 0; n < 4; n++)
                code = "23456789ABCDEFGHJKLMNPQRSTUVWXYZ".Select(c => code + c).OrderBy(text => Mismatch(image, Draw(text), false)).First();
            bool[,] drawn = Draw(code);
            return Right(drawn) < 58 && Mismatch(image, drawn, true) < 80 ? code : null;
        }

        /// <summary>The pixels that differ between the image and a drawing, up to the drawing's right edge or over all.</summary>
        private static int Mismatch(bool[,] image, bool[,] drawn, bool all)
        {
            int right = all ? 59 : Right(drawn), count = 0;
            for (int x = 0; x <= right; x++) for (int y = 0; y < 22; y++) if (drawn[x, y] != image[x, y]) count++;
            return count;
        }

        private static int Right(bool[,] drawn)
        {
            int right = 0;
            for (int x = 0; x < 60; x++) for (int y = 0; y < 22; y++) if (drawn[x, y]) right = x;
            return right;
        }

        private static bool[,] Draw(string text)
        {
            using (Bitmap b = new Bitmap(60, 22))
            using (Graphics g = Graphics.FromImage(b))
            using (Font font = new Font(FontFamily.GenericSansSerif, 12, FontStyle.Bold))
            {
                g.Clear(Color.White);
                g.DrawString(text, font, Brushes.DarkBlue, 2, 2);
                return Ink(b);
            }
        }

        private static bool[,] Ink(Bitmap b)
        {
            bool[,] ink = new bool[b.Width, b.Height];
            for (int x = 0; x < b.Width; x++)
                for (int y = 0; y < b.Height; y++)
                {
                    Color p = b.GetPixel(x, y);
                    ink[x, y] = p.R < 100 && p.B > p.R + 40;
                }
            return ink;
        }

        private string Read(HttpResponseMessage response)
        {
            LastUrl = response.RequestMessage.RequestUri.AbsolutePath;
            return Encoding.UTF8.GetString(response.Content.ReadAsByteArrayAsync().Result);
        }
    }
}
