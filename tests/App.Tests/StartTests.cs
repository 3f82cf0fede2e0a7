/*
 * On a device with no company files, Start opens the demo database in Main and lists its ledgers
 * from position 0 to 11.
 */
using Xunit;

namespace App.Tests
{
    public class StartTests : Touches
    {
        [Fact]
        public void StartOnAnEmptyDeviceListsTheDemoCompany()
        {
            string screen = Start();

            Assert.StartsWith("== This is a Demo database (Main)", screen);
            Assert.Contains("  0: Sharma Traders", screen);
            Assert.Contains("  11: Suspense Account", screen);
        }
    }
}
