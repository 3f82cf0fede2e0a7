/*
 * The launcher activity of a ledger viewer built on encrypted SQLCipher database files with the
 * .ajm extension. At start it reads encrypted preferences to decide whether a password prompt is
 * needed. It then resolves the data folder through StorePathofDatabase, or copies a demo database
 * from the assets into the personal folder when no folder is stored. The user searches ledger
 * names in lvName (Fill_ListView_Name), taps one to load its entries into lvDetail
 * (Fill_ListView_Detail), and taps an entry to open voucher details or to list entries from that
 * date on. Shared fields hold the current paths, password, ledger and which list is active, and
 * drawer items pass these on to other activities as intent extras.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Timers;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

using Java.IO;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;
using Android.Support.Design.Widget;
using Android.Support.V4.Widget;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Net;
using Android.OS;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;


using Mono.Data.Sqlcipher;
using System.Data;


using AlertDialog = Android.Support.V7.App.AlertDialog;


namespace PockeTally
{
    /// <summary>
    /// MainLauncher makes this the launcher entry. Because orientation and keyboard changes are
    /// listed in ConfigurationChanges, Android does not recreate the activity on rotation; it calls
    /// OnConfigurationChanged instead, so all the fields below keep their values.
    /// </summary>
    [Activity(Label ="Pocket Tally", MainLauncher = true, ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden)]
	public class Main : AppCompatActivity
	{
        public int m_PreviousTotalCount { get; set; }
        public Object ListAdapter { get; set; }

        /// <summary>
        /// Running count of deleted files. DeleteFile adds to this field from every level of its
        /// recursion, so callers must reset it to 0 before calling DeleteFile, or the count carries
        /// over from the last run.
        /// </summary>
        int FileCounter;
        /// <summary>
        /// Position of the last tapped row in lvDetail; ListView_Detail_ItemClick sets it and uses
        /// it to fetch the entry from listAdapterLedger.
        /// </summary>
        int ListViewPosition;
   

        /// <summary>
        /// Key passed to SetPassword and to both list adapters. OnCreate replaces it with the
        /// decrypted "Password" preference only when a UserChoice preference exists, and
        /// OkClickedOnChangePassword replaces it after a password change.
        /// </summary>
        string DatabasePassword = "abc";
        /// <summary>
        /// Trimmed text from the search box, refreshed on every text change.
        /// </summary>
        string ValueFromFindText = "";
        /// <summary>
        /// Delays the display of a ledger handed in by another activity. OnCreate starts it only
        /// when the intent carries SelectedLedger, and OnTimeEvent stops it on its first tick, so
        /// it fires once.
        /// </summary>
        private System.Timers.Timer KeyboardTimer;
        /// <summary>
        /// Holds "Pass Checked" once the password dialog has accepted the password. Drawer items
        /// pass it to other activities and OnCreate reads it back from the intent, so the prompt is
        /// not shown again on return.
        /// </summary>
        string PassCheckedOnce="";
        /// <summary>
        /// True only when StorePathofDatabase returned a real folder; false means the demo database
        /// is in use.
        /// </summary>
        bool DataBaseFound;

        /// <summary>
        /// Adapter behind lvDetail. Fill_ListView_Detail and DateWiseClicked replace it. The send
        /// handlers and ListView_Detail_ItemClick read it, so it stays null until a ledger has been
        /// opened.
        /// </summary>
        ListAdapterLedger listAdapterLedger;

        EditText FindText;
        ListView lvName, lvDetail;
        public int y { get; set; }
        public int x { get; set; }

        /// <summary>
        /// These two flags tell which list is in front. OnBackPressed relies on them: in name mode
        /// it asks to exit, in detail mode it returns to the name list. Fill_ListView_Name and
        /// Fill_ListView_Detail always set them as a pair.
        /// </summary>
        bool lvDetailShowing;
        bool lvNameShowing;

        /// <summary>
        /// Set while the notice from Fill_ListView_Name's catch block is open, so repeated failures
        /// do not stack several copies of it.
        /// </summary>
        bool AlertDialogShowing;

        /// <summary>
        /// Set at the very end of OnCreate. Fill_ListView_Name checks it, so its failure notice is
        /// never shown during start-up.
        /// </summary>
        bool AppLoaded;

        /// <summary>
        /// DatabaseEraseKaro closes this connection when it is open; any exception from that check
        /// is swallowed there.
        /// </summary>
        SqliteConnection dbConnection;
        public SqliteConnection DbConnection { get { return dbConnection; } set { dbConnection = value; } }

        /// <summary>
        /// When true, OnTextChange ignores one non-empty text change and then clears the flag.
        /// </summary>
        bool ClearButtonClicked;
        /// <summary>
        /// True when the saved UserChoice ends in "True" and a data folder was found. It decides
        /// whether OnCreate shows the password dialog.
        /// </summary>
        bool SafetySystem;
        /// <summary>
        /// Trimmed name of the ledger whose entries are shown. It is used for the SMS text and
        /// passed to voucher detail screens.
        /// </summary>
        string CurrentLedger;

        /// <summary>
        /// These three fields describe the voucher entry last tapped in lvDetail.
        /// ListView_Detail_ItemClick fills them, and DetailClicked and DateWiseClicked read them
        /// later.
        /// </summary>
        string sMasterId;
        string sDate;
        string sVoucherNumber;
        /// <summary>
        /// Full path of the .ajm file the adapters open. OnCreate, Get_DatabaseNameFromSetting and
        /// spinner_ItemSelected set it, always as PathOfDataBase + name + ".ajm".
        /// </summary>
        string PathWithDataBaseName ;
        string DatabaseNameFromSetting;
        /// <summary>
        /// Data folder path with a trailing "/". The code appends file names to it directly, so the
        /// slash must stay.
        /// </summary>
        string PathOfDataBase;
        /// <summary>
        /// Ledger name handed in by another activity. An empty value means start on the name list.
        /// </summary>
        string SelectedLedger;

        /// <summary>
        /// Amounts of the last tapped entry. A debit greater than zero is taken as the voucher
        /// amount; otherwise the credit is used.
        /// </summary>
        decimal VoucherTotalDebit;
        decimal VoucherTotalCredit;


		DrawerLayout drawerLayout;

        /// <summary>
        /// Builds the screen. The steps depend on each other in this order: the timer must exist
        /// before the intent check starts it; preferences must be read before the path is resolved,
        /// since a missing folder forces SafetySystem off; and PathWithDataBaseName is set before
        /// Get_DatabaseNameFromSetting may override it. The password dialog is shown last, over a
        /// screen that is already filled.
        /// </summary>
        protected override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
			// Set our view from the "main" layout resource
			SetContentView (Resource.Layout.Main);

            // The 200 passed to the constructor is overwritten by Interval = 500 on the next line,
            // so the first tick comes 500 ms after Start. Elapsed is raised on a thread-pool
            // thread, which is why OnTimeEvent moves its work onto the UI thread.
            KeyboardTimer = new System.Timers.Timer(200);
            KeyboardTimer.Elapsed += new ElapsedEventHandler(OnTimeEvent);
            KeyboardTimer.Interval = 500;

            SafetySystem = false;

            SelectedLedger = "";

            DataBaseFound = false;



            // Private preferences file shared by every password handler in this class. An empty
            // UserChoice means the protection choice has never been saved.
            ISharedPreferences preferences = GetSharedPreferences("PockeTally.Main", FileCreationMode.Private);
            string savedUserChoice = preferences.GetString("UserChoice", "");

            if (savedUserChoice != "")

            {

                // The decrypted UserChoice is the password followed by "True" or "False", as
                // written by the enable, disable and change-password handlers. Cutting off as many
                // characters as the decrypted password has leaves only the flag. For example,
                // password "key1" with stored choice "key1True" gives Substring(4) = "True".
                EncryptDecrypt encryptDecrypt = new EncryptDecrypt();
                savedUserChoice = encryptDecrypt.DecryptWithByteArray(savedUserChoice);

                DatabasePassword = encryptDecrypt.DecryptWithByteArray(preferences.GetString("Password", ""));

                savedUserChoice = savedUserChoice.Substring(DatabasePassword.Length);
                if (savedUserChoice == "True")
                {
                    SafetySystem = true;



                }
            }


            // GetDatabasePath returns the text "PathNotFound" when no folder has been stored; that
            // value is tested here.
            StorePathofDatabase spod = new StorePathofDatabase();
            string DataBasePath = spod.GetDatabasePath();

            if (DataBasePath != "PathNotFound")
            {

                PathOfDataBase = DataBasePath + "/";
                DataBaseFound = true;

            }
            else
            {

                // No stored folder means the demo. Protection is forced off so the demo never
                // prompts for a password, and the folder becomes the app's personal folder.
                PathOfDataBase = DataBasePath + "/";
                SafetySystem = false;


                // PathOfDataBase must be set before DemoDatabaseCreateKaro runs, because that
                // method writes to PathOfDataBase + "Demo.ajm".
                PathOfDataBase = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + "/";

                PathWithDataBaseName = PathOfDataBase + "Demo.ajm";

                DemoDatabaseCreateKaro();

                DataBaseFound = false;
            }

            drawerLayout = FindViewById<DrawerLayout>(Resource.Id.drawer_layout);


            var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);

            SupportActionBar.Title = "Pocket Tally";
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowHomeEnabled(true); 


            var navigationView = FindViewById<NavigationView>(Resource.Id.nav_view);
            navigationView.NavigationItemSelected += NavigationView_NavigationItemSelected;

            // The toggle links the toolbar's navigation icon to the drawer. SyncState makes the
            // icon match the drawer's current open or closed state.
            var toggle = new ActionBarDrawerToggle(this, drawerLayout, toolbar, Resource.String.nav_bar_open, Resource.String.nav_bar_close);
            drawerLayout.SetDrawerListener(toggle);
            toggle.SyncState();

            // Places HomeFragment in the content container and records the transaction on the
            // fragment back stack.
            var transaction = FragmentManager.BeginTransaction();
            transaction.AddToBackStack(null);
            transaction.Add(Resource.Id.content, new HomeFragment());
            transaction.Commit();

            try
            {
                // GetStringExtra returns null for a missing extra rather than throwing, so on a
                // normal launch both fields end up null and the catch below does not run.
                SelectedLedger = Intent.GetStringExtra("SelectedLedger");
                PassCheckedOnce = Intent.GetStringExtra("PassCheckedOnce");
            }
            catch
            {
                SelectedLedger = "";
                PassCheckedOnce = "";
            }
           

            try
            {
                // On a normal launch SelectedLedger is null here, so reading Length throws and the
                // catch below hides the detail controls and resets SelectedLedger to "". Only a
                // non-empty ledger name starts the timer.
                if (SelectedLedger.Length > 0)
                {


                    // The ledger is not shown right away. The timer defers LedgerDetailShowKaro
                    // until OnCreate has finished wiring the views below it.
                    KeyboardTimer.Enabled = true;
                    KeyboardTimer.Start();

                }
                else
                {
                    SelectedLedger = "";
                    ControlsKoHideKaro();
                }
            }
            catch
            {
                ControlsKoHideKaro();
                SelectedLedger = "";
            }


            if (DataBaseFound)
            {

                // Read only when a real folder exists. In demo mode the field stays null, so
                // Get_DatabaseNameFromSetting leaves the demo path alone.
                DatabaseNameFromSetting = Intent.GetStringExtra("DatabaseNameFromSetting");

            }


            FindText = FindViewById<EditText>(Resource.Id.edtFindText);
            // Every edit of the search box reloads the name list through OnTextChange.
            FindText.TextChanged += new EventHandler<TextChangedEventArgs>(OnTextChange);

            lvName = FindViewById<ListView>(Resource.Id.lvName);
            lvName.ItemClick += ListViewName_ItemClick;

            lvDetail = FindViewById<ListView>(Resource.Id.lvDetail);

            lvDetail.ItemClick += ListView_Detail_ItemClick;


            Spinner spinner = (Spinner)FindViewById(Resource.Id.spinnerDatabaseSelect);

            // GetDatabaseName returns the text "NameNotFound" when no database name has been
            // stored.
            string DataBaseName = spod.GetDatabaseName();

            // Gaining or losing focus clears the search box. The resulting empty text is ignored
            // by OnTextChange, so this does not reload the list.
            FindText.FocusChange += (sender, e) =>
            {
                FindText.Text = "";
            };

            if (DataBaseFound)
            {



                if (DataBaseName != "NameNotFound")
                {
                    // The remembered database is opened directly only if its file still exists;
                    // otherwise the user picks one from the spinner.
                    PathWithDataBaseName = PathOfDataBase + DataBaseName + ".ajm";




                    if (System.IO.File.Exists(PathWithDataBaseName))
                    {

                        SupportActionBar.Title = DataBaseName;
                        spinner.Visibility = ViewStates.Gone;


                        Show();


                    }
                    else
                    {

                        // The same fallback as the "NameNotFound" branch below: hide the table and
                        // list the .ajm files that are available.
                        Hide();

                        ShowComboBox4DatabaseSelection();
                        SupportActionBar.Title = "Pocket Tally";

                        spinner.Visibility = ViewStates.Visible;


                    }


                }
                else
                {
                    Hide();

                    ShowComboBox4DatabaseSelection();
                    SupportActionBar.Title = "Pocket Tally";

                    spinner.Visibility = ViewStates.Visible;

                }
            }
            else
            {
                // Demo mode shows the demo database at once, with no spinner.
                SupportActionBar.Title = "This is a Demo database";

                spinner.Visibility = ViewStates.Gone;

                Show();
            }


            Button btnSend = FindViewById<Button>(Resource.Id.btnSend);
            // Opens the choice between sending the ledger as an image or as text.
            btnSend.Click += new EventHandler((sender, e) =>
            {


                ShowAlertDialog("Send the ledger details to your parties via SMS, Whatsapp or Email.");


            });

            // This runs after PathWithDataBaseName has been set above, so a database name passed
            // in the intent takes precedence over the stored one.
            Get_DatabaseNameFromSetting();

            // The prompt appears only when protection is on and no earlier screen in this chain
            // has accepted the password. SetCancelable(false) leaves only OK or Cancel, and Cancel
            // closes the activity.
            if (SafetySystem && PassCheckedOnce != "Pass Checked")
            {

                View promptView = this.LayoutInflater.Inflate(Resource.Layout.Password, null);

                AlertDialog.Builder alert = new AlertDialog.Builder(this);
                alert.SetTitle("Password");
                alert.SetCancelable(false);
                alert.SetView(promptView);

                alert.SetPositiveButton("OK", OkClickedOnPassword);
                alert.SetNegativeButton("Cancel", CancelClickedOnPassword);

                alert.Create();
                alert.Show();
            }

            try
            {
                SqliteConnection dbConnection = new SqliteConnection("Data Source=:memory:;");
                dbConnection.Open();

                using (SqliteCommand command = dbConnection.CreateCommand())
                {
                    command.CommandText = "PRAGMA cipher_default_kdf_iter = 4000;";
                    command.ExecuteNonQuery();
                }

                dbConnection.Close();
            }
            catch
            {
                ShowAlert_SqlCipherNotSupporting_x86("Since your device architecture is x86, you must download its compatible version from the Play Store. Click on Download to go to Play Store, you may uninstall Pocket Tally after that. If you have any problem, call us or email us.");
               
            }


            // When a ledger was handed in, the timer shows its details instead, so the name list
            // is filled only on a normal start.
            if (SelectedLedger == "")
            {
                Fill_ListView_Name("Name", "");

            }



            LinearLayout TempLayout = FindViewById<LinearLayout>(Resource.Id.Title);
            // Gives the title layout the initial focus rather than the search box.
            TempLayout.RequestFocus();


            // From here on, Fill_ListView_Name may show its failure notice.
            AppLoaded = true;


        }


        /// <summary>
        /// Called instead of recreating the activity for the changes listed in the Activity
        /// attribute; it only passes them on to the base class.
        /// </summary>
        public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
        }




        /// <summary>
        /// Shown when the SQLCipher probe in OnCreate fails. Its three buttons lead to
        /// SendEmailClicked, DownloadClicked and CallClicked.
        /// </summary>
        private void ShowAlert_SqlCipherNotSupporting_x86(string Msg)
        {
            AlertDialog.Builder alert = new AlertDialog.Builder(this);
            alert.SetTitle("Get compatible version for this device");

            alert.SetPositiveButton("Send Email", SendEmailClicked);
            alert.SetNegativeButton("Download", DownloadClicked);
            alert.SetNeutralButton("Call", CallClicked);

            alert.SetMessage(Msg);

            alert.Create();
            alert.Show();
        }





        /// <summary>
        /// Builds a device report and hands it to an email app. If reading any Build property
        /// throws, the report keeps whatever OSNow held at that moment, which is empty or just the
        /// model name.
        /// </summary>
        private void SendEmailClicked(object sender, DialogClickEventArgs dialogClickEventArgs)
        {
            string ReleaseVersion = "", Str_Manufacturer = "", Str_Hardware = "", Str_Brand = "", OSNow = "", Str_CpuAbi = "", Str_CpuAbi2 = "";
            string Str_NewLine = System.Environment.NewLine;

            try
            {

                ReleaseVersion = Android.OS.Build.VERSION.Release;

                Str_Manufacturer = Android.OS.Build.Manufacturer;
                Str_Hardware = Android.OS.Build.Hardware;
                Str_Brand = Android.OS.Build.Brand;
                OSNow = Android.OS.Build.Model;
                Str_CpuAbi = Android.OS.Build.CpuAbi;
                Str_CpuAbi2 = Android.OS.Build.CpuAbi2;

                OSNow = "Android version : " + ReleaseVersion + Str_NewLine + "Manufacturer : " + Str_Manufacturer + Str_NewLine + "Hardware : " + Str_Hardware + Str_NewLine
                   + "Brand : " + Str_Brand + Str_NewLine + "Model : " + OSNow + Str_NewLine + "CpuAbi : " + Str_CpuAbi + Str_NewLine + "CpuAbi2 : " + Str_CpuAbi2;
            }
            catch
            {

            }


            string sTo = "support@vendor.example";

            Intent email = new Intent(Android.Content.Intent.ActionSend);
            email.PutExtra(Android.Content.Intent.ExtraEmail, new string[] { sTo });

            email.PutExtra(Android.Content.Intent.ExtraSubject, "Error Report");

            email.PutExtra(Android.Content.Intent.ExtraText, OSNow);
            // The message/rfc822 type marks the content as an email, so the chooser offers mail
            // apps.
            email.SetType("message/rfc822");
            StartActivity(Android.Content.Intent.CreateChooser(email, "SELECT YOUR EMAIL APPLICATION"));

        }





        /// <summary>
        /// Opens the Play Store listing through a market: URI using ActionView.
        /// </summary>
        private void DownloadClicked(object sender, DialogClickEventArgs dialogClickEventArgs)
        {
            Android.Net.Uri uri = Android.Net.Uri.Parse("market://details?id=pocke.tally.x86");

            Intent intent = new Intent(Intent.ActionView, uri);
            StartActivity(intent);
        }

        /// <summary>
        /// ActionDial opens the dialer with the number filled in; it does not place the call.
        /// </summary>
        private void CallClicked(object sender, DialogClickEventArgs dialogClickEventArgs)
        {
            Android.Net.Uri uri = Android.Net.Uri.Parse("tel:+915555501234");

            Intent intent = new Intent(Intent.ActionDial, uri);
            StartActivity(intent);
        }








        /// <summary>
        /// Handles the drawer items. The two outstanding screens and the profit and loss screen get
        /// the path, password and PassCheckedOnce, and Main finishes. Stock summary and inventory
        /// get only the path and password, and Main stays open. Whatever branch runs, the drawer is
        /// closed at the end.
        /// </summary>
        private void NavigationView_NavigationItemSelected(object sender, NavigationView.NavigationItemSelectedEventArgs e)
        {
            switch (e.MenuItem.ItemId)
            {
                // when user used setting.
                case Resource.Id.nav_setting:

                    // Settings view: hides the ledger area and shows the spinner so another
                    // database can be chosen.
                    HorizontalScrollView Hs = FindViewById<HorizontalScrollView>(Resource.Id.horizontalScrollView1);
                    Hs.Visibility = ViewStates.Gone;

                    Hide();
                    ControlsKoHideKaro();

                    ShowComboBox4DatabaseSelection();

                    Spinner spinner = (Spinner)FindViewById(Resource.Id.spinnerDatabaseSelect);
                    spinner.Visibility = ViewStates.Visible;

                    break;

                    case Resource.Id.nav_DrCreditorsOutstandingMenu:

                    Intent intent1 = new Intent();
                    intent1.SetClass(this, typeof(Outstanding));
                    intent1.PutExtra("PassCheckedOnce", PassCheckedOnce);
                    intent1.PutExtra("DatabasePassword", DatabasePassword);
                    intent1.PutExtra("PathWithDataBaseName", PathWithDataBaseName);
                    intent1.PutExtra("PathOfDataBase", PathOfDataBase);
                    // The group name is passed with its trailing spaces, which are part of the
                    // value Outstanding receives.
                    intent1.PutExtra("Parent", "Sundry Debtors                                    ");


                    this.StartActivity(intent1);
                    // Main finishes here. Because PassCheckedOnce travels with the intent, a later
                    // return to Main does not ask for the password again.
                    this.Finish();

                    break;

                case Resource.Id.nav_CrCreditorsOutstandingMenu:

                    Intent intent2 = new Intent();
                    intent2.SetClass(this, typeof(Outstanding));
                    intent2.PutExtra("PassCheckedOnce", PassCheckedOnce);

                    intent2.PutExtra("DatabasePassword", DatabasePassword);
                    intent2.PutExtra("PathWithDataBaseName", PathWithDataBaseName);
                    intent2.PutExtra("PathOfDataBase", PathOfDataBase);
                    intent2.PutExtra("Parent", "Sundry Creditors                                  ");


                    this.StartActivity(intent2);

                    this.Finish();
                 
                    break;

                case Resource.Id.nav_Profit_LossMenu:
                  

                    Intent intent24 = new Intent();
                    intent24.SetClass(this, typeof(Outstanding));
                    intent24.PutExtra("PassCheckedOnce", PassCheckedOnce);

                    intent24.PutExtra("DatabasePassword", DatabasePassword);
                    intent24.PutExtra("PathWithDataBaseName", PathWithDataBaseName);
                    intent24.PutExtra("PathOfDataBase", PathOfDataBase);
                    // An empty Parent selects the profit and loss view in Outstanding.
                    intent24.PutExtra("Parent", "");


                    this.StartActivity(intent24);
                    this.Finish();


                    break;

                case Resource.Id.nav_StockSummry:

                    Intent intent3 = new Intent();
                    intent3.SetClass(this, typeof(StockSummry));
                    intent3.PutExtra("DatabasePassword", DatabasePassword);
                    intent3.PutExtra("PathWithDataBaseName", PathWithDataBaseName);
                    intent3.PutExtra("PathOfDataBase", PathOfDataBase);

                    this.StartActivity(intent3);



                    break;

                case Resource.Id.nav_Inventory:

                    Intent intent4 = new Intent();

                    intent4.SetClass(this, typeof(Inventory));
                    intent4.PutExtra("DatabasePassword", DatabasePassword);
                    intent4.PutExtra("PathWithDataBaseName", PathWithDataBaseName);
                    intent4.PutExtra("PathOfDataBase", PathOfDataBase);

                    this.StartActivity(intent4);



                    break;

                case Resource.Id.nav_ResetOrOpen:
                    // Asks for confirmation first, then opens the change-password dialog, whose OK
                    // button runs OkClickedOnChangePassword.
                    AlertDialog.Builder alert = new AlertDialog.Builder(this);
                    alert.SetPositiveButton("Yes", (sender1, args) =>
                    {



                        View promptView = this.LayoutInflater.Inflate(Resource.Layout.ChangePassword, null);


                        AlertDialog.Builder alert2 = new AlertDialog.Builder(this);
                        alert2.SetTitle("Change Password!");
                        alert2.SetView(promptView);

                        alert2.SetPositiveButton("OK", OkClickedOnChangePassword);
                        alert2.SetNegativeButton("Cancel", CancelClickedOnChangePassword);

                        alert2.Create();
                        alert2.Show();






                    }).SetNegativeButton("No", (sender1, args) =>
                    {
                    }).SetMessage("In order to view your data with the changed password, you must create new data file from PC, making sure you keep the same password in the PC version of Pocket Tally before generating the data.\n\nYou must delete all existing data in mobile and replace them with the new data files generated with the new password.\n\nDo you want to continue?").SetTitle("Attention").Show();



                    break;



                case Resource.Id.nav_UserChoice:

                    // One password field with two buttons. The button pressed decides whether
                    // protection is switched on or off, and the password is checked in either
                    // case.
                    View promptView1 = this.LayoutInflater.Inflate(Resource.Layout.Password, null);


                    AlertDialog.Builder alert1 = new AlertDialog.Builder(this);
                    alert1.SetTitle("Enter Your Password");
                    alert1.SetView(promptView1);

                    alert1.SetPositiveButton("Enable", EnableClickedOnPasswordChoice);
                    alert1.SetNegativeButton("Disable", DisableClickedOnPasswordChoice);

                    alert1.Create();
                    alert1.Show();


                    break;





               case Resource.Id.nav_Help:
                    Intent intent = new Intent();
                    intent.SetClass(this, typeof(VideoHelp));
                    this.StartActivity(intent);
                    break;



                case Resource.Id.nav_DeleteAll:

                    AlertDialog.Builder alert3 = new AlertDialog.Builder(this);
                    alert3.SetPositiveButton("Yes", (sender1, args) =>
                    {
                        // Scans from /mnt recursively and deletes every .ajm file found.
                        // FileCounter is reset first because DeleteFile adds to the field instead
                        // of returning a fresh count.
                        File dir = new File("/mnt");
                        FileCounter = 0;
                        FileCounter = DeleteFile(dir);

                        MessageBox("All the " + FileCounter.ToString() + " files has been deleted successfully.");


                    }).SetNegativeButton("No", (sender1, args) =>
                    {
                    }).SetMessage("Do you want to delete all your databases?").SetTitle("Attention").Show();


                    break;

                case Resource.Id.nav_SetDataPath:



                    AlertDialog.Builder alert4 = new AlertDialog.Builder(this);
                    alert4.SetPositiveButton("Yes", (sender1, args) =>
                    {

                        // Deletes the file named DatabasePath in the personal folder, ignoring any
                        // error, and then closes the activity. The return only leaves this click
                        // lambda.
                        string OpenPathIn = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "DatabasePath");



                        if (System.IO.File.Exists(OpenPathIn))
                        {
                            try
                            {
                                System.IO.File.Delete(OpenPathIn);
                            }
                            catch
                            {

                            }
                        }


                        this.Finish();



                        return;



                    }).SetNegativeButton("No", (sender1, args) =>
                    {
                    }).SetMessage("After you press 'Yes', the application will exit.\n\nRestart Pocket Tally and set the path.").SetTitle("Attention").Show();



                    break;



                case Resource.Id.nav_Datevise:

                    // Shows the Date layout in a dialog with no buttons.
                    View promptView3 = this.LayoutInflater.Inflate(Resource.Layout.Date, null);

                    AlertDialog.Builder alert5 = new AlertDialog.Builder(this);
                    alert5.SetView(promptView3);

                    alert5.Create();
                    alert5.Show();
                  


                    break;

                case Resource.Id.nav_Logout:

                    // Shows the About layout in a dialog with no buttons.
                    View promptView2 = this.LayoutInflater.Inflate(Resource.Layout.About, null);

                    AlertDialog.Builder alert6 = new AlertDialog.Builder(this);
                    alert6.SetView(promptView2);

                    alert6.Create();
                    alert6.Show();
                  
                    break;
            }

            // Runs for every item, including those that have already called Finish.
            drawerLayout.CloseDrawers();
        }







         /// <summary>
         /// Inflates the toolbar menu and makes the help action visible.
         /// </summary>
         public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.action_menu, menu);

            if (menu != null)
            {
                IMenuItem item = menu.FindItem(Resource.Id.action_menu_Help);
                item.SetVisible(true);
             
            }


            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                // The home tap is consumed here with no further action.
                case Android.Resource.Id.Home:
                    return true;


                case Resource.Id.action_menu_Help:
                    Intent intent = new Intent();
                       intent.SetClass(this, typeof(VideoHelp));
                       this.StartActivity(intent);
                    return true;
            }

            return base.OnOptionsItemSelected(item);
        }





        /// <summary>
        /// Back closes an open drawer first. Otherwise, in name mode it asks whether to exit, and
        /// in detail mode it reloads the unfiltered name list. When neither flag is set, nothing
        /// happens.
        /// </summary>
        public override void OnBackPressed()
        {
            if (drawerLayout.IsDrawerOpen(GravityCompat.Start))
            {
                drawerLayout.CloseDrawer(GravityCompat.Start);
            }
            else
            {



                if (lvNameShowing)
                {
                    AlertDialog.Builder alert = new AlertDialog.Builder(this);
                    alert.SetPositiveButton("Yes", (sender1, args) =>
                    {



                        this.Finish();
                    }).SetNegativeButton("No", (sender1, args) =>
                    {
                        
                    }).SetMessage("Do you want to exit?").SetTitle("Pocket Tally").Show();
                }

                if (lvDetailShowing)
                {
                    Fill_ListView_Name("Name", "");
                }
            }
        }


        /// <summary>
        /// Draws every adapter row off screen and stacks the rows into one JPEG of the ledger. Each
        /// row is inflated fresh (convertView null), measured at the list's exact width with
        /// unlimited height, and captured from its drawing cache. The image height is the sum of
        /// the rows plus 174. Title text sits at y=30, the title layout at y=38, rows start at
        /// y=110, and the footer line is drawn 40 below the last row. For three rows of 50 px:
        /// height 324, rows at 110, 160 and 210, footer baseline at 300.
        /// </summary>
        public Bitmap GetWholeListViewItemsToBitmap(ListView listview, ListAdapterLedger adapter, string Name, string Tot_Debit, string Tot_Credit, string Tot_Result)
        {
            int itemscount = adapter.Count;
         
            int allitemsheight = 0;
            List<Bitmap> bmps = new List<Bitmap>();

            for (int i = 0; i < itemscount; i++)
            {

                View childView = adapter.GetView(i, null, listview);
                childView.Measure(View.MeasureSpec.MakeMeasureSpec(listview.Width, MeasureSpecMode.Exactly), View.MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified));
                childView.Layout(0, 0, childView.MeasuredWidth, childView.MeasuredHeight);

                childView.DrawingCacheEnabled = true;
                childView.BuildDrawingCache();
                bmps.Add(childView.GetDrawingCache(true));

                allitemsheight += childView.MeasuredHeight;




            }

            // The 174 extra pixels cover the 110 above the first row plus the footer space below
            // the last row.
            Bitmap bigbitmap = Bitmap.CreateBitmap(listview.MeasuredWidth, allitemsheight + 174, Bitmap.Config.Argb8888);
            Canvas bigcanvas = new Canvas(bigbitmap);

            Paint paint = new Paint();
            paint.Color = Color.White;
            paint.SetStyle(Paint.Style.Fill);
            bigcanvas.DrawPaint(paint);

            paint.Color = Color.DarkBlue;
            paint.AntiAlias = true;
            paint.TextSize = 30;
            paint.TextAlign = Paint.Align.Left;

            bigcanvas.DrawText(Name + "     " + Tot_Result, 0, 30, paint);


            int iHeight = 38;
            View vw = FindViewById<LinearLayout>(Resource.Id.Title);
            if (vw != null)
            {
                // Copies the on-screen title layout, with the ledger name and totals, into the
                // image at y=38.
                vw.BuildDrawingCache();
                vw.DrawingCacheEnabled = true;
                Bitmap bitmap = vw.DrawingCache;



                bigcanvas.DrawBitmap(bitmap, 0f, iHeight, paint);




            }

            Paint paint2 = new Paint();
            paint2.Color = Color.DarkBlue;
            paint2.SetStyle(Paint.Style.Stroke);
            paint2.StrokeWidth = 1;
            paint2.AntiAlias = true;



            iHeight = 110;
            for (int i = 0; i < bmps.Count; i++)
            {

                Bitmap bmp = bmps[i];
                // Each row is drawn, then underlined, then recycled at once, so the bitmaps in
                // bmps cannot be used after this loop.
                bigcanvas.DrawBitmap(bmp, 0f, iHeight, paint);

                iHeight += bmp.Height;

                bigcanvas.DrawLine(0, iHeight, bmp.Width, iHeight, paint2);
                bmp.Recycle();
            }




            paint.Color = Color.DarkBlue;
            paint.AntiAlias = true;
            paint.TextSize = 30;
            paint.TextAlign = Paint.Align.Left;

            bigcanvas.DrawText("Powered by: Pocket Tally (in Play Store) Visit: www.vendor.example  10 AM to 10 PM +91 55555 01234", 0, iHeight + 40, paint);

            // Always writes DCIM/Details.jpg, replacing the previous file (FileMode.Create).
            // Quality 10 keeps the file small. The send handlers ignore the returned bitmap and
            // share this file by path instead.
            Java.IO.File path = Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDcim);
            String Filepath = path.AbsolutePath + "/Details.jpg";

            System.IO.FileStream stream = new System.IO.FileStream(Filepath, System.IO.FileMode.Create);
            bigbitmap.Compress(Bitmap.CompressFormat.Jpeg, 10, stream);
            stream.Close();

            return bigbitmap;
        }


        /// <summary>
        /// Regenerates Details.jpg from the current detail list and shares it, with the ledger name
        /// and balance as text, to the WhatsApp package. The toast appears after StartActivity
        /// returns, while the share screen opens.
        /// </summary>
        private void WhatsAppClicked(object sender, DialogClickEventArgs dialogClickEventArgs)
        {
            TextView Txt_LedgerName = FindViewById<TextView>(Resource.Id.txtLedgerName);
            TextView Txt_TotDebit = FindViewById<TextView>(Resource.Id.txtTotDebit);
            TextView Txt_TotCredit = FindViewById<TextView>(Resource.Id.txtTotCredit);
            TextView Txt_Balance = FindViewById<TextView>(Resource.Id.txtBalance);



            // Needs listAdapterLedger, so a ledger must have been opened first.
            GetWholeListViewItemsToBitmap(lvDetail, listAdapterLedger, Txt_LedgerName.Text, Txt_TotDebit.Text, Txt_TotCredit.Text, Txt_Balance.Text);

            string sNewLine = System.Environment.NewLine;

            Java.IO.File path = Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDcim);
            String Filepath = path.AbsolutePath + "/Details.jpg";

            Intent whatsappIntent = new Intent(Intent.ActionSend);
            whatsappIntent.SetType("image/jpeg");
            whatsappIntent.PutExtra(Intent.ExtraText, Txt_LedgerName.Text + sNewLine + Txt_Balance.Text);
            whatsappIntent.PutExtra(Intent.ExtraStream, Android.Net.Uri.Parse("file://" + Filepath));

            whatsappIntent.SetPackage("com.whatsapp");
            StartActivity(whatsappIntent);
        
            
            MessageBox("Select the contact whom you want to send the image.");

        }





        /// <summary>
        /// Regenerates Details.jpg and offers it as an email attachment with a fixed subject and
        /// body, through a chooser.
        /// </summary>
        private void EmailClicked(object sender, DialogClickEventArgs dialogClickEventArgs)
        {
            TextView Txt_LedgerName = FindViewById<TextView>(Resource.Id.txtLedgerName);
            TextView Txt_TotDebit = FindViewById<TextView>(Resource.Id.txtTotDebit);
            TextView Txt_TotCredit = FindViewById<TextView>(Resource.Id.txtTotCredit);
            TextView Txt_Balance = FindViewById<TextView>(Resource.Id.txtBalance);

            GetWholeListViewItemsToBitmap(lvDetail, listAdapterLedger, Txt_LedgerName.Text, Txt_TotDebit.Text, Txt_TotCredit.Text, Txt_Balance.Text);


            Java.IO.File path = Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDcim);
            String Filepath = path.AbsolutePath + "/Details.jpg";

            string sNewLine = System.Environment.NewLine;

            Intent emailIntent = new Intent(Intent.ActionSend);
            emailIntent.PutExtra(Intent.ExtraSubject, "Ledger details");
            emailIntent.PutExtra(Intent.ExtraText, "Dear Sir," + sNewLine + sNewLine + "Please find the attached file for ledger details." + sNewLine + sNewLine + "Warm regards.");

    
         
            emailIntent.PutExtra(Intent.ExtraStream, Android.Net.Uri.Parse("file://" + Filepath));
           
         


            emailIntent.SetType("message/rfc822");

            StartActivity(Intent.CreateChooser(emailIntent, "Send ledger details."));


        }



        /// <summary>
        /// Leads to the second dialog, where the user picks WhatsApp or email.
        /// </summary>
        private void SendImageClicked(object sender, DialogClickEventArgs dialogClickEventArgs)
        {

            ShowAlertDialog2("Please select your convenient choice.");



        }




        /// <summary>
        /// Builds a plain-text statement and opens the SMS activity with it. Each entry becomes the
        /// first five characters of its date, followed by the debit when it is above zero or
        /// otherwise by dashes and the credit. For example, Debit 250 gives "&lt;date&gt;  250",
        /// and Debit 0 with Credit 500 gives "&lt;date&gt; - - - - - - 500". With no records
        /// nothing happens. A null adapter, or a date shorter than five characters, lands in the
        /// catch and its toast.
        /// </summary>
        private void SendTextClicked(object sender, DialogClickEventArgs dialogClickEventArgs)
        {
            try
            {


                int TotalCount = listAdapterLedger.ReturnRecordsCount();

                if (TotalCount > 0)
                {

                    string sNewLine = System.Environment.NewLine;

                    string SMSMsg = "Ledger details for " + CurrentLedger + sNewLine;

                    SMSMsg = SMSMsg + sNewLine + "Date    Debit   Credit" + sNewLine + "--------------------------------" + sNewLine;

                    for (int i = 0; i <= TotalCount - 1; i++)
                    {
                        GetSetLedger GetSetLedgerHere = listAdapterLedger.GetItemAtPosition(i);

                        if (GetSetLedgerHere.Debit > 0)
                        {
                            SMSMsg = SMSMsg + GetSetLedgerHere.sDate.Substring(0, 5) + "  " + GetSetLedgerHere.Debit + sNewLine;
                        }
                        else
                        {
                            SMSMsg = SMSMsg + GetSetLedgerHere.sDate.Substring(0, 5) + " - - - - - - " + GetSetLedgerHere.Credit + sNewLine;
                        }
                    }

                    // The balance text already on screen is appended as the last line of the
                    // message.
                    TextView Tv1 = FindViewById<TextView>(Resource.Id.txtBalance);



                    Intent intent = new Intent();
                    intent.SetClass(this, typeof(SMS));
                    intent.PutExtra("DatabasePassword", DatabasePassword);
                    intent.PutExtra("PathWithDataBaseName", PathWithDataBaseName);
                    intent.PutExtra("PathOfDataBase", PathOfDataBase);
                    intent.PutExtra("SMSDetail", SMSMsg + sNewLine + Tv1.Text);
                    intent.PutExtra("CurrentLedger", CurrentLedger);

                    StartActivity(intent);
                }
            }
            catch
            {
                MessageBox("First select any ledger.");
            }

        }



        /// <summary>
        /// First send dialog: image or text.
        /// </summary>
        private void ShowAlertDialog(string Msg)
        {
            AlertDialog.Builder alert = new AlertDialog.Builder(this);
            alert.SetTitle("Send ledger details");

            alert.SetPositiveButton("Send Image", SendImageClicked);
            alert.SetNegativeButton("Send Text", SendTextClicked);

            alert.SetMessage(Msg);

            alert.Create();
            alert.Show();
        }






        /// <summary>
        /// Second send dialog: which app gets the image.
        /// </summary>
        private void ShowAlertDialog2(string Msg)
        {
            AlertDialog.Builder alert = new AlertDialog.Builder(this);
            alert.SetTitle("Send ledger details!");

            alert.SetPositiveButton("Send WhatsApp", WhatsAppClicked);
            alert.SetNegativeButton("Send Email", EmailClicked);

            alert.SetMessage(Msg);

            alert.Create();
            alert.Show();
        }




        /// <summary>
        /// Runs on the timer thread, so all view work is moved onto the UI thread. Stopping the
        /// timer first makes it a one-time delay. It then hides the keyboard and shows the ledger
        /// passed in through the intent.
        /// </summary>
        private void OnTimeEvent(object source, ElapsedEventArgs e)
        {

            RunOnUiThread(() =>
            {
                KeyboardTimer.Enabled = false;
                KeyboardTimer.Stop();

                InputMethodManager imm = (InputMethodManager)GetSystemService(Context.InputMethodService);
                imm.HideSoftInputFromWindow(FindText.WindowToken, HideSoftInputFlags.None);
                LedgerDetailShowKaro(SelectedLedger);
               
                Show();

            });
        }

        /// <summary>
        /// Counterpart of Hide: shows the table that holds the lists and totals.
        /// </summary>
        public  void Show()
        {
            TableLayout vw = FindViewById<TableLayout>(Resource.Id.tableLayout1);
            vw.Visibility = ViewStates.Visible;

        }







        /// <summary>
        /// Loads ledger names from the current database, filtered by column and value, into lvName
        /// and switches the screen to name mode. It hides the detail list, headers, title and send
        /// button, and widens lvName to the display width. Any exception, such as one from building
        /// the adapter, hides the table, offers the database spinner, and after start-up shows a
        /// password-mismatch notice once per dialog.
        /// </summary>
        protected void Fill_ListView_Name(string sColumn, string sValue)
        {

            try
            {
                // The flags are set before anything can fail, so back-button handling treats the
                // screen as name mode even when loading fails.
                lvNameShowing = true;
                lvDetailShowing = false;

                ListAdapterName listAdapterName = new ListAdapterName(this, PathWithDataBaseName, sColumn, sValue, DatabasePassword);

                lvName = FindViewById<ListView>(Resource.Id.lvName);
                lvName.Adapter = listAdapterName;

                lvDetail = FindViewById<ListView>(Resource.Id.lvDetail);

                if (lvDetail.Visibility==ViewStates.Visible)
                {
                    lvDetail.Visibility = ViewStates.Gone;
                }

                if (lvName.Visibility == ViewStates.Gone)
                {
                    lvName.Visibility = ViewStates.Visible;
                }



                // Clears the swipe hint that detail mode shows in this text view.
                TextView TxtArrow = FindViewById<TextView>(Resource.Id.TxtArrow);
                TxtArrow.SetBackgroundResource(Resource.Drawable.MyTextViewShape);
                TxtArrow.Text = "";


                LinearLayout TempLayout = FindViewById<LinearLayout>(Resource.Id.Title);

                TempLayout.Visibility = ViewStates.Gone;


                Button SendSMS = FindViewById<Button>(Resource.Id.btnSend);


                SendSMS.Visibility = ViewStates.Gone;


                LinearLayout TempLayout1 = FindViewById<LinearLayout>(Resource.Id.LebelSection);

                TempLayout1.Visibility = ViewStates.Gone;


                LinearLayout Hs = FindViewById<LinearLayout>(Resource.Id.HeaderSection);
                Hs.Visibility = ViewStates.Gone;



                LinearLayout HsOfTableLayout = FindViewById<LinearLayout>(Resource.Id.HeaderSectionOfTableLayout);
                HsOfTableLayout.Visibility = ViewStates.Gone;



                // The width is taken in raw pixels from the default display. The cast requires
                // lvName's parent to be a LinearLayout.
                Android.Views.Display display = this.WindowManager.DefaultDisplay;
                Android.Util.DisplayMetrics metrics = new Android.Util.DisplayMetrics();
                display.GetMetrics(metrics);
                int width = metrics.WidthPixels;

                LinearLayout.LayoutParams param = (LinearLayout.LayoutParams)lvName.LayoutParameters;
                param.Width = width;
                lvName.LayoutParameters = param;


            }
            catch
            {
                Hide();

                Spinner spinner = (Spinner)FindViewById(Resource.Id.spinnerDatabaseSelect);
                ShowComboBox4DatabaseSelection();
                spinner.Visibility = ViewStates.Visible;


                // The notice is skipped during OnCreate (AppLoaded false) and while one is already
                // open. Its OK button clears AlertDialogShowing so it can be shown again later.
                if (AlertDialogShowing==false && AppLoaded==true)
                {
                    AlertDialog.Builder alert = new AlertDialog.Builder(this);
                    alert.SetPositiveButton("OK", (sender1, args) =>
                    {

                        AlertDialogShowing = false;


                    }).SetMessage("In order to view your data with the changed password, you must create new data file from PC, making sure you keep the same password in the PC version of Pocket Tally before generating the data.\n\nYou must delete all existing data in mobile and replace them with the new data files generated with the new password.").SetTitle("Attention").Show();
                    AlertDialogShowing = true;
                }
            }






        }


        /// <summary>
        /// Opens the detail view for a ledger handed in from another screen. The title layout is
        /// made visible before Fill_ListView_Detail runs, so that method can hide it again when
        /// there are no records. All headers, totals and table rows are then shown whatever was
        /// found.
        /// </summary>
        private void LedgerDetailShowKaro(string LedgerNameFromOutstanding)
        {

            lvNameShowing = false;
            lvDetailShowing = true;

            TextView TempText = FindViewById<TextView>(Resource.Id.txtLedgerName);


            LinearLayout TempLayout = FindViewById<LinearLayout>(Resource.Id.Title);

            TempLayout.Visibility = ViewStates.Visible;

            // Trimmed so it matches the name as the detail adapter looks it up, and as
            // ListViewName_ItemClick stores it.
            CurrentLedger = LedgerNameFromOutstanding.Trim();

            Fill_ListView_Detail(CurrentLedger);



            TempText.Text = CurrentLedger;

            Button SendSMS = FindViewById<Button>(Resource.Id.btnSend);


            SendSMS.Visibility = ViewStates.Visible;


            TextView TxtArrow = FindViewById<TextView>(Resource.Id.TxtArrow);
            TxtArrow.SetBackgroundResource(Resource.Drawable.MyTextViewShape3);
            TxtArrow.Text = "<<  Swipe for more details  >>";




            LinearLayout TempLayout1 = FindViewById<LinearLayout>(Resource.Id.LebelSection);

            TempLayout1.Visibility = ViewStates.Visible;


            LinearLayout Hs = FindViewById<LinearLayout>(Resource.Id.HeaderSection);
            Hs.Visibility = ViewStates.Visible;



            LinearLayout HsOfTableLayout = FindViewById<LinearLayout>(Resource.Id.HeaderSectionOfTableLayout);
            HsOfTableLayout.Visibility = ViewStates.Visible;

            TextView TxtDate = FindViewById<TextView>(Resource.Id.txtTotHeaderDate);
            TxtDate.Visibility = ViewStates.Visible;
            TextView TxtParticulars = FindViewById<TextView>(Resource.Id.txtTotHeaderParticulars);
            TxtParticulars.Visibility = ViewStates.Visible;
            TextView TxtType = FindViewById<TextView>(Resource.Id.txtTotHeaderType);
            TxtType.Visibility = ViewStates.Visible;
            TextView TxtNumber = FindViewById<TextView>(Resource.Id.txtTotHeaderNumber);
            TxtNumber.Visibility = ViewStates.Visible;
            TextView TxtDebit = FindViewById<TextView>(Resource.Id.txtTotHeaderDebit);
            TxtDebit.Visibility = ViewStates.Visible;
            TextView TxtCredit = FindViewById<TextView>(Resource.Id.txtTotHeaderCredit);
            TxtCredit.Visibility = ViewStates.Visible;

            TempText.Visibility = ViewStates.Visible;

            TextView TempText1 = FindViewById<TextView>(Resource.Id.txtTotDebit);
            TempText1.Visibility = ViewStates.Visible;


            TextView TempText2 = FindViewById<TextView>(Resource.Id.txtTotCredit);
            TempText2.Visibility = ViewStates.Visible;

            TextView TempText3 = FindViewById<TextView>(Resource.Id.txtBalance);
            TempText3.Visibility = ViewStates.Visible;

            TableRow tr1 = FindViewById<TableRow>(Resource.Id.tableRow1);
            tr1.Visibility = ViewStates.Visible;

            TableRow tr2 = FindViewById<TableRow>(Resource.Id.tableRow0);
            tr2.Visibility = ViewStates.Visible;

            TableRow tr3 = FindViewById<TableRow>(Resource.Id.tableRow2);
            tr3.Visibility = ViewStates.Visible;
        }


        /// <summary>
        /// Loads the entries of one ledger, with no date filter, into lvDetail and fills in the
        /// totals. The flags switch to detail mode before the adapter is built. With no records the
        /// list is left as it was and the balance reads NIL. Exceptions are swallowed silently.
        /// </summary>
        protected void Fill_ListView_Detail(string sValue)
        {

            try
            {
                lvNameShowing = false;
                lvDetailShowing = true;

                listAdapterLedger = new ListAdapterLedger(this, PathWithDataBaseName, sValue, "", DatabasePassword);



                // ReturnRecordsFound answers with the text "true", not a bool.
                if (listAdapterLedger.ReturnRecordsFound() == "true")
                {
                    TextView TxtArrow = FindViewById<TextView>(Resource.Id.TxtArrow);
                    TxtArrow.SetBackgroundResource(Resource.Drawable.MyTextViewShape3);
                    TxtArrow.Text = "<<  Swipe for more details  >>";


                    Button SendSMS = FindViewById<Button>(Resource.Id.btnSend);


                    SendSMS.Visibility = ViewStates.Visible;


                    LinearLayout TempLayout1 = FindViewById<LinearLayout>(Resource.Id.LebelSection);

                    TempLayout1.Visibility = ViewStates.Visible;


                    LinearLayout Hs = FindViewById<LinearLayout>(Resource.Id.HeaderSection);
                    Hs.Visibility = ViewStates.Visible;



                    LinearLayout HsOfTableLayout = FindViewById<LinearLayout>(Resource.Id.HeaderSectionOfTableLayout);
                    HsOfTableLayout.Visibility = ViewStates.Visible;


                    lvDetail = FindViewById<ListView>(Resource.Id.lvDetail);

                    lvDetail.Adapter = listAdapterLedger;

                    TextView TempText = FindViewById<TextView>(Resource.Id.txtTotDebit);
                    TempText.Text = "Dr. " + listAdapterLedger.ReturnTotalDebit();

                    TextView TempText2 = FindViewById<TextView>(Resource.Id.txtTotCredit);
                    TempText2.Text = "Cr. " + listAdapterLedger.ReturnTotalCredit();


                    TextView TempText3 = FindViewById<TextView>(Resource.Id.txtBalance);

                    // The sign of the balance text picks the side. For example, "-1500.00" shows
                    // "Cr.Balance 1500.00" and "1500.00" shows "Dr.Balance 1500.00". An empty
                    // balance leaves the previous text in place.
                    if (listAdapterLedger.ReturnBalance().Length > 0)
                    {
                        if (listAdapterLedger.ReturnBalance().Substring(0, 1) == "-")
                        {
                            TempText3.Text = "Cr.Balance " + listAdapterLedger.ReturnBalance().Substring(1);
                        }
                        else
                        {
                            TempText3.Text = "Dr.Balance " + listAdapterLedger.ReturnBalance();
                        }
                    }


                    FindText = FindViewById<EditText>(Resource.Id.edtFindText);


                    // Clearing the search box fires OnTextChange with empty text, which is
                    // ignored, so this does not switch back to the name list.
                    FindText.Text = "";


                    lvName = FindViewById<ListView>(Resource.Id.lvName);

                    if (lvName.Visibility == ViewStates.Visible)
                    {
                        lvName.Visibility = ViewStates.Gone;
                    }

                    if (lvDetail.Visibility == ViewStates.Gone)
                    {
                        lvDetail.Visibility = ViewStates.Visible;
                    }

                    LinearLayout TempLayout3 = FindViewById<LinearLayout>(Resource.Id.Title);

                    TempLayout3.Visibility = ViewStates.Visible;

                }
                else
                {
                    // No entries: the title is hidden and the totals are blanked. lvDetail keeps
                    // its old adapter.
                    LinearLayout TempLayout = FindViewById<LinearLayout>(Resource.Id.Title);
                    TempLayout.Visibility = ViewStates.Gone;


                    TextView TempText = FindViewById<TextView>(Resource.Id.txtTotDebit);
                    TempText.Text = "";

                    TextView TempText2 = FindViewById<TextView>(Resource.Id.txtTotCredit);
                    TempText2.Text = "";


                    TextView TempText3 = FindViewById<TextView>(Resource.Id.txtBalance);
                    TempText3.Text = "Account Balance : NIL";
                }
            }
            catch
            {


            }
        }








        /// <summary>
        /// Filters the name list as the user types. Empty or blank text is ignored, so clearing the
        /// box leaves the list unchanged. Otherwise the names are reloaded with the text as the
        /// filter value, and the title and table rows are hidden. The horizontal scroll view is
        /// then scrolled, using its Left offset as the vertical coordinate.
        /// </summary>
        public void OnTextChange(object sender, EventArgs e)
        {

            ValueFromFindText = FindText.Text.Trim();

            if (ValueFromFindText != "")
            {

                // A set ClearButtonClicked swallows exactly one change and is then reset.
                if (ClearButtonClicked == false)
                {
                    if (FindText.Text.Trim() != "")
                    {
                        Fill_ListView_Name("Name", ValueFromFindText);
                    }



                    LinearLayout TempLayout3 = FindViewById<LinearLayout>(Resource.Id.Title);

                    TempLayout3.Visibility = ViewStates.Gone;

                    TableRow tr1 = FindViewById<TableRow>(Resource.Id.tableRow1);
                    tr1.Visibility = ViewStates.Gone;

                    TableRow tr2 = FindViewById<TableRow>(Resource.Id.tableRow0);
                    tr2.Visibility = ViewStates.Gone;

                    TableRow tr3 = FindViewById<TableRow>(Resource.Id.tableRow2);
                    tr3.Visibility = ViewStates.Gone;


                    HorizontalScrollView HSV = FindViewById<HorizontalScrollView>(Resource.Id.horizontalScrollView1);

                    int currentScroll = HSV.Left;

                    HSV.ScrollTo(x, currentScroll);

                }
                else
                {
                    ClearButtonClicked = false;
                }
            }
        }

        /// <summary>
        /// Leaving the password prompt closes the activity, so the data is never shown.
        /// </summary>
        private void CancelClickedOnPassword(object sender, DialogClickEventArgs dialogClickEventArgs)
        {
            this.Finish();


        }


        /// <summary>
        /// Checks the startup password. Empty input closes the activity. Entering the stored
        /// password reversed erases every .ajm database and recreates the demo. A correct entry
        /// resets the attempt counter and marks the password as checked. A wrong one raises the
        /// counter and closes the activity; once the counter has reached 3, the next wrong entry
        /// erases the databases instead.
        /// </summary>
        private void OkClickedOnPassword(object sender, DialogClickEventArgs dialogClickEventArgs)
        {
            AlertDialog alertDialog = sender as AlertDialog;
            ISharedPreferences preferences = GetSharedPreferences("PockeTally.Main", FileCreationMode.Private);


           
            EncryptDecrypt encryptDecrypt = new EncryptDecrypt();

            if (alertDialog != null)
            {
                EditText Password = alertDialog.FindViewById(Resource.Id.txtPassword) as EditText;

                if (Password.Text.Length > 0)
                {
                    if (Password != null)

                    {
                        string sPassword = "";
                        try
                        {
                            sPassword = preferences.GetString("Password", "");
                            sPassword = encryptDecrypt.DecryptWithByteArray(sPassword);
                        }
                        catch
                        {

                        }

                        // Reversal keeps the length, so this length test only skips the reversed
                        // comparison when the lengths differ. A palindrome password would match
                        // here even when typed correctly; OkClickedOnChangePassword refuses
                        // palindromes as new passwords.
                        if (sPassword.Length == Password.Text.Length)
                        {
                            if (sPassword == ReverseString(Password.Text))
                            {
                                DatabaseEraseKaro();
                                DemoDatabaseCreateKaro();

                            }
                        }

                        // The counter is stored encrypted. The default is the encrypted "0", so a
                        // missing key reads as 0 attempts.
                        int intAttemptNumber = System.Convert.ToInt32(encryptDecrypt.DecryptWithByteArray(preferences.GetString("Attempt", encryptDecrypt.EncryptWithByteArray("0"))));

                        ISharedPreferencesEditor editor = preferences.Edit();

                        // Compared exactly as typed, without trimming, against the decrypted
                        // stored password.
                        if (sPassword == Password.Text)
                        {

                            editor.PutString("Attempt", encryptDecrypt.EncryptWithByteArray("0"));
                            editor.Commit();

                            PassCheckedOnce = "Pass Checked";
                        }
                        else
                        {
                            // Trace: counter 0, first wrong entry stores 1, then 2, then 3. The
                            // fourth consecutive wrong entry sees 3 and erases. The counter is not
                            // reset by the erase, so every later wrong entry erases again.
                            if (intAttemptNumber <= 2)
                            {
                                //Increment Attenamt number
                                editor.PutString("Attempt", encryptDecrypt.EncryptWithByteArray(Convert.ToString(intAttemptNumber + 1)));
                                editor.Commit();
                            }
                            else
                            {

                                DatabaseEraseKaro();
                                DemoDatabaseCreateKaro();


                            }







                            // Every wrong entry ends the activity, so each new try needs a
                            // relaunch.
                            this.Finish();
                        }


                    }
                    else
                    {
                        this.Finish();
                    }
                }
                else
                {
                    this.Finish();
                }

            }
            else
            {
                this.Finish();
            }
        }

        /// <summary>
        /// Reverses the UTF-16 characters, for example "abc1" gives "1cba". It is used to recognise
        /// the reversed password and to reject palindromes.
        /// </summary>
        public string ReverseString(string value)
        {
            char[] chararray = value.ToCharArray();
            Array.Reverse(chararray);
            return new string(chararray);
        }

        /// <summary>
        /// Walks the tree under dir depth first and deletes files whose name ends in ".ajm"
        /// (case-sensitive) and is longer than four characters, so a bare ".ajm" is kept. Paths
        /// containing thumbnail folders, app data folders or two messaging media folders are
        /// skipped, matched without regard to case. The count goes into the FileCounter field, so
        /// callers reset it first; the recursive calls' return values are not needed.
        /// </summary>
        public int DeleteFile(File dir)
        {


            string sExtension=".ajm";
            // ListFiles returns null when dir cannot be listed; the null check below then skips
            // it, and it counts as zero files.
            File[] files = dir.ListFiles();

            if (files != null)
            {
                for (int j = 0; j < files.Length; j++)
                {
                    if (files[j].AbsolutePath.ToUpper().Contains(".THUMBNAILS") == false & files[j].AbsolutePath.ToUpper().Contains("ANDROID/DATA/COM.") == false & files[j].AbsolutePath.ToUpper().Contains("/WHATSAPP/MEDIA/") == false & files[j].AbsolutePath.ToUpper().Contains("/HIKE/MEDIA/") == false)
                        {
                           
                            if (files[j].IsDirectory)
                        {
                            DeleteFile(files[j]);
                        }
                        else if (files[j].Name.EndsWith(sExtension) & files[j].Name.Length > 4)
                        {
                            try
                            {
                                System.IO.File.Delete(files[j].AbsolutePath);


                                FileCounter += 1;

                                // One toast per file, so a large delete shows a long queue of
                                // toasts.
                                Toast.MakeText(this, "Deleted " + files[j].AbsolutePath, ToastLength.Short).Show();

                            }
                            catch
                            {
                                Toast.MakeText(this, "Problem occurred on deleting " +  files[j].Name, ToastLength.Long).Show();
                            }



                        }
                    }
                }
            }




            return FileCounter;
        }



        /// <summary>
        /// Removes the DatabasePath file from the personal folder and starts the app's launch
        /// intent with this activity's intent flags. If the file is missing, or deleting it throws,
        /// nothing is started.
        /// </summary>
        private void ResetDataPathKeLiyePathWalaFileDeleteKaro()
        {
           
                string OpenPathIn = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "DatabasePath");



                if (System.IO.File.Exists(OpenPathIn))
                {
                    try
                    {
                        System.IO.File.Delete(OpenPathIn);


                        Intent mStartActivity = base.BaseContext.PackageManager.GetLaunchIntentForPackage(base.BaseContext.PackageName);
                    

                         mStartActivity.AddFlags(this.Intent.Flags);
                        this.StartActivity(mStartActivity);

                    }
                    catch
                    {

                    }
                }
        }









        /// <summary>
        /// Erases the databases in the data folder: it closes the field connection, truncates every
        /// top-level .ajm file to zero bytes, then deletes the .ajm files from the whole folder
        /// tree with DeleteFile. Nothing happens when the top level holds no .ajm file. Callers run
        /// DemoDatabaseCreateKaro afterwards so a demo file exists again.
        /// </summary>
        private void DatabaseEraseKaro()
        {
            try
            {
                if (dbConnection.State == ConnectionState.Open)
                {
                    dbConnection.Close();
                }
            }
            catch
            {

            }


          

            int filesCounter = System.IO.Directory.GetFiles(PathOfDataBase, "*.ajm", System.IO.SearchOption.TopDirectoryOnly).Length;

            if (filesCounter > 0)
            {
                System.IO.DirectoryInfo directory = new System.IO.DirectoryInfo(PathOfDataBase);

                foreach (var fileInfo in directory.GetFiles("*.ajm"))
                {
                   

                    try
                    {
                        // CreateText on an existing file empties it, so the data is gone even if
                        // the later delete fails. ShowComboBox4DatabaseSelection removes any
                        // zero-length file left behind.
                        System.IO.StreamWriter sr = System.IO.File.CreateText(PathOfDataBase + fileInfo.Name);

                      
                        sr.Close();
                       
                     
                    }
                    catch
                    {
                        MessageBox("Some problem occurred on erasing files.");
                    }

                }


                try
                {
                    File dir = new File(PathOfDataBase);
                    // FileCounter is reset because DeleteFile accumulates into it.
                    FileCounter = 0;
                    FileCounter = DeleteFile(dir);

                    MessageBox("All the " + FileCounter.ToString() + " files has been deleted successfully.");

                }
                catch
                {
                    MessageBox("Some problem occurred on deleting files.");
                }
            }
        }







        /// <summary>
        /// Copies the Demo.ajm asset into PathOfDataBase in 1 KB chunks. Any failure is swallowed
        /// and leaves no demo, or only part of one.
        /// </summary>
        public void DemoDatabaseCreateKaro()
        {
           



            try
            {

               
               string newFile = PathOfDataBase + "Demo.ajm";

                // The old file must be deleted first: FileMode.OpenOrCreate does not truncate, so
                // a larger old file would keep its tail beyond the copied bytes.
                if (System.IO.File.Exists(newFile))
                {
                    System.IO.File.Delete(newFile);
                }


                System.IO.Stream input = this.Assets.Open("Demo.ajm");
                System.IO.Stream output = new System.IO.FileStream(newFile, System.IO.FileMode.OpenOrCreate);
                // Transfer bytes from the input file to the output file
                byte[] buffer = new byte[1024];
                int bytesRead;



                while ((bytesRead = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    output.Write(buffer, 0, bytesRead);
                }

            


                output.Flush();
                output.Close();
                input.Close();


            }
            catch
            {

            }
            

        }

        /// <summary>
        /// Turns protection on when the typed password, untrimmed, equals the stored one. It saves
        /// UserChoice as password + "True", in the form OnCreate later parses by stripping the
        /// password's length.
        /// </summary>
        private void EnableClickedOnPasswordChoice(object sender, DialogClickEventArgs dialogClickEventArgs)
        {
            AlertDialog alertDialog = sender as AlertDialog;

            if (alertDialog != null)
            {
                EditText Password = alertDialog.FindViewById(Resource.Id.txtPassword) as EditText;

                if (Password != null)

                {
                    string sPassword = "";
                    try
                    {
                        ISharedPreferences preferences = GetSharedPreferences("PockeTally.Main", FileCreationMode.Private);
                        sPassword = preferences.GetString("Password", "");
                        EncryptDecrypt encryptDecrypt = new EncryptDecrypt();
                        sPassword = encryptDecrypt.DecryptWithByteArray(sPassword);
                    }
                    catch
                    {

                    }

                    if (sPassword == Password.Text)
                    {


                        ISharedPreferences preferences = GetSharedPreferences("PockeTally.Main", FileCreationMode.Private);
                        ISharedPreferencesEditor editor = preferences.Edit();
                        EncryptDecrypt encryptDecrypt = new EncryptDecrypt();
                        editor.PutString("UserChoice", encryptDecrypt.EncryptWithByteArray(Password.Text+"True"));
                        editor.Commit();


                        SafetySystem = true;

                        MessageBox("Security System Enabled");
              
                    }
                    else
                    {
                        MessageBox("Incorrect Password!");
                    }
                }
            }

        }

        /// <summary>
        /// Same check as enabling, but it saves password + "False", so OnCreate leaves SafetySystem
        /// off on the next start.
        /// </summary>
        private void DisableClickedOnPasswordChoice(object sender, DialogClickEventArgs dialogClickEventArgs)
        {
            AlertDialog alertDialog = sender as AlertDialog;

            if (alertDialog != null)
            {
                EditText Password = alertDialog.FindViewById(Resource.Id.txtPassword) as EditText;

                if (Password != null)

                {
                    string sPassword = "";
                    try
                    {
                        ISharedPreferences preferences = GetSharedPreferences("PockeTally.Main", FileCreationMode.Private);
                        sPassword = preferences.GetString("Password", "");
                        EncryptDecrypt encryptDecrypt = new EncryptDecrypt();
                        sPassword = encryptDecrypt.DecryptWithByteArray(sPassword);
                    }
                    catch
                    {

                    }

                    if (sPassword == Password.Text)
                    {


                        ISharedPreferences preferences = GetSharedPreferences("PockeTally.Main", FileCreationMode.Private);
                        ISharedPreferencesEditor editor = preferences.Edit();
                        EncryptDecrypt encryptDecrypt = new EncryptDecrypt();
                        editor.PutString("UserChoice", encryptDecrypt.EncryptWithByteArray(Password.Text + "False"));
                        editor.Commit();


                        SafetySystem = false;

                        MessageBox("Security System Disabled");


                    }
                    else
                    {
                        MessageBox("Incorrect Password!");
                    }
                }
            }

        }

        //// ON CHANGE PASSWORD
        private void OkClickedOnChangePassword(object sender, DialogClickEventArgs dialogClickEventArgs)
        {

            // Changes the stored password. Both fields empty: return with no message. Wrong
            // current password, trimmed: toast. A new password that reads the same reversed is
            // refused, so it can never collide with the reversed password that erases data in
            // OkClickedOnPassword. On success, Password and UserChoice (new + "True") are saved,
            // so protection is enabled. The app then asks to exit.
            EncryptDecrypt encryptDecrypt = new EncryptDecrypt();


            string sPassword = "";
            try
            {
                ISharedPreferences preferences = GetSharedPreferences("PockeTally.Main", FileCreationMode.Private);
                sPassword = preferences.GetString("Password", "");
                sPassword = encryptDecrypt.DecryptWithByteArray(sPassword);
            }
            catch
            {

            }


            AlertDialog alertDialog = sender as AlertDialog;



            if (alertDialog != null)
            {


                EditText EditPassword = alertDialog.FindViewById(Resource.Id.txtPassword) as EditText;
             

             

                EditText EditNewPassword= alertDialog.FindViewById(Resource.Id.txtNewPassword) as EditText;


                if (EditPassword.Text == "" && EditNewPassword.Text=="")
                {
                    return;
                }


             
                if (sPassword != EditPassword.Text.Trim())
                { 
                    MessageBox("Incorrect Password!");
                    return;
                }


                // For example, "abba" is refused and "abcd" accepted. An empty new password is
                // also refused here, because "" reversed is still "".
                if (ReverseString(EditNewPassword.Text.Trim()) != EditNewPassword.Text.Trim())
                {

                    if (null != EditPassword && null != EditNewPassword)
                    {
                        if (sPassword == EditPassword.Text.Trim())
                        {
                            ISharedPreferences preferences2 = GetSharedPreferences("PockeTally.Main", FileCreationMode.Private);
                            ISharedPreferencesEditor editor = preferences2.Edit();
                          
                          
                            editor.PutString("Password", encryptDecrypt.EncryptWithByteArray(EditNewPassword.Text.Trim()));
                            // Changing the password also switches protection on, because the saved
                            // choice always ends in "True".
                            editor.PutString("UserChoice", encryptDecrypt.EncryptWithByteArray(EditNewPassword.Text.Trim()+"True"));
                            editor.Commit();

                            // Takes effect in this session at once, but the existing database
                            // files stay encrypted with their old key; the notice shown in
                            // Fill_ListView_Name covers that case.
                            DatabasePassword = EditNewPassword.Text.Trim();



                     AlertDialog.Builder alert = new AlertDialog.Builder(this);
                     alert.SetPositiveButton("OK", (sender1, args) =>
                     {


                         this.Finish();


                     }).SetMessage("Your password was saved as " + EditNewPassword.Text.Trim()+"\n\nAfter you press 'OK', the application will exit.\nRestart Pocket Tally with the new database.").SetTitle("Attention").Show();







                 }
                        else
                        {
                            MessageBox("Incorrect Password!");
                        }

                    }
                    else
                    {
                        MessageBox("Incorrect Password!");
                    }
                }
                else
                {
                    MessageBox("Symmetrical words are not allowed.");
                }
            }
            else
            {
                MessageBox("A problem occurred while password changing.");
            }

          

        }

        /// <summary>
        /// Cancel only closes the dialog.
        /// </summary>
        private void CancelClickedOnChangePassword(object sender, DialogClickEventArgs dialogClickEventArgs)
        {

        }







        /// <summary>
        /// Fills the spinner with the databases in the data folder. Zero-length .ajm files are
        /// deleted first. Position 0 holds a prompt and each later position holds a file name
        /// without its extension, for example "Shop.ajm" becomes "Shop". With no files, a toast
        /// asks for data to be copied over. Exceptions, such as a missing folder, are swallowed.
        /// </summary>
        private void ShowComboBox4DatabaseSelection()
        {
            try
            {
                SupportActionBar.Title = "Pocket Tally";

               

                System.IO.DirectoryInfo directory = new System.IO.DirectoryInfo(PathOfDataBase);

                Java.IO.File checkerFile;

                // The "*?" pattern requires at least one character before ".ajm".
                foreach (var fileInfo in directory.GetFiles("*?.ajm"))
                {
                    checkerFile = new Java.IO.File(PathOfDataBase + fileInfo.Name);

                    if (checkerFile.Length()==0)
                    {
                        try
                        {
                            checkerFile.Delete();
                        }
                        catch
                        {

                        }
                    }
                
               

                }
                // Counted after the empty files are removed, so the array has room for the prompt
                // plus every remaining file.
                int filesCounter = System.IO.Directory.GetFiles(PathOfDataBase,"*?.ajm", System.IO.SearchOption.TopDirectoryOnly).Length;
            
                if (filesCounter > 0)
                {



                    directory = new System.IO.DirectoryInfo(PathOfDataBase);

                    string[] sDir = new string[filesCounter + 1];

                    sDir[0] = "Click to select a company.";

                    int i = 1;

                    foreach (var fileInfo in directory.GetFiles("*?.ajm"))
                    {

                        // Removes the four-character ".ajm" so spinner_ItemSelected can append it
                        // back.
                        sDir[i] = fileInfo.Name.Substring(0, fileInfo.Name.Length - 4);
                        i = i + 1;
                    }





                    var adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerItem, sDir);
                    adapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                    Spinner spinner = FindViewById<Spinner>(Resource.Id.spinnerDatabaseSelect);
                    spinner.Adapter = adapter;
                    // Each call adds another subscription to the spinner's event.
                    spinner.ItemSelected += spinner_ItemSelected;
                }
                else
                {
                    MessageBox("First transfer the generated data from pc to your mobile and then try again.");

      


                }


                InputMethodManager imm = (InputMethodManager)GetSystemService(Context.InputMethodService);
                imm.HideSoftInputFromWindow(FindText.WindowToken, HideSoftInputFlags.None);
            }
            catch
            { }
        }


        /// <summary>
        /// Opens the database picked in the spinner. Choosing the prompt, including the automatic
        /// selection of position 0 when the adapter is set, only resets the selection. A real name
        /// sets the path, records the name through StorePathofDatabase, clears the detail list,
        /// shows the name list and puts the name in the title. Exceptions are swallowed.
        /// </summary>
        private void spinner_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            TextView TxtArrow = FindViewById<TextView>(Resource.Id.TxtArrow);
            TxtArrow.Text = "";



            Spinner spinner = (Spinner)sender;

            // Formatting with "{0}" turns the selected item into its text.
            string DataBaseName = string.Format("{0}", spinner.GetItemAtPosition(e.Position));



            if (DataBaseName != "Click to select a company." && DataBaseName.Trim() != "")
            {
                PathWithDataBaseName = PathOfDataBase + DataBaseName + ".ajm";


                try
                {


                    HorizontalScrollView HSV = FindViewById<HorizontalScrollView>(Resource.Id.horizontalScrollView1);

                    HSV.Visibility = ViewStates.Visible;


                    lvDetail = FindViewById<ListView>(Resource.Id.lvDetail);
                    // Detaching the adapter drops the previous database's entries before the new
                    // name list is loaded.
                    lvDetail.Adapter = null;


                    StorePathofDatabase spod = new StorePathofDatabase();
                    spod.EditDatabaseName(DataBaseName);

                    Show();

                    spinner.Visibility = ViewStates.Gone;

                    Fill_ListView_Name("Name", "");

                    SupportActionBar.Title = DataBaseName;
                }

                catch
                {
                }
            }
            else
            {
                spinner.SetSelection(0);
            }
        }


        /// <summary>
        /// Hides everything that belongs to the detail view: table rows, column headers, title and
        /// totals. LedgerDetailShowKaro and ListViewName_ItemClick make the same views visible
        /// again.
        /// </summary>
        public void ControlsKoHideKaro()
        {
            TableRow tr1 = FindViewById<TableRow>(Resource.Id.tableRow1);
            tr1.Visibility = ViewStates.Gone;

            TableRow tr2 = FindViewById<TableRow>(Resource.Id.tableRow0);
            tr2.Visibility = ViewStates.Gone;

            TableRow tr3 = FindViewById<TableRow>(Resource.Id.tableRow2);
            tr3.Visibility = ViewStates.Gone;

         

            TextView TempText = FindViewById<TextView>(Resource.Id.txtTotHeaderDate);
            TempText.Visibility = ViewStates.Gone;
            TextView TempText1 = FindViewById<TextView>(Resource.Id.txtTotHeaderParticulars);
            TempText1.Visibility = ViewStates.Gone;
            TextView TempText2 = FindViewById<TextView>(Resource.Id.txtTotHeaderType);
            TempText2.Visibility = ViewStates.Gone;
            TextView TempText3 = FindViewById<TextView>(Resource.Id.txtTotHeaderNumber);
            TempText3.Visibility = ViewStates.Gone;
            TextView TempText4 = FindViewById<TextView>(Resource.Id.txtTotHeaderDebit);
            TempText4.Visibility = ViewStates.Gone;
            TextView TempText5 = FindViewById<TextView>(Resource.Id.txtTotHeaderCredit);
            TempText5.Visibility = ViewStates.Gone;

            LinearLayout TempLayout = FindViewById<LinearLayout>(Resource.Id.Title);

            TempLayout.Visibility = ViewStates.Gone;


            TextView TempText6 = FindViewById<TextView>(Resource.Id.txtLedgerName);
            TempText6.Visibility = ViewStates.Gone;
            TextView TempText7 = FindViewById<TextView>(Resource.Id.txtTotDebit);
            TempText7.Visibility = ViewStates.Gone;
            TextView TempText8 = FindViewById<TextView>(Resource.Id.txtTotCredit);
            TempText8.Visibility = ViewStates.Gone;
            TextView TempText9 = FindViewById<TextView>(Resource.Id.txtBalance);
            TempText9.Visibility = ViewStates.Gone;

        }



        /// <summary>
        /// Counterpart of Show: hides the whole table of lists and totals.
        /// </summary>
        public void Hide()
        {
            TableLayout vw = FindViewById<TableLayout>(Resource.Id.tableLayout1);
            vw.Visibility = ViewStates.Gone;

        }










        /// <summary>
        /// Points PathWithDataBaseName at the database named in the intent. When the extra was
        /// absent, or never read in demo mode, the field is null and the path set earlier is kept.
        /// </summary>
        private void Get_DatabaseNameFromSetting()
        {
            try
            {

                if (DatabaseNameFromSetting != null)
                {
                    PathWithDataBaseName = PathOfDataBase + DatabaseNameFromSetting + ".ajm";





                }
            }
            catch
            {
            }

        }


        /// <summary>
        /// Opens the tapped ledger. The name is read from the row's Text view and trimmed, its
        /// entries are loaded, the keyboard is hidden, and every detail header, total and row is
        /// shown even when the ledger has no entries. Exceptions are swallowed.
        /// </summary>
        private void ListViewName_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            //Get the textview from the desired layout position


            try
            {
                TextView TxtLedger1 = FindViewById<TextView>(Resource.Id.txtLedgerName);



                TextView TxtLedger = e.View.FindViewById<TextView>(Resource.Id.Text);

                CurrentLedger = TxtLedger.Text.Trim();





                Fill_ListView_Detail(CurrentLedger);

                InputMethodManager imm = (InputMethodManager)GetSystemService(Context.InputMethodService);
                imm.HideSoftInputFromWindow(FindText.WindowToken, HideSoftInputFlags.None);


                TxtLedger1.Text = CurrentLedger;


                TextView TempText = FindViewById<TextView>(Resource.Id.txtTotHeaderDate);
                TempText.Visibility = ViewStates.Visible;
                TextView TempText1 = FindViewById<TextView>(Resource.Id.txtTotHeaderParticulars);
                TempText1.Visibility = ViewStates.Visible;
                TextView TempText2 = FindViewById<TextView>(Resource.Id.txtTotHeaderType);
                TempText2.Visibility = ViewStates.Visible;
                TextView TempText3 = FindViewById<TextView>(Resource.Id.txtTotHeaderNumber);
                TempText3.Visibility = ViewStates.Visible;
                TextView TempText4 = FindViewById<TextView>(Resource.Id.txtTotHeaderDebit);
                TempText4.Visibility = ViewStates.Visible;
                TextView TempText5 = FindViewById<TextView>(Resource.Id.txtTotHeaderCredit);
                TempText5.Visibility = ViewStates.Visible;

                TextView TempText6 = FindViewById<TextView>(Resource.Id.txtLedgerName);
                TempText6.Visibility = ViewStates.Visible;

                TextView TempText7 = FindViewById<TextView>(Resource.Id.txtTotDebit);
                TempText7.Visibility = ViewStates.Visible;

                TextView TempText8 = FindViewById<TextView>(Resource.Id.txtTotCredit);
                TempText8.Visibility = ViewStates.Visible;

                TextView TempText9 = FindViewById<TextView>(Resource.Id.txtBalance);
                TempText9.Visibility = ViewStates.Visible;

                TableRow tr = FindViewById<TableRow>(Resource.Id.tableRow1);
                tr.Visibility = ViewStates.Visible;

                TableRow tr1 = FindViewById<TableRow>(Resource.Id.tableRow0);
                tr1.Visibility = ViewStates.Visible;

                TableRow tr2 = FindViewById<TableRow>(Resource.Id.tableRow2);
                tr2.Visibility = ViewStates.Visible;
            }
            catch
            {

            }
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted SQL literal, for example "it's"
        /// becomes "it''s". Null gives an empty string.
        /// </summary>
        public static string SQLFixup(string sql)
        {

            if (sql == null) return "";
            return sql.Replace("'", "''");
        }




        /// <summary>
        /// "Details" leads to DetailClicked and "From this date" to DateWiseClicked. Both use the
        /// voucher fields saved by ListView_Detail_ItemClick.
        /// </summary>
        private void ShowDetail_DateWise(string Msg)
        {
            AlertDialog.Builder alert = new AlertDialog.Builder(this);


            alert.SetPositiveButton("Details", DetailClicked);
            alert.SetNegativeButton("From this date", DateWiseClicked);



            alert.SetMessage(Msg);

            alert.Create();
            alert.Show();
        }




        /// <summary>
        /// Saves the tapped entry's voucher fields for the two dialog buttons and shows a summary.
        /// Entries with a null or empty MasterID stop with a toast, because DetailClicked looks up
        /// vouchers by that id.
        /// </summary>
        private void ListView_Detail_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {

            ListViewPosition = e.Position;
            GetSetLedger ledgerEntry = listAdapterLedger.GetItemAtPosition(ListViewPosition);

            if (ledgerEntry.MasterID != null)
            {
                sMasterId = ledgerEntry.MasterID;
            }
            else
            {
                sMasterId = "";
            }

            if (sMasterId == "")
            {
                MessageBox("Voucher details not found!");
                return;
            }

            sDate = ledgerEntry.sDate;
            sVoucherNumber = ledgerEntry.VoucherNum;


            VoucherTotalDebit = ledgerEntry.Debit;
            VoucherTotalCredit = ledgerEntry.Credit;


            string AmountHere;

            // The amount shown is the debit when it is above zero, otherwise the credit. For
            // example, Debit 0 and Credit 500 show "Amount: 500".
            if (VoucherTotalDebit > 0)
            {
                AmountHere = VoucherTotalDebit.ToString();
            }
            else
            {
                AmountHere = VoucherTotalCredit.ToString();
            }


                              




            ShowDetail_DateWise("Date: " + sDate + "\n\nAmount: " + AmountHere + "\n\nNumber: " + sVoucherNumber + "\n\nType: " + ledgerEntry.VoucherTyp);





        }


        /// <summary>
        /// Opens the current database with the password and decides which voucher screen to start.
        /// A count of 0 inventory lines opens VoucherDetail2. Any other count opens VoucherDetail
        /// with the summed debit and credit of those lines. The using declaration disposes the
        /// connection when the method returns.
        /// </summary>
        private void DetailClicked(object sender, DialogClickEventArgs dialogClickEventArgs)
        {


            using SqliteConnection dbconn = new SqliteConnection("Data Source = " + PathWithDataBaseName);
            // SQLCipher needs the key set before Open; otherwise the encrypted file cannot be
            // read.
            dbconn.SetPassword(DatabasePassword);
            dbconn.Open();
            SqliteCommand dbcmd = dbconn.CreateCommand();

            int iCountHere = 0;
            string Narration = "";

            // The first row of this UNION is read as the inventory-line count and any later row as
            // a narration. When several narrations exist, the last one read is kept.
            dbcmd.CommandText = "SELECT Count(StockItem) FROM VoucherTot2 WHERE MasterID = @MasterId And StockItem != '' Union SELECT Narration FROM VoucherTot2 WHERE MasterID = @MasterId And Narration != ''";
            dbcmd.Parameters.AddWithValue("@MasterId", sMasterId);



            SqliteDataReader myReader = dbcmd.ExecuteReader();



            if (myReader.HasRows)
            {
                bool countRead = false;
                while (myReader.Read())
                {
                    if (countRead == true)
                    {
                        Narration = myReader.GetString(0);
                    }

                    if (countRead == false)
                    {
                        iCountHere = myReader.GetInt16(0);
                        countRead = true;
                    }


                }
            }

            myReader.Dispose();



            // No inventory lines means the voucher has only ledger lines, so the simpler screen is
            // opened.
            if (iCountHere == 0)
            {
                Intent intent = new Intent();
                intent.SetClass(this, typeof(VoucherDetail2));
                intent.PutExtra("DatabasePassword", DatabasePassword);
                intent.PutExtra("PathWithDataBaseName", PathWithDataBaseName);
                intent.PutExtra("PathOfDataBase", PathOfDataBase);
                intent.PutExtra("CurrentLedger", CurrentLedger);
                intent.PutExtra("MasterId", sMasterId);
                intent.PutExtra("sDate", sDate);
                intent.PutExtra("sVoucherNumber", sVoucherNumber);

                intent.PutExtra("Narration", Narration);

                if (VoucherTotalDebit > 0)
                {
                    intent.PutExtra("VoucherAmount", Convert.ToString(VoucherTotalDebit));
                }
                else
                {
                    intent.PutExtra("VoucherAmount", Convert.ToString(VoucherTotalCredit));
                }




                StartActivity(intent);


            }
            else
            {

                string sSumDebitItem = "";
                string sSumCreditItem = "";



                // "G" is the general format, so the sums keep their natural number of decimals.
                string Fmt = "G";

                // The command is reused, so the @MasterId parameter bound above still applies.
                dbcmd.CommandText = "SELECT Sum(Debit),Sum(Credit) FROM VoucherTot2 WHERE MasterID = @MasterId And StockItem != ''";

                myReader = dbcmd.ExecuteReader();




                if (myReader.Read())
                {
             
                        // SUM yields NULL when no lines match. Because of the break, this while
                        // acts as a single check, and the sums stay empty strings in that case.
                        while (!myReader.IsDBNull(0))
                        {

                            sSumDebitItem = myReader.GetDecimal(0).ToString(Fmt);


                            sSumCreditItem = myReader.GetDecimal(1).ToString(Fmt);

                           break;
                    }
                }





                Intent intent = new Intent();
                intent.SetClass(this, typeof(VoucherDetail));
                intent.PutExtra("DatabasePassword", DatabasePassword);
                intent.PutExtra("PathWithDataBaseName", PathWithDataBaseName);
                intent.PutExtra("PathOfDataBase", PathOfDataBase);
                intent.PutExtra("CurrentLedger", CurrentLedger);
                intent.PutExtra("MasterId", sMasterId);
                intent.PutExtra("sDate", sDate);
                intent.PutExtra("sVoucherNumber", sVoucherNumber);
                intent.PutExtra("sSumDebitItem", sSumDebitItem);
                intent.PutExtra("sSumCreditItem", sSumCreditItem);
                intent.PutExtra("Narration", Narration);

                if (VoucherTotalDebit > 0)
                {
                    intent.PutExtra("VoucherAmount", Convert.ToString(VoucherTotalDebit));
                }
                else
                {
                    intent.PutExtra("VoucherAmount", Convert.ToString(VoucherTotalCredit));
                }




                StartActivity(intent);

            }
        }




        /// <summary>
        /// Reloads lvDetail with the same ledger, passing the tapped entry's date to the adapter
        /// for the "From this date" view. Only the two totals are updated, and without the "Dr."
        /// and "Cr." prefixes Fill_ListView_Detail adds. The balance text and the view flags are
        /// left as they were.
        /// </summary>
        private void DateWiseClicked(object sender, DialogClickEventArgs dialogClickEventArgs)
        {

            listAdapterLedger = new ListAdapterLedger(this, PathWithDataBaseName, CurrentLedger, sDate, DatabasePassword);



            lvDetail = FindViewById<ListView>(Resource.Id.lvDetail);

            lvDetail.Adapter = listAdapterLedger;

            TextView TempText = FindViewById<TextView>(Resource.Id.txtTotDebit);
            TempText.Text = listAdapterLedger.ReturnTotalDebit();

            TextView TempText2 = FindViewById<TextView>(Resource.Id.txtTotCredit);
            TempText2.Text = listAdapterLedger.ReturnTotalCredit();

        }

        /// <summary>
        /// A short toast that does not block; the caller carries on at once, so several calls in a
        /// row queue several toasts.
        /// </summary>
        public void MessageBox(string Message)
        {
            Toast.MakeText(this, Message, ToastLength.Short).Show();
        }

    }


}
