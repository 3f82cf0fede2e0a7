/*
 * Two activities show the line items of one accounting voucher, read through list adapters from a
 * database whose path and password arrive as intent extras. VoucherDetail fills its list from
 * ListAdapterVoucherDetail, and its SMS button opens a chain of dialogs. Its "Send Text" choice
 * builds a plain-text bill from the adapter's items and hands it to the SMS activity. Its "Send
 * Image" choice leads to a second dialog, and both options there render all list rows into one
 * JPEG in the public DCIM directory before attaching that file to a send intent. VoucherDetail2
 * only loads ListAdapterVoucherDetail2 and the narration. In both activities a failed or empty
 * load shows a dialog whose OK button finishes the activity.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Net = Android.Net;
using System.IO;
using Java.IO;
using System.Collections.Generic;
using AlertDialog = Android.Support.V7.App.AlertDialog;
using Environment = System.Environment;
using File = Java.IO.File;

namespace PockeTally
{
    /// <summary>
    /// Full voucher view with sharing; the adapter also receives the amount and the debit and
    /// credit totals.
    /// </summary>
    [Activity(Label = "Voucher Details")]
    public class VoucherDetail : Activity
    {
        /// <summary>
        /// Database location and password come from the launching intent and are passed on
        /// unchanged to the adapter and to the SMS activity.
        /// </summary>
        private string PathWithDataBaseName;
        private string PathOfDataBase;
        private string CurrentLedger;
        private string DatabasePassword;
        /// <summary>
        /// Date, number, narration and amount are kept as fields because the dialog handlers use
        /// them after OnCreate has returned.
        /// </summary>
        private string sDate;
        private string sVoucherNumber;
        private string Narration;
        private string VoucherAmount;
        /// <summary>
        /// Set in Fill_ListView_VoucherDetail; both the text and image send paths read their rows
        /// from it.
        /// </summary>
        private ListAdapterVoucherDetail listAdapterVoucherDetail;
        /// <summary>
        /// Its Width sets the measured width of every row in the image export.
        /// </summary>
        private ListView lvDetail1;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView (Resource.Layout.VoucherDetail);

            lvDetail1 = FindViewById<ListView>(Resource.Id.listViewVoucherDetail);

            // All extras are read before the fill because Fill_ListView_VoucherDetail reads the
            // DatabasePassword field directly instead of taking it as a parameter.
            DatabasePassword = Intent.GetStringExtra("DatabasePassword");
            PathOfDataBase = Intent.GetStringExtra("PathOfDataBase");
            PathWithDataBaseName = Intent.GetStringExtra("PathWithDataBaseName");
            CurrentLedger = Intent.GetStringExtra("CurrentLedger");
            string MasterId = Intent.GetStringExtra("MasterId");
            VoucherAmount = Intent.GetStringExtra("VoucherAmount");
            sDate = Intent.GetStringExtra("sDate");
            sVoucherNumber = Intent.GetStringExtra("sVoucherNumber");

            // These totals go only to the adapter and are not stored on the activity.
            string sSumDebitItem = Intent.GetStringExtra("sSumDebitItem");
            string sSumCreditItem = Intent.GetStringExtra("sSumCreditItem");

            // Must be set before the fill, which copies it into the narration text view on
            // success.
            Narration = Intent.GetStringExtra("Narration");

            Fill_ListView_VoucherDetail(PathWithDataBaseName, CurrentLedger, MasterId, VoucherAmount, sSumDebitItem, sSumCreditItem);

            Button btnSMS = FindViewById<Button>(Resource.Id.btnSMS);
            // The button only opens the first choice dialog; nothing is sent until a dialog button
            // is pressed.
            btnSMS.Click += delegate
            {
                ShowAlertDialog("Send the Voucher details to your parties via SMS, Whatsapp or Email.");
            };
        }

        /// <summary>
        /// Positive button leads to the image path through a second dialog; negative builds and
        /// sends text.
        /// </summary>
        private void ShowAlertDialog(string Msg)
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(this);

            builder.SetTitle("Send voucher details!");
            builder.SetPositiveButton("Send Image", SendImageClicked);
            builder.SetNegativeButton("Send Text", SendTextClicked);
            builder.SetMessage(Msg);
            builder.Create();
            builder.Show();
        }

        /// <summary>
        /// Shown after "Send Image" to choose how the rendered picture is shared.
        /// </summary>
        private void ShowAlertDialog2(string Msg)
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(this);

            builder.SetTitle("Send voucher details!");
            builder.SetPositiveButton("Send WhatsApp", SendWhatsAppClicked);
            builder.SetNegativeButton("Send Email", SendEmailClicked);
            builder.SetMessage(Msg);
            builder.Create();
            builder.Show();
        }

        private void SendWhatsAppClicked(object sender, DialogClickEventArgs dialogClickEventArgs)
        {
            // The picture is rendered again on every send, so the attached DCIM file reflects the
            // list as it is now; the call writes the file before the intent is built.
            GetWholeListViewItemsToBitmap(lvDetail1, listAdapterVoucherDetail, CurrentLedger, sDate, sVoucherNumber);

            var newLine = Environment.NewLine;

            File myDir = Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDcim);
            // This path must match the one GetWholeListViewItemsToBitmap writes, since only the
            // file URI is attached.
            string path = myDir.AbsolutePath + "/Details.jpg";

            Intent WhatsAppIntent = new Intent(Intent.ActionSend);

            WhatsAppIntent.SetType("image/jpeg");
            // The caption repeats the ledger, date, number and amount, because the intent carries
            // text alongside the image.
            WhatsAppIntent.PutExtra(Intent.ExtraText, CurrentLedger + newLine + "Dated: " + sDate + newLine + "Number: " + sVoucherNumber + newLine + "Amount: " + VoucherAmount);
            WhatsAppIntent.PutExtra(Intent.ExtraStream, Android.Net.Uri.Parse("file://" + path));
            // Setting the package sends the intent to that single app, so no chooser is shown.
            WhatsAppIntent.SetPackage("com.whatsapp");

            StartActivity(WhatsAppIntent);

            MessageBox("Select the contact whom you want to send the image.");
        }

        private void SendEmailClicked(object sender, DialogClickEventArgs dialogClickEventArgs)
        {
            // Regenerates the same Details.jpg as the WhatsApp path before attaching it.
            GetWholeListViewItemsToBitmap(lvDetail1, listAdapterVoucherDetail, CurrentLedger, sDate, sVoucherNumber);

            File myDir = Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDcim);
            string path = myDir.AbsolutePath + "/Details.jpg";

            var NewLine = Environment.NewLine;

            Intent Email = new Intent(Intent.ActionSend);
            Email.PutExtra(Intent.ExtraSubject, "Voucher details");
            Email.PutExtra(Intent.ExtraText, "Dear Sir," + NewLine + NewLine + "Please find the attached file for voucher details." + NewLine + NewLine + "Warm regards.");
            Email.PutExtra(Intent.ExtraStream, Android.Net.Uri.Parse("file://" + path));
            // The message/rfc822 type narrows the chooser to apps that handle mail.
            Email.SetType("message/rfc822");
            StartActivity(Intent.CreateChooser(Email, "Send voucher details."));
        }

        private void SendImageClicked(object sender, DialogClickEventArgs dialogClickEventArgs)
        {
            // The image path needs a second choice, so this handler only opens the next dialog.
            ShowAlertDialog2("Please select your convenient choice.");
        }

        private void SendTextClicked(object sender, DialogClickEventArgs dialogClickEventArgs)
        {
            // Any exception while composing or launching is caught and ignored, so the SMS screen
            // then does not open.
            try
            {
                int SerialNumber = 0;

                int TotalRecordsCount = listAdapterVoucherDetail.ReturnRecordsCount();

                var newLine = Environment.NewLine;

                string TheOrder = "Bill details for " + CurrentLedger + newLine + "--------------------------------" + newLine + "Date: " + sDate + newLine + "Number: " + sVoucherNumber + newLine + "--------------------------------" + newLine;

                // Walks positions 0 to count minus 1 and appends one block per adapter item, each
                // followed by a blank line.
                for (int position = 0; position <= (TotalRecordsCount - 1); position++)
                {
                    GetSetVoucherDetail myDetails = listAdapterVoucherDetail.GetItemAtPosition(position);
                    // Rows with a billed quantity are numbered stock lines; others are ledger
                    // lines marked Cr. when Credit is positive and Dr. otherwise. For stock A,
                    // ledger B with Credit 50, then stock C, the text reads "1. A", "* B = 50
                    // Cr.", "2. C", because only stock lines advance the counter.
                    if (myDetails.BilledQty != "")
                    {
                        SerialNumber++;
                        TheOrder = TheOrder + SerialNumber + ". " + myDetails.LedgerName + " - " + myDetails.BilledQty + " - @" + myDetails.Rate + newLine + newLine;
                    }
                    else if (myDetails.Credit > 0)
                    {
                        TheOrder = TheOrder + "* " + myDetails.LedgerName + " = " + myDetails.Credit + " Cr. " + newLine + newLine;
                    }
                    else
                    {
                        TheOrder = TheOrder + "* " + myDetails.LedgerName + " = " + myDetails.Debit + " Dr. " + newLine + newLine;
                    }
                }

                // The total is the VoucherAmount extra as received, not a sum of the rows.
                TheOrder = TheOrder + "Total Amount = " + VoucherAmount;

                var SendSMS = new Intent();
                // The SMS activity receives the composed text together with the database extras
                // and ledger.
                SendSMS.SetClass(this, typeof(SMS));

                SendSMS.PutExtra("DatabasePassword", DatabasePassword);
                SendSMS.PutExtra("PathWithDataBaseName", PathWithDataBaseName);
                SendSMS.PutExtra("PathOfDataBase", PathOfDataBase);
                SendSMS.PutExtra("SMSDetail", TheOrder);
                SendSMS.PutExtra("CurrentLedger", CurrentLedger);

                this.StartActivity(SendSMS);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Draws a header line, an optional snapshot of linearLayoutScreenShot, every adapter row
        /// and a footer into one bitmap, saves it as DCIM/Details.jpg and returns the bitmap.
        /// </summary>
        public Bitmap GetWholeListViewItemsToBitmap(ListView listview, ListAdapterVoucherDetail adapter, string PartyName, string sDate, string VoucherNumber)
        {
            int itemscount = adapter.Count;
            int allitemsheight = 0;
            List<Bitmap> bmps = new List<Bitmap>();
            
            for (int i = 0; i < itemscount; i++)
            {
                // Passing null as the convertView makes the adapter build a new view per row, so
                // rows scrolled off screen are rendered too; each is measured at the list's width
                // with unbounded height, laid out, then captured through its drawing cache.
                View childView = adapter.GetView(i, null, listview);
                childView.Measure(View.MeasureSpec.MakeMeasureSpec(listview.Width, MeasureSpecMode.Exactly), View.MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified));

                childView.Layout(0, 0, childView.MeasuredWidth, childView.MeasuredHeight);
                childView.DrawingCacheEnabled = true;
                childView.BuildDrawingCache();
                bmps.Add(childView.GetDrawingCache(true));
                // Sums row heights to size the final bitmap.
                allitemsheight += childView.MeasuredHeight;
            }

            // Height is the rows plus a fixed 174 pixels: rows start at y=110, leaving 64 pixels
            // below the last row, where the footer baseline sits 40 pixels down.
            Bitmap bigbitmap = Bitmap.CreateBitmap(listview.MeasuredWidth, allitemsheight + 174, Bitmap.Config.Argb8888);
            Canvas bigcanvas = new Canvas(bigbitmap);

            Paint paint = new Paint();
            paint.Color = Color.White;
            paint.SetStyle(Paint.Style.Fill);
            // A new ARGB_8888 bitmap starts transparent and JPEG has no alpha, so the canvas is
            // filled white first.
            bigcanvas.DrawPaint(paint);

            paint.Color = Color.DarkBlue;
            paint.AntiAlias = true;
            paint.TextSize = 30;
            paint.TextAlign = Paint.Align.Left;

            // Header baseline at x=30, y=30, within the 110-pixel band above the rows.
            bigcanvas.DrawText(PartyName + "     Dated: " + sDate + "    Number: " + VoucherNumber, 30, 30, paint);

            int iHeight = 38;

            // If the current layout contains this section, its drawing cache is drawn at y=38;
            // rows still start at a fixed 110 whatever its height.
            var viewGroup = this.FindViewById<LinearLayout>(Resource.Id.linearLayoutScreenShot);
            if (viewGroup != null)
            {
                viewGroup.BuildDrawingCache();
                viewGroup.DrawingCacheEnabled = true;
                Bitmap bitmap = viewGroup.DrawingCache;
                bigcanvas.DrawBitmap(bitmap, 0f, iHeight, paint);
            }          

            Paint paint1 = new Paint();
            paint1.Color = Color.DarkBlue;
            paint1.SetStyle(Paint.Style.Stroke);
            paint1.StrokeWidth = 1;
            paint1.AntiAlias = true;

            iHeight = 110;

            // Each row is drawn directly below the previous one, with a one-pixel line at its
            // bottom edge.
            for (int i = 0; i < bmps.Count; i++)
            {
                Bitmap bmp = bmps[i];
                bigcanvas.DrawBitmap(bmp, 0f, iHeight, paint);
                iHeight += bmp.Height;

                //Draw the lines
                bigcanvas.DrawLine(0, iHeight, bmp.Width, iHeight, paint1);

                // Row bitmaps are recycled once drawn, so bmps must not be read after this loop.
                bmp.Recycle();
            }

            // Restores the header text style for the footer line.
            paint.Color = Color.DarkBlue;
            paint.AntiAlias = true;
            paint.TextSize = 30;
            paint.TextAlign = Paint.Align.Left;

            // Footer baseline is 40 pixels below the last row's bottom line, inside the 64-pixel
            // margin.
            bigcanvas.DrawText("Powered by: Pocket Tally (in Play Store) Visit: www.vendor.example  10 AM to 10 PM +91 55501 23456", 0, iHeight + 40, paint);

            File myDir = Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDcim);
            string path = myDir.AbsolutePath + "/Details.jpg";

            // FileMode.Create overwrites an earlier export, so every send replaces the same
            // Details.jpg; JPEG quality 10 of 100 keeps the file small.
            FileStream fs = new FileStream(path, FileMode.Create);
            bigbitmap.Compress(Bitmap.CompressFormat.Jpeg, 10, fs);
            fs.Close();

            return bigbitmap;
        }

        void ListViewVoucherDetails_ItemSelected(object sender, Android.Widget.AdapterView.ItemClickEventArgs e)
        {
        }

        /// <summary>
        /// The list and narration appear only when ReturnRecordsFound returns the string "true";
        /// any other value, or an exception from the adapter, shows the not-found dialog.
        /// </summary>
        protected void Fill_ListView_VoucherDetail(string PathWithDataBaseName, string CurrentLedger, string MasterId, string VoucherAmount, string sSumDebitItem, string sSumCreditItem)
        {
            try 
            { 
                listAdapterVoucherDetail = new ListAdapterVoucherDetail(this, PathWithDataBaseName, CurrentLedger, MasterId, DatabasePassword, VoucherAmount, sSumDebitItem, sSumCreditItem);

                if (listAdapterVoucherDetail.ReturnRecordsFound() == "true")
                {
                    lvDetail1.Adapter = listAdapterVoucherDetail;
                    TextView txt = FindViewById<TextView>(Resource.Id.txtNarration123);
                    txt.Text = Narration;
                }
                else
                {
                    var newLine = Environment.NewLine;
                    // The two-argument overload gives this dialog only an OK button, which closes
                    // the activity.
                    ShowAlertDialog("Details not found!", "To get voucher details:" + newLine + newLine + "Change PC settings while generating data." + newLine + newLine + "Note: In trial version you can get voucher details only upto last 5 days.");
                }
            }
            catch
            {
                ShowAlertDialog("Details not found!", "To get voucher details:" + Environment.NewLine + Environment.NewLine + "Change PC settings while generating data." + Environment.NewLine + Environment.NewLine + "Note: In trial version you can get voucher details only upto last 5 days.");
            }
        }

        /// <summary>
        /// Closes the activity, returning to the screen that opened it.
        /// </summary>
        private void OKClickedOnTrialMessage(object sender, DialogClickEventArgs dialogClickEventArgs)
        {
            Finish();
        }

        /// <summary>
        /// Title-and-message dialog whose sole OK button finishes the activity; separate from the
        /// one-argument send-choice overload.
        /// </summary>
        private void ShowAlertDialog(string msgTitle, string Msg)
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(this);

            builder.SetTitle(msgTitle);
            builder.SetNegativeButton("OK", OKClickedOnTrialMessage);
            builder.SetMessage(Msg);
            builder.Create();
            builder.Show();
        }

        /// <summary>
        /// Long toast used for short hints, such as after handing the image to another app.
        /// </summary>
        public void MessageBox(string Message)
        {
            Toast.MakeText(this, Message, ToastLength.Long).Show();
        }
    }

    /// <summary>
    /// Read-only voucher view: reads the same extras but loads ListAdapterVoucherDetail2 without
    /// amount or totals and offers no sending.
    /// </summary>
    [Activity(Label = "Voucher Details")]
    public class VoucherDetail2 : Activity
    {
        /// <summary>
        /// Only database values, date, number and narration are kept; ledger, master id and amount
        /// stay local to OnCreate.
        /// </summary>
        private string PathWithDataBaseName;
        private string PathOfDataBase;
        private string DatabasePassword;
        private string sDate;
        private string sVoucherNumber;
        private string Narration;
        private ListAdapterVoucherDetail2 listAdapterVoucherDetail2;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.VoucherDetail2);

            DatabasePassword = Intent.GetStringExtra("DatabasePassword");
            PathOfDataBase = Intent.GetStringExtra("PathOfDataBase");
            PathWithDataBaseName = Intent.GetStringExtra("PathWithDataBaseName");
            string CurrentLedger = Intent.GetStringExtra("CurrentLedger");
            string MasterId = Intent.GetStringExtra("MasterId");
            string VoucherAmount = Intent.GetStringExtra("VoucherAmount");
            sDate = Intent.GetStringExtra("sDate");
            sVoucherNumber = Intent.GetStringExtra("sVoucherNumber");
            // Narration must be read before the fill, which writes it to the narration text view
            // on success.
            Narration = Intent.GetStringExtra("Narration");

            Fill_ListView_VoucherDetail(PathWithDataBaseName, CurrentLedger, MasterId);
        }

        void ListViewVoucherDetails_ItemSelected(object sender, Android.Widget.AdapterView.ItemClickEventArgs e)
        {
        }

        /// <summary>
        /// Same contract as the first activity's fill: the string "true" shows the list and
        /// narration, anything else or an exception shows the closing dialog.
        /// </summary>
        protected void Fill_ListView_VoucherDetail(string PathWithDataBaseName, string CurrentLedger, string MasterId)
        {
            try
            {
                listAdapterVoucherDetail2 = new ListAdapterVoucherDetail2(this, PathWithDataBaseName, CurrentLedger, MasterId, DatabasePassword);

                if (listAdapterVoucherDetail2.ReturnRecordsFound() == "true")
                {        
                    // The list view is looked up only on success, so a failed load never touches
                    // it.
                    ListView lvDetail = FindViewById<ListView>(Resource.Id.listViewVoucherDetails2);
                    lvDetail.Adapter = listAdapterVoucherDetail2;
                    TextView txt = FindViewById<TextView>(Resource.Id.txtNarrationDetail2);
                    txt.Text = Narration;
                }
                else
                {
                    var newLine = Environment.NewLine;
                    ShowAlertDialog("Details not found!", "To get voucher details:" + newLine + newLine + "Change PC settings while generating data." + newLine + newLine + "In trial version you can get voucher details only upto last 5 days.");
                }
            }
            catch
            {
                ShowAlertDialog("Details not found!", "To get voucher details:" + Environment.NewLine + Environment.NewLine + "Change PC settings while generating data." + Environment.NewLine + Environment.NewLine + "In trial version you can get voucher details only upto last 5 days.");
            }
        }

        private void OKClickedOnTrialMessage(object sender, DialogClickEventArgs dialogClickEventArgs)
        {
            Finish();
        }

        /// <summary>
        /// Identical OK dialog; pressing OK finishes this activity.
        /// </summary>
        private void ShowAlertDialog(string msgTitle, string Msg)
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(this);

            builder.SetTitle(msgTitle);
            builder.SetNegativeButton("OK", OKClickedOnTrialMessage);
            builder.SetMessage(Msg);
            builder.Create();
            builder.Show();
        }

        /// <summary>
        /// Long toast helper, matching the one in the first activity.
        /// </summary>
        public void MessageBox(string Message)
        {
            Toast.MakeText(this, Message, ToastLength.Long).Show();
        }
    }
}
