using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the site through start.sh on a fresh database and drives its pages as a browser does.
public class Site : IDisposable
{
    public const string Base = "http://127.0.0.1:18080/Admin/YX_Product/";
    public static readonly string Root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../.."));
    static int started;
    readonly Process process;
    readonly HttpClient http = new HttpClient(new HttpClientHandler { AllowAutoRedirect = true });

    public Site()
    {
        var info = new ProcessStartInfo("bash", "start.sh --fresh") { WorkingDirectory = Root, RedirectStandardOutput = true, RedirectStandardError = true };
        info.Environment["PORT"] = "18080";
        info.Environment["FCGI_PORT"] = (19000 + started++).ToString();
        process = Process.Start(info);
        process.OutputDataReceived += (s, e) => { };
        process.ErrorDataReceived += (s, e) => { };
        process.BeginOutputReadLine();
        process.BeginErrorReadLine();
        http.Timeout = TimeSpan.FromSeconds(120);
        for (int i = 0; i < 120; i++)
        {
            try
            {
                if (http.GetAsync(Base + "add.aspx").Result.IsSuccessStatusCode)
                    return;
            }
            catch (Exception) { }
            Thread.Sleep(1000);
        }
        throw new Exception("the site did not start");
    }

    public void Dispose()
    {
        process.Kill(true);
        process.WaitForExit();
    }

    public string Get(string url, string referer = null)
    {
        var req = new HttpRequestMessage(HttpMethod.Get, Base + url);
        if (referer != null)
            req.Headers.Referrer = new Uri(Base + referer);
        return Text(http.Send(req));
    }

    // Posts the page's form: its hidden fields, the given fields and the button's name.
    public string Post(string url, Dictionary<string, string> fields, string page = null, string referer = null, (string name, string file, byte[] data)? upload = null)
    {
        var all = new Dictionary<string, string>();
        foreach (Match m in Regex.Matches(page ?? Get(url), "<input[^>]*type=\"hidden\"[^>]*>"))
        {
            var name = Regex.Match(m.Value, "name=\"([^\"]+)\"");
            var value = Regex.Match(m.Value, "value=\"([^\"]*)\"");
            if (name.Success)
                all[name.Groups[1].Value] = WebUtility.HtmlDecode(value.Groups[1].Value);
        }
        foreach (var f in fields)
            all[f.Key] = f.Value;
        HttpContent content;
        if (upload == null)
            content = new FormUrlEncodedContent(all);
        else
        {
            var multi = new MultipartFormDataContent();
            foreach (var f in all)
                multi.Add(new StringContent(f.Value), f.Key);
            multi.Add(new ByteArrayContent(upload.Value.data), upload.Value.name, upload.Value.file);
            content = multi;
        }
        var req = new HttpRequestMessage(HttpMethod.Post, Base + url) { Content = content };
        if (referer != null)
            req.Headers.Referrer = new Uri(Base + referer);
        return Text(http.Send(req));
    }

    static string Text(HttpResponseMessage r)
    {
        return new StreamReader(r.Content.ReadAsStream()).ReadToEnd();
    }

    // Reads or writes the site's database directly, as the shop's front pages would.
    public string Sql(string sql)
    {
        var p = Process.Start(new ProcessStartInfo("sqlite3", "\"" + Path.Combine(Root, "run/shop.db") + "\" \"" + sql + "\"") { RedirectStandardOutput = true });
        string output = p.StandardOutput.ReadToEnd().Trim();
        p.WaitForExit();
        return output;
    }

    public static Dictionary<string, string> Form(params string[] pairs)
    {
        var d = new Dictionary<string, string>();
        for (int i = 0; i < pairs.Length; i += 2)
            d[pairs[i]] = pairs[i + 1];
        return d;
    }

    // Adds a category through add.aspx and gives its id.
    public int AddCategory(string name, int parent = 0)
    {
        Assert.Contains("操作成功", Post("add.aspx?action=add", Form("ClassName", name, "classroot", parent.ToString(), "Button2", "添加")));
        return CategoryId(name);
    }

    public int CategoryId(string name)
    {
        var m = Regex.Match(Get("add.aspx"), Regex.Escape(name) + @"\(\d+\)</td>.*?YX_MID=(\d+)", RegexOptions.Singleline);
        return m.Success ? int.Parse(m.Groups[1].Value) : 0;
    }

    // The category names of the tree, in the order shown.
    public List<string> Tree()
    {
        return Regex.Matches(Get("add.aspx"), @"(?:>|<b>)([^<>()]+)\((\d+)\)</td>").Select(m => m.Groups[1].Value).ToList();
    }
}

[CollectionDefinition("site")]
public class SiteCollection : ICollectionFixture<Site> { }
