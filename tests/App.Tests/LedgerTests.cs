/*
 * Exercises the main ledger screen: filtering ledger names by text, the entry list with its totals
 * and balance side, reopening from a chosen entry's date, the voucher screens reached from an
 * entry, and back handling. The constructor starts the app on the demo company, so positions such
 * as lvName 0, 3 and 11 always point to the same ledgers.
 */
using System.IO;
using Xunit;

namespace App.Tests
{
    public class LedgerTests : Touches
    {
        public LedgerTests() { Start(); }

        [Fact]
        public void SearchListsOnlyTheNamesHoldingTheText()
        {
            string screen = Run("type edtFindText Sh");
            // "Sh" matches both "Sharma Traders" and "Cash", so the text may appear anywhere in a
            // name and case does not matter.
            Assert.Contains("lvName: \n  0: Sharma Traders\n  1: Cash\n", screen);
            Assert.DoesNotContain("Gupta Stores", screen);

            // When nothing matches, the list label is followed by no rows.
            Assert.EndsWith("lvName: \n", Run("type edtFindText zzz"));
        }

        [Fact]
        public void LedgerDetailShowsEntriesTotalsAndBalance()
        {
            string screen = Run("item lvName 0");

            Assert.Contains("  1: 02/04/24 | 12600 | 0 | Sales | 1 | Sales Account", screen);
            // The balance is the difference of the totals: debit 15100 minus credit 5000 gives
            // Dr.Balance 10100. The ledger at position 3 comes out on the credit side.
            Assert.Contains("  3: Total | 15100 | 5000", screen);
            Assert.Contains("txtTotDebit: Dr. 15100", screen);
            Assert.Contains("txtTotCredit: Cr. 5000", screen);
            Assert.Contains("txtBalance: Dr.Balance 10100", screen);
            Assert.Contains("txtBalance: Cr.Balance 6000", Run("back", "item lvName 3"));
        }

        [Fact]
        public void LedgerWithNoEntriesHasNoBalance()
        {
            // The ledger at position 11 has no entries, so no side is shown.
            Assert.Contains("txtBalance: Account Balance : NIL", Run("item lvName 11"));
        }

        [Fact]
        public void FromThisDateOpensWithTheBalanceBeforeOnItsSide()
        {
            string screen = Run("item lvName 0", "item lvDetail 2");
            // Choosing entry 2 opens a dialog showing its date, amount, number and type.
            Assert.Contains("Date: 20/04/24\n   \n   Amount: 5000\n   \n   Number: 1\n   \n   Type: Receipt", screen);

            screen = Run("dialog negative");
            // The negative button starts the list at that date. The earlier entries total 2500 +
            // 12600 = 15100 on the debit side, which becomes the opening row.
            Assert.Contains("  0: 20/04/24 | 15100 | 0 | Opening Balance\n  1: 20/04/24 | 0 | 5000 | Receipt", screen);

            screen = Run("back", "item lvName 3", "item lvDetail 1", "dialog negative");
            // For ledger 3 the earlier balance is on the credit side, so its opening row is 21000
            // Cr.
            Assert.Contains("  0: 25/04/24 | 0 | 21000 | Opening Balance\n  1: 25/04/24 | 15000 | 0 | Payment", screen);
        }

        [Fact]
        public void DetailsOpenTheVoucherScreenByItsStockItems()
        {
            string screen = Run("item lvName 0", "item lvDetail 1", "dialog positive");
            // A sales voucher with stock items opens VoucherDetail, while the receipt below has no
            // stock and opens VoucherDetail2.
            Assert.StartsWith("== Voucher Details (VoucherDetail)", screen);
            Assert.Contains("  0: Basmati Rice | 5 Bag | 5 Bag | 1600/Bag |  | 0 | 8000\n  1: Sugar", screen);
            Assert.Contains("  2: GST Output |  |  |  |  | 0 | 600\n  3: Total Amount = 12600", screen);
            Assert.Contains("txtNarration123: Being goods sold on credit", screen);

            screen = Run("back", "item lvDetail 2", "dialog positive");
            Assert.StartsWith("== Voucher Details (VoucherDetail2)", screen);
            Assert.Contains("  0: Bank Account | 5000 | 0\n  1: Sharma Traders | 0 | 5000", screen);
            Assert.Contains("txtNarrationDetail2: Cheque received", screen);
            // No open file descriptor of this process links to an .ajm file, which shows that both
            // voucher screens closed their database files.
            Assert.DoesNotContain(Directory.GetFileSystemEntries("/proc/self/fd"), fd => (new FileInfo(fd).LinkTarget ?? "").EndsWith(".ajm"));
        }

        [Fact]
        public void VoucherWithAFractionalAmountLoadsWhereTheDecimalMarkIsAComma()
        {
            // Alpha is seeded again with a fractional debit in both tables the voucher screen
            // reads.
            Company("PCData/Alpha.ajm", sql: "UPDATE Finally SET Debit = 12600.5 WHERE _id = 3; UPDATE VoucherTot2 SET Debit = 12600.5 WHERE _id = 1;");
            // Under de-DE the comma is the decimal mark, so 12600.5 must be read correctly and
            // shown as 12600,5.
            string screen = StartInCulture("de-DE", "item spinnerDatabaseSelect 1", "item lvName 0", "item lvDetail 1", "dialog positive");
            Assert.Contains("  2: GST Output |  |  |  |  | 0 | 600\n  3: Total Amount = 12600,5", screen);
        }

        [Fact]
        public void EntriesWithoutVoucherToastNotFound()
        {
            // Entries 0 and 3 have no voucher. The second Run stays on the same ledger's entry
            // list.
            Assert.Contains("toast: Voucher details not found!", Run("item lvName 0", "item lvDetail 0"));
            Assert.Contains("toast: Voucher details not found!", Run("item lvDetail 3"));
        }

        [Fact]
        public void BackShowsTheNamesThenAsksBeforeExit()
        {
            // Back from an entry list returns to the names list and hides the entries.
            string screen = Run("item lvName 0", "back");
            Assert.Contains("lvName: \n  0: Sharma Traders", screen);
            Assert.DoesNotContain("lvDetail", screen);

            // Back from the names list asks before exiting: the negative button keeps the app open
            // and the positive button closes it.
            Assert.Contains("Do you want to exit?", Run("back"));
            Assert.DoesNotContain("-- dialog", Run("dialog negative"));
            Assert.Equal("(the app is closed)\n", Run("back", "dialog positive"));
        }
    }
}
