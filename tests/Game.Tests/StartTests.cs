using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Xunit;

/// <summary>The README's two commands: the game-server stand-in with the script that ships beside it, and the
/// program's start against it.</summary>
public class StartTests
{
    /// <summary>
    /// Lets the system choose a port, then releases it so a child process can bind it.
    /// </summary>
    internal static int FreePort()
    {
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    /// <summary>
    /// Starts a built program under dotnet from beside the tests and collects its standard output
    /// and error, as lines, into one builder.
    /// </summary>
    static Process Run(string dll, StringBuilder output, params string[] args)
    {
        var info = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true };
        info.ArgumentList.Add(Path.Combine(System.AppContext.BaseDirectory, dll));
        foreach (string arg in args) info.ArgumentList.Add(arg);
        Process p = Process.Start(info);
        // The handlers run on other threads, so each append takes the builder's lock.
        p.OutputDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
        p.ErrorDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
        p.BeginOutputReadLine();
        p.BeginErrorReadLine();
        return p;
    }

    [Fact]
    public void The_start_signs_in_takes_the_server_list_authenticates_and_enters_the_map_with_the_first_character()
    {
        int port = FreePort(), http = FreePort();
        // Walks up from the test binaries' directory until one holds stubs/GameServer/script.txt.
        string shipped = Path.GetDirectoryName(System.AppContext.BaseDirectory);
        while (!File.Exists(Path.Combine(shipped, "stubs/GameServer/script.txt"))) shipped = Path.GetDirectoryName(shipped);
        shipped = Path.Combine(shipped, "stubs/GameServer");
        string dir = Path.Combine(Path.GetTempPath(), "start-" + System.Guid.NewGuid().ToString("N"));
        foreach (string file in Directory.GetFiles(shipped, "*", SearchOption.AllDirectories))
        {
            string rel = Path.GetRelativePath(shipped, file);
            // Only the script and the http tree are copied into the temporary directory.
            if (rel != "script.txt" && !rel.StartsWith("http")) continue;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(dir, rel)));
            File.Copy(file, Path.Combine(dir, rel));
        }
        // the shipped server list names ports 7000 and 8080; this run's are free ones
        string list = Path.Combine(dir, "http/client/server/getList");
        string json;
        // The list file is zlib-compressed JSON. It is read, edited and written back compressed.
        using (var z = new ZLibStream(File.OpenRead(list), CompressionMode.Decompress)) json = new StreamReader(z).ReadToEnd();
        json = json.Replace("\"7000\"", "\"" + port + "\"").Replace(":8080/", ":" + http + "/");
        using (var z = new ZLibStream(File.Create(list), CompressionLevel.Optimal)) z.Write(Encoding.UTF8.GetBytes(json));

        var serverLog = new StringBuilder();
        var gameLog = new StringBuilder();
        using (Process server = Run("GameServer.dll", serverLog, Path.Combine(dir, "script.txt"), "--port", port.ToString(), "--http", http.ToString()))
        {
            try
            {
                // Waits up to 10 s (100 × 100 ms) for the server's ready line, then goes on either
                // way.
                for (int i = 0; i < 100 && !serverLog.ToString().Contains("game server on"); i++) System.Threading.Thread.Sleep(100);
                using (Process game = Run("Game.dll", gameLog, "--frames", "150", "--save", Path.Combine(dir, "save"),
                    "--server", "127.0.0.1", "--port", "1", "--web", "127.0.0.1:" + http, "--enter"))
                {
                    // The game must stop by itself within 60 s, with exit code 0.
                    Assert.True(game.WaitForExit(60000));
                    Assert.Equal(0, game.ExitCode);
                }
            }
            finally
            {
                // Kills the server even when an assertion fails, so no process outlives the test.
                server.Kill();
            }
        }
        string log = serverLog.ToString();
        int at = 0;
        // the list (its port replaces --port 1), the account check with the device's data, authentication,
        // characters, enter, the map (entered: the game asks for the VIP state), the mailbox, whose ask brings a chat line,
        // a guild list and a lua reply to the main screen's window
        foreach (string step in new[] { "http POST /client/server/getList", "client connected",
            "http POST /client/login username=player&unionid=melvero&servernum=1&", "device=%7B%22uid%22%3A%22player%22%2C%22os%22%3A%22Android%22",
            "recv 12288", "send 12289", "recv 12304", "send 12305", "recv 12352 E903", "send 16128", "recv 13316 46756E6374696F6E4C6576656C", "recv 16262",
            "recv 16363", "send 17081", "send 14082", "send 14083", "send 16406" })
        {
            // Each search starts at the last match, so the steps must appear in this order.
            int next = log.IndexOf(step, at);
            Assert.True(next >= 0, "no '" + step + "' after the earlier steps in:\n" + log + "\ngame:\n" + gameLog);
            at = next;
        }
        Assert.Contains("http POST /client/notice/getList", log);   // the login's bulletin
        Assert.DoesNotContain("Exception", gameLog.ToString());   // no part of the scene fails, at the start or in the game
        // the device's daily notices were asked for
        Assert.Contains("android com.af.sdk.AFLibrary.addNotifyAt(21, 55, ", gameLog.ToString());
    }
}
