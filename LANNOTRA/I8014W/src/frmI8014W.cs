/*
 * Shows one row for each analog input channel of the module in the given CIO, with the value read
 * from that module. The constructor stores the CIO first because InitChannels and ReadAI both read
 * gIO.module. InitChannels must run before ReadAI, since it creates the lbAI labels that ReadAI
 * writes by channel index. Refresh reads every channel again, and Exit closes the form.
 */
using System;
using System.Windows.Forms;

namespace LANNOTRA.I8000W
{
    /// <summary>
    /// The dialog of the I-8014W analog input module: its channels and their values.
    /// </summary>
    public class frmI8014W : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label lbChannel;
        private System.Windows.Forms.Label lbValue;
        private System.Windows.Forms.Button btnRefresh;
        private System.Windows.Forms.Button btnExit;
        private System.ComponentModel.IContainer components = null;

        private CIO gIO;
        private Label[] lbCh;
        private Label[] lbAI;

        public frmI8014W(CIO io)
        {
            gIO = io;
            InitializeComponent();
            InitChannels();
            ReadAI();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lbChannel = new System.Windows.Forms.Label();
            this.lbValue = new System.Windows.Forms.Label();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbChannel
            // 
            this.lbChannel.Location = new System.Drawing.Point(12, 12);
            this.lbChannel.Name = "lbChannel";
            this.lbChannel.Size = new System.Drawing.Size(80, 20);
            this.lbChannel.Text = "Channel";
            // 
            // lbValue
            // 
            this.lbValue.Location = new System.Drawing.Point(100, 12);
            this.lbValue.Name = "lbValue";
            this.lbValue.Size = new System.Drawing.Size(120, 20);
            this.lbValue.Text = "Value";
            // 
            // btnRefresh
            // 
            this.btnRefresh.Location = new System.Drawing.Point(12, 44);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(80, 24);
            this.btnRefresh.TabIndex = 0;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(140, 44);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(80, 24);
            this.btnExit.TabIndex = 1;
            this.btnExit.Text = "Exit";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // frmI8014W
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(234, 80);
            this.Controls.Add(this.lbChannel);
            this.Controls.Add(this.lbValue);
            this.Controls.Add(this.btnRefresh);
            this.Controls.Add(this.btnExit);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmI8014W";
            this.Text = "frmI8014W";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// One row a channel of the module (module.aiCh) under the headings; the buttons and the
        /// form move down below the last row.
        /// </summary>
        private void InitChannels()
        {
            this.Text = gIO.module.ID;
            lbCh = new Label[gIO.module.aiCh];
            lbAI = new Label[gIO.module.aiCh];
            int top = lbChannel.Bottom + 4;
            // Rows are 22 pixels apart, and top ends one step past the last row: with
            // lbChannel.Bottom 32 and 8 channels, rows start at 36, top ends at 212 and the
            // buttons move to 220.
            for (int i = 0; i < gIO.module.aiCh; i++, top += 22)
            {
                lbCh[i] = new Label();
                this.Controls.Add(lbCh[i]);
                lbCh[i].Text = "CH" + i;
                lbCh[i].Size = lbChannel.Size;
                lbCh[i].Left = lbChannel.Left;
                lbCh[i].Top = top;

                lbAI[i] = new Label();
                this.Controls.Add(lbAI[i]);
                lbAI[i].Size = lbValue.Size;
                lbAI[i].Left = lbValue.Left;
                lbAI[i].Top = top;
            }
            btnRefresh.Top = top + 8;
            btnExit.Top = top + 8;
            // The client height follows the buttons, so in the 8-channel example btnExit.Bottom is
            // 244 and the height becomes 256.
            this.ClientSize = new System.Drawing.Size(this.ClientSize.Width, btnExit.Bottom + 12);
        }

        /// <summary>
        /// Reads every channel from the module in engineering units. A channel without a valid
        /// reply shows the error instead of a value.
        /// </summary>
        private void ReadAI()
        {
            for (short ch = 0; ch < gIO.module.aiCh; ch++)
            {
                float value = 0;
                short code = 0;
                CmdDebug debug = new CmdDebug("ReadAI");
                // Format 0 makes value arrive in engineering units; code is filled as well but is
                // not shown.
                short ret = AIProtocol.ReadAI(gIO, ref debug, ch, 0, 0, ref value, ref code);
                if (ret == 0)
                {
                    lbAI[ch].Text = Utility.Float2Str(value, 3, 3);
                }
                else
                {
                    // A nonzero return is shown as its text from Var.ErrorCodeStr, so a failed
                    // channel still gets a row with a message instead of a value.
                    lbAI[ch].Text = Var.ErrorCodeStr[ret];
                }
            }
        }

        private void btnRefresh_Click(object sender, System.EventArgs e)
        {
            ReadAI();
        }

        private void btnExit_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }
    }
}
