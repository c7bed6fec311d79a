using System.Diagnostics;
using System.IO;
using Xunit;

public class StartTests
{
    [Fact]
    public void The_program_runs_the_frames_it_is_given_and_exits_0()
    {
        string game = Path.Combine(System.AppContext.BaseDirectory, "Game.dll");
        string save = Path.Combine(Path.GetTempPath(), "start-" + System.Guid.NewGuid().ToString("N"));
        var info = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true };
        info.ArgumentList.Add(game);
        info.ArgumentList.Add("--frames");
        info.ArgumentList.Add("5");
        info.ArgumentList.Add("--save");
        info.ArgumentList.Add(save);
        using (Process p = Process.Start(info))
        {
            string err = p.StandardError.ReadToEnd();
            p.StandardOutput.ReadToEnd();
            Assert.True(p.WaitForExit(60000));
            Assert.True(p.ExitCode == 0, err);
        }
    }
}
