/*
 * Loads the outstanding-balance rows from an encrypted SQLite database into a list adapter,
 * totalling debits and credits as it reads. The constructor runs the query, builds the row list
 * and writes the totals straight into three TextViews of the owning activity. GetView then draws
 * one row per entry with alternating colours. If anything in loading throws, a toast is shown
 * instead, and the list keeps whatever rows were added before the failure.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.Graphics;

using Mono.Data.Sqlcipher;
using System.Data;

namespace PockeTally
{
	public class ListAdapterOutstanding : BaseAdapter
	{
		Activity context;
		public List<GetSetOutstanding> itemsOutstanding;
		/// <summary>
		/// Running totals, reset to zero in the constructor; mBalance is always mCredit minus
		/// mDebit.
		/// </summary>
		double mDebit;
		double mCredit;
		double mBalance;

		public ListAdapterOutstanding(Activity context, string PathWithDataBaseName, string Field, string AscOrDsc, string DatabasePassword, string GroupParent) : base()
		{
			try{
			  this.context = context;
			  itemsOutstanding = new List<GetSetOutstanding>();

			  using SqliteConnection conn = new SqliteConnection("Data Source = " + PathWithDataBaseName);
			  conn.SetPassword(DatabasePassword);
			  conn.Open();
			  SqliteCommand CmdSelectItemsOutstanding = conn.CreateCommand();
			  // An empty GroupParent lists every row; any other value, null included, filters on
			  // Parent, with null bound as an empty string.
			  if (GroupParent == "") {
				  CmdSelectItemsOutstanding.CommandText = "SELECT LedgerName,Debit,Credit FROM outstanding ORDER BY " + Field + " " + AscOrDsc;
			  } else {
				  CmdSelectItemsOutstanding.CommandText = "SELECT LedgerName,Debit,Credit FROM outstanding Where Parent = @Parent ORDER BY " + Field + " " + AscOrDsc;
				  CmdSelectItemsOutstanding.Parameters.Add(new SqliteParameter("@Parent", GroupParent ?? ""));
			  }
			  string mDr = "";
			  string mCr = "";
			  string vLedgerName = "";
			  mDebit = 0;
			  mCredit = 0;
			  mBalance = 0;

			  SqliteDataReader objReaderItemsOutstanding = CmdSelectItemsOutstanding.ExecuteReader();
			  while (objReaderItemsOutstanding.Read())
			  {
				vLedgerName = objReaderItemsOutstanding.GetString(0);
				// Amounts are kept as trimmed text for display. A blank amount adds nothing to the
				// totals but stays blank in its row, and non-numeric text throws into the catch
				// below.
				mDr = objReaderItemsOutstanding.GetString(1).Trim();
				mCr = objReaderItemsOutstanding.GetString(2).Trim();

				if (mDr != ""){mDebit = mDebit + Convert.ToDouble(mDr, CultureInfo.InvariantCulture);}
				if (mCr != "") {mCredit = mCredit + Convert.ToDouble(mCr, CultureInfo.InvariantCulture);}
				// Recomputed on every row, so only the value after the last row matters.
				mBalance = mCredit - mDebit;			
				itemsOutstanding.Add(new GetSetOutstanding{LedgerName = vLedgerName, Debit = mDr, Credit = mCr});
			  }

		      // These IDs are looked up on the activity, not on a row, so its layout must contain
		      // them or the call fails into the catch.
		      TextView _txtDebit = context.FindViewById<TextView>(Resource.Id.txtDebitTotal); _txtDebit.Text=mDebit.ToString();
			  TextView _txtCredit = context.FindViewById<TextView>(Resource.Id.txtCreditTotal); _txtCredit.Text=mCredit.ToString();
			  TextView _txtBalance = context.FindViewById<TextView>(Resource.Id.txtBalanceTotal);
			  // The sign picks the label. Debit 150 and credit 100 give -50, shown as "Bal.Dr.
			  // 50"; the reverse gives "Bal.Cr. 50".
			  if (mBalance.ToString().Trim().Length > 0) {
				  if (mBalance.ToString().Trim().Substring(0, 1) == "-") {
					  _txtBalance.Text = "Bal.Dr. " + mBalance.ToString().Substring(1);
				  } else {
					  _txtBalance.Text = "Bal.Cr. " + mBalance.ToString();
				  }
			  }
			}catch{
				// Reached on any exception in loading, whatever its cause.
				MessageBox("Please update the PC version of Pocket Tally to use this feature.");
			}
		}
		public void MessageBox(string Message){Toast.MakeText (context, Message, ToastLength.Long).Show ();}
		public override int Count
		{
			get { return itemsOutstanding.Count; }
		}
		/// <summary>
		/// Returns the position, not the row; callers use GetItemAtPosition for the data.
		/// </summary>
		public override Java.Lang.Object GetItem(int position)
		{
			return position;
		}
		public override long GetItemId(int position)
		{
			return position;
		}
		public GetSetOutstanding GetItemAtPosition(int position) 
		{
			return itemsOutstanding[position];			  
		}
		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			GetSetOutstanding currentItemOutstanding = itemsOutstanding[position];
			LinearLayout view = (convertView ?? context.LayoutInflater.Inflate(Resource.Layout.row_outstandingdetail, parent, false)) as LinearLayout;
			TextView txtLedgerName = view.FindViewById<TextView>(Resource.Id.txtLedgerName);
			TextView txtDebit = view.FindViewById<TextView>(Resource.Id.txtDebit);
			TextView txtCredit = view.FindViewById<TextView>(Resource.Id.txtCredit);
			// Both branches set every colour because recycled row views would otherwise keep the
			// stripe of the row they last showed.
			if (position % 2 == 0) {
				view.SetBackgroundColor(Color.White);
				txtLedgerName.SetTextColor(Color.Rgb(39,65,88)); 
				txtDebit.SetTextColor(Color.Rgb(39,65,88)); 
				txtCredit.SetTextColor(Color.Rgb(39,65,88)); 
			} else {
				view.SetBackgroundColor(Color.WhiteSmoke);
				txtLedgerName.SetTextColor(Color.Black); 
				txtDebit.SetTextColor(Color.Black); 
				txtCredit.SetTextColor(Color.Black); 
			}
			txtLedgerName.SetText (currentItemOutstanding.LedgerName, TextView.BufferType.Normal);
			txtDebit.SetText (currentItemOutstanding.Debit, TextView.BufferType.Normal);
			txtCredit.SetText (currentItemOutstanding.Credit, TextView.BufferType.Normal);					
			return view;			  
		}
	}
}
