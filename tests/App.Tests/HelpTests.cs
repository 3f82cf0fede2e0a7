/*
 * Covers the help screen, the date and about dialogs, the start dialog shown when the database
 * library cannot load, and PermissionUtil.VerifyPermissions. The library test changes the static
 * SqliteConnection.LibraryName to a name that cannot load and puts it back in finally, so later
 * tests still get a working library.
 */
using Android.Content.PM;
using Mono.Data.Sqlcipher;
using PockeTally;
using Xunit;

namespace App.Tests
{
    public class HelpTests : Touches
    {
        [Fact]
        public void HelpOpensFromTheDrawerAndTheOptionsMenu()
        {
            Start();
            // Help opens from both the drawer item and the options menu, and back returns to Main
            // each time.
            Assert.StartsWith("== Help (VideoHelp)\ntxtHelp: Copy the company data files", Run("menu nav_Help"));
            Assert.StartsWith("== This is a Demo database (Main)", Run("back"));
            Assert.StartsWith("== Help (VideoHelp)", Run("menu action_menu_Help"));
            Assert.StartsWith("== This is a Demo database (Main)", Run("back"));
        }

        [Fact]
        public void DateAndAboutDialogsCloseOnBack()
        {
            Start();
            Assert.Contains("-- dialog: \n   Dates are shown as dd/MM/yy.", Run("menu nav_Datevise"));
            Assert.DoesNotContain("-- dialog", Run("back"));
            Assert.Contains("-- dialog: \n   This app reads the company data files", Run("menu nav_Logout"));
            Assert.DoesNotContain("-- dialog", Run("back"));
        }

        [Fact]
        public void WithoutAWorkingLibraryTheStartOffersEmailDownloadAndCall()
        {
            string library = SqliteConnection.LibraryName;
            // A library name that cannot load makes the first Start fall back to the dialog for
            // getting a compatible version.
            SqliteConnection.LibraryName = "libnothing.so";
            try
            {
                Assert.Contains("-- dialog: Get compatible version for this device\n   Since your device architecture is x86", Start());
                // The positive button builds an email chooser whose body lists the Android
                // version, manufacturer, model and CPU ABI.
                string screen = Run("dialog positive");
                Assert.Contains("handed on: android.intent.action.CHOOSER INTENT={android.intent.action.SEND type=message/rfc822 EMAIL=\"support@vendor.example\" SUBJECT=\"Error Report\" TEXT=\"Android version : 9\nManufacturer : Stand-in\n", screen);
                Assert.Contains("Model : Stand-in phone\nCpuAbi : ", screen);
                // Each button is tried after a fresh Start, because any choice closes the dialog.
                Assert.Contains("handed on: android.intent.action.VIEW data=market://details?id=pocke.tally.x86", Start() + Run("dialog negative"));
                Assert.Contains("handed on: android.intent.action.DIAL data=tel:+915555501234", Start() + Run("dialog neutral"));
            }
            finally
            {
                // The original name is restored even when an assert fails, so other tests keep a
                // working library.
                SqliteConnection.LibraryName = library;
            }
        }

        [Fact]
        public void PermissionsAreVerifiedOnlyWhenEveryOneIsGranted()
        {
            Assert.True(PermissionUtil.VerifyPermissions(new[] { Permission.Granted, Permission.Granted }));
            // An empty array is not verified, so at least one grant is needed.
            Assert.False(PermissionUtil.VerifyPermissions(new Permission[0]));
            Assert.False(PermissionUtil.VerifyPermissions(new[] { Permission.Granted, Permission.Denied }));
        }
    }
}
