/*
 * Covers the password features: changing the stored password, turning protection on and off, the
 * prompt at start, the alert when a password does not open the data, and the erase that follows
 * repeated wrong passwords or the reversed password. ProtectedCompanies copies the demo file into
 * Companies as two companies, picks Alpha and sets a password, which closes the app. StartWith and
 * CompanyFiles then restart with a typed password and list what is left in the folder.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace App.Tests
{
    public class PasswordTests : Touches
    {
        string Companies { get { return Path.Combine(Folder, "mnt", "sdcard", "Companies"); } }

        string ChangePassword(string oldPassword, string newPassword)
        {
            // Opens the change dialog, confirms, types the old and new passwords, then confirms
            // again.
            return Run("menu nav_ResetOrOpen", "dialog positive", "type txtPassword " + oldPassword, "type txtNewPassword " + newPassword, "dialog positive");
        }

        /// <summary>Two companies keyed 'abc' on the storage, Alpha chosen, protection on with the given password.</summary>
        void ProtectedCompanies(string password)
        {
            // Companies sits under mnt/sdcard, and the demo asset is copied there once for each
            // name.
            Directory.CreateDirectory(Companies);
            foreach (var name in new[] { "Alpha", "Beta" })
                File.Copy(Path.Combine(System.AppContext.BaseDirectory, "Assets", "Demo.ajm"), Path.Combine(Companies, name + ".ajm"));
            Start();
            Run("item spinnerDatabaseSelect 1");
            // The old password is left empty because no password has been set yet.
            Assert.Contains("Your password was saved as " + password, ChangePassword("", password));
            Assert.Equal("(the app is closed)\n", Run("dialog positive"));
        }

        string StartWith(string password)
        {
            return Start() + Run("type txtPassword " + password, "dialog positive");
        }

        /// <summary>
        /// The names are sorted so that comparisons do not depend on the order the directory lists
        /// them.
        /// </summary>
        string[] CompanyFiles { get { return Directory.GetFiles(Companies).Select(Path.GetFileName).OrderBy(n => n).ToArray(); } }

        [Fact]
        public void ChangePasswordStoresItEncryptedAndCloses()
        {
            Start();
            Assert.Contains("toast: Incorrect Password!", ChangePassword("x", "abc1"));
            // "abba" reads the same in both directions and is refused.
            Assert.Contains("toast: Symmetrical words are not allowed.", ChangePassword("", "abba"));
            // Confirming without typing anything shows no toast at all.
            Assert.DoesNotContain("toast", Run("menu nav_ResetOrOpen", "dialog positive", "dialog positive"));

            Assert.Contains("Your password was saved as abc1", ChangePassword("", "abc1"));
            Assert.Equal("(the app is closed)\n", Run("dialog positive"));
            string preferences = File.ReadAllText(Path.Combine(Folder, "data", "shared_prefs", "PockeTally.Main.xml"));
            Assert.Contains("name=\"Password\"", preferences);
            // The preferences file holds a Password entry, but the plain text "abc1" does not
            // appear in it.
            Assert.DoesNotContain("abc1", preferences);

            Start();
            // Once a password is set, an empty old password no longer matches.
            Assert.Contains("toast: Incorrect Password!", ChangePassword("", "abc2"));
            Assert.Contains("Your password was saved as abc2", ChangePassword("abc1", "abc2"));
        }

        [Fact]
        public void ProtectionIsTurnedOnAndOffWithThePassword()
        {
            Start();
            Assert.Contains("toast: Incorrect Password!", Run("menu nav_UserChoice", "type txtPassword x", "dialog positive"));
            // With no password set, the empty field is accepted: positive turns protection on and
            // negative turns it off.
            Assert.Contains("toast: Security System Enabled", Run("menu nav_UserChoice", "dialog positive"));
            Assert.Contains("toast: Security System Disabled", Run("menu nav_UserChoice", "dialog negative"));
        }

        [Fact]
        public void RightPasswordAtStartOpensTheCompany()
        {
            ProtectedCompanies("abc");
            string screen = Start();
            Assert.Contains("-- dialog: Password", screen);
            // Dismissing the start prompt closes the app.
            Assert.Equal("(the app is closed)\n", Run("dialog negative"));

            Start();
            screen = Run("type txtPassword abc", "dialog positive");
            Assert.DoesNotContain("-- dialog", screen);
            Assert.Contains("lvName: \n  0: Sharma Traders", screen);

            // Opening a party's ledger through the outstanding timer does not ask for the password
            // again.
            screen = Run("menu nav_CrCreditorsOutstandingMenu", "item LedgerLV_Outstanding 0", "wait 1500");
            Assert.Contains("txtLedgerName: Kumar Suppliers", screen);
            Assert.DoesNotContain("-- dialog", screen);
        }

        [Fact]
        public void PasswordThatDoesNotKeyTheDataShowsTheChangedPasswordAlert()
        {
            ProtectedCompanies("xyz");
            // The password matches the stored one, but the files are not keyed with xyz, so
            // choosing a company shows the alert.
            string screen = Start() + Run("type txtPassword xyz", "dialog positive", "item spinnerDatabaseSelect 2");
            Assert.Contains("In order to view your data with the changed password", screen);
        }

        [Fact]
        public void FourthWrongPasswordInARowErasesTheCompaniesAndRestoresTheDemo()
        {
            ProtectedCompanies("abc");
            // Two wrong tries, a right one that resets the count, and then three wrong in a row
            // still leave both files in place.
            foreach (var password in new[] { "xyz", "xyz", "abc", "xyz", "xyz", "xyz" })
                StartWith(password);
            Assert.Equal(new[] { "Alpha.ajm", "Beta.ajm" }, CompanyFiles);

            // The fourth wrong password in a row deletes both companies and leaves only the
            // restored Demo.ajm.
            string screen = StartWith("xyz");
            Assert.Contains("(the app is closed)\ntoast: Deleted " + Path.Combine(Companies, "Alpha.ajm"), screen);
            Assert.Contains("toast: All the 2 files has been deleted successfully.", screen);
            Assert.Equal(new[] { "Demo.ajm" }, CompanyFiles);

            // Reversed, with the wrong count still past the limit, it erases twice, and each erase counts afresh.
            screen = StartWith("cba");
            // Splitting on the toast gives one more piece than it has matches, so 2 means two
            // erases, each deleting the single Demo.ajm.
            Assert.Equal(2, screen.Split("toast: All the 1 files has been deleted successfully.").Length - 1);
        }

        [Fact]
        public void ReversedPasswordErasesAtOnce()
        {
            ProtectedCompanies("abc");
            // The reversed form of the right password erases both companies on the first try.
            Assert.Contains("toast: All the 2 files has been deleted successfully.", StartWith("cba"));
            Assert.Equal(new[] { "Demo.ajm" }, CompanyFiles);
        }
    }
}
