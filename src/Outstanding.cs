/*
 * Shows ledgers from an encrypted SQLCipher database in a sortable list and hands the chosen
 * ledger back to Main. OnCreate copies the database path, password and group parent from the
 * starting Intent into fields, wires the three sort toggles, then binds an adapter ordered by
 * ledger name ascending. Each toggle tap rebuilds the adapter through AscDesc with a new column
 * and direction. Leaving, by Back or by tapping a row, starts Main with SelectedLedger and
 * PassCheckedOnce and then finishes this activity.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using Android.Views;
using System;
using Mono.Data.Sqlcipher;

namespace PockeTally {
    [Activity (Label = "Outstanding")]			
    public class Outstanding : Activity {
        int ListViewPosition;
        ListView lv_Outstanding;
        /// <summary>
        /// Filled once from Intent extras in OnCreate; AscDesc reuses them for every rebuilt
        /// adapter.
        /// </summary>
        string PathWithDataBaseName, PathOfDataBase, DatabasePassword, SelectedLedger, GroupParent, PassCheckedOnce;
        ListAdapterOutstanding listAdapterOutstanding;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView (Resource.Layout.Outstanding);
            PassCheckedOnce = Intent.GetStringExtra ("PassCheckedOnce");
            DatabasePassword = Intent.GetStringExtra ("DatabasePassword");
            PathOfDataBase = Intent.GetStringExtra ("PathOfDataBase");
            PathWithDataBaseName = Intent.GetStringExtra ("PathWithDataBaseName");
            GroupParent = Intent.GetStringExtra ("Parent");
            var b_Back = FindViewById<TextView> (Resource.Id.YourGroupOutsLedgers);
            var b_Group = FindViewById<TextView> (Resource.Id.OutsLedgerIcon);
            var b_Outstanding = FindViewById<TextView> (Resource.Id.OutsGroupIcon);
            Arange_Name ();
            Arange_Credit ();
            Arange_Debit ();
            try {
                listAdapterOutstanding = new ListAdapterOutstanding (this, PathWithDataBaseName, "LedgerName", "Asc", DatabasePassword, GroupParent);
                lv_Outstanding = FindViewById<ListView> (Resource.Id.LedgerLV_Outstanding);
                lv_Outstanding.Adapter = listAdapterOutstanding;
            } catch {}
            lv_Outstanding.ItemClick += ListView_Outstanding_ItemClick;
        }

        public override void OnBackPressed ()
        {
            var intent = new Intent();
            intent.SetClass (this, typeof(Main));
            // Sends an empty SelectedLedger, unlike a row tap, which sends the tapped ledger's
            // name.
            intent.PutExtra ("SelectedLedger", "");
            intent.PutExtra ("PassCheckedOnce", PassCheckedOnce);
            base.StartActivity (intent);
            // Finish removes this activity so it is not left beneath the new Main.
            Finish ();
        }

        void ListView_Outstanding_ItemClick (object sender, AdapterView.ItemClickEventArgs e)
        {
            ListViewPosition = e.Position;
            GetSetOutstanding LVitems = listAdapterOutstanding.GetItemAtPosition (ListViewPosition);
            SelectedLedger = LVitems.LedgerName;
            var intent = new Intent();
            intent.SetClass (this, typeof(Main));
            // Trim drops surrounding whitespace from the stored name before it is passed on.
            intent.PutExtra ("SelectedLedger", SelectedLedger.Trim());
            intent.PutExtra ("PassCheckedOnce", PassCheckedOnce);
            StartActivity (intent);
            Finish ();
        }
        /// <summary>
        /// Replaces the adapter instead of re-sorting in place: a new ListAdapterOutstanding is
        /// built for the given column and direction, such as ("Credit", "Desc"), and set on the
        /// list.
        /// </summary>
        public void AscDesc(String Field, String AscOrDsc)
        {
            listAdapterOutstanding = new ListAdapterOutstanding (this, PathWithDataBaseName, Field, AscOrDsc, DatabasePassword, GroupParent);
            lv_Outstanding = FindViewById<ListView> (Resource.Id.LedgerLV_Outstanding);
            lv_Outstanding.Adapter = listAdapterOutstanding;
        }

        public void Arange_Debit()
        {
            var tb_Debit=FindViewById<ToggleButton>(Resource.Id.Outs_Debit_TB);
            // A ToggleButton flips Checked before Click runs, so the first tap here sorts debit
            // ascending and the next one descending.
            tb_Debit.Click += (a, b) => {
                if (tb_Debit.Checked)
                    AscDesc ("Debit", "Asc");
                else
                    AscDesc ("Debit", "Desc");
            };
        }
        public void Arange_Credit()
        {
            var tb_Credit = FindViewById<ToggleButton> (Resource.Id.Outs_Credit_TB);
            tb_Credit.Click += (a, b) => {
                if (tb_Credit.Checked)
                    AscDesc ("Credit", "Asc");
                else
                    AscDesc ("Credit", "Desc");
            };
        }

        public void Arange_Name()
        {
            var tb_LedgerName = FindViewById<ToggleButton> (Resource.Id.Outs_Name_TB);
            // Reversed relative to the debit and credit toggles, so the first tap, which checks
            // the button, turns the initial ascending name order into descending.
            tb_LedgerName.Click += (a, b) => {
                if (tb_LedgerName.Checked)
                    AscDesc ("LedgerName", "Desc");
                else
                    AscDesc ("LedgerName", "Asc");
            };
        }
        public void MessageBox(String Message)
        {
            Toast.MakeText(this, Message, ToastLength.Long).Show();
        }
    }
}
