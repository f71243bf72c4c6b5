/*
 * Checks the file log factory: entries written through Log.Entry go one per line into the bound
 * file, and each line ends in the source type, the status and the message. A factory whose path
 * cannot be used writes to a fallback file under the local application data folder instead. Each
 * test binds a file under its own temporary folder. Dispose rebinds a shared temporary log and
 * removes that folder, so the static binding never points at a deleted file. xUnit runs the tests
 * of the "Log factory" collection one at a time.
 */
using System;
using System.IO;
using CalroNor.Common.Log;
using CalroNor.Common.Log.Factory;
using Xunit;

namespace CalroNor.Common.Log.Tests
{
    [Collection("Log factory")]
    public class LogTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "logtests-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            Log.BindFactory(new FileTextLogFactory(Path.Combine(Path.GetTempPath(), "CalroNor.Common.Log.Tests.log")));
            if (Directory.Exists(_folder)) Directory.Delete(_folder, true);
        }

        [Fact]
        public void Entry_AppendsOneLinePerMessageToTheBoundFile()
        {
            string path = Path.Combine(_folder, "sub", "app.log");
            // Neither the per-test folder nor sub exists yet, so the read below succeeding shows
            // the factory creates the missing directories.
            Log.BindFactory(new FileTextLogFactory(path));

            Log.Entry(typeof(LogTests)).Message(StatusType.Info, "first");
            Log.Entry(this).Message(StatusType.Error, "second");

            string[] lines = File.ReadAllLines(path);
            Assert.Equal(2, lines.Length);
            Assert.EndsWith("," + typeof(LogTests) + ",Info,first", lines[0]);
            Assert.EndsWith(",Error,second", lines[1]);
        }

        [Fact]
        public void Entry_NullObjectIsLoggedAsNull()
        {
            string path = Path.Combine(_folder, "null.log");
            Log.BindFactory(new FileTextLogFactory(path));

            // The cast picks the object overload; a null source is written as Null.
            Log.Entry((object)null).Message(StatusType.Warning, "none");

            Assert.EndsWith(",Null,Warning,none", File.ReadAllText(path).TrimEnd());
        }

        [Theory]
        [InlineData("/sys/calronor-log-test/app.log")] // unwritable: UnauthorizedAccessException
        [InlineData("bad\0name.log")]                  // illegal character: ArgumentException
        public void Factory_UnusablePathFallsBackToTheDefaultLog(string path)
        {
            var factory = new FileTextLogFactory(path);

            factory.Log(typeof(LogTests)).Message(StatusType.Debug, "fallback " + _folder + path.Length);

            string fallback = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), @"Cylato\logs\Cylato.Common.Domain.log");
            Assert.Contains("fallback " + _folder + path.Length, File.ReadAllText(fallback));
        }
    }
}
