using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;

public class StartTests
{
    [Fact]
    public void The_program_signs_in_and_its_login_panel_connects_to_the_game_server()
    {
        var server = new TcpListener(IPAddress.Loopback, 0);
        server.Start();
        int port = ((IPEndPoint)server.LocalEndpoint).Port;
        var accepted = server.AcceptTcpClientAsync();

        string game = Path.Combine(System.AppContext.BaseDirectory, "Game.dll");
        string save = Path.Combine(Path.GetTempPath(), "start-" + System.Guid.NewGuid().ToString("N"));
        var info = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true };
        foreach (string arg in new[] { game, "--frames", "40", "--save", save, "--server", "127.0.0.1", "--port", port.ToString(), "--enter" })
        {
            info.ArgumentList.Add(arg);
        }
        using (Process p = Process.Start(info))
        {
            p.StandardOutput.ReadToEndAsync();
            p.StandardError.ReadToEndAsync();
            Assert.True(p.WaitForExit(60000));
            Assert.Equal(0, p.ExitCode);
        }
        Assert.True(accepted.IsCompleted, "the game did not connect");
        accepted.Result.Dispose();
        server.Stop();
    }
}
