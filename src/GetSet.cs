/*
 * Plain data holders with no logic of their own. Every property is a public auto-property with no
 * checks, so a new object starts with null strings and zero amounts until its creator sets them.
 * Amounts come in two forms, decimal in some classes and string in others, so code that moves
 * values between them must convert.
 */
namespace PockeTally
{
    /// <summary>
    /// The rows the adapters list, one class a list, with the fields as the adapters set them.
    /// </summary>
    public class GetSetLedger
    {
        public string sDate { get; set; }
        public decimal Debit { get; set; }
        public decimal Credit { get; set; }
        public string VoucherTyp { get; set; }
        public string VoucherNum { get; set; }
        public string VouchNum { get; set; }
        public string MasterID { get; set; }
    }

    public class GetSetName
    {
        public int _id { get; set; }
        public string Name { get; set; }
    }

    public class GetSetInventory
    {
        public string Name { get; set; }
    }

    public class GetSetOutstanding
    {
        public string LedgerName { get; set; }
        /// <summary>
        /// Debit and Credit are strings here, unlike the decimal amounts in GetSetLedger and the
        /// voucher detail classes, so any sum or comparison needs a parse first.
        /// </summary>
        public string Debit { get; set; }
        public string Credit { get; set; }
    }

    public class GetSetStockSummery
    {
        public string Name { get; set; }
        public string ClosingRat { get; set; }
        public string ClosingBal { get; set; }
    }

    public class GetSetVoucherDetail
    {
        public string LedgerName { get; set; }
        public string ActualQty { get; set; }
        public string BilledQty { get; set; }
        public string Rate { get; set; }
        public string Discount { get; set; }
        public decimal Debit { get; set; }
        public decimal Credit { get; set; }
    }

    /// <summary>
    /// Holds the ledger name and decimal amounts of GetSetVoucherDetail, without its quantities,
    /// rate or discount.
    /// </summary>
    public class GetSetVoucherDetail2
    {
        public string LedgerName { get; set; }
        public decimal Debit { get; set; }
        public decimal Credit { get; set; }
    }
}
