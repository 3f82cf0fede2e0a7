/*
 * Lists every line of one voucher as ledger name, debit and credit, read from the VoucherTot2
 * table of an encrypted SQLite database. Unlike ListAdapterVoucherDetail, it does no grouping or
 * filtering and adds no total row. The caller checks ReturnRecordsFound and ReturnRecordsCount to
 * tell an empty voucher from one with lines.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;

using Mono.Data.Sqlcipher;
using System.Data;
using Android.Graphics;

namespace PockeTally
{
	public class ListAdapterVoucherDetail2 : BaseAdapter
	{
		Activity context;
		public List<GetSetVoucherDetail2> itemsVoucherDetail;
		string RecordsFound; int RecordsCount;

		public ListAdapterVoucherDetail2(Activity context, string PathWithDataBaseName, string CurrentLedger, string MasterId, string DatabasePassword) : base()
		{
			this.context = context;
			itemsVoucherDetail = new List<GetSetVoucherDetail2>();

			using SqliteConnection conn = new SqliteConnection("Data Source = " + PathWithDataBaseName);
			conn.SetPassword(DatabasePassword);
			conn.Open();

			SqliteCommand CmdSelectItemsVoucherDetail = conn.CreateCommand();
			// Every line with this MasterID is returned, including any whose LedgerName is empty.
			CmdSelectItemsVoucherDetail.CommandText = "SELECT _id,LedgerName,Debit,Credit FROM VoucherTot2 WHERE MasterID = @MasterId;";
			CmdSelectItemsVoucherDetail.Parameters.Add(new SqliteParameter("@MasterId", MasterId ?? ""));
			SqliteDataReader objReaderItemsVoucherDetail = CmdSelectItemsVoucherDetail.ExecuteReader();

			// RecordsFound stays null when the voucher has no lines.
			if(objReaderItemsVoucherDetail.HasRows) {
				RecordsFound = "true";
				while (objReaderItemsVoucherDetail.Read()) {
					RecordsCount = RecordsCount + 1;				
					// Column 0 (_id) is skipped; indexes 1 to 3 must follow the SELECT order, and
					// Debit and Credit must read as decimals.
					itemsVoucherDetail.Add(new GetSetVoucherDetail2{LedgerName = objReaderItemsVoucherDetail.GetString(1), Debit = objReaderItemsVoucherDetail.GetDecimal (2),Credit = objReaderItemsVoucherDetail.GetDecimal (3)});
				}
			}
		}
		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			GetSetVoucherDetail2 currentItemVoucherDetail = itemsVoucherDetail[position];
			// Unlike the other lists, rows here are not striped, so a recycled view keeps its
			// existing colours.
			LinearLayout view = (convertView ?? context.LayoutInflater.Inflate(Resource.Layout.row_voucherdetail2, parent, false)) as LinearLayout;
			TextView txtLedgerName = view.FindViewById<TextView>(Resource.Id.txtLedgerName);
			TextView txtDebit = view.FindViewById<TextView>(Resource.Id.txtDebit);
			TextView txtCredit = view.FindViewById<TextView>(Resource.Id.txtCredit);
			txtLedgerName.SetText (currentItemVoucherDetail.LedgerName, TextView.BufferType.Normal);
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
			// Each counted line is also added to the list, so this always equals Count.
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
		public GetSetVoucherDetail2 GetItemAtPosition(int position) 
		{
			return itemsVoucherDetail[position];			  
		}
	}
}
