/*
 * Checks the game socket against a real listener on the loopback address. A connect result reaches
 * MsgDispatch listeners under LoginMessage.CONNECT, as 0 on success or as the socket error code on
 * refusal. Each length-prefixed frame from the server lands in msgBuffer as one ByteArray, and
 * WriteBytes sends raw bytes.
 */
using System;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;
using ZalvaNo;

public class SocketTests
{
    [Fact]
    public void The_socket_reports_its_connection_and_hands_each_server_frame_on_as_a_ByteArray()
    {
        GameFixture.Init();
        // Port 0 lets the system pick a free port, read back from LocalEndpoint.
        var server = new TcpListener(IPAddress.Loopback, 0);
        server.Start();
        int port = ((IPEndPoint)server.LocalEndpoint).Port;
        GameFixture.Frames(2);  // earlier tests' connect results are delivered before this test listens
        object result = null;
        Action<object> onConnect = p => result = p;
        MsgDispatch.AddListener(LoginMessage.CONNECT, onConnect);
        var go = new GameObject("Network");
        AFSocket socket = go.AddComponent<AFSocket>();
        try
        {
            socket.OnStartConnect_Click("127.0.0.1", port);
            using (TcpClient peer = server.AcceptTcpClient())
            {
                Assert.True(GameFixture.FramesUntil(() => result != null));
                Assert.Equal(0, result);
                Assert.True(socket.Connected);

                byte[] message = { 0x01, 0x30, 100, 0, 0, 0, 0x03, 0x03, 0x02, 0x30 };
                // The frame is a 4-byte length, here 10, followed by the ten message bytes.
                byte[] frame = new byte[4 + message.Length];
                BitConverter.GetBytes(message.Length).CopyTo(frame, 0);
                message.CopyTo(frame, 4);
                // Writing the first 5 bytes on their own splits the frame after one message byte,
                // so a single buffered message shows the socket joined both reads.
                peer.GetStream().Write(frame, 0, 5);
                peer.GetStream().Write(frame, 5, frame.Length - 5);
                Assert.True(GameFixture.FramesUntil(() => socket.msgBuffer.Count == 1));
                InterMsg.ByteArray got = socket.msgBuffer.Dequeue();
                // The reads take two, four, two and two bytes, all ten of the message.
                Assert.Equal(0x3001, got.readShort());
                Assert.Equal(100, got.readInt());
                Assert.Equal(771, got.readShort());
                Assert.Equal(0x3002, got.readShort());

                socket.WriteBytes(new byte[] { 7, 8 });
                byte[] echo = new byte[2];
                // The peer receives exactly the two bytes written, with no length prefix added.
                Assert.Equal(2, peer.GetStream().Read(echo, 0, 2));
                Assert.Equal(new byte[] { 7, 8 }, echo);
            }
            // Disposing the peer closes the connection, which the socket reports over later
            // frames.
            Assert.True(GameFixture.FramesUntil(() => !socket.Connected));
        }
        finally
        {
            MsgDispatch.RemoveListener(LoginMessage.CONNECT, onConnect);
            UnityEngine.Object.Destroy(go);
            server.Stop();
        }
    }

    [Fact]
    public void A_refused_connection_is_reported_with_its_error()
    {
        GameFixture.Init();
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        // Stopping the probe leaves a port with no listener, so the connect is refused.
        probe.Stop();
        GameFixture.Frames(2);  // earlier tests' connect results are delivered before this test listens
        object result = null;
        Action<object> onConnect = p => result = p;
        MsgDispatch.AddListener(LoginMessage.CONNECT, onConnect);
        var go = new GameObject("Network");
        try
        {
            AFSocket socket = go.AddComponent<AFSocket>();
            socket.OnStartConnect_Click("127.0.0.1", port);
            Assert.True(GameFixture.FramesUntil(() => result != null));
            // The result is the SocketError code as an int.
            Assert.Equal((int)SocketError.ConnectionRefused, result);
            Assert.False(socket.Connected);
        }
        finally
        {
            MsgDispatch.RemoveListener(LoginMessage.CONNECT, onConnect);
            UnityEngine.Object.Destroy(go);
        }
    }
}
