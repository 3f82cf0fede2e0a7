/*
 * Builds the stock summary list from an encrypted SQLite database. The constructor reads every
 * Stock row's name, closing rate and closing balance as text, and GetView draws one striped row
 * per entry. Nothing is totalled or parsed, and load errors are not caught here.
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
	public class ListAdapterStockSummery : BaseAdapter
	{
		Activity context;
		public List<GetSetStockSummery> itemsStockSummery;

		public ListAdapterStockSummery(Activity context, string PathWithDataBaseName, string Field, string AscOrDsc, string DatabasePassword) : base()
		{
			this.context = context;
			itemsStockSummery = new List<GetSetStockSummery>();

			using SqliteConnection conn = new SqliteConnection("Data Source = " + PathWithDataBaseName);
			conn.SetPassword(DatabasePassword);
			conn.Open();

			SqliteCommand CmdSelectItemsStockSummery = conn.CreateCommand();
			// The sort column and direction come from the caller and are pasted into the SQL text
			// as given, so they must name a real column and a valid direction or the query throws.
			CmdSelectItemsStockSummery.CommandText = "SELECT Name,ClosingRat,ClosingBal FROM Stock ORDER BY " + Field + " " + AscOrDsc + ";";

			SqliteDataReader objReaderItemsStockSummery = CmdSelectItemsStockSummery.ExecuteReader();
			while (objReaderItemsStockSummery.Read())
			{
				// Columns are read by position, so their order must match the SELECT list above.
				itemsStockSummery.Add(new GetSetStockSummery{Name = objReaderItemsStockSummery.GetString(0),ClosingRat = objReaderItemsStockSummery.GetString(1),ClosingBal = objReaderItemsStockSummery.GetString(2)});
			}
		}
		public override int Count
		{
			get { return itemsStockSummery.Count; }
		}
		public override Java.Lang.Object GetItem(int position)
		{
			// The position is returned in place of the row; GetItemAtPosition gives the stored
			// entry.
			return position;
		}
		public override long GetItemId(int position)
		{
			return position;
		}
		public GetSetStockSummery GetItemAtPosition(int position) 
		{
			return itemsStockSummery[position];			  
		}
		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			GetSetStockSummery currentItemStockSummery = itemsStockSummery[position];
			// A recycled convertView is reused as is, so every field and colour is reset below.
			LinearLayout view = (convertView ?? context.LayoutInflater.Inflate(Resource.Layout.row_stocksummery, parent, false)) as LinearLayout;
			TextView txtName = view.FindViewById<TextView>(Resource.Id.txtName);
			TextView txtClosingRat = view.FindViewById<TextView>(Resource.Id.txtClosingRat);
			TextView txtClosingBal = view.FindViewById<TextView>(Resource.Id.txtClosingBal);

			// Even rows are white with dark blue-grey text and odd rows light grey with black,
			// matching the outstanding list.
			if (position % 2 == 0) {
				view.SetBackgroundColor(Color.White);
				txtName.SetTextColor(Color.Rgb(39,65,88)); 
				txtClosingRat.SetTextColor(Color.Rgb(39,65,88)); 
				txtClosingBal.SetTextColor(Color.Rgb(39,65,88)); 
			} else {
				view.SetBackgroundColor(Color.WhiteSmoke);
				txtName.SetTextColor(Color.Black); 
				txtClosingRat.SetTextColor(Color.Black); 
				txtClosingBal.SetTextColor(Color.Black); 
			}
			txtName.SetText(currentItemStockSummery.Name,TextView.BufferType.Normal);
			txtClosingRat.SetText(currentItemStockSummery.ClosingRat,TextView.BufferType.Normal);
			txtClosingBal.SetText(currentItemStockSummery.ClosingBal,TextView.BufferType.Normal);
			return view;			  
		}
	}
}
