using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using Xunit;

/// <summary>
/// The stack that start.sh starts, on free ports, with a new database from db/schema.sql: the SQL
/// Server stand-in, fastcgi-mono-server4 on a copy of src/ and nginx. The copy's Web.config points
/// at the stand-in's port and registers CaptchaHeaderModule.
/// </summary>
public class Stack : IDisposable
{
    readonly List<Process> processes = new List<Process>();
    readonly string dir;
    public readonly string Www, Connection, Url;

    public Stack()
    {
        string assembly = new Uri(typeof(Stack).Assembly.CodeBase).LocalPath; // not xunit's shadow copy
        string root = Path.GetDirectoryName(assembly);
        while (!File.Exists(Path.Combine(root, "db", "schema.sql")))
            root = Path.GetDirectoryName(root);
        dir = Path.Combine(Path.GetTempPath(), "hospital-tests-" + Guid.NewGuid().ToString("N"));
        Www = Path.Combine(dir, "www");
        Copy(Path.Combine(root, "src"), Www);
        File.Copy(assembly, Path.Combine(Www, "bin", "Tests.dll"));
        int db = FreePort(), fastcgi = FreePort(), web = FreePort();
        string config = File.ReadAllText(Path.Combine(Www, "Web.config")).Replace("127.0.0.1,1433", "127.0.0.1," + db)
            .Replace("<system.web>", "<system.web><httpModules><add name=\"CaptchaHeader\" type=\"CaptchaHeaderModule, Tests\" /></httpModules>");
        File.WriteAllText(Path.Combine(Www, "Web.config"), config);
        File.WriteAllText(Path.Combine(dir, "nginx.conf"), File.ReadAllText(Path.Combine(root, "conf", "nginx.conf"))
            .Replace("8080", web.ToString()).Replace("9000", fastcgi.ToString()).Replace("daemon off;", "daemon off;\nmaster_process off;"));
        Connection = Regex.Match(config, "connectionString=\"([^\"]+)\"").Groups[1].Value;
        Url = "http://127.0.0.1:" + web + "/";
        Start("dotnet", string.Format("{0}/stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll --port {1} --db {2}/hospital.db --schema {0}/db/schema.sql", root, db, dir));
        Start("fastcgi-mono-server4", string.Format("/applications=/:{0} /socket=tcp:127.0.0.1:{1}", Www, fastcgi));
        Start("/usr/sbin/nginx", string.Format("-p {0} -c {0}/nginx.conf -e stderr", dir));
        for (int i = 0; ; i++)
        {
            try
            {
                new Browser(this).Get("Adminresistration.aspx");
                return;
            }
            catch (Exception) when (i < 120)
            {
                Thread.Sleep(1000);
            }
        }
    }

    public object Scalar(string sql)
    {
        using (SqlConnection con = new SqlConnection(Connection))
        {
            con.Open();
            return new SqlCommand(sql, con).ExecuteScalar();
        }
    }

    static void Copy(string from, string to)
    {
        Directory.CreateDirectory(to);
        foreach (string file in Directory.GetFiles(from))
            File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
        foreach (string sub in Directory.GetDirectories(from).Where(d => Path.GetFileName(d) != "obj"))
            Copy(sub, Path.Combine(to, Path.GetFileName(sub)));
    }

    static int FreePort()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    void Start(string file, string arguments)
    {
        processes.Add(Process.Start(new ProcessStartInfo(file, arguments) { UseShellExecute = false }));
    }

    public void Dispose()
    {
        foreach (Process process in processes)
            process.Kill();
        Directory.Delete(dir, true);
    }
}

/// <summary>Tests that start from the form opened in a new browser.</summary>
public abstract class PageTests
{
    protected readonly Stack stack;
    protected readonly Browser browser;

    protected PageTests(Stack stack)
    {
        this.stack = stack;
        browser = new Browser(stack);
        browser.Get("Adminresistration.aspx");
    }
}

[CollectionDefinition("stack")]
public class StackCollection : ICollectionFixture<Stack>
{
}

/// <summary>
/// A browser's side of the page: it keeps the session cookie and posts back the hidden fields of
/// the last page with the fields set in Form, as a form post does.
/// </summary>
public class Browser
{
    readonly HttpClient client;
    public readonly Dictionary<string, string> Form = new Dictionary<string, string>();
    public string Html, Path, Code;

    public Browser(Stack stack)
    {
        client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new Uri(stack.Url) };
    }

    public string Get(string path)
    {
        return Read(client.GetAsync(path).Result);
    }

    /// <summary>A postback by the control named: a list or radio by __EVENTTARGET, an image button by its x and y.</summary>
    public string Post(string control)
    {
        var fields = Regex.Matches(Html, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]+\" value=\"([^\"]*)\"").Cast<Match>()
            .ToDictionary(m => m.Groups[1].Value, m => HttpUtility.HtmlDecode(m.Groups[2].Value));
        foreach (var field in Form)
            fields[field.Key] = field.Value;
        if (control.StartsWith("btn"))
        {
            fields[control + ".x"] = "5";
            fields[control + ".y"] = "5";
        }
        else if (control == "lkbtnuser")
            fields[control] = "Check Availability";
        else
            fields["__EVENTTARGET"] = control;
        return Read(client.PostAsync(Path, new FormUrlEncodedContent(fields)).Result);
    }

    string Read(HttpResponseMessage response)
    {
        response.EnsureSuccessStatusCode();
        Path = response.RequestMessage.RequestUri.AbsolutePath.TrimStart('/');
        Code = response.Headers.Contains("X-Captcha") ? response.Headers.GetValues("X-Captcha").First() : null;
        return Html = response.Content.ReadAsStringAsync().Result;
    }

    /// <summary>The texts of a list's options, each with " (disabled)" where it is.</summary>
    public string[] Options(string id)
    {
        string select = Regex.Match(Html, "<select[^>]* id=\"" + id + "\"[^>]*>(.*?)</select>", RegexOptions.Singleline).Groups[1].Value;
        return Regex.Matches(select, "<option([^>]*)>([^<]*)</option>").Cast<Match>()
            .Select(m => m.Groups[2].Value + (m.Groups[1].Value.Contains("disabled") ? " (disabled)" : "")).ToArray();
    }
}

/// <summary>
/// Test-only: copies Session["CaptchaImageText"] to the X-Captcha response header, so that a test
/// reads the code as a person reads the image. Only the tests' copy of Web.config registers it.
/// </summary>
public class CaptchaHeaderModule : IHttpModule
{
    public void Init(HttpApplication app)
    {
        app.PostRequestHandlerExecute += (sender, e) =>
        {
            if (app.Context.Session != null && app.Context.Session["CaptchaImageText"] != null)
                app.Response.AppendHeader("X-Captcha", app.Context.Session["CaptchaImageText"].ToString());
        };
    }

    public void Dispose()
    {
    }
}
