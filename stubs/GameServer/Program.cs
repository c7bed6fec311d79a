// Stand-in for the game's server: no game rules. It listens on 127.0.0.1, reads the client's frames (the masked
// frames InterClient.SendMsg writes), prints each message's id and bytes, and answers from a script file:
//
//   # a comment
//   connect -> 12289 i:100               sent when a client connects
//   12304 -> 12305 i:0 i:1 l:7 ... t:"Hero"   sent when the client sends message 12304
//
// Each rule sends one message: its id, then its fields: i: int, s: short, b: byte, l: int64, u: uint,
// t:"text" (UTF-8, NUL-terminated), x:hex (raw bytes), f:path (the bytes of a file beside the script).
// Messages go out in the frames AFSocket reads: a 4-byte little-endian length, then the message.
// It also serves over HTTP, from the folder "http" beside the script, the paths the login asks for, and prints
// each request with the form it posts.
//
// usage: GameServer <script> [--port 7000] [--http 8080]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public static class GameServer
{
    static readonly int[] Keys = { 0x39CDA6E8, unchecked((int)0xE8A9C63D), unchecked((int)0xA839C6ED), 0x6EA3C8D9 };

    sealed class Rule
    {
        public string Trigger;
        public byte[] Message;
        public int Id;
    }

    public static int Main(string[] args)
    {
        string script = null;
        int port = 7000, httpPort = 8080;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--port") port = int.Parse(args[++i]);
            else if (args[i] == "--http") httpPort = int.Parse(args[++i]);
            else script = args[i];
        }
        if (script == null)
        {
            Console.Error.WriteLine("usage: GameServer <script> [--port 7000] [--http 8080]");
            return 2;
        }
        string dir = Path.GetDirectoryName(Path.GetFullPath(script));
        List<Rule> rules = Parse(File.ReadAllLines(script), dir);
        StartHttp(httpPort, Path.Combine(dir, "http"));

        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine("game server on 127.0.0.1:" + port + ", http on 127.0.0.1:" + httpPort + ", " + rules.Count + " rules");
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            var thread = new Thread(() => Serve(client, rules));
            thread.IsBackground = true;
            thread.Start();
        }
    }

    static List<Rule> Parse(string[] lines, string dir)
    {
        var rules = new List<Rule>();
        foreach (string raw in lines)
        {
            string line = raw.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            int arrow = line.IndexOf("->", StringComparison.Ordinal);
            if (arrow < 0) throw new FormatException("no '->' in: " + line);
            var fields = Split(line.Substring(arrow + 2));
            var msg = new MemoryStream();
            var w = new BinaryWriter(msg);
            int id = int.Parse(fields[0], CultureInfo.InvariantCulture);
            w.Write((short)id);
            for (int i = 1; i < fields.Count; i++) WriteField(w, fields[i], dir);
            rules.Add(new Rule { Trigger = line.Substring(0, arrow).Trim(), Message = msg.ToArray(), Id = id });
        }
        return rules;
    }

    static List<string> Split(string s)
    {
        var parts = new List<string>();
        var sb = new StringBuilder();
        bool quoted = false;
        foreach (char c in s)
        {
            if (c == '"') quoted = !quoted;
            if (char.IsWhiteSpace(c) && !quoted)
            {
                if (sb.Length > 0) { parts.Add(sb.ToString()); sb.Clear(); }
            }
            else sb.Append(c);
        }
        if (sb.Length > 0) parts.Add(sb.ToString());
        return parts;
    }

    static void WriteField(BinaryWriter w, string field, string dir)
    {
        string kind = field.Substring(0, 2), v = field.Substring(2);
        switch (kind)
        {
            case "i:": w.Write(int.Parse(v, CultureInfo.InvariantCulture)); break;
            case "s:": w.Write(short.Parse(v, CultureInfo.InvariantCulture)); break;
            case "b:": w.Write(byte.Parse(v, CultureInfo.InvariantCulture)); break;
            case "l:": w.Write(long.Parse(v, CultureInfo.InvariantCulture)); break;
            case "u:": w.Write(uint.Parse(v, CultureInfo.InvariantCulture)); break;
            case "t:": w.Write(Encoding.UTF8.GetBytes(v.Trim('"'))); w.Write((byte)0); break;
            case "x:": w.Write(Convert.FromHexString(v)); break;
            case "f:": w.Write(File.ReadAllBytes(Path.Combine(dir, v))); break;
            default: throw new FormatException("unknown field " + field);
        }
    }

    static void Serve(TcpClient client, List<Rule> rules)
    {
        Console.WriteLine("client connected");
        using (client)
        {
            NetworkStream stream = client.GetStream();
            try
            {
                SendFor("connect", rules, stream);
                byte[] message;
                while ((message = ReadClientFrame(stream)) != null)
                {
                    int id = message.Length >= 2 ? BitConverter.ToInt16(message, 0) & 0xFFFF : -1;
                    Console.WriteLine("recv " + id + " " + Convert.ToHexString(message, 2, Math.Max(0, message.Length - 2)));
                    SendFor(id.ToString(CultureInfo.InvariantCulture), rules, stream);
                }
            }
            catch (IOException) { }
            catch (FormatException e) { Console.WriteLine("bad frame: " + e.Message); }
        }
        Console.WriteLine("client gone");
    }

    static void SendFor(string trigger, List<Rule> rules, NetworkStream stream)
    {
        foreach (Rule r in rules)
        {
            if (r.Trigger != trigger) continue;
            byte[] frame = new byte[4 + r.Message.Length];
            BitConverter.GetBytes(r.Message.Length).CopyTo(frame, 0);
            r.Message.CopyTo(frame, 4);
            stream.Write(frame, 0, frame.Length);
            Console.WriteLine("send " + r.Id);
        }
    }

    /// <summary>One client frame, unmasked: the message (its id and fields), or null at the end of the stream.</summary>
    public static byte[] ReadClientFrame(Stream stream)
    {
        byte[] head = new byte[4];
        if (!ReadFully(stream, head)) return null;
        int magic = head[1] | head[2] << 8 | head[3] << 16 | head[0] << 24;
        magic ^= unchecked((int)0xC5F8B67F);
        int n = magic & 0xFFFF;
        if (((magic >> 16) & 0xFFFF) != (~n & 0xFFFF) || n < 4) throw new FormatException("bad length check");
        int size = n - 4;
        byte[] enc = new byte[size];
        if (!ReadFully(stream, enc)) return null;
        return Unmask(enc);
    }

    static byte[] Unmask(byte[] enc)
    {
        int size = enc.Length, k = 0;
        byte[] dec = new byte[size];
        for (int i = size / 4 - 1; i >= 0; i--, k += 4)
        {
            int v = BitConverter.ToInt32(enc, k) ^ Keys[i % 4];
            BitConverter.GetBytes(v).CopyTo(dec, i * 4);
        }
        for (int i = size % 4; i > 0; i--, k++)
        {
            int key = i % 3 == 0 ? 0xA8 : i % 3 == 1 ? 0x3e : 0x73;
            dec[size - i] = (byte)(enc[k] ^ key);
        }
        return dec;
    }

    static bool ReadFully(Stream stream, byte[] buffer)
    {
        int read = 0;
        while (read < buffer.Length)
        {
            int n = stream.Read(buffer, read, buffer.Length - read);
            if (n <= 0) return false;
            read += n;
        }
        return true;
    }

    static void StartHttp(int port, string root)
    {
        var http = new HttpListener();
        http.Prefixes.Add("http://127.0.0.1:" + port + "/");
        http.Start();
        var thread = new Thread(() =>
        {
            while (http.IsListening)
            {
                HttpListenerContext ctx = http.GetContext();
                string path = Path.GetFullPath(Path.Combine(root, ctx.Request.Url.AbsolutePath.TrimStart('/')));
                bool found = path.StartsWith(Path.GetFullPath(root), StringComparison.Ordinal) && File.Exists(path);
                string form = new StreamReader(ctx.Request.InputStream).ReadToEnd();
                Console.WriteLine("http " + ctx.Request.HttpMethod + " " + ctx.Request.Url.AbsolutePath + (found ? "" : " (none)") + (form.Length > 0 ? " " + form : ""));
                ctx.Response.StatusCode = found ? 200 : 404;
                if (found)
                {
                    byte[] body = File.ReadAllBytes(path);
                    ctx.Response.OutputStream.Write(body, 0, body.Length);
                }
                ctx.Response.Close();
            }
        });
        thread.IsBackground = true;
        thread.Start();
    }
}
