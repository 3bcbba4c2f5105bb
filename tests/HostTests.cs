using System.Diagnostics;
using System.IO;
using Xunit;

namespace Game.Tests
{
    /// <summary>The start, run as its own process (its statics are the game's), twice over one save folder.</summary>
    public class HostTests
    {
        private static string Start(string saveFolder)
        {
            var host = Path.Combine(Path.GetDirectoryName(typeof(HostTests).Assembly.Location), "Host.dll");
            var info = new ProcessStartInfo("dotnet", $"\"{host}\" 30") { RedirectStandardOutput = true, RedirectStandardError = true };
            info.Environment["GAME_DATA_DIR"] = saveFolder;
            using var process = Process.Start(info);
            var output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
            process.WaitForExit();
            Assert.True(process.ExitCode == 0, output);
            return output;
        }

        [Fact]
        public void SecondStartReadsTheSessionCountTheFirstSaved()
        {
            var saveFolder = Path.Combine(Path.GetTempPath(), "host-test-" + Path.GetRandomFileName());

            var first = Start(saveFolder);
            var second = Start(saveFolder);

            Assert.Contains("[hbi] launch_opened", first);
            Assert.Matches(@"launch_opened consent=\w+ sku=\w+, sessions=1,", first);
            Assert.Matches(@"launch_opened consent=\w+ sku=\w+, sessions=2,", second);
            Assert.DoesNotContain("Exception", second);
            Directory.Delete(saveFolder, true);
        }
    }
}
