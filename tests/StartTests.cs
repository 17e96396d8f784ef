using Xunit;

namespace AppAviationForm.Tests
{
    public class StartTests
    {
        [Fact]
        public void FreshInstallShowsFirstUseOverWelcomeThenWelcomeAlone()
        {
            using var app = new TestApp();
            Assert.Contains("RootPage > NavigationPage > FirstUsePage", app.Start());
            Assert.Contains("WelcomePage", app.Run("back", "tap بعدا"));
            app.Run("quit");
            Assert.DoesNotContain("FirstUsePage", app.Start());
            Assert.Contains("NavigationPage > WelcomePage", app.Run("tap بعدا"));
            Assert.Contains("\"TokenFCM\"", app.Get("/api/UserLogs"));
        }
    }
}
