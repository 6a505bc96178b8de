// Stand-in for the game's web service (sign-in, licence, results, feedback): a plain
// HttpListener server that keeps its data in three text files. As a licence server it always
// refuses authorization.
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Web;

public class GameServer
{
    private readonly HttpListener listener = new HttpListener();
    private readonly object fileLock = new object();
    private Thread loop;

    public string DataDir { get; }
    public string Prefix { get; }
    public string RegistrationsPath { get; }
    public string ResultsPath { get; }
    public string FeedbackPath { get; }

    public GameServer(string dataDir, string prefix)
    {
        DataDir = Path.GetFullPath(dataDir);
        Prefix = prefix.EndsWith("/") ? prefix : prefix + "/";
        RegistrationsPath = Path.Combine(DataDir, "registrations.txt");
        ResultsPath = Path.Combine(DataDir, "results.txt");
        FeedbackPath = Path.Combine(DataDir, "feedback.txt");
        listener.Prefixes.Add(Prefix);
    }

    public void Start()
    {
        Directory.CreateDirectory(DataDir);
        listener.Start();
        loop = new Thread(Serve) { IsBackground = true, Name = "GameServer" };
        loop.Start();
    }

    public void Stop() => listener.Close();

    private void Serve()
    {
        while (true)
        {
            HttpListenerContext context;
            try
            {
                context = listener.GetContext();
            }
            catch (Exception)
            {
                return; // closed by Stop
            }
            ThreadPool.QueueUserWorkItem(_ => Handle(context));
        }
    }

    private void Handle(HttpListenerContext context)
    {
        string what = context.Request.Url.AbsolutePath.Trim('/').ToLowerInvariant();
        string email = "";
        (int status, string answer) = (404, "unknown");
        try
        {
            string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
            NameValueCollection form = HttpUtility.ParseQueryString(body);
            email = OneLine(form["email"]).Trim();
            if (context.Request.HttpMethod == "POST")
            {
                (status, answer) = what switch
                {
                    "register" => Register(email, form["password"] ?? ""),
                    "authorize" => (200, "refused,No licence is available for this account."),
                    "results" => Append(ResultsPath, email + "," + (form["data"] ?? "")),
                    "feedback" => Append(FeedbackPath, email + "," + OneLine(form["feedback"])),
                    _ => (404, "unknown"),
                };
            }
        }
        catch (Exception e)
        {
            (status, answer) = (500, "error," + e.Message);
        }
        Console.WriteLine(what + " " + email + " -> " + answer.Split(',')[0]);
        try
        {
            byte[] bytes = Encoding.UTF8.GetBytes(answer);
            context.Response.StatusCode = status;
            context.Response.ContentType = "text/plain; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
        catch (Exception)
        {
        }
    }

    private (int, string) Register(string email, string password)
    {
        if (email == "" || password == "")
        {
            return (400, "refused,Email and password are required.");
        }
        string hash = Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(password))).ToLowerInvariant();
        lock (fileLock)
        {
            if (File.Exists(RegistrationsPath))
            {
                foreach (string line in File.ReadAllLines(RegistrationsPath))
                {
                    // email,hash,token,time; the email is everything before the last three fields.
                    string[] f = line.Split(',');
                    if (f.Length < 4 || string.Join(",", f, 0, f.Length - 3) != email)
                    {
                        continue;
                    }
                    if (f[f.Length - 3] == hash)
                    {
                        return (200, "registered," + f[f.Length - 2]);
                    }
                    return (409, "refused,This email is already registered.");
                }
            }
            string token = Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant();
            File.AppendAllText(RegistrationsPath, email + "," + hash + "," + token + "," + Now() + "\n");
            return (200, "registered," + token);
        }
    }

    private (int, string) Append(string path, string line)
    {
        lock (fileLock)
        {
            File.AppendAllText(path, Now() + "," + line + "\n");
        }
        return (200, "received");
    }

    private static string Now() => DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ");

    private static string OneLine(string text) => (text ?? "").Replace("\r\n", " ").Replace('\r', ' ').Replace('\n', ' ');
}

static class Program
{
    public static void Main(string[] args)
    {
        string dataDir = "GameServerData";
        string prefix = "http://localhost:5311/";
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--prefix" && i + 1 < args.Length)
            {
                prefix = args[++i];
            }
            else
            {
                dataDir = args[i];
            }
        }
        var server = new GameServer(dataDir, prefix);
        server.Start();
        Console.WriteLine("registrations: " + server.RegistrationsPath);
        Console.WriteLine("results:       " + server.ResultsPath);
        Console.WriteLine("feedback:      " + server.FeedbackPath);
        Console.WriteLine("listening on   " + server.Prefix);
        Thread.Sleep(Timeout.Infinite);
    }
}
