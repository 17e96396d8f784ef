/*
 * Drives the app through TestApp's text commands (start, tap, type, toggle, scan, push, quit) and
 * checks the rendered page text, alerts and the back-end state read over HTTP for the account
 * side: the welcome page and update offer, login, password recovery, server settings, activity
 * scanning, profile, exit and push handlers. Most tests begin with Welcome or TestApp.Login.
 * Expected values come from the seeded store, such as the user ali holding positions 1 and 2.
 * Several tests then stop the server to check that each failure alerts, leaves no running spinner
 * and does not crash.
 */
using System.IO;
using System.Threading.Tasks;
using Xunit;

namespace AppAviationForm.Tests
{
    // Start, welcome and update, login, forgot, settings, positions, scanning, profile, exit, push.
    public class AccountJobsTests
    {
        /// <summary>
        /// Starts the app, goes back to the welcome page, where the update popup shows, and
        /// dismisses that popup with its later button, returning the output of that last step.
        /// </summary>
        static string Welcome(TestApp app)
        {
            app.Start();
            return app.Run("back", "tap بعدا");
        }

        [Fact]
        public async Task LoginAlertsServerTextOnWrongPasswordThenOpensPositionsAndLogsUser()
        {
            using var app = new TestApp();
            Welcome(app);
            // The login page shows the default server host, the same host the cartable icon URLs
            // are built from.
            var s = app.Run("tap ورود به سامانه");
            Assert.Contains("Label TargetUrlText: worktrack.example", s);
            // A wrong password keeps the login page open and alerts the server's own message text.
            s = app.Run("type UserName ali", "type Pass 111", "tap LoginBut");
            Assert.Contains("alert: خطا: نام کاربری یا رمز عبور اشتباه است", s);
            Assert.Contains("Login", s);
            s = app.Run("type Pass 123456", "tap LoginBut");
            // In the seed, holders 1 and 2 both carry ali's person, so there are two rows: 1 heads
            // department index 0, and 2 is the adviser placed in department index 2.
            Assert.Contains("SematIntList", s);
            Assert.Contains("1. مدیر عامل | دفتر مدیرعامل", s);
            Assert.Contains("2. مشاور فنی | فنی و مهندسی", s);
            // A typed login posts a user log with an empty push token.
            Assert.Contains("\"UserName\":\"ali\",\"TokenFCM\":\"\"", app.Get("/api/UserLogs"));
            // The password is not kept in the stored properties.
            Assert.DoesNotContain("123456", File.ReadAllText(Path.Combine(app.DataHome, "AppAviationForm", "properties.json")));
            // With the server gone the login alerts and can be tried again.
            app.Run("tap خروج از حساب");
            await app.Server.StopAsync();
            // The login after logging off reaches the stopped server, and the alert carries the
            // socket error text; the second tap shows the button still works.
            s = app.Run("tap LoginBut");
            Assert.Contains("alert: خطا: Connection refused", s);
            Assert.DoesNotContain("Loading: running", s);
            Assert.Contains("alert: خطا", app.Run("tap LoginBut"));
        }

        [Fact]
        public void StoredLoginOpensPositionsWhoseChoiceOpensItsCartableAndExitLogsOff()
        {
            using var app = new TestApp();
            app.Login();
            app.Run("quit");
            // After Login and quit, a new start goes straight to the positions list, so the login
            // was stored; its user log now carries the push plugin's current token.
            var s = app.Start();
            Assert.Contains("RootPage > NavigationPage > SematIntList", s);
            Assert.Contains("\"UserName\":\"ali\",\"TokenFCM\":\"" + Plugin.FirebasePushNotification.CrossFirebasePushNotification.Current.Token, app.Get("/api/UserLogs"));
            Assert.Contains("Login", app.Run("tap خروج از حساب"));
            app.Run("type UserName ali", "type Pass 123456", "tap LoginBut");
            Assert.Contains("KTBL", app.Run("pick listView2 2"));
            // Position 2's received folder holds the inspection report sent to it.
            Assert.Contains("گزارش بازرسی فنی هواپیما", app.Run("pick listy 1"));
        }

        [Fact]
        public void WelcomeOffersUpdateWhoseDownloadFetchesThePackageAndCloses()
        {
            using var app = new TestApp();
            app.Start();
            // Right after start, back shows the update popup; its download button fetches the
            // package and closes the popup.
            Assert.Contains("popup DownloadNewVerPage", app.Run("back"));
            var s = app.Run("tap دریافت");
            Assert.Contains("== RootPage > NavigationPage > WelcomePage", s);
            var apk = Path.Combine(app.DataHome, "AppAviationForm", "Downloads", "com.example.AppAviationForm.apk");
            // 6144 is the length of the apk bytes seeded in the store, saved under the app's
            // Downloads folder.
            Assert.Equal(6144, new FileInfo(apk).Length);
        }

        [Fact]
        public async Task ForgotByMailAlertsSuccessForKnownAddressAndErrorForUnknownOrNoServer()
        {
            using var app = new TestApp();
            Welcome(app);
            Assert.Contains("ForgotByMailPage", app.Run("tap ورود به سامانه", "tap فراموشی رمز عبور"));
            Assert.Contains("alert: تغییر رمز: رمز عبور جدید به ایمیل ثبت شده ارسال شد", app.Run("type Email1 sara@example.com", "tap ارسال رمز جدید"));
            Assert.Contains("alert: خطا: خطا", app.Run("type Email1 nobody@example.com", "tap ارسال رمز جدید"));
            await app.Server.StopAsync();
            var s = app.Run("tap ارسال رمز جدید");
            Assert.Contains("alert: خطا: خطا", s);
            Assert.DoesNotContain("!! crash", s);
            // After the failed request the email entry is left enabled.
            Assert.DoesNotContain("disabled", app.Run("tap Email1"));
        }

        [Fact]
        public void SettingsSwitchShowsTheOtherServerAndClearCacheAsksFirst()
        {
            using var app = new TestApp();
            Welcome(app);
            Assert.Contains("Label TargetUrl: worktrack.example", app.Run("tap ورود به سامانه", "tap تنظیمات"));
            var s = app.Run("toggle TargetUrlSwitch");
            Assert.Contains("MaterialNavigationPage > Login", s);
            Assert.Contains("Label TargetUrlText: 192.168.2.7", s);
            Assert.Contains("Label TargetUrlText: appserver.example", app.Run("tap تنظیمات", "toggle TargetUrlSwitch"));
            // Clearing the cache asks first; cancel keeps the data, so the stored host survives
            // the restart.
            Assert.Contains("alert: پاک کردن catch?", app.Run("tap تنظیمات", "tap پاک کردن حافظه"));
            app.Run("cancel", "quit");
            app.Start();
            // The stored server is read back at start.
            Assert.Contains("Label TargetUrl: appserver.example", app.Run("tap بعدا", "menu", "pick MenuList 6"));
            // Confirming the clear removes the stored state, so the next start shows the first-use
            // page again.
            app.Run("tap پاک کردن حافظه", "ok", "quit");
            Assert.Contains("FirstUsePage", app.Start());
        }

        [Fact]
        public async Task ScannerPostsUserAndTaskPairStartingThenEndingTheTask()
        {
            using var app = new TestApp();
            Welcome(app);
            Assert.Contains("FullScreenScanning", app.Run("tap ثبت فعالیت"));
            // A user barcode alone only echoes itself and waits for a task barcode; nothing is
            // posted yet.
            var s = app.Run("scan U_0012");
            Assert.Contains("alert: بارکد کاربر: U_0012", s);
            Assert.DoesNotContain("نتیجه ثبت", s);
            // The first user and task pair starts the activity; scanning the same pair again ends
            // it.
            Assert.Contains("alert: نتیجه ثبت: فعالیت شروع شد", app.Run("scan T_0034"));
            app.Run("scan U_0012");
            Assert.Contains("alert: نتیجه ثبت: فعالیت پایان یافت", app.Run("scan T_0034"));
            // A user barcode left waiting is dropped by the reset button, so a task barcode alone posts nothing.
            app.Run("scan U_0012", "back", "tap بعدا", "tap پاک کردن بارکدها", "tap ثبت فعالیت");
            s = app.Run("scan T_0034");
            Assert.Contains("alert: بارکد وظیفه: T_0034", s);
            Assert.DoesNotContain("نتیجه ثبت", s);
            // A user barcode with a letter after its prefix posts as it reads.
            Assert.Contains("alert: نتیجه ثبت: فعالیت شروع شد", app.Run("scan U_A12"));
            await app.Server.StopAsync();
            // With the server stopped, the pair alerts a posting error.
            Assert.Contains("alert: نتیجه ثبت: خطا در ثبت", app.Run("scan U_0012", "scan T_0034"));
        }

        [Fact]
        public async Task ProfileLoadsUserAlertsEmptyNameSavesChangeAndAlertsFailedSave()
        {
            using var app = new TestApp();
            app.Login();
            // Menu row 4 opens the profile as loaded from the server for the logged-in user.
            var s = app.Run("menu", "pick MenuList 4");
            Assert.Contains("Entry FirstName: علی\n", s);
            Assert.Contains("Entry LastName: رضایی", s);
            Assert.Contains("Entry NicName: مهندس رضایی", s);
            // Typing with no text empties the first name, which the page rejects before sending.
            Assert.Contains("alert: خطا: نام را وارد کنید", app.Run("type FirstName", "tap ثبت پروفایل"));
            Assert.Contains("alert: تائید: پروفایل ثبت شد", app.Run("type FirstName علیرضا", "tap ثبت پروفایل"));
            // The saved change is read back both from the server and by reopening the page.
            Assert.Contains("\"FirstName\":\"علیرضا\"", app.Get("/api/AspNetUserSingle?UserName=ali"));
            Assert.Contains("Entry FirstName: علیرضا", app.Run("menu", "pick MenuList 4"));
            await app.Server.StopAsync();
            s = app.Run("tap ثبت پروفایل");
            Assert.Contains("alert: خطا: خطا در ثبت", s);
            Assert.DoesNotContain("پروفایل ثبت شد", s);
            // OK dismisses the failure alert, and reopening the profile without a server must not
            // crash.
            Assert.DoesNotContain("!! crash", app.Run("ok", "menu", "pick MenuList 4"));
        }

        [Fact]
        public void ExitClearsStoredLoginAndReturnsToWelcome()
        {
            using var app = new TestApp();
            app.Login();
            // Menu row 15 opens the exit prompt, which is confirmed with its exit button.
            app.Run("menu", "pick MenuList 15", "tap خروج");
            Assert.Contains("== NavigationPage > WelcomePage", app.Run("tap بعدا"));
            app.Run("quit");
            // After exit and a restart, the positions page no longer opens by itself, so the
            // stored login is gone.
            Assert.DoesNotContain("SematIntList", app.Start());
        }

        [Fact]
        public void PushNotificationsReachAppHandlers()
        {
            using var app = new TestApp();
            app.Start();
            // Each push command fires plugin callbacks; a body push runs the received and then the
            // opened handler, which print debug lines.
            var s = app.Run("push body=hello");
            Assert.Contains("debug: Received\ndebug: Opened\ndebug: body : hello", s);
            Assert.Contains("debug: ActionId: reply", app.Run("push action=reply"));
            Assert.Contains("debug: Dismissed", app.Run("push dismiss=1"));
        }
    }
}
