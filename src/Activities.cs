using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;

namespace PockeTally
{
    /// <summary>
    /// Main adds it to its content frame; it has no view of its own.
    /// </summary>
    public class HomeFragment : Fragment
    {
    }

    /// <summary>
    /// Lists the stock items by name with their closing rate and closing value.
    /// </summary>
    [Activity(Label = "Stock Summary")]
    public class StockSummry : Activity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.StockSummry);

            string DatabasePassword = Intent.GetStringExtra("DatabasePassword");
            string PathWithDataBaseName = Intent.GetStringExtra("PathWithDataBaseName");

            ListView lvStockSummry = FindViewById<ListView>(Resource.Id.lvStockSummry);
            lvStockSummry.Adapter = new ListAdapterStockSummery(this, PathWithDataBaseName, "Name", "Asc", DatabasePassword);
        }
    }

    /// <summary>
    /// Shows the text to send to the ledger's party, editable, and hands it to the phone's SMS app.
    /// </summary>
    [Activity(Label = "SMS")]
    public class SMS : Activity
    {
        EditText txtSMSDetail;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.SMS);

            Title = Intent.GetStringExtra("CurrentLedger");
            txtSMSDetail = FindViewById<EditText>(Resource.Id.txtSMSDetail);
            txtSMSDetail.Text = Intent.GetStringExtra("SMSDetail");

            Button btnSendSMS = FindViewById<Button>(Resource.Id.btnSendSMS);
            btnSendSMS.Click += delegate
            {
                Intent SendSMS = new Intent(Intent.ActionSendto, Android.Net.Uri.Parse("smsto:"));
                SendSMS.PutExtra("sms_body", txtSMSDetail.Text);
                StartActivity(SendSMS);
            };
        }
    }

    /// <summary>
    /// A plain help screen.
    /// </summary>
    [Activity(Label = "Help")]
    public class VideoHelp : Activity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.VideoHelp);
        }
    }
}
