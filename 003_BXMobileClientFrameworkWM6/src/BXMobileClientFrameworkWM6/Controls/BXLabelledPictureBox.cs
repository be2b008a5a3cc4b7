using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using BXMobileClientFramework.Utilities;
using BXMobileClientFrameworkWM6.Utilities;

namespace BXMobileClientFrameworkWM6.Controls
{
	/// <summary>
	/// A picture with a caption beneath it; while Selected, a black border panel frames the
	/// picture.
	/// </summary>
	public class BXLabelledPictureBox : UserControl
	{
		#region Properties

		public Image Image { get { return InnerPictureBox.Image; } set { InnerPictureBox.Image = value; } }

		public string Caption { get { return InnerLabel.Text; } set { InnerLabel.Text = myTranslateCaption ? BXMobileClientFrameworkWM6.Utilities.Translator.GetTranslatedText(value) : value; } }

	    private bool myTranslateCaption;
        public bool TranslateCaption
        {
            get { return myTranslateCaption; }
            set { myTranslateCaption = value; }
        }

		#endregion

		#region Member variables

		public event EventHandler PictureClick;

		protected Label InnerLabel;
		private PictureBox InnerPictureBox;
		private Panel InnerBorderPanel;

		private IContainer components = null;
        
        #endregion

		#region Methods

		public BXLabelledPictureBox()
		{
			InitializeComponent();

			RearrangeControls();

            // Set after layout, so captions assigned later are translated by default.
            myTranslateCaption = true;

		}

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            RearrangeControls();
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);

            RearrangeControls();
        }


		private void RearrangeControls()
		{
			InnerLabel.Width = this.Width;
            if (InnerPictureBox.Image != null)
			    InnerPictureBox.Size = InnerPictureBox.Image.Size;

			// The label takes 16/69 of the height and the picture fills the rest minus 4 px, kept
			// square and centred. At height 69: label 16 at top 51, picture 49.
			InnerLabel.Height = this.Height * 16 / 69;
			InnerLabel.Top = this.Height - InnerLabel.Height - 2;

			InnerPictureBox.Height = this.Height - InnerLabel.Height - 4;
			InnerPictureBox.Width = InnerPictureBox.Height;
			InnerPictureBox.Left = (this.Width - InnerPictureBox.Width) / 2;


			// The panel extends 1 px beyond the picture on each side. It was added last, so it
			// lies behind the picture and shows as a frame.
			InnerBorderPanel.Left = InnerPictureBox.Left - 1;
			InnerBorderPanel.Top = InnerPictureBox.Top - 1;
			InnerBorderPanel.Width = InnerPictureBox.Width + 2;
			InnerBorderPanel.Height = InnerPictureBox.Height + 2;
		}

        private bool selected;

	    public bool Selected
	    {
	        get { return selected; }
	        set
            {
                if (value == selected)
                    return;


                if (value)
                {
                    InnerBorderPanel.Visible = true;

                    selected = true;
                }
                else
                {
                    InnerBorderPanel.Visible = false;

                    selected = false;
                }
            }
	    }

	    /// <summary>
	    /// Bypasses translation regardless of TranslateCaption.
	    /// </summary>
	    public void SetCaptionWithoutTranslate(string caption)
        {
            InnerLabel.Text = caption;
        }

		private void InnerPictureBox_Click(object sender, EventArgs e)
		{
			if (PictureClick != null)
				PictureClick(this, e);
		}

        /// <summary>
        /// Raises Click, not PictureClick; PictureClick fires only from the picture itself.
        /// </summary>
        public void PerformClick(EventArgs e)
        {
            OnClick(e);
        }

        public void ScaleLabel(float dpiFactorFont)
        {
            // Multiplies the current size, so repeated calls compound: 7 pt at 1.5 twice gives
            // 15.75.
            InnerLabel.Font = new Font(InnerLabel.Font.Name, InnerLabel.Font.Size * dpiFactorFont, InnerLabel.Font.Style);
        }

		#endregion

		#region Overridden methods

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		private void InitializeComponent()
		{
			this.InnerLabel = new System.Windows.Forms.Label();
			this.InnerPictureBox = new System.Windows.Forms.PictureBox();
			this.InnerBorderPanel = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// InnerLabel
			// 
			this.InnerLabel.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
			this.InnerLabel.ForeColor = System.Drawing.Color.Black;
			this.InnerLabel.Location = new System.Drawing.Point(0, 50);
			this.InnerLabel.Name = "InnerLabel";
			this.InnerLabel.Size = new System.Drawing.Size(52, 16);
			this.InnerLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// InnerPictureBox
			// 
			this.InnerPictureBox.Location = new System.Drawing.Point(1, 1);
			this.InnerPictureBox.Name = "InnerPictureBox";
			this.InnerPictureBox.Size = new System.Drawing.Size(46, 46);
			this.InnerPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.InnerPictureBox.Click += new System.EventHandler(this.InnerPictureBox_Click);
			// 
			// InnerBorderPanel
			// 
			this.InnerBorderPanel.BackColor = System.Drawing.Color.Black;
			this.InnerBorderPanel.Location = new System.Drawing.Point(0, 0);
			this.InnerBorderPanel.Name = "InnerBorderPanel";
			this.InnerBorderPanel.Size = new System.Drawing.Size(48, 48);
			this.InnerBorderPanel.Visible = false;
			// 
			// BXLabelledPictureBox
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
			this.Controls.Add(this.InnerLabel);
			this.Controls.Add(this.InnerPictureBox);
			this.Controls.Add(this.InnerBorderPanel);
			this.ForeColor = System.Drawing.Color.Black;
			this.Name = "BXLabelledPictureBox";
			this.Size = new System.Drawing.Size(66, 69);
			this.ResumeLayout(false);
		}
	}
}
