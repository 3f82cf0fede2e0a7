/*
 * Builds the line list of one voucher from an encrypted SQLite database. The constructor adds
 * stock-item lines first, then ledger totals grouped by ledger name, and last a total row that
 * shows the voucher amount. RecordsFound and RecordsCount let the caller tell whether any real
 * lines were found, apart from that total row. GetView shows every field, with amounts drawn as
 * decimals.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.Graphics;

using Mono.Data.Sqlcipher;
using System.Data;

namespace PockeTally
{
	public class ListAdapterVoucherDetail : BaseAdapter
	{
		Activity context;
		public List<GetSetVoucherDetail> itemsVoucherDetail;
		/// <summary>
		/// RecordsFound is "true" once either query returns rows and stays null otherwise;
		/// RecordsCount counts only the lines added from the database.
		/// </summary>
		string RecordsFound; int RecordsCount;
		public ListAdapterVoucherDetail(Activity context, string PathWithDataBaseName, string CurrentLedger, string MasterId, string DatabasePassword,string VoucherAmount, string sSumDebitItem, string sSumCreditItem) : base()
		{			
			this.context = context;
			itemsVoucherDetail = new List<GetSetVoucherDetail>();
			// Parsed with the current culture before any query runs, so a non-numeric amount
			// throws before the database is opened.
			double VAmount = double.Parse (VoucherAmount);

			using SqliteConnection conn = new SqliteConnection("Data Source = " + PathWithDataBaseName);
			conn.SetPassword(DatabasePassword);
			conn.Open();

			SqliteCommand CmdSelectItemsVoucherDetail = conn.CreateCommand();
			// Only rows with a non-empty StockItem are read here, and the stock item name is
			// stored in the LedgerName field.
			CmdSelectItemsVoucherDetail.CommandText = "SELECT _id,StockItem,ActualQty,BilledQty,Rate,Discount,Debit,Credit FROM VoucherTot2 WHERE MasterID = @MasterId AND StockItem !=''";
			CmdSelectItemsVoucherDetail.Parameters.Add(new SqliteParameter("@MasterId", MasterId ?? ""));
			SqliteDataReader objReaderItemsVoucherDetail = CmdSelectItemsVoucherDetail.ExecuteReader();

			if(objReaderItemsVoucherDetail.HasRows) {
				RecordsFound = "true";
				while (objReaderItemsVoucherDetail.Read()) {
					RecordsCount = RecordsCount + 1;
					itemsVoucherDetail.Add(new GetSetVoucherDetail { LedgerName = objReaderItemsVoucherDetail.GetString(1), ActualQty = objReaderItemsVoucherDetail.GetString(2), BilledQty = objReaderItemsVoucherDetail.GetString(3), Rate = objReaderItemsVoucherDetail.GetString(4), Discount = objReaderItemsVoucherDetail.GetString(5), Debit = objReaderItemsVoucherDetail.GetDecimal (6), Credit = objReaderItemsVoucherDetail.GetDecimal (7) });
				}
			}
			// The reader is closed first because the same command is run again below.
			objReaderItemsVoucherDetail.Dispose ();

			{
				string NumberFormat = "G";
				// Lines whose debit or credit equals the voucher amount are left out of the ledger
				// section.
				CmdSelectItemsVoucherDetail.CommandText = "SELECT _id,LedgerName,ActualQty,BilledQty,Rate,Discount,Sum(Debit),Sum(Credit) FROM VoucherTot2 WHERE MasterID = @MasterId And Debit != @VAmount And Credit != @VAmount Group by LedgerName having LedgerName!=''";
				// The command still carries @MasterId, so both parameters are bound for the
				// grouped query.
				CmdSelectItemsVoucherDetail.Parameters.Add(new SqliteParameter("@VAmount", VAmount));
				objReaderItemsVoucherDetail = CmdSelectItemsVoucherDetail.ExecuteReader ();
				if(objReaderItemsVoucherDetail.HasRows) {
					RecordsFound = "true";
					while (objReaderItemsVoucherDetail.Read ()) {
						var ssumdebit = objReaderItemsVoucherDetail.GetDecimal (6).ToString (NumberFormat);
						var ssumcredit = objReaderItemsVoucherDetail.GetDecimal (7).ToString (NumberFormat);
						// A grouped ledger line is skipped only when both of its sums, formatted
						// with "G", match the caller's strings exactly. Debit "500" and credit "0"
						// matching sSumDebitItem "500" and sSumCreditItem "0" drops that line. The
						// check is textual, so a different number format never matches.
						if (!(ssumdebit == sSumDebitItem & ssumcredit == sSumCreditItem)) {
							RecordsCount = RecordsCount + 1;
							itemsVoucherDetail.Add (new GetSetVoucherDetail { LedgerName = objReaderItemsVoucherDetail.GetString (1), ActualQty = objReaderItemsVoucherDetail.GetString (2), BilledQty = objReaderItemsVoucherDetail.GetString (3), Rate = objReaderItemsVoucherDetail.GetString (4), Discount = objReaderItemsVoucherDetail.GetString (5), Debit = objReaderItemsVoucherDetail.GetDecimal (6), Credit = objReaderItemsVoucherDetail.GetDecimal (7) });
						}
					}
				}
				// Always added, even with no records, and not counted in RecordsCount, so Count is
				// RecordsCount plus one.
				itemsVoucherDetail.Add (new GetSetVoucherDetail { LedgerName = "Total Amount = " + VoucherAmount, ActualQty = "", BilledQty = "", Rate = "", Discount = "", Debit = 0, Credit = 0 });
			}
		}
		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			GetSetVoucherDetail currentItemVoucherDetail = itemsVoucherDetail[position];
			LinearLayout view = (convertView ?? context.LayoutInflater.Inflate(Resource.Layout.row_voucherdetail, parent, false)) as LinearLayout;
			TextView txtLedgerName = view.FindViewById<TextView>(Resource.Id.txtLedgerName);
			TextView txtActualQty = view.FindViewById<TextView>(Resource.Id.txtActualQty);
			TextView txtBilledQty = view.FindViewById<TextView>(Resource.Id.txtBilledQty);
			TextView txtRat1 = view.FindViewById<TextView>(Resource.Id.txtRat1);
			TextView txtDis1 = view.FindViewById<TextView>(Resource.Id.txtDis1);
			TextView txtDebit = view.FindViewById<TextView>(Resource.Id.txtDebit);
			TextView txtCredit = view.FindViewById<TextView>(Resource.Id.txtCredit);
			txtLedgerName.SetText (currentItemVoucherDetail.LedgerName, TextView.BufferType.Normal);
			txtActualQty.SetText (currentItemVoucherDetail.ActualQty, TextView.BufferType.Normal);
			txtBilledQty.SetText (currentItemVoucherDetail.BilledQty, TextView.BufferType.Normal);
			txtRat1.SetText (currentItemVoucherDetail.Rate, TextView.BufferType.Normal);
			txtDis1.SetText (currentItemVoucherDetail.Discount, TextView.BufferType.Normal);
			// Amounts are shown with decimal ToString, so the total row shows 0 in both columns.
			txtDebit.SetText (currentItemVoucherDetail.Debit.ToString(), TextView.BufferType.Normal);
			txtCredit.SetText (currentItemVoucherDetail.Credit.ToString(), TextView.BufferType.Normal);
			return view;			  
		}
		public string ReturnRecordsFound()
		{
			return RecordsFound;
		}
		public int ReturnRecordsCount()
		{
			return RecordsCount;
		}
		public override int Count
		{
			get { return itemsVoucherDetail.Count; }
		}
		public override Java.Lang.Object GetItem(int position)
		{
			return position;
		}
		public override long GetItemId(int position)
		{
			return position;
		}
		public GetSetVoucherDetail GetItemAtPosition(int position) 
		{
			return itemsVoucherDetail[position];			  
		}
	}
}
