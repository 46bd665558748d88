/*
 * A fixed dialog for one sensor on one port: it shows the serial number and current index, then
 * either assigns a new index or removes the current one by sending an AIProtocol command. The
 * constructor stores the link, port and Sensor. Load fills the labels and picks the controls from
 * the sensor's status. Each button handler reads the index back from lbCurrent, sends the command,
 * and closes the dialog only when the device returns zero. While the dialog is open, EventCenter
 * config and exception events go to the status bar and to message boxes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
namespace LANNOTRA
{
	/// <summary>
	/// Summary description for frmSensor.
	/// </summary>
	public class frmSensor : System.Windows.Forms.Form
	{
		/// <summary>
		/// Set on the first Activated event; until then event-center messages are ignored so
		/// nothing is shown before the form is on screen.
		/// </summary>
		private bool activated = false;
		/// <summary>
		/// The device link and port number are passed unchanged to each AIProtocol call in the
		/// button handlers.
		/// </summary>
		private CIO gIO;
		private int port;
		/// <summary>
		/// This is the caller's Sensor object. Load reads TempIndex, SerialNo and SensorStat from
		/// it, and a successful Set writes Location back into it, so the caller sees the change.
		/// </summary>
		private Sensor sensor;
		private System.Windows.Forms.Label lbChIndex;
		private System.Windows.Forms.Label lbCurrent;
		private System.Windows.Forms.Label lbSerialNo;
		private System.Windows.Forms.Label lbSn;
		private System.Windows.Forms.Label lbNew;
		private System.Windows.Forms.ComboBox cboSensor;
		private System.Windows.Forms.Button btnAddNew;
		private System.Windows.Forms.StatusBar statusBar;
		private System.Windows.Forms.Button btnRemove;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label lbLocation;
		private System.Windows.Forms.TextBox txtLocation;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Subscribes to static EventCenter events; frmSensor_Closing unsubscribes them, so the
		/// event center lets this form go when it closes.
		/// </summary>
		public frmSensor(CIO io, int portNo, Sensor sensorInfo)
		{
			gIO = io;
			port = portNo;
			sensor = sensorInfo;
			InitializeComponent();
			EventCenter.doConfigEvent += new EventCenter.ConfigEventHandler(OnConfigEvent);
			EventCenter.ExceptionEvent += new EventCenter.ExceptionHandler(OnExceptionMessage);
		}

		private void btnAddNew_Click(object sender, System.EventArgs e)
		{
			short ret = 0;
			// A fresh CmdDebug is made on each click and passed by ref to the protocol call; its
			// value afterwards is not read here.
			CmdDebug cDebug = new CmdDebug("");
			// The current index is parsed back from the label, and the combo's SelectedIndex is
			// the new index, so item order must match values 0 to 19; with no selection nothing is
			// sent.
			if (cboSensor.SelectedIndex < 0)
				return;
			ret = AIProtocol.AssignedCH_SensorIndex(gIO, ref cDebug, port, Convert.ToInt32(lbCurrent.Text), cboSensor.SelectedIndex);
			// Zero return means the device accepted the command; any other value leaves the dialog
			// open and the location unchanged.
			if (ret == 0)
			{
				sensor.Location = txtLocation.Text;
				Close();
			}
		}
		private void OnExceptionMessage(string exceptionSource, string msg)
		{
			if (activated == true)
			{
				// MessageBox.Show takes the text first and the caption second, so the source
				// becomes the body and msg the title.
				MessageBox.Show(exceptionSource, msg);
			}
		}
		private void OnConfigEvent(int grade, string title, string message)
		{
			if (activated == true)
			{
				// For example, title "Port" and message "Busy" show as "Port==>Busy".
				statusBar.Text = title + "==>" + message;
				// Pumps messages so the status text repaints while a device command is still
				// running on this thread.
				Application.DoEvents();
			}
		}
		private void frmSensor_Activated(object sender, System.EventArgs e)
		{
			activated = true;
		}
		private void frmSensor_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Unsubscribing with a new delegate works because delegates compare equal by target
			// and method, so this removes the handlers added in the constructor.
			EventCenter.doConfigEvent -= new EventCenter.ConfigEventHandler(OnConfigEvent);
			EventCenter.ExceptionEvent -= new EventCenter.ExceptionHandler(OnExceptionMessage);
		}
		private void frmSensor_Load(object sender, System.EventArgs e)
		{
			// This replaces the designer's placeholder "Select CH:0". Both button handlers run
			// Convert.ToInt32 on this label, so it must hold a plain number by the time they are
			// clicked.
			lbCurrent.Text = sensor.TempIndex.ToString();
			lbSerialNo.Text = sensor.SerialNo;
			// Only Defined and Undefined change the layout; any other status keeps the designer
			// defaults, which show every button.
			if (sensor.SensorStat == (int)SensorStatus.Defined)
			{
				btnAddNew.Visible = false;
				lbNew.Visible = false;
				cboSensor.Visible = false;
				btnCancel.Visible = true;
				btnRemove.Visible = true;
			}
			else if (sensor.SensorStat == (int)SensorStatus.Undefined)
			{
				btnAddNew.Visible = true;
				lbNew.Visible = true;
				cboSensor.Visible = true;
				btnCancel.Visible = false;
				btnRemove.Visible = false;
			}
		}

		private void btnRemove_Click(object sender, System.EventArgs e)
		{
			short ret = 0;
			CmdDebug cDebug = new CmdDebug("");
			// The index sent is the one shown in the label, which was set from TempIndex on load.
			ret = AIProtocol.RemoveCH_SensorIndex(gIO, ref cDebug, port, Convert.ToInt32(lbCurrent.Text));
			// A non-zero return keeps the dialog open so the user can retry or cancel.
			if (ret == 0)
				Close();
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// Closing here sends no command; the Closing handler still unsubscribes from the event
			// center.
			Close();
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed components are released on an explicit dispose; the base class then
			// releases the window.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lbChIndex = new System.Windows.Forms.Label();
			this.lbCurrent = new System.Windows.Forms.Label();
			this.lbSerialNo = new System.Windows.Forms.Label();
			this.lbSn = new System.Windows.Forms.Label();
			this.lbNew = new System.Windows.Forms.Label();
			this.cboSensor = new System.Windows.Forms.ComboBox();
			this.btnAddNew = new System.Windows.Forms.Button();
			this.statusBar = new System.Windows.Forms.StatusBar();
			this.btnRemove = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.lbLocation = new System.Windows.Forms.Label();
			this.txtLocation = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// lbChIndex
			// 
			this.lbChIndex.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.lbChIndex.Location = new System.Drawing.Point(3, 50);
			this.lbChIndex.Name = "lbChIndex";
			this.lbChIndex.Size = new System.Drawing.Size(110, 20);
			this.lbChIndex.Text = "Current Index";
			// 
			// lbCurrent
			// 
			this.lbCurrent.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.lbCurrent.Location = new System.Drawing.Point(151, 50);
			this.lbCurrent.Name = "lbCurrent";
			this.lbCurrent.Size = new System.Drawing.Size(96, 20);
			this.lbCurrent.Text = "Select CH:0";
			// 
			// lbSerialNo
			// 
			this.lbSerialNo.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.lbSerialNo.Location = new System.Drawing.Point(151, 14);
			this.lbSerialNo.Name = "lbSerialNo";
			this.lbSerialNo.Size = new System.Drawing.Size(248, 20);
			this.lbSerialNo.Text = "Select CH:0";
			// 
			// lbSn
			// 
			this.lbSn.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.lbSn.Location = new System.Drawing.Point(3, 14);
			this.lbSn.Name = "lbSn";
			this.lbSn.Size = new System.Drawing.Size(118, 20);
			this.lbSn.Text = "64-Bit Serial No.";
			// 
			// lbNew
			// 
			this.lbNew.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.lbNew.Location = new System.Drawing.Point(5, 92);
			this.lbNew.Name = "lbNew";
			this.lbNew.Size = new System.Drawing.Size(110, 20);
			this.lbNew.Text = "New Index";
			// 
			// cboSensor
			// 
			this.cboSensor.Items.Add("0");
			this.cboSensor.Items.Add("1");
			this.cboSensor.Items.Add("2");
			this.cboSensor.Items.Add("3");
			this.cboSensor.Items.Add("4");
			this.cboSensor.Items.Add("5");
			this.cboSensor.Items.Add("6");
			this.cboSensor.Items.Add("7");
			this.cboSensor.Items.Add("8");
			this.cboSensor.Items.Add("9");
			this.cboSensor.Items.Add("10");
			this.cboSensor.Items.Add("11");
			this.cboSensor.Items.Add("12");
			this.cboSensor.Items.Add("13");
			this.cboSensor.Items.Add("14");
			this.cboSensor.Items.Add("15");
			this.cboSensor.Items.Add("16");
			this.cboSensor.Items.Add("17");
			this.cboSensor.Items.Add("18");
			this.cboSensor.Items.Add("19");
			this.cboSensor.Location = new System.Drawing.Point(151, 89);
			this.cboSensor.Name = "cboSensor";
			this.cboSensor.Size = new System.Drawing.Size(96, 23);
			this.cboSensor.TabIndex = 72;
			// 
			// btnAddNew
			// 
			this.btnAddNew.Location = new System.Drawing.Point(274, 89);
			this.btnAddNew.Name = "btnAddNew";
			this.btnAddNew.Size = new System.Drawing.Size(108, 23);
			this.btnAddNew.TabIndex = 73;
			this.btnAddNew.Text = "Set";
			this.btnAddNew.Click += new System.EventHandler(this.btnAddNew_Click);
			// 
			// statusBar
			// 
			this.statusBar.Location = new System.Drawing.Point(0, 195);
			this.statusBar.Name = "statusBar";
			this.statusBar.Size = new System.Drawing.Size(786, 24);
			// 
			// btnRemove
			// 
			this.btnRemove.Location = new System.Drawing.Point(274, 47);
			this.btnRemove.Name = "btnRemove";
			this.btnRemove.Size = new System.Drawing.Size(108, 23);
			this.btnRemove.TabIndex = 79;
			this.btnRemove.Text = "Remove";
			this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(388, 47);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(100, 23);
			this.btnCancel.TabIndex = 80;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// lbLocation
			// 
			this.lbLocation.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.lbLocation.Location = new System.Drawing.Point(5, 143);
			this.lbLocation.Name = "lbLocation";
			this.lbLocation.Size = new System.Drawing.Size(89, 20);
			this.lbLocation.Text = "Location";
			this.lbLocation.Visible = false;
			// 
			// txtLocation
			// 
			this.txtLocation.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular);
			this.txtLocation.Location = new System.Drawing.Point(151, 140);
			this.txtLocation.Name = "txtLocation";
			this.txtLocation.Size = new System.Drawing.Size(619, 23);
			this.txtLocation.TabIndex = 89;
			this.txtLocation.Text = " ";
			this.txtLocation.Visible = false;
			// 
			// frmSensor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(786, 219);
			this.Controls.Add(this.txtLocation);
			this.Controls.Add(this.lbLocation);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnRemove);
			this.Controls.Add(this.statusBar);
			this.Controls.Add(this.btnAddNew);
			this.Controls.Add(this.cboSensor);
			this.Controls.Add(this.lbNew);
			this.Controls.Add(this.lbSerialNo);
			this.Controls.Add(this.lbSn);
			this.Controls.Add(this.lbCurrent);
			this.Controls.Add(this.lbChIndex);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmSensor";
			this.Text = "Assign New Sensor Index";
			this.Load += new System.EventHandler(this.frmSensor_Load);
			this.Activated += new System.EventHandler(this.frmSensor_Activated);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmSensor_Closing);
			this.ResumeLayout(false);

		}
		#endregion


	}


	public class Sensor
	{
		/// <summary>
		/// A new Sensor starts as Undefined with an empty serial number, so Load shows the New
		/// Index and Set controls for it.
		/// </summary>
		public int SensorStat = (int)SensorStatus.Undefined;
		public string SerialNo = string.Empty;
		public ushort SensorIndex = 0;
		public ushort TempIndex = 0;

		public string Location = string.Empty;


		public Sensor()
		{
		}

	}
	/// <summary>
	/// SensorStat stores these values as int, so the comparisons in Load cast each member to int.
	/// </summary>
	enum SensorStatus
	{
		Undefined = 0,
		Defined = 1,
		Removed = 2
	}
}
