using System;
using System.Drawing;
using System.Windows.Forms;
#region CF2/NetCF Compat
#if CF2
#endif
#if CF
#endif
#endregion
using MelneTor;
using System.Collections.Generic;

namespace BXMobileLMSConfigClient
{
	public class ServerSelectScreen : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu1;
		private BXMobileClientFrameworkWM6.Controls.BXDataRepeater DataRepeater;
		private BXMobileClientFrameworkWM6.Controls.BXLabel bxLabel1;
		private System.Windows.Forms.Panel DataRepeaterPanel;
		private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementServerName;
		private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementServerURL;
		private System.Windows.Forms.MenuItem menuItemSelect;
		private System.Windows.Forms.MenuItem menuItemCancel;
		private System.Windows.Forms.VScrollBar DataRepeaterScrollBar;

		public class ServerEntry
		{
			public string ServerName { get; set; }
			public string ServerURL { get; set; }
			public string ServerAddresses { get; set; }

			public ServerEntry(KeyValuePair<string,string> sinfo)
			{
				ServerName = sinfo.Key;
				ServerAddresses = sinfo.Value;
				ServerURL = sinfo.Value;
				if (ServerURL.Contains(" "))
				{
					ServerURL = ServerURL.Split(' ')[ServerURL.Split(' ').Length>1?1:0];
				}
			}
		}
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItemSelect = new System.Windows.Forms.MenuItem();
			this.menuItemCancel = new System.Windows.Forms.MenuItem();
			this.DataRepeater = new BXMobileClientFrameworkWM6.Controls.BXDataRepeater();
			this.DataRepeaterScrollBar = new System.Windows.Forms.VScrollBar();
			this.bxLabel1 = new BXMobileClientFrameworkWM6.Controls.BXLabel();
			this.DataRepeaterPanel = new System.Windows.Forms.Panel();
			this.ValueElementServerName = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
			this.ValueElementServerURL = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
			this.DataRepeaterPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuItemSelect);
			this.mainMenu1.MenuItems.Add(this.menuItemCancel);
			// 
			// menuItemSelect
			// 
			this.menuItemSelect.Text = "Choose";
			this.menuItemSelect.Click += new System.EventHandler(this.menuItemSelect_Click);
			// 
			// menuItemCancel
			// 
			this.menuItemCancel.Text = "Cancel";
			this.menuItemCancel.Click += new System.EventHandler(this.menuItemCancel_Click);
            //
			// DataRepeater
			// 
            this.DataRepeater.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top | AnchorStyles.Bottom;
			this.DataRepeater.Location = new System.Drawing.Point(3, 24);
			this.DataRepeater.Name = "DataRepeater";
			this.DataRepeater.Size = new System.Drawing.Size(220, 242);
			this.DataRepeater.TabIndex = 0;
			this.DataRepeater.VisualizerPanelSaved = null;
			this.DataRepeater.DataSource = null;
			this.DataRepeater.FocusedIndex = -1;
			this.DataRepeater.FocusedItem = null;
			this.DataRepeater.FocusedChanged += new EventHandler(DataRepeater_FocusedChanged);
			this.DataRepeater.BackColor = Color.FromArgb(((byte)(231)), ((byte)(231)), ((byte)(231)));
			this.DataRepeater.ForeColor = Color.Black;
			this.DataRepeater.ScrollBar = DataRepeaterScrollBar;
			// 
			// DataRepeaterScrollBar
			// 
			this.DataRepeaterScrollBar.Anchor = ((AnchorStyles)(((AnchorStyles.Top
				| AnchorStyles.Bottom) 
				| AnchorStyles.Right)));
			this.DataRepeaterScrollBar.LargeChange = 1;
			this.DataRepeaterScrollBar.Location = new System.Drawing.Point(223, 24);
			this.DataRepeaterScrollBar.Maximum = 0;
			this.DataRepeaterScrollBar.Name = "DataRepeaterScrollBar";
			this.DataRepeaterScrollBar.Size = new Size(15,242);
			this.DataRepeaterScrollBar.TabIndex = 4;

			// 
			// bxLabel1
			// 
			this.bxLabel1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.bxLabel1.Location = new System.Drawing.Point(3, 5);
			this.bxLabel1.Name = "bxLabel1";
			this.bxLabel1.Size = new System.Drawing.Size(234, 14);
			this.bxLabel1.Text = "Detected servers";
			// 
			// DataRepeaterPanel
			// 
			this.DataRepeaterPanel.Controls.Add(this.ValueElementServerName);
			this.DataRepeaterPanel.Controls.Add(this.ValueElementServerURL);
			this.DataRepeaterPanel.Location = new System.Drawing.Point(4, 25);
			this.DataRepeaterPanel.Name = "DataRepeaterPanel";
			this.DataRepeaterPanel.Size = new System.Drawing.Size(219, 40);
			this.DataRepeaterPanel.Visible = false;
			// 
			// ValueElementServerName
			// 
			this.ValueElementServerName.DataField = "ServerName";
			this.ValueElementServerName.Location = new System.Drawing.Point(4, 4);
			this.ValueElementServerName.Name = "ValueElementServerName";
			this.ValueElementServerName.Size = new System.Drawing.Size(212, 15);
			this.ValueElementServerName.TabIndex = 0;
			this.ValueElementServerName.Text = "bxDataRepeaterValueElement1";
			this.ValueElementServerName.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.ValueElementServerName.UoM = null;
			// 
			// ValueElementServerURL
			// 
			this.ValueElementServerURL.DataField = "ServerURL";
			this.ValueElementServerURL.Location = new System.Drawing.Point(4, 21);
			this.ValueElementServerURL.Name = "ValueElementServerURL";
			this.ValueElementServerURL.Size = new System.Drawing.Size(212, 15);
			this.ValueElementServerURL.TabIndex = 1;
			this.ValueElementServerURL.Text = "bxDataRepeaterValueElement1";
			this.ValueElementServerURL.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.ValueElementServerURL.UoM = null;
			// 
			// ServerSelectScreen
			// 
			this.AutoScroll = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.FromArgb(((byte)(247)), ((byte)(247)), ((byte)(247)));
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.DataRepeaterScrollBar);
			this.Controls.Add(this.DataRepeaterPanel);
			this.Controls.Add(this.bxLabel1);
			this.Controls.Add(this.DataRepeater);
			this.ForeColor = Color.Black;
			this.Menu = this.mainMenu1;
			this.Name = "ServerSelectScreen";
			this.Text = "Server List";
			this.DataRepeaterPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private System.ComponentModel.IContainer components = null;

		public ServerSelectScreen()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			DataRepeater.Visualizer = this.DataRepeaterPanel;
			LoadData();
		}

        public void LoadData() {
            try {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
				System.Windows.Forms.Cursor.Show();
                List<KeyValuePair<string, string>> servList = AppLogic.DiscoverServers();

                if (servList.Count == 0) {
					MessageBox.Show("No servers found in automatic scanning");
					this.Close();
					return;
				}

				this.myServlist = new List<ServerEntry>();

				foreach (KeyValuePair<string, string> servEntry in servList) {
					myServlist.Add(new ServerEntry(servEntry));
				}

				DataRepeater.DataSource = this.myServlist;			
			}
			catch {}
			finally { System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default; System.Windows.Forms.Cursor.Show(); }

		}


		protected List<ServerEntry> myServlist;

		private String _selectedServerURL;

		public String SelectedServerURL { get { return _selectedServerURL; } set { _selectedServerURL = value; } }

		private void DataRepeater_FocusedChanged(object sender, EventArgs e)
		{
			SelectedServerURL = ((ServerEntry)DataRepeater.FocusedItem).ServerURL;
		}


		private void menuItemSelect_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void menuItemCancel_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

	}
}
