/*
 * Calls Main in sequence with captured console streams, because spool configuration persists
 * between calls within the process.
 */
using System;
using System.IO;
using Xunit;

namespace Print_SCP
{
    public class ProgramTests
    {
        [Fact]
        public void StartsAndConfiguresSpoolRootOnce()
        {
            var output = new StringWriter();
            var error = new StringWriter();
            // Redirection is never restored, so both writers accumulate text from every later
            // call.
            Console.SetOut(output);
            Console.SetError(error);
            string sessions = Path.Combine(Environment.CurrentDirectory, "sessions");
            Assert.Equal(0, Program.Main(new string[0]));
            Assert.Equal(sessions, output.ToString().Trim());

            // A relative path is rejected with exit code 1.
            Assert.Equal(1, Program.Main(new[] { "spool" }));
            Assert.Equal("Spool root must be an absolute Windows path.", error.ToString().Trim());
            string temp = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            string link = temp + "-link";
            Directory.CreateSymbolicLink(link, Directory.CreateDirectory(temp).FullName);
            // A bare slash and a symbolic link are both rejected, leaving the default root
            // unchanged.
            Assert.Equal(1, Program.Main(new[] { "/" }));
            Assert.Equal(1, Program.Main(new[] { link }));
            Assert.Equal(sessions, PrintSpool.SessionsRoot);

            string root = Path.Combine(temp, "spool");
            // The trailing separator is dropped from the stored root, and the new directory starts
            // empty.
            Assert.Equal(0, Program.Main(new[] { root + "/" }));
            Assert.Equal(root, PrintSpool.SessionsRoot);
            Assert.Empty(Directory.EnumerateFileSystemEntries(root));
            // Once set, the root cannot be configured again.
            Assert.Throws<InvalidOperationException>(() => PrintSpool.Configure(root));
        }
    }
}
