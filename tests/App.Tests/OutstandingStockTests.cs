/*
 * Covers the outstanding lists for debit parties, credit parties and the profit and loss group,
 * with their totals and column sorting, opening a party's ledger from them, and the stock summary
 * and inventory screens. The constructor starts on the demo company, so every test sees the same
 * parties and stock items.
 */
using Xunit;

namespace App.Tests
{
    public class OutstandingStockTests : Touches
    {
        public OutstandingStockTests() { Start(); }

        [Fact]
        public void OutstandingListsThePartiesOfTheParentWithTheirBalanceSide()
        {
            string screen = Run("menu nav_DrCreditorsOutstandingMenu");
            // Each party shows its amount in the debit or the credit column, depending on its
            // side, and leaves the other column blank.
            Assert.Contains("LedgerLV_Outstanding: \n  0: Gupta Stores | 9450\n  1: Mehta and Sons |  | 3000\n  2: Sharma Traders | 10100\nTotal", screen);
            // Debit 9450 + 10100 = 19550, credit 3000, and 19550 − 3000 = 16550, which falls on
            // the debit side.
            Assert.Contains("txtDebitTotal: 19550\ntxtCreditTotal: 3000\ntxtBalanceTotal: Bal.Dr. 16550", screen);

            screen = Run("back", "menu nav_CrCreditorsOutstandingMenu");
            Assert.Contains("  0: Kumar Suppliers |  | 6000\n  1: Verma Distributors |  | 7560\nTotal", screen);
            // Both parties are on the credit side: 6000 + 7560 = 13560, so the balance is Cr.
            Assert.Contains("txtBalanceTotal: Bal.Cr. 13560", screen);

            screen = Run("back", "menu nav_Profit_LossMenu");
            Assert.Contains("  4: Verma Distributors |  | 7560\nTotal", screen);
            // The profit and loss list mixes both sides and nets to 2990 on the debit side.
            Assert.Contains("txtBalanceTotal: Bal.Dr. 2990", screen);
        }

        [Fact]
        public void AmountsWithPaiseAddUpWhereTheDecimalMarkIsAComma()
        {
            // One party's debit is given paise, so the debit total becomes 9450 + 10100.5 =
            // 19550.5.
            Company("PCData/Alpha.ajm", sql: "UPDATE outstanding SET Debit = 10100.5 WHERE LedgerName = 'Sharma Traders';");
            string screen = StartInCulture("de-DE", "item spinnerDatabaseSelect 1", "menu nav_DrCreditorsOutstandingMenu");
            // With a comma as the decimal mark, the sums must still parse and add up, and they are
            // shown as 19550,5 and 16550,5.
            Assert.Contains("txtDebitTotal: 19550,5\ntxtCreditTotal: 3000\ntxtBalanceTotal: Bal.Dr. 16550,5", screen);
        }

        [Fact]
        public void EachToggleSortsItsColumnBothWays()
        {
            Run("menu nav_DrCreditorsOutstandingMenu");
            // Each toggle reverses its order on the next tap, as the name, debit and credit pairs
            // below show.
            Assert.Contains("  0: Sharma Traders | 10100\n  1: Mehta and Sons |  | 3000\n  2: Gupta Stores", Run("tap Outs_Name_TB"));
            Assert.Contains("  0: Gupta Stores | 9450\n  1: Mehta and Sons", Run("tap Outs_Name_TB"));
            Assert.Contains("  0: Gupta Stores | 9450\n  1: Sharma Traders | 10100\n  2: Mehta and Sons", Run("tap Outs_Debit_TB"));
            Assert.Contains("  0: Mehta and Sons |  | 3000\n  1: Sharma Traders | 10100\n  2: Gupta Stores", Run("tap Outs_Debit_TB"));
            Assert.Contains("  0: Mehta and Sons |  | 3000\n", Run("tap Outs_Credit_TB"));
            Assert.Contains("  2: Mehta and Sons |  | 3000\n", Run("tap Outs_Credit_TB"));
        }

        [Fact]
        public void ChosenPartyOpensItsLedgerInMainAfterTheTimer()
        {
            // Choosing a party starts a timer. The 1500 wait lets it fire and open that party's
            // ledger in Main.
            string screen = Run("menu nav_CrCreditorsOutstandingMenu", "item LedgerLV_Outstanding 1", "wait 1500");
            Assert.StartsWith("== This is a Demo database (Main)", screen);
            Assert.Contains("txtLedgerName: Verma Distributors", screen);
            Assert.Contains("txtBalance: Cr.Balance 7560", screen);

            // Back from the outstanding list returns to Main's names list.
            screen = Run("back", "menu nav_CrCreditorsOutstandingMenu", "back");
            Assert.Contains("lvName: \n  0: Sharma Traders", screen);
        }

        [Fact]
        public void StockSummaryListsClosingRateAndValue()
        {
            string screen = Run("menu nav_StockSummry");
            Assert.StartsWith("== Stock Summary (StockSummry)", screen);
            // Each row shows the item name, its closing rate and its closing value.
            Assert.Contains("  0: Basmati Rice | 1400 | 35000\n  1: Mustard Oil | 1800 | 21600\n  2: Sugar | 360 | 14400", screen);
            Assert.StartsWith("== This is a Demo database (Main)", Run("back"));
        }

        [Fact]
        public void InventoryFiltersShowsDetailsAndGoesBack()
        {
            Assert.Contains("  4: Wheat Flour", Run("menu nav_Inventory"));
            // "ea" matches both "Tea Leaves" and "Wheat Flour", and the filtered rows are numbered
            // from 0 again.
            Assert.Contains("ListViewName: \n  0: Tea Leaves\n  1: Wheat Flour\n", Run("type FindText ea"));

            string screen = Run("item ListViewName 1");
            // Choosing an item replaces the list with its detail view. Back restores the list, and
            // a second back returns to Main.
            Assert.DoesNotContain("ListViewName", screen);
            Assert.Contains("Heading: Wheat Flour\nlabelInventoryBox1: Purchase : ", screen);
            Assert.Contains("CGSTTax: 5%", screen);

            screen = Run("back");
            Assert.DoesNotContain("Heading", screen);
            Assert.Contains("  4: Wheat Flour", screen);
            Assert.StartsWith("== This is a Demo database (Main)", Run("back"));
        }
    }
}
