using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;

namespace ZenmeLix.Transmissor.Tests
{
    /// <summary>
    /// Builds and starts the stand-in for the agency's API (stubs/ApiTransmissao) on localhost:5080, where
    /// src/App.config points, unless it already runs there; stops what it started.
    /// </summary>
    public class ApiTransmissaoFixture : IDisposable
    {
        /// <summary>
        /// Stays null when a server was already listening, so Dispose then leaves that outside
        /// process running.
        /// </summary>
        private readonly Process servidor;

        public ApiTransmissaoFixture()
        {
            if (Escutando()) return;

            // Goes up five levels from the test assembly's folder to reach the repository root; a
            // different test output layout breaks this path.
            var projeto = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../stubs/ApiTransmissao"));
            using (var build = Process.Start(new ProcessStartInfo("dotnet", $"build \"{projeto}\"") { UseShellExecute = false }))
                build.WaitForExit();
            // Runs the Debug net10.0 output directly, so it relies on the build above having
            // produced that configuration.
            servidor = Process.Start(new ProcessStartInfo("dotnet", $"\"{projeto}/bin/Debug/net10.0/ApiTransmissao.dll\"") { UseShellExecute = false, RedirectStandardOutput = true });
            // Waits at most 300 × 100 ms, about 30 seconds; if the port never opens, the
            // constructor still returns and the tests fail on their first request.
            for (var i = 0; i < 300 && !Escutando(); i++) Thread.Sleep(100);
        }

        private static bool Escutando()
        {
            try
            {
                // A successful connect counts as listening, and disposing the client closes the
                // connection at once.
                using (new TcpClient("localhost", 5080)) return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        public void Dispose()
        {
            servidor?.Kill();
        }
    }
}
