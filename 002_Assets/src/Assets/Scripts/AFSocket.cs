/*
 * Each connect attempt runs on its own background thread, which connects and then blocks reading
 * frames. Update, on the main thread, passes what that thread produced to the dispatcher and to
 * msgBuffer. The lock on mConnectResults also guards which TcpClient is current, so a thread whose
 * client was replaced by Close or a newer attempt drops its result. WriteBytes needs a CONNECT
 * result of 0 first, because mStream is set only then.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;
using InterMsg;
using UnityEngine;
using ZalvaNo;

/// <summary>
/// The game's connection to the server. It connects in the background and reports the result as
/// LoginMessage.CONNECT (0, or the socket error). The server's frames (a 4-byte little-endian length, then
/// that many bytes of messages, each after the first led by the short 771) are read in the background and
/// handed to the main thread as ByteArrays in msgBuffer, which InterClient.Update drains.
/// </summary>
public class AFSocket : MonoBehaviour
{
    public Queue<ByteArray> msgBuffer = new Queue<ByteArray>();

    private TcpClient mClient;
    private NetworkStream mStream;
    private readonly Queue<ByteArray> mReceived = new Queue<ByteArray>();
    private readonly Queue<int> mConnectResults = new Queue<int>();
    private volatile bool mConnected;

    public bool Connected
    {
        get { return mConnected; }
    }

    public void OnStartConnect_Click(string ip, int port)
    {
        // Replaces mClient, so a thread from an earlier attempt fails its identity check from now
        // on.
        Close();
        TcpClient client = new TcpClient();
        client.NoDelay = true;
        mClient = client;
        // The thread gets the local client rather than the field, so it can tell whether it is
        // still the current attempt.
        Thread thread = new Thread(() => ConnectAndReceive(client, ip, port));
        thread.IsBackground = true;
        thread.Start();
    }

    private void ConnectAndReceive(TcpClient client, string ip, int port)
    {
        NetworkStream stream;
        try
        {
            client.Connect(ip, port);
            stream = client.GetStream();
        }
        catch (SocketException e)
        {
            Report(client, (int)e.SocketErrorCode);
            return;
        }
        catch (Exception)
        {
            Report(client, (int)SocketError.SocketError);
            return;
        }
        lock (mConnectResults)
        {
            // Checked under the same lock that Close takes, so a Close that comes during Connect
            // makes this thread close its client.
            if (client != mClient)
            {
                client.Close();
                return;
            }
            mStream = stream;
            mConnected = true;
        }
        Report(client, 0);
        try
        {
            byte[] header = new byte[4];
            while (ReadFully(stream, header, 4))
            {
                int length = BitConverter.ToInt32(header, 0);
                // For example, header bytes 10 00 00 00 give length 16. A length of 0 gives an
                // empty ByteArray.
                if (length < 0)
                {
                    break;
                }
                byte[] body = new byte[length];
                if (!ReadFully(stream, body, length))
                {
                    break;
                }
                lock (mReceived)
                {
                    mReceived.Enqueue(new ByteArray(body));
                }
            }
        }
        catch (Exception)
        {
        }
        // Only the current attempt clears mConnected, so an old thread that ends does not mark a
        // newer connection as down.
        if (client == mClient)
        {
            mConnected = false;
        }
    }

    /// <summary>
    /// Read may return fewer bytes than asked, so the method loops until all bytes are read. A
    /// result of 0 means the peer closed the connection.
    /// </summary>
    private static bool ReadFully(NetworkStream stream, byte[] buffer, int length)
    {
        int read = 0;
        while (read < length)
        {
            int n = stream.Read(buffer, read, length - read);
            if (n <= 0)
            {
                return false;
            }
            read += n;
        }
        return true;
    }

    /// <summary>A connect attempt's result, unless a later attempt or Close has replaced it.</summary>
    private void Report(TcpClient client, int result)
    {
        lock (mConnectResults)
        {
            if (client == mClient)
            {
                mConnectResults.Enqueue(result);
            }
        }
    }

    void Update()
    {
        lock (mConnectResults)
        {
            while (mConnectResults.Count > 0)
            {
                // The dispatch runs inside the lock. The lock is reentrant, so a handler that
                // calls Close or OnStartConnect_Click does not block here.
                MsgDispatch.SendMsg(LoginMessage.CONNECT, mConnectResults.Dequeue());
            }
        }
        lock (mReceived)
        {
            while (mReceived.Count > 0)
            {
                // msgBuffer is filled only here, on the main thread, so it has no lock.
                msgBuffer.Enqueue(mReceived.Dequeue());
            }
        }
    }

    public void WriteBytes(byte[] data)
    {
        // Blocks the calling thread until the stream accepts the data.
        mStream.Write(data, 0, data.Length);
    }

    public void Close()
    {
        lock (mConnectResults)
        {
            mConnected = false;
            if (mClient != null)
            {
                // Closing the client makes the blocked Read of the reading thread fail, which ends
                // its loop.
                mClient.Close();
            }
            mClient = null;
            mStream = null;
        }
    }

    void OnDestroy()
    {
        Close();
    }
}
