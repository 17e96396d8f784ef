/*
 * Start-up tests run the app through TestApp, or as a separate process for the offline case, and
 * check the page stack each screen prints and what the server recorded.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace AppAviationForm.Tests
{
    public class StartTests
    {
        [Fact]
        public void FreshInstallShowsFirstUseOverWelcomeThenWelcomeAlone()
        {
            using var app = new TestApp();
            // On a new properties folder, FirstUsePage sits on top of the navigation stack.
            Assert.Contains("RootPage > NavigationPage > FirstUsePage", app.Start());
            Assert.Contains("WelcomePage", app.Run("back", "tap بعدا"));
            app.Run("quit");
            // Start resets the app's static fields but keeps DataHome, so this second start should
            // not show FirstUsePage again.
            Assert.DoesNotContain("FirstUsePage", app.Start());
            Assert.Contains("NavigationPage > WelcomePage", app.Run("tap بعدا"));
            // By now the server's user log should hold a TokenFCM entry.
            Assert.Contains("\"TokenFCM\"", app.Get("/api/UserLogs"));
        }

        [Fact]
        public void OfflineStartShowsTheNoConnectionPage()
        {
            // The phone stand-in started with no network interface (a new network namespace).
            var start = new ProcessStartInfo("unshare", "-n dotnet " + Path.Combine(AppContext.BaseDirectory, "Host.dll"))
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            };
            // Each run gets its own new data folder, so this start is a fresh install.
            start.Environment["XDG_DATA_HOME"] = Path.Combine(Path.GetTempPath(), "aaf-" + Guid.NewGuid().ToString("N"));
            using var host = Process.Start(start);
            host.StandardInput.WriteLine("quit");
            var screen = host.StandardOutput.ReadToEnd();
            host.WaitForExit();
            // With no network, the first screen printed must be the AlertPage.
            Assert.StartsWith("== AlertPage", screen);
        }
    }
}
