/*
 * Checks how the app finds company files under the storage folder, lists them in the company
 * picker, remembers the folder and the chosen company across starts, forgets the folder on
 * request, and deletes company files. The constructor seeds two company files before each test, so
 * every test begins with the same two-entry list. Tests drive the app through Start and Run and
 * check the screen text they return, along with files under Folder and Storage.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace App.Tests
{
    public class CompanyFileTests : Touches
    {
        public CompanyFileTests()
        {
            // xUnit makes a new instance for every test, so these two files are seeded again
            // before each one.
            Company("PCData/Alpha.ajm");
            Company("PCData/Beta.ajm");
        }

        [Fact]
        public void FoundFolderListsTheCompaniesAndTheChoiceIsKept()
        {
            // An empty company file is seeded to show that it is skipped: it is missing from the
            // picker and is gone from disk afterwards.
            Company("PCData/Empty.ajm", empty: true);
            string screen = Start();
            Assert.Contains("spinnerDatabaseSelect: \n> 0: Click to select a company.\n  1: Alpha\n  2: Beta\n", screen);
            Assert.False(File.Exists(Path.Combine(Storage, "PCData", "Empty.ajm")));
            // The folder where the companies were found is written to data/DatabasePath, which
            // later starts read back.
            Assert.Equal(Path.Combine(Storage, "PCData"), File.ReadAllText(Path.Combine(Folder, "data", "DatabasePath")));

            // Index 0 is the prompt entry, so 2 picks Beta; the restart after it shows the choice
            // is kept.
            screen = Run("item spinnerDatabaseSelect 2");
            Assert.StartsWith("== Beta (Main)", screen);
            Assert.Contains("lvName: \n  0: Sharma Traders", screen);
            Assert.StartsWith("== Beta (Main)", Start());

            // The settings item brings the picker back, with the prompt selected again.
            Assert.Contains("> 0: Click to select a company.\n  1: Alpha", Run("menu nav_setting"));
            Assert.StartsWith("== Alpha (Main)", Run("item spinnerDatabaseSelect 1"));
            Assert.StartsWith("== Alpha (Main)", Start());
        }

        [Fact]
        public void SetDataPathForgetsTheFolderUntilTheNextStart()
        {
            string stored = Path.Combine(Folder, "data", "DatabasePath");
            Start();
            // Cancelling the dialog leaves the stored folder in place.
            Run("menu nav_SetDataPath", "dialog negative");
            Assert.True(File.Exists(stored));

            // Confirming closes the app and removes the stored folder; the next Start searches
            // again and writes the folder back.
            Assert.Equal("(the app is closed)\n", Run("menu nav_SetDataPath", "dialog positive"));
            Assert.False(File.Exists(stored));
            Start();
            Assert.Equal(Path.Combine(Storage, "PCData"), File.ReadAllText(stored));
        }

        [Fact]
        public void DeleteAllDeletesTheCompanyFilesButThoseOfOtherApps()
        {
            Start();
            // These two files sit in other apps' folders and must survive the delete-all.
            Company("WhatsApp/Media/Keep.ajm");
            Company("Android/data/com.other/Keep.ajm");
            Run("menu nav_DeleteAll", "dialog negative");
            Assert.True(File.Exists(Path.Combine(Storage, "PCData", "Alpha.ajm")));

            string screen = Run("menu nav_DeleteAll", "dialog positive");
            Assert.Contains("toast: Deleted " + Path.Combine(Storage, "PCData", "Alpha.ajm"), screen);
            // The count of 2 covers only the seeded files in PCData, not the two Keep.ajm files.
            Assert.Contains("toast: All the 2 files has been deleted successfully.", screen);
            Assert.Equal(2, Directory.GetFiles(Path.Combine(Folder, "mnt"), "*.ajm", SearchOption.AllDirectories).Count(f => f.EndsWith("Keep.ajm")));
            Assert.Empty(Directory.GetFiles(Path.Combine(Storage, "PCData")));

            // With no company files left, Start shows this toast instead of opening a company.
            Assert.Contains("toast: First transfer the generated data from pc to your mobile and then try again.", Start());
        }
    }
}
