// Stand-in for the game's leaderboard web service (not the real server): keeps scores in memory on 127.0.0.1.
// POST .../highscore/set takes {"playerId":"..","score":"..","timeStamp":".."} (all strings); a newer
// score replaces the player's older one. GET .../highscore/get answers [[n,"playerId","score","timeStamp"],..]
// sorted by score, highest first, n being the 1-based position. Authorization is ignored.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.Json;
using System.Threading;

public class highscoreServer {

    private const int KDEFAULTPORT = 8090;
    private const string KSETPATH = "/highscore/set";
    private const string KGETPATH = "/highscore/get";

    private readonly object m_lock = new object();
    private readonly Dictionary<string, string[]> m_rows = new Dictionary<string, string[]>(); // playerId -> {score, timeStamp}
    private readonly HttpListener m_listener = new HttpListener();
    private Thread m_loopThread;

    public highscoreServer(int aPort) {
        m_listener.Prefixes.Add("http://127.0.0.1:" + aPort + "/");
    }

    public void start() {
        m_listener.Start();
        m_loopThread = new Thread(serveLoop) { IsBackground = true, Name = "highscoreServer" };
        m_loopThread.Start();
    }

    public void stop() {
        m_listener.Close();
        m_loopThread?.Join(1000);
    }

    private void serveLoop() {
        while (true) {
            HttpListenerContext context;
            try {
                context = m_listener.GetContext();
            } catch (Exception) {
                return; // listener stopped or closed
            }
            ThreadPool.QueueUserWorkItem(_ => handle(context));
        }
    }

    private void handle(HttpListenerContext aContext) {
        HttpListenerRequest request = aContext.Request;
        HttpListenerResponse response = aContext.Response;
        try {
            string path = request.Url.AbsolutePath;
            if (request.HttpMethod == "POST" && path.EndsWith(KSETPATH)) {
                string body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
                response.StatusCode = setScore(body) ? 200 : 400;
            } else if (request.HttpMethod == "GET" && path.EndsWith(KGETPATH)) {
                byte[] reply = Encoding.UTF8.GetBytes(rowsAsJson());
                response.ContentType = "application/json; charset=utf-8";
                response.ContentLength64 = reply.Length;
                response.OutputStream.Write(reply, 0, reply.Length);
            } else {
                response.StatusCode = 404;
            }
        } catch (Exception) {
            response.StatusCode = 500;
        } finally {
            try { response.Close(); } catch (Exception) { }
        }
    }

    private bool setScore(string aBody) {
        string playerId, score, timeStamp;
        try {
            using (JsonDocument doc = JsonDocument.Parse(aBody)) {
                JsonElement root = doc.RootElement;
                playerId = root.GetProperty("playerId").GetString();
                score = root.GetProperty("score").GetString();
                timeStamp = root.GetProperty("timeStamp").GetString();
            }
        } catch (Exception) {
            return false; // not JSON, not an object, a field missing or not a string
        }
        // The client int.Parses every score, so only non-empty digit strings that fit an int are kept.
        if (score.Length == 0 || !score.All(c => c >= '0' && c <= '9') || !int.TryParse(score, out _)) {
            return false;
        }
        lock (m_lock) {
            m_rows[playerId] = new[] { score, timeStamp };
        }
        return true;
    }

    private string rowsAsJson() {
        List<KeyValuePair<string, string[]>> rows;
        lock (m_lock) {
            rows = m_rows.OrderByDescending(r => int.Parse(r.Value[0])).ThenBy(r => r.Key, StringComparer.Ordinal).ToList();
        }
        using (MemoryStream stream = new MemoryStream()) {
            // The default encoder escapes ' as \u0027, which survives the client's ' -> " replacement.
            using (Utf8JsonWriter writer = new Utf8JsonWriter(stream)) {
                writer.WriteStartArray();
                for (int i = 0; i < rows.Count; i++) {
                    writer.WriteStartArray();
                    writer.WriteNumberValue(i + 1);
                    writer.WriteStringValue(rows[i].Key);
                    writer.WriteStringValue(rows[i].Value[0]);
                    writer.WriteStringValue(rows[i].Value[1]);
                    writer.WriteEndArray();
                }
                writer.WriteEndArray();
            }
            return Encoding.UTF8.GetString(stream.ToArray());
        }
    }

    static void Main(string[] args) {
        int port = args.Length > 0 ? int.Parse(args[0]) : KDEFAULTPORT;
        highscoreServer server = new highscoreServer(port);
        server.start();
        Console.WriteLine("highscore server on http://127.0.0.1:" + port + "/");
        ManualResetEvent done = new ManualResetEvent(false);
        Action<PosixSignalContext> onSignal = aContext => { aContext.Cancel = true; done.Set(); };
        using (PosixSignalRegistration.Create(PosixSignal.SIGINT, onSignal))
        using (PosixSignalRegistration.Create(PosixSignal.SIGTERM, onSignal)) {
            done.WaitOne();
        }
        server.stop();
    }
}
