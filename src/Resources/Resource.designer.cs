// Kept by hand beside the resources, as Xamarin projects commit it (Debian's aapt refuses the capitalised names).
namespace PockeTally
{
	public partial class Resource
	{
		public partial class Drawable
		{
			public const int MyTextViewShape = 0x7f080001;
			public const int MyTextViewShape3 = 0x7f080002;
		}

		public partial class Id
		{
			public const int action_menu_Help = 0x7f0a0001;
			public const int btnSend = 0x7f0a0002;
			public const int btnSendSMS = 0x7f0a0003;
			public const int btnSMS = 0x7f0a0004;
			public const int CGSTLayout = 0x7f0a0005;
			public const int CGSTTax = 0x7f0a0006;
			public const int Column0Where = 0x7f0a0007;
			public const int Column1Where = 0x7f0a0008;
			public const int Column2Where = 0x7f0a0009;
			public const int Column3Where = 0x7f0a000a;
			public const int Column4Where = 0x7f0a000b;
			public const int Column5Where = 0x7f0a000c;
			public const int Column6Where = 0x7f0a000d;
			public const int Company = 0x7f0a000e;
			public const int content = 0x7f0a000f;
			public const int drawer_layout = 0x7f0a0010;
			public const int edtFindText = 0x7f0a0011;
			public const int FindText = 0x7f0a0012;
			public const int HeaderSection = 0x7f0a0013;
			public const int HeaderSectionOfTableLayout = 0x7f0a0014;
			public const int Heading = 0x7f0a0015;
			public const int horizontalScrollView1 = 0x7f0a0016;
			public const int itemsName = 0x7f0a0017;
			public const int labelInventoryBox1 = 0x7f0a0018;
			public const int labelInventoryBox2 = 0x7f0a0019;
			public const int LebelSection = 0x7f0a001a;
			public const int LedgerLV_Outstanding = 0x7f0a001b;
			public const int linearLayoutScreenShot = 0x7f0a001c;
			public const int ListViewName = 0x7f0a001d;
			public const int listViewVoucherDetail = 0x7f0a001e;
			public const int listViewVoucherDetails2 = 0x7f0a001f;
			public const int lvDetail = 0x7f0a0020;
			public const int lvName = 0x7f0a0021;
			public const int lvStockSummry = 0x7f0a0022;
			public const int mainLayout0 = 0x7f0a0023;
			public const int MinimumLayout = 0x7f0a0024;
			public const int MinimumLayoutML = 0x7f0a0025;
			public const int MinimumLevel = 0x7f0a0026;
			public const int nav_CrCreditorsOutstandingMenu = 0x7f0a0027;
			public const int nav_Datevise = 0x7f0a0028;
			public const int nav_DeleteAll = 0x7f0a0029;
			public const int nav_DrCreditorsOutstandingMenu = 0x7f0a002a;
			public const int nav_Help = 0x7f0a002b;
			public const int nav_Inventory = 0x7f0a002c;
			public const int nav_Logout = 0x7f0a002d;
			public const int nav_Profit_LossMenu = 0x7f0a002e;
			public const int nav_ResetOrOpen = 0x7f0a002f;
			public const int nav_SetDataPath = 0x7f0a0030;
			public const int nav_setting = 0x7f0a0031;
			public const int nav_StockSummry = 0x7f0a0032;
			public const int nav_UserChoice = 0x7f0a0033;
			public const int nav_view = 0x7f0a0034;
			public const int numericInventoryBox1 = 0x7f0a0035;
			public const int numericInventoryBox2 = 0x7f0a0036;
			public const int Outs_Credit_TB = 0x7f0a0037;
			public const int Outs_Debit_TB = 0x7f0a0038;
			public const int Outs_Name_TB = 0x7f0a0039;
			public const int OutsGroupIcon = 0x7f0a003a;
			public const int OutsLedgerIcon = 0x7f0a003b;
			public const int spinnerDatabaseSelect = 0x7f0a003c;
			public const int tableLayout1 = 0x7f0a003d;
			public const int tableRow0 = 0x7f0a003e;
			public const int tableRow1 = 0x7f0a003f;
			public const int tableRow2 = 0x7f0a0040;
			public const int tableRowInventoryBox2 = 0x7f0a0041;
			public const int Text = 0x7f0a0042;
			public const int textInventoryBox3 = 0x7f0a0043;
			public const int textInventoryBox4 = 0x7f0a0044;
			public const int textInventoryBox5 = 0x7f0a0045;
			public const int textInventoryBox5Layout = 0x7f0a0046;
			public const int textInventoryBox6 = 0x7f0a0047;
			public const int textInventoryBox6Label = 0x7f0a0048;
			public const int textInventoryBox6Layout = 0x7f0a0049;
			public const int textInventoryBox7 = 0x7f0a004a;
			public const int Title = 0x7f0a004c;
			public const int toolbar = 0x7f0a004d;
			public const int trHeadingBlue = 0x7f0a004e;
			public const int trHeadingWhite = 0x7f0a004f;
			public const int txtActualQty = 0x7f0a0050;
			public const int TxtArrow = 0x7f0a0051;
			public const int txtBalance = 0x7f0a0052;
			public const int txtBalanceTotal = 0x7f0a0053;
			public const int txtBilledQty = 0x7f0a0054;
			public const int txtClosingBal = 0x7f0a0055;
			public const int txtClosingRat = 0x7f0a0056;
			public const int txtCredit = 0x7f0a0057;
			public const int txtCreditTotal = 0x7f0a0058;
			public const int txtDebit = 0x7f0a0059;
			public const int txtDebitTotal = 0x7f0a005a;
			public const int txtDis1 = 0x7f0a005b;
			public const int txtHelp = 0x7f0a005c;
			public const int txtLedgerName = 0x7f0a005d;
			public const int txtName = 0x7f0a005e;
			public const int txtNarration123 = 0x7f0a005f;
			public const int txtNarrationDetail2 = 0x7f0a0060;
			public const int txtNewPassword = 0x7f0a0061;
			public const int txtPassword = 0x7f0a0062;
			public const int txtRat1 = 0x7f0a0063;
			public const int txtSMSDetail = 0x7f0a0064;
			public const int txtTotCredit = 0x7f0a0065;
			public const int txtTotDebit = 0x7f0a0066;
			public const int txtTotHeaderCredit = 0x7f0a0067;
			public const int txtTotHeaderDate = 0x7f0a0068;
			public const int txtTotHeaderDebit = 0x7f0a0069;
			public const int txtTotHeaderNumber = 0x7f0a006a;
			public const int txtTotHeaderParticulars = 0x7f0a006b;
			public const int txtTotHeaderType = 0x7f0a006c;
			public const int YourGroupOutsLedgers = 0x7f0a006d;
		}

		public partial class Layout
		{
			public const int About = 0x7f0b0001;
			public const int ChangePassword = 0x7f0b0002;
			public const int Date = 0x7f0b0003;
			public const int Inventory = 0x7f0b0004;
			public const int ListItemLedger = 0x7f0b0005;
			public const int ListItemTextBoxInventory = 0x7f0b0006;
			public const int Main = 0x7f0b0007;
			public const int Outstanding = 0x7f0b0008;
			public const int Password = 0x7f0b0009;
			public const int SMS = 0x7f0b000a;
			public const int StockSummry = 0x7f0b000b;
			public const int TextViewDisplay = 0x7f0b000c;
			public const int VideoHelp = 0x7f0b000d;
			public const int VoucherDetail = 0x7f0b000e;
			public const int VoucherDetail2 = 0x7f0b000f;
			public const int row_outstandingdetail = 0x7f0b0010;
			public const int row_stocksummery = 0x7f0b0011;
			public const int row_voucherdetail = 0x7f0b0012;
			public const int row_voucherdetail2 = 0x7f0b0013;
		}

		public partial class Menu
		{
			public const int action_menu = 0x7f0c0001;
			public const int drawer_menu = 0x7f0c0002;
		}

		public partial class String
		{
			public const int app_name = 0x7f0d0001;
			public const int nav_bar_open = 0x7f0d0002;
			public const int nav_bar_close = 0x7f0d0003;
		}
	}
}
