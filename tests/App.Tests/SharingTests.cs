/*
 * Covers sharing a ledger and a voucher as text or as an image. Text goes to the SMS screen and on
 * to a SENDTO intent. The image is written to DCIM/Details.jpg under the test storage and handed
 * on in a SEND intent, either to a messaging app's package or through an email chooser. Image
 * reads that file back as text, so the asserts check the lines drawn into it.
 */
using System.IO;
using Xunit;

namespace App.Tests
{
    public class SharingTests : Touches
    {
        public SharingTests() { Start(); }

        string ImagePath { get { return Path.Combine(Folder, "mnt", "sdcard", "DCIM", "Details.jpg"); } }
        string Image { get { return File.ReadAllText(ImagePath); } }

        [Fact]
        public void LedgerAsTextGoesToTheSmsApp()
        {
            // After btnSend, the negative button chooses text and the positive button chooses an
            // image.
            string screen = Run("item lvName 0", "tap btnSend", "dialog negative");
            Assert.StartsWith("== Sharma Traders (SMS)", screen);
            Assert.Contains("[Ledger details for Sharma Traders\n", screen);
            // Debit entries show the amount right after the date, while credit entries put a
            // dashed gap before it; the balance line comes last.
            Assert.Contains("01/04  2500\n02/04  12600\n20/04 - - - - - - 5000\n\nDr.Balance 10100]", screen);

            screen = Run("tap btnSendSMS");
            Assert.Contains("handed on: android.intent.action.SENDTO data=smsto: sms_body=\"Ledger details for Sharma Traders\n", screen);
        }

        [Fact]
        public void LedgerAsImageGoesToWhatsAppOrEmail()
        {
            // The second positive choice sends the image to the messaging app, and a negative one
            // sends it by email.
            string screen = Run("item lvName 0", "tap btnSend", "dialog positive", "dialog positive");
            Assert.Contains("handed on: android.intent.action.SEND type=image/jpeg package=com.whatsapp", screen);
            Assert.Contains("STREAM=\"file://" + ImagePath + "\"", screen);
            Assert.StartsWith("Sharma Traders     Dr.Balance 10100\nDate  Debit  Credit", Image);
            Assert.Contains("02/04/24  12600  0  Sales  1  Sales Account\n20/04/24  0  5000", Image);
            Assert.Contains("Total  15100  5000\nPowered by:", Image);

            // The image is deleted first, so the check below proves the email path writes it
            // again.
            File.Delete(ImagePath);
            screen = Run("tap btnSend", "dialog positive", "dialog negative");
            Assert.Contains("handed on: android.intent.action.CHOOSER INTENT={android.intent.action.SEND type=message/rfc822 SUBJECT=\"Ledger details\"", screen);
            Assert.Contains("TITLE=\"Send ledger details.\"", screen);
            Assert.Contains("Total  15100  5000", Image);
        }

        [Fact]
        public void VoucherAsTextNumbersStockLinesAndSidesLedgerLines()
        {
            string screen = Run("item lvName 0", "item lvDetail 1", "dialog positive", "tap btnSMS", "dialog negative");
            Assert.Contains("[Bill details for Sharma Traders\n--------------------------------\nDate: 02/04/24\nNumber: 1\n", screen);
            // Stock lines are numbered with their quantity and rate, while ledger lines are
            // starred and marked with their Dr. or Cr. side.
            Assert.Contains("1. Basmati Rice - 5 Bag - @1600/Bag\n\n2. Sugar - 10 Bag - @400/Bag\n\n* GST Output = 600 Cr. \n\nTotal Amount = 12600]", screen);

            // Three backs leave the SMS screen, the voucher screen and the entry list before the
            // next ledger is chosen.
            screen = Run("back", "back", "back", "item lvName 3", "item lvDetail 0", "dialog positive", "tap btnSMS", "dialog negative");
            Assert.Contains("* GST Input = 1000 Dr. \n\nTotal Amount = 21000]", screen);
        }

        [Fact]
        public void VoucherAsImageHoldsThePartyDateNumberAndRows()
        {
            string screen = Run("item lvName 0", "item lvDetail 1", "dialog positive", "tap btnSMS", "dialog positive", "dialog positive");
            // The image send also carries a text of party, date, number and amount.
            Assert.Contains("package=com.whatsapp TEXT=\"Sharma Traders\nDated: 02/04/24\nNumber: 1\nAmount: 12600\"", screen);
            Assert.StartsWith("Sharma Traders     Dated: 02/04/24    Number: 1\nParticulars", Image);
            Assert.Contains("Sugar  10 Bag  10 Bag  400/Bag  0  4000\nGST Output  0  600\nTotal Amount = 12600", Image);

            screen = Run("tap btnSMS", "dialog positive", "dialog negative");
            Assert.Contains("SUBJECT=\"Voucher details\"", screen);
            Assert.Contains("TITLE=\"Send voucher details.\"", screen);
        }
    }
}
