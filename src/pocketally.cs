/*
 * Runs an inventory lookup screen on a password-protected SQLCipher database and supplies list
 * adapters that read stock names, ledger entries and account names from it. The Inventory activity
 * gets the database path and password from Intent extras and fills a name list through
 * ListAdapterInventory. The list is re-filtered as text is typed, and a tap loads that item's
 * Stock row into detail views while hiding the list. Back returns from the details to the list, or
 * closes the activity from the list. Each adapter opens its own connection in its constructor,
 * loads every row into an in-memory list and disposes the connection, so GetView reads only
 * memory. ListAdapterLedger also keeps debit and credit totals, an optional opening-balance row
 * and a final Total row for one ledger.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Mono.Data.Sqlcipher;

namespace PockeTally
{
	/// <summary>
	/// Because the activity handles orientation and screen-size changes itself, rotation does not
	/// recreate it, and the list or detail state on screen survives; OnConfigurationChanged only
	/// forwards to the base.
	/// </summary>
	[Activity(Label = "Pocket Tally", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
	public class Inventory : Activity 
	{
/// <summary>
/// True while the name list is the current view and false while one item's details are shown;
/// OnBackPressed uses it to choose between restoring the list and finishing.
/// </summary>
bool lvNameShowing;
EditText FindText;
SqliteConnection dbConnection;
/// <summary>
/// Name of the last tapped item with single quotes doubled, ready to sit inside a quoted SQL
/// literal.
/// </summary>
String value;
string PathWithDataBaseName;
string PathOfDataBase;
string DatabasePassword;

		protected override void OnCreate(Bundle bundle)
		{
		base.OnCreate(bundle);  
		SetContentView(Resource.Layout.Inventory);

		// All three extras are read before Fill_ListView_Name runs, because the adapter needs the
		// path and password to open the database.
		DatabasePassword = Intent.GetStringExtra("DatabasePassword");
PathOfDataBase = Intent.GetStringExtra("PathOfDataBase");
PathWithDataBaseName = Intent.GetStringExtra("PathWithDataBaseName");
ListView ListViewName = FindViewById<ListView>(Resource.Id.ListViewName);
TextView itemsName = FindViewById<TextView>(Resource.Id.itemsName);
FindText = FindViewById<EditText>(Resource.Id.FindText);
FindText.TextChanged += OnTextChange;
ListViewName.ItemClick += ListViewName_ItemClick;
// Details start hidden and the unfiltered list is loaded, so the first screen is the full name
// list.
hide();
Fill_ListView_Name("");

		}
		/// <summary>
		/// Shows one item's details by looking up the tapped row's displayed name in Stock and
		/// copying columns 1 to 13 of the first match into the detail views; with no match, the
		/// views keep whatever text they held before.
		/// </summary>
		void ListViewName_ItemClick (object sender, Android.Widget.AdapterView.ItemClickEventArgs e)
    {
Show();
TextView Heading = FindViewById<TextView>(Resource.Id.Heading);
TextView CGSTTax = FindViewById<TextView>(Resource.Id.CGSTTax);
TextView MinimumLevel = FindViewById<TextView>(Resource.Id.MinimumLevel);
TextView Company = FindViewById<TextView>(Resource.Id.Company);
TextView numericInventoryBox1 = FindViewById<TextView>(Resource.Id.numericInventoryBox1);
TextView numericInventoryBox2 = FindViewById<TextView>(Resource.Id.numericInventoryBox2);
TextView textInventoryBox3 = FindViewById<TextView>(Resource.Id.textInventoryBox3);
TextView textInventoryBox4 = FindViewById<TextView>(Resource.Id.textInventoryBox4);
TextView textInventoryBox5 = FindViewById<TextView>(Resource.Id.textInventoryBox5);
TextView textInventoryBox6 = FindViewById<TextView>(Resource.Id.textInventoryBox6);
TextView textInventoryBox7 = FindViewById<TextView>(Resource.Id.textInventoryBox7);
TextView labelInventoryBox1 = FindViewById<TextView>(Resource.Id.labelInventoryBox1);
TextView labelInventoryBox2 = FindViewById<TextView>(Resource.Id.labelInventoryBox2);
// The name comes from the tapped row view itself, not from the adapter's list.
TextView itemsName = e.View.FindViewById<TextView>(Resource.Id.itemsName);

value = itemsName.Text;
// A name such as O'Neil becomes O''Neil, so it stays inside the quoted literal of the query below.
value = SQLFixup(value);
			ListView ListViewName = FindViewById<ListView>(Resource.Id.ListViewName);
	ListViewName.Visibility = ViewStates.Gone;
	dbConnection = new SqliteConnection("Data Source = " + PathWithDataBaseName);
			dbConnection.SetPassword (DatabasePassword);
			dbConnection.Open ();
			SqliteCommand dbcmd = dbConnection.CreateCommand ();
	dbcmd.CommandText = "Select * from Stock Where Name = '" + value + "';";
				SqliteDataReader reader = dbcmd.ExecuteReader ();
				// Only the first matching row is used, because break leaves the loop after it;
				// column 0 is not shown, and columns 10 and 13 are trimmed.
				while (reader.Read ()) {
	Heading.Text = reader.GetString(1);
	CGSTTax.Text = reader.GetString(2);
	// Columns 3 and 7 appear as labels prefixed "Purchase : " and "Sale : " rather than as bare
	// values.
	labelInventoryBox1.Text = "Purchase" + " : " + reader.GetString(3);
	numericInventoryBox1.Text = reader.GetString(4);
	MinimumLevel.Text = reader.GetString(5);
	numericInventoryBox2.Text = reader.GetString(6);
	labelInventoryBox2.Text = "Sale" + " : " + reader.GetString(7);
	Company.Text = reader.GetString(8);
	textInventoryBox3.Text = reader.GetString(9);
	textInventoryBox4.Text = reader.GetString(10).Trim();
	textInventoryBox5.Text = reader.GetString(11);
	textInventoryBox6.Text = reader.GetString(12);
	textInventoryBox7.Text = reader.GetString(13).Trim();
	break;
				}
	dbConnection.Close ();
		InputMethodManager manager = this.GetSystemService(Context.InputMethodService) as InputMethodManager;
manager.HideSoftInputFromWindow(this.CurrentFocus.WindowToken, HideSoftInputFlags.None);
		// Clearing the search box raises OnTextChange, but that handler ignores blank text, so the
		// list stays hidden while the details show.
		FindText = FindViewById<EditText>(Resource.Id.FindText);
	FindText.Text = "";
	// Marks the details as showing, so Back restores the list instead of closing the activity.
	lvNameShowing = false;
	}

		public override void OnConfigurationChanged (Android.Content.Res.Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
        }
		/// <summary>
		/// Null gives an empty string; otherwise each single quote is doubled, for example It's
		/// becomes It''s.
		/// </summary>
		public static string SQLFixup(string sql)
        {
            if (sql == null)
            {
                return "";
            }
            return sql.Replace("'", "''");
        }
        /// <summary>
        /// Builds a new adapter on every call, so each filter change opens the database again and
        /// rereads the matching names; an empty sValue loads every name.
        /// </summary>
        protected void Fill_ListView_Name(string sValue)
        {
            ListAdapterInventory listAdapter = new ListAdapterInventory(this, PathWithDataBaseName, sValue, DatabasePassword);
            ListView ListViewName = FindViewById<ListView>(Resource.Id.ListViewName);
			ListViewName.Adapter = listAdapter;
            lvNameShowing = true;

        }

		/// <summary>
		/// Only non-blank text re-filters. Clearing the box leaves the current list as it is.
		/// Typing while details are shown also returns to list mode, because the list is made
		/// visible, the details are hidden and Fill_ListView_Name sets lvNameShowing to true.
		/// </summary>
		public void OnTextChange(object sender, System.EventArgs e)
		{
		if (FindText.Text.Trim() != "")
		{
	Fill_ListView_Name(FindText.Text.Trim());
	ListView ListViewName = FindViewById<ListView>(Resource.Id.ListViewName);
	ListViewName.Visibility = ViewStates.Visible;
	hide();
		}
    }
	public void MessageBox(string Message)
	 {
	   Toast.MakeText(this, Message, ToastLength.Long).Show(); 
	}
		/// <summary>
		/// Hides the same eleven detail views that Show makes visible; the two must name the same
		/// views, or parts of the details would remain on screen in list mode.
		/// </summary>
		public void hide()
		{
	TextView Heading = FindViewById<TextView>(Resource.Id.Heading);
	Heading.Visibility = ViewStates.Gone;
	TableRow trHeadingBlue = FindViewById<TableRow>(Resource.Id.trHeadingBlue);
	trHeadingBlue.Visibility = ViewStates.Gone;
	TableRow trHeadingWhite = FindViewById<TableRow>(Resource.Id.trHeadingWhite);
	trHeadingWhite.Visibility = ViewStates.Gone;
	TableRow tableRowInventoryBox2 = FindViewById<TableRow>(Resource.Id.tableRowInventoryBox2);
	tableRowInventoryBox2.Visibility = ViewStates.Gone;
	LinearLayout CGSTLayout = FindViewById<LinearLayout>(Resource.Id.CGSTLayout);
	CGSTLayout.Visibility = ViewStates.Gone;
	LinearLayout MinimumLayout = FindViewById<LinearLayout>(Resource.Id.MinimumLayout);
	MinimumLayout.Visibility = ViewStates.Gone;
	LinearLayout textInventoryBox5Layout = FindViewById<LinearLayout>(Resource.Id.textInventoryBox5Layout);
	textInventoryBox5Layout.Visibility = ViewStates.Gone;
	LinearLayout textInventoryBox6Label = FindViewById<LinearLayout>(Resource.Id.textInventoryBox6Label);
	textInventoryBox6Label.Visibility = ViewStates.Gone;
	LinearLayout MinimumLayoutML = FindViewById<LinearLayout>(Resource.Id.MinimumLayoutML);
	MinimumLayoutML.Visibility = ViewStates.Gone;
	LinearLayout textInventoryBox6Layout = FindViewById<LinearLayout>(Resource.Id.textInventoryBox6Layout);
	textInventoryBox6Layout.Visibility = ViewStates.Gone;
	LinearLayout mainLayout0 = FindViewById<LinearLayout>(Resource.Id.mainLayout0);
	mainLayout0.Visibility = ViewStates.Gone;
		}
	/// <summary>
	/// Reverse of hide; the item-click handler hides the list separately, after calling this.
	/// </summary>
	public void Show()
	{
	TextView Heading = FindViewById<TextView>(Resource.Id.Heading);
	Heading.Visibility = ViewStates.Visible;
	TableRow trHeadingBlue = FindViewById<TableRow>(Resource.Id.trHeadingBlue);
	trHeadingBlue.Visibility = ViewStates.Visible;
	TableRow trHeadingWhite = FindViewById<TableRow>(Resource.Id.trHeadingWhite);
	trHeadingWhite.Visibility = ViewStates.Visible;
	TableRow tableRowInventoryBox2 = FindViewById<TableRow>(Resource.Id.tableRowInventoryBox2);
	tableRowInventoryBox2.Visibility = ViewStates.Visible;
	LinearLayout CGSTLayout = FindViewById<LinearLayout>(Resource.Id.CGSTLayout);
	CGSTLayout.Visibility = ViewStates.Visible;
	LinearLayout MinimumLayout = FindViewById<LinearLayout>(Resource.Id.MinimumLayout);
	MinimumLayout.Visibility = ViewStates.Visible;
	LinearLayout textInventoryBox5Layout = FindViewById<LinearLayout>(Resource.Id.textInventoryBox5Layout);
	textInventoryBox5Layout.Visibility = ViewStates.Visible;
	LinearLayout textInventoryBox6Label = FindViewById<LinearLayout>(Resource.Id.textInventoryBox6Label);
	textInventoryBox6Label.Visibility = ViewStates.Visible;
	LinearLayout MinimumLayoutML = FindViewById<LinearLayout>(Resource.Id.MinimumLayoutML);
	MinimumLayoutML.Visibility = ViewStates.Visible;
	LinearLayout textInventoryBox6Layout = FindViewById<LinearLayout>(Resource.Id.textInventoryBox6Layout);
	textInventoryBox6Layout.Visibility = ViewStates.Visible;
	LinearLayout mainLayout0 = FindViewById<LinearLayout>(Resource.Id.mainLayout0);
	mainLayout0.Visibility = ViewStates.Visible;
		}
		/// <summary>
		/// From the details, Back reloads the full list and hides the details; from the list, it
		/// closes the activity.
		/// </summary>
		public override void OnBackPressed()
		{
		if (lvNameShowing == false )
		{
	Fill_ListView_Name("");
	ListView ListViewName = FindViewById<ListView>(Resource.Id.ListViewName);
	ListViewName.Visibility = ViewStates.Visible;
	hide();
		return;
		   }
		if (lvNameShowing == true)
		{
		Finish();

		}
		return;
    }

  }

/// <summary>
/// Loads the Stock names that match a filter once, in the constructor, and draws each one as a
/// striped row.
/// </summary>
public class ListAdapterInventory : BaseAdapter {
    public List<GetSetInventory> itemsInventory;
    private Activity context;
    public ListAdapterInventory(Activity context, string PathWithDataBaseName,string sValue, string DatabasePassword) : base ()
    {
      this.context = context;
    
	  itemsInventory = new List<GetSetInventory>();
using SqliteConnection dbConnection = new SqliteConnection("Data Source = " + PathWithDataBaseName);
			dbConnection.SetPassword (DatabasePassword);
			dbConnection.Open ();
			SqliteCommand dbcmd = dbConnection.CreateCommand ();
// A non-empty filter is bound as a parameter and wrapped in '%' on both sides, so "pen" matches
// both "Pencil" and "Open pen"; an empty filter returns every name.
if (sValue != "")
{
dbcmd.CommandText = "SELECT Name FROM Stock WHERE Name "+" LIKE '%' || @sValue || '%';";
dbcmd.Parameters.AddWithValue("@sValue", sValue);
}
else
{
dbcmd.CommandText = "SELECT Name FROM Stock";
}
				SqliteDataReader reader = dbcmd.ExecuteReader ();
				while (reader.Read ())
				{
					itemsInventory.Add(
	 new GetSetInventory { Name = reader.GetString(0) });
				}
       }
    public override int Count
    {
      get
      {
        return itemsInventory.Count;
      }
    }
    /// <summary>
    /// Returns the position itself, not the entry; callers use GetItemAtPosition for the data.
    /// </summary>
    public override Java.Lang.Object GetItem(int position)
    {
      return position;
    }
    public override long GetItemId(int position)
    {
      return position;
    }
   public GetSetInventory GetItemAtPosition(int position)
    {
      return itemsInventory[position];
    }
  
   public override View GetView(int position, View convertView, ViewGroup parent)
  {
	
	GetSetInventory item = itemsInventory[position];
    // A recycled convertView is reused when the list passes one; otherwise the row is inflated
    // without being attached to the parent.
    LinearLayout view = (convertView ?? context.LayoutInflater.Inflate(
    Resource.Layout.ListItemTextBoxInventory,parent,false)) as LinearLayout;
	TextView itemsName = view.FindViewById(Resource.Id.itemsName) as TextView;
	// Both branches set the background and the text colour, so a recycled row never keeps the
	// stripe of its earlier position: even rows are white with RGB 39,65,88 text, and odd rows are
	// WhiteSmoke with black text.
	if (position % 2 == 0)
	{
	view.SetBackgroundColor(Color.White);
	itemsName.SetTextColor(Color.Rgb(39, 65, 88));
	}

	else
	{
	view.SetBackgroundColor(Color.WhiteSmoke);
	itemsName.SetTextColor(Color.Black);
	}
	itemsName.SetText(item.Name, TextView.BufferType.Normal);
    return view;
  }
}

/// <summary>
/// Builds one ledger's rows from the Finally table, keeping debit and credit totals and ending with
/// a Total row; the Return methods expose those results after construction.
/// </summary>
public class ListAdapterLedger : BaseAdapter {
    public List<GetSetLedger> itemsLedger;
    private Activity context;
	private decimal TotalDebit;
	private decimal TotalCredit;
	private decimal OpeningBal;
	/// <summary>
	/// Holds "true" only when the undated path found entries; in every other case it stays null.
	/// </summary>
	private string RecordsFound;
	private string StringDate;
	private int RecordsCount;

    /// <summary>
    /// An empty sDate lists all entries for the ledger; any other value must be in dd/MM/yy form,
    /// and the list then starts with an opening balance built from the entries before that date.
    /// </summary>
    public ListAdapterLedger(Activity context, string PathWithDataBaseName, string CurrentLedger, string sDate,string DatabasePassword) : base ()
    {
      this.context = context;
    
	  itemsLedger = new List<GetSetLedger>();
		RecordsCount = 0;
		if (sDate == "")
		{
using SqliteConnection dbConnection = new SqliteConnection("Data Source = " + PathWithDataBaseName);
			dbConnection.SetPassword (DatabasePassword);
			dbConnection.Open ();
			SqliteCommand dbcmd = dbConnection.CreateCommand ();

// COLLATE NOCASE matches the ledger name regardless of letter case.
dbcmd.CommandText = "SELECT _id,sDate,Debit,Credit,VoucherTyp,VoucherNum,VouchNum,MasterID FROM Finally WHERE LedgerName = @CurrentLedger COLLATE NOCASE;";
dbcmd.Parameters.AddWithValue("@CurrentLedger", CurrentLedger);
				SqliteDataReader reader = dbcmd.ExecuteReader ();

				// With no entries nothing is added, RecordsFound stays null and no Total row is
				// appended.
				if (reader.HasRows)
				{
				RecordsFound = "true";
				while (reader.Read ())
				{
				RecordsCount++;
				TotalDebit = TotalDebit +  reader.GetDecimal(2);
				TotalCredit = TotalCredit + reader.GetDecimal(3);
					itemsLedger.Add(
	 new GetSetLedger { sDate = reader.GetString(1), Debit = reader.GetDecimal(2), Credit = reader.GetDecimal(3), VoucherTyp = reader.GetString(4), VoucherNum = reader.GetString(5), VouchNum = reader.GetString(6), MasterID = reader.GetString(7) });
				}
				// The Total row comes last so it is drawn at the bottom; its Debit and Credit
				// equal the sums of all rows above it.
				itemsLedger.Add(
	 new GetSetLedger { sDate = "Total", Debit = TotalDebit, Credit = TotalCredit, VoucherTyp = "", VoucherNum = "", VouchNum = "", MasterID = "" });
				return;
				}
		}
		else
		{
		// Expands a two-digit year, for example 05/03/24 becomes 05/03/2024 before parsing; input
		// shorter than eight characters makes Substring throw, and a bad date makes ParseExact
		// throw.
		sDate = sDate.Substring(0,6) + "20" + sDate.Substring(6,2);
		DateTime DateValue = DateTime.ParseExact(sDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
		string Month = DateValue.Month.ToString().Trim();
		string Day = DateValue.Day.ToString().Trim();
		if (Month.Length == 1)
		{
		Month = "0" + Month;
		}
		if (Day.Length == 1)
		{
		Day = "0" + Day;
		}
		// Zero padding keeps the string fixed-width, which is 2024-03-05 00:00:00 in the example,
		// and this is the value compared against nDate below.
		StringDate = DateValue.Year.ToString().Trim() + "-" + Month + "-" + Day + " 00:00:00";
		// Display date for the opening row, back in dd/MM/yy form, for example 05/03/24.
		String Date = Day + "/" + Month + "/" + DateValue.Year.ToString().Substring(2,2);
		using SqliteConnection dbConnection = new SqliteConnection("Data Source = " + PathWithDataBaseName);
			dbConnection.SetPassword (DatabasePassword);
			dbConnection.Open ();
			SqliteCommand dbcmd = dbConnection.CreateCommand ();
// Sums Credit minus Debit over the earlier entries, so a positive sum means credits were larger.
dbcmd.CommandText = "SELECT SUM(Credit-Debit) AS Total FROM Finally WHERE LedgerName = @CurrentLedger COLLATE NOCASE And nDate" + " < @StringDate;";
dbcmd.Parameters.AddWithValue("@CurrentLedger", CurrentLedger);
dbcmd.Parameters.AddWithValue("@StringDate", StringDate);
				SqliteDataReader reader = dbcmd.ExecuteReader ();

				// The single SUM row is read first; a NULL sum (no earlier entries) adds no
				// opening row.
				if (reader.Read ())
				{
				while (reader.IsDBNull(0) == false)
				{
				RecordsCount++;
				// The loop runs once, because it breaks at its end. A balance of
				// exactly zero adds no opening row but still counts toward RecordsCount.
				OpeningBal = reader.GetDecimal(0);
				// For example, a sum of -150 gives an opening row with Debit 150 and adds 150 to
				// TotalDebit, while a sum of 200 gives Credit 200; either way the opening amount
				// is counted in the Total row.
				if (OpeningBal < 0)
				{
				itemsLedger.Add(
	 new GetSetLedger { sDate = Date , Debit = Math.Abs(OpeningBal),VoucherTyp = "Opening Balance"});
				TotalDebit = TotalDebit + Math.Abs(OpeningBal);}
				if (OpeningBal > 0)
				{
				itemsLedger.Add(
	 new GetSetLedger { sDate = Date , Credit = Math.Abs(OpeningBal),VoucherTyp = "Opening Balance"});
				TotalCredit = TotalCredit + Math.Abs(OpeningBal);
				}
				break;
				}
}
// The first reader is disposed before the same command runs again, with both parameters still
// bound.
reader.Dispose();

		// Entries dated on or after the start date follow the opening row.
		dbcmd.CommandText = "SELECT _id,sDate,Debit,Credit,VoucherTyp,VoucherNum,VouchNum,MasterID FROM Finally WHERE LedgerName = @CurrentLedger COLLATE NOCASE And nDate >= @StringDate;";
				reader = dbcmd.ExecuteReader ();

				while (reader.Read())
				{
				RecordsCount++;
				TotalDebit = TotalDebit +  reader.GetDecimal(2);
				TotalCredit = TotalCredit + reader.GetDecimal(3);
					itemsLedger.Add(
	 new GetSetLedger { sDate = reader.GetString(1), Debit = reader.GetDecimal(2), Credit = reader.GetDecimal(3),  VoucherTyp = reader.GetString(4), VoucherNum = reader.GetString(5), VouchNum = reader.GetString(6), MasterID = reader.GetString(7)});
		 }
		 // In the dated path the Total row is added even when neither the opening sum nor any
		 // entries were found.
		 itemsLedger.Add(
	 new GetSetLedger { sDate = "Total", Debit = TotalDebit, Credit = TotalCredit, VoucherTyp = "", VoucherNum = "", VouchNum = "", MasterID = ""});
	}
	}
	public string ReturnTotalDebit()
	{
	return Convert.ToString(TotalDebit);
	}
	
	public string ReturnTotalCredit()
	{
	return Convert.ToString(TotalCredit);
	}
	
	/// <summary>
	/// Debit minus credit: debits of 500 and credits of 300 give "200", and the result is negative
	/// when credits are larger.
	/// </summary>
	public string ReturnBalance()
	{
	return  Convert.ToString(TotalDebit - TotalCredit);
	}
	
	/// <summary>
	/// Counts the entry rows read, plus one when an opening sum existed; the Total row is never
	/// counted.
	/// </summary>
	public int ReturnRecordsCount()
	{
	return  RecordsCount;
	}
	public string ReturnRecordsFound()
	{
	return  RecordsFound;
	}
    public override int Count
    {
      get
      {
        return itemsLedger.Count;
      }
    }
    public override Java.Lang.Object GetItem(int position)
    {
      return position;
    }
    public override long GetItemId(int position)
    {
      return position;
    }
   public GetSetLedger GetItemAtPosition(int position)
    {
      return itemsLedger[position];
    }
  
   /// <summary>
   /// Fills seven columns from one entry; Debit and Credit are formatted with decimal ToString, and
   /// fields left unset on an opening row are null.
   /// </summary>
   public override View GetView(int position, View convertView, ViewGroup parent)
  {
	
	GetSetLedger item = itemsLedger[position];
    LinearLayout view = (convertView ?? context.LayoutInflater.Inflate(
    Resource.Layout.ListItemLedger,parent,false)) as LinearLayout;
	TextView Column0Where = view.FindViewById(Resource.Id.Column0Where) as TextView;

	TextView Column1Where = view.FindViewById(Resource.Id.Column1Where) as TextView;

	TextView Column2Where = view.FindViewById(Resource.Id.Column2Where) as TextView;
	
	TextView Column3Where = view.FindViewById(Resource.Id.Column3Where) as TextView;
	TextView Column4Where = view.FindViewById(Resource.Id.Column4Where) as TextView;
	
	TextView Column5Where = view.FindViewById(Resource.Id.Column5Where) as TextView;
	TextView Column6Where = view.FindViewById(Resource.Id.Column6Where) as TextView;
	
	// Uses the same alternating colours as the inventory list, and sets every column in both
	// branches so recycled rows take the correct stripe.
	if (position % 2 == 0)
	{
	view.SetBackgroundColor(Color.White);
	Column0Where.SetTextColor(Color.Rgb(39, 65, 88));
	Column1Where.SetTextColor(Color.Rgb(39, 65, 88));
    Column2Where.SetTextColor(Color.Rgb(39, 65, 88));
    Column3Where.SetTextColor(Color.Rgb(39, 65, 88));
	Column4Where.SetTextColor(Color.Rgb(39, 65, 88));
	Column5Where.SetTextColor(Color.Rgb(39, 65, 88));
	Column6Where.SetTextColor(Color.Rgb(39, 65, 88));
	}

	else
	{
	view.SetBackgroundColor(Color.WhiteSmoke);
	Column0Where.SetTextColor(Color.Black);
	Column1Where.SetTextColor(Color.Black);
	Column2Where.SetTextColor(Color.Black);
	Column3Where.SetTextColor(Color.Black);
	Column4Where.SetTextColor(Color.Black);
	Column5Where.SetTextColor(Color.Black);
	Column6Where.SetTextColor(Color.Black);
	}
	Column0Where.SetText(item.sDate, TextView.BufferType.Normal);
    Column1Where.SetText(item.Debit.ToString(), TextView.BufferType.Normal);
    Column2Where.SetText(item.Credit.ToString(), TextView.BufferType.Normal);
    Column3Where.SetText(item.VoucherTyp , TextView.BufferType.Normal);
    Column4Where.SetText(item.VoucherNum, TextView.BufferType.Normal);
	Column5Where.SetText(item.VouchNum, TextView.BufferType.Normal);
	Column6Where.SetText(item.MasterID, TextView.BufferType.Normal);
	
    return view;
  }
}


/// <summary>
/// Lists account ids and names from Accounts, optionally keeping only rows whose caller-chosen
/// column contains the filter text.
/// </summary>
public class ListAdapterName : BaseAdapter {
    public List<GetSetName> itemsName;
    private Activity context;

    public ListAdapterName(Activity context, string PathWithDataBaseName, string sColumn,string sValue, string DatabasePassword) : base ()
    {
      this.context = context;
    
	  itemsName = new List<GetSetName>();
using SqliteConnection dbConnection = new SqliteConnection("Data Source = " + PathWithDataBaseName);
			dbConnection.SetPassword (DatabasePassword);
			dbConnection.Open ();
			SqliteCommand dbcmd = dbConnection.CreateCommand ();
if (sValue != "")
{
// The column name is quoted as an identifier and the search text is bound as a parameter, so
// neither becomes part of the SQL syntax.
dbcmd.CommandText = "SELECT _id,Name FROM Accounts WHERE "+ QuoteIdentifier(sColumn) +" LIKE '%' || @sValue || '%';";
dbcmd.Parameters.AddWithValue("@sValue", sValue);
}
else
{
dbcmd.CommandText = "SELECT _id,Name FROM Accounts";
}
				SqliteDataReader reader = dbcmd.ExecuteReader ();

				while (reader.Read ())
				{
					itemsName.Add(
	 new GetSetName { _id = reader.GetInt32(0),Name = reader.GetString(1) });
				}
				
       }

    /// <summary>
    /// Wraps the name in double quotes and doubles any quote inside it, for example Name becomes
    /// "Name" and a"b becomes "a""b"; null gives an empty quoted identifier.
    /// </summary>
    private static string QuoteIdentifier(string name)
    {
      return "\"" + (name ?? "").Replace("\"", "\"\"") + "\"";
    }
	
	   
    public override int Count
    {
      get
      {
        return itemsName.Count;
      }
    }
    public override Java.Lang.Object GetItem(int position)
    {
      return position;
    }
    public override long GetItemId(int position)
    {
      return position;
    }
   public GetSetName GetItemAtPosition(int position)
    {
      return itemsName[position];
    }
  
   public override View GetView(int position, View convertView, ViewGroup parent)
  {
	
	GetSetName item = itemsName[position];
    LinearLayout view = (convertView ?? context.LayoutInflater.Inflate(
    Resource.Layout.TextViewDisplay,parent,false)) as LinearLayout;
	TextView Text = view.FindViewById(Resource.Id.Text) as TextView;
		// Applies the same alternating stripe, setting the colour in both branches so that a
		// reused row never keeps its earlier stripe.
		if (position % 2 == 0)
	{
	view.SetBackgroundColor(Color.White);
	Text.SetTextColor(Color.Rgb(39, 65, 88));
	}

	else
	{
	view.SetBackgroundColor(Color.WhiteSmoke);
	Text.SetTextColor(Color.Black);
	
	}
    Text.SetText(item.Name, TextView.BufferType.Normal);

    return view;
  }
  
}
}
