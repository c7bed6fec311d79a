/*
 * Tests for the Loader singleton and for LoadInfoQueue. Each load names a URL, a WWWEnum kind and
 * a number, and the result comes back through the LoadInfo's Callback. The tests check that a
 * local file arrives as text and as bytes, and that bytes shifted on disk are undone when
 * NeedDecode is set. A URL served by a local HttpListener is fetched once for two identical loads,
 * then read from the save folder after the server stops. A missing file calls back with null. The
 * Loader tests call GameFixture.Init first, and they check results only after running frames until
 * the callbacks have fired.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;
using ZalvaNo;

public class LoaderTests
{
    /// <summary>
    /// Writes the bytes to a temp file whose name carries a fresh GUID, so tests running side by
    /// side do not collide; the file is not deleted afterwards.
    /// </summary>
    static string TempFile(string name, byte[] bytes)
    {
        string path = Path.Combine(Path.GetTempPath(), "loader-" + Guid.NewGuid().ToString("N") + "-" + name);
        File.WriteAllBytes(path, bytes);
        return path;
    }

    [Fact]
    public void A_local_file_is_delivered_as_text_and_as_bytes()
    {
        GameFixture.Init();
        string path = TempFile("a.txt", Encoding.UTF8.GetBytes("hello 世界"));
        object text = null, bytes = null, param = null;
        // The same path is loaded twice, once as TEXT and once as BYTES. The Param set here is
        // handed back as the callback's second argument.
        Loader.Instance.Load(new LoadInfo("file://" + path, WWWEnum.TEXT, 0) { Callback = (r, p) => { text = r; param = p; }, Param = "p1" });
        Loader.Instance.Load(new LoadInfo("file://" + path, WWWEnum.BYTES, 1) { Callback = (r, p) => bytes = r });

        Assert.True(GameFixture.FramesUntil(() => text != null && bytes != null));
        Assert.Equal("hello 世界", text);
        Assert.Equal("p1", param);
        // The BYTES result must equal the file byte for byte, multi-byte UTF-8 characters
        // included, while the TEXT result must decode them back to the string.
        Assert.Equal(File.ReadAllBytes(path), (byte[])bytes);
    }

    [Fact]
    public void Encoded_bytes_are_decoded_for_the_callback()
    {
        GameFixture.Init();
        byte[] plain = Encoding.ASCII.GetBytes("UnityFS and some more bytes of a bundle");
        byte[] coded = (byte[])plain.Clone();
        const int seek = 7;
        // Each byte gains seek plus i >> 9, so bytes 0 to 511 gain 7, bytes 512 to 1023 gain 8,
        // and so on. The byte cast wraps any sum above 255. This string is well under 512 bytes,
        // so every byte is shifted by exactly 7, and the Loader's decode must undo that for the
        // assertion to pass.
        for (int i = 0; i < coded.Length; i++) coded[i] = (byte)(coded[i] + (i >> 9) + seek);
        string path = TempFile("b.bytes", coded);
        object got = null;
        Loader.Instance.Load(new LoadInfo("file://" + path, WWWEnum.BYTES, 2) { Callback = (r, p) => got = r, NeedDecode = true });

        Assert.True(GameFixture.FramesUntil(() => got != null));
        Assert.Equal(plain, (byte[])got);
    }

    [Fact]
    public void The_same_url_twice_is_fetched_once_and_a_saved_file_is_read_from_the_save_folder_next_time()
    {
        GameFixture.Init();
        int requests = 0;
        int port;
        // Binding port 0 lets the system pick a free port; the listener is stopped at once so the
        // HttpListener can take that port.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        var server = new HttpListener();
        server.Prefixes.Add("http://127.0.0.1:" + port + "/");
        server.Start();
        // Every request is answered with "served:" plus its path and is counted, so the test can
        // tell how many fetches reached the server. The catch clauses let the loop end quietly
        // when the stopped listener makes GetContext throw.
        var serving = new Thread(() =>
        {
            try
            {
                while (server.IsListening)
                {
                    HttpListenerContext ctx = server.GetContext();
                    Interlocked.Increment(ref requests);
                    byte[] body = Encoding.UTF8.GetBytes("served:" + ctx.Request.Url.AbsolutePath);
                    ctx.Response.OutputStream.Write(body, 0, body.Length);
                    ctx.Response.Close();
                }
            }
            catch (HttpListenerException) { }
            catch (ObjectDisposedException) { }
        });
        // A background thread, so one still blocked in GetContext cannot keep the test process
        // alive.
        serving.IsBackground = true;
        serving.Start();

        string url = "http://127.0.0.1:" + port + "/data/cfg.txt";
        object first = null, second = null;
        // Both loads are queued before any frame runs. Two callbacks with the same text but a
        // request count of 1 mean the second load was served without a second fetch.
        Loader.Instance.Load(new LoadInfo(url, WWWEnum.TEXT, 3) { Callback = (r, p) => first = r, IsSaveFile = true });
        Loader.Instance.Load(new LoadInfo(url, WWWEnum.TEXT, 3) { Callback = (r, p) => second = r, IsSaveFile = true });
        Assert.True(GameFixture.FramesUntil(() => first != null && second != null));
        Assert.Equal("served:/data/cfg.txt", first);
        Assert.Equal(first, second);
        Assert.Equal(1, requests);
        // With IsSaveFile set, the body is stored under GameFixture.SaveDir at the URL's path,
        // here data/cfg.txt.
        Assert.Equal("served:/data/cfg.txt", File.ReadAllText(Path.Combine(GameFixture.SaveDir, "data/cfg.txt")));

        // Once the server is stopped, the third load can only succeed from the saved file, and the
        // count staying at 1 shows no request was made.
        server.Stop();
        object third = null;
        Loader.Instance.Load(new LoadInfo(url, WWWEnum.TEXT, 3) { Callback = (r, p) => third = r, IsSaveFile = true });
        Assert.True(GameFixture.FramesUntil(() => third != null));
        Assert.Equal("served:/data/cfg.txt", third);
        Assert.Equal(1, requests);
    }

    [Fact]
    public void A_failed_download_calls_back_with_null()
    {
        GameFixture.Init();
        bool called = false;
        object got = "unset";
        // The callback must still fire for a missing file, with a null result. got starts as a
        // non-null string, so a null value shows the call happened.
        Loader.Instance.Load(new LoadInfo("file:///no/such/file.txt", WWWEnum.TEXT, 4) { Callback = (r, p) => { called = true; got = r; } });
        Assert.True(GameFixture.FramesUntil(() => called));
        Assert.Null(got);
    }

    [Fact]
    public void Clearing_a_queue_keeps_only_the_loads_that_must_still_call_back()
    {
        // The queue is used directly, without GameFixture.Init. Insert puts c ahead of the
        // enqueued a and b, so c is dequeued first.
        var queue = new LoadInfoQueue();
        queue.Enqueue(new LoadInfo("a", WWWEnum.TEXT, 0));
        queue.Enqueue(new LoadInfo("b", WWWEnum.TEXT, 0) { ClearStillCallback = true });
        queue.Insert(new LoadInfo("c", WWWEnum.TEXT, 0));
        Assert.Equal("c", queue.Dequeue().Url);
        queue.CurrentWWWUrl = "a";
        Assert.True(queue.Contains("a"));

        // Clear sets IsCancelled and drops a, leaving only b, whose ClearStillCallback is set, so
        // Count is 1.
        queue.Clear();
        Assert.True(queue.IsCancelled);
        Assert.Equal(1, queue.Count());
        Assert.Equal("b", queue.Dequeue().Url);
    }
}
