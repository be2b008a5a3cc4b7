using System;
using System.Drawing;
using System.Windows.Forms;
using BXMobileClientFrameworkWM6.UI;
using AppLogicBaseCustomization;
using BxServiceCommon.Data;
using BXMobileClientFrameworkWM6.Utilities;

namespace BXMobileClientFrameworkWM6.Controls
{
	/// <summary>
	/// Generic labelled picture box.
	/// </summary>
    public partial class BXLabelledPictureBox : UserControl
    {
        /// <summary>
        /// Called when this <see cref="BXLabelledPictureBox"/> is clicked.
        /// </summary>
		public event EventHandler PictureClick;

		private bool myTranslateCaption;
		/// <summary>
		/// If <c>true</c> then the caption is translated when it is set.
		/// </summary>
		public bool TranslateCaption
		{
			get
			{
				return myTranslateCaption;
			}
			set
			{
				myTranslateCaption = value;
			}
		}

		/// <summary>
		/// The picture of the picturebox.
		/// </summary>
        public Image Image
        {
            set
            {
                InnerPictureBox.Image = value;
                
            }
            get
            {
                return InnerPictureBox.Image;
            }
        }

		/// <summary>
		/// Gets or sets the caption text.
		/// </summary>
		public string Caption
		{
			get
			{
				return InnerLabel.Text;
			}
			set
			{
				InnerLabel.Text = myTranslateCaption ? Translator.GetTranslatedText(value) : value;
			}
		}

		/// <summary>
		/// Constructor
		/// </summary>
        public BXLabelledPictureBox()
        {
            InitializeComponent();
            RearrangeControls();
            // Set after the first layout, so captions set from now on are translated by default.
            myTranslateCaption = true;
        }

		/// <summary>
		/// Automatically resizes and rematches position of the inner controls.
		/// </summary>
        private void RearrangeControls()
        {
            InnerLabel.Width = this.Width;
			// This size is overwritten below by the square layout, so image size never decides the
			// final tile size.
			if (InnerPictureBox.Image != null)
			    InnerPictureBox.Size = InnerPictureBox.Image.Size;
            // The label takes 16/69 of the height, which is 16 pixels at the default height of 69.
            InnerLabel.Height = this.Height * 16 / 69;
            InnerLabel.Top = this.Height - InnerLabel.Height - 2;
            // The picture gets the rest minus margins and is kept square, centred horizontally.
            InnerPictureBox.Height = this.Height - InnerLabel.Height - 4;
            InnerPictureBox.Width = InnerPictureBox.Height;
            InnerPictureBox.Left = (this.Width - InnerPictureBox.Width) / 2;
            // The black border panel sits one pixel outside the picture on every side and shows
            // only when selected.
            InnerBorderPanel.Left = InnerPictureBox.Left - 1;
            InnerBorderPanel.Top = InnerPictureBox.Top - 1;
            InnerBorderPanel.Width = InnerPictureBox.Width + 2;
            InnerBorderPanel.Height = InnerPictureBox.Height + 2;
        }

		private bool selected;

		/// <summary>
		/// Indicates whether the item represents selected or not selected.
		/// </summary>
		public bool Selected
		{
			get
			{
				return selected;
			}
			set
			{
                // Repeated sets of the same value do nothing.
                if (value == selected) return;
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
		/// Sets the label without performing translation.
		/// The translation (if turned on) is performed always in the 'Caption' property setter.
		/// <seealso cref="TranslateCaption"/>
		/// </summary>
		/// <param name="caption">The caption.</param>
		public void SetCaptionWithoutTranslate(string caption)
		{
			// Bypasses the Caption setter, so text that is already translated is not translated
			// again.
			InnerLabel.Text = caption;
		}

		/// <summary>
		/// On <see cref="Control"/> resize automatically resizes the inner controls.
		/// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            RearrangeControls();
        }

		/// <summary>
		/// On <see cref="Control"/> reparent, resizes the inner controls.
		/// </summary>
		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);
			RearrangeControls();
		}

        private void InnerPictureBox_Click(object sender, EventArgs e)
        {
			if (PictureClick != null)
                PictureClick(this, e);
        }

		/// <summary>
		/// Performs click event on the box.
		/// </summary>
		/// <param name="e">Standard <see cref="EventArgs"/> passed by the event handler</param>
		public void PerformClick(EventArgs e)
		{
			this.OnClick(e);
		}

		/// <summary>
		/// Scales the label with the given scaling factor.
		/// </summary>
		/// <param name="dpiFactorFont">The scaling factor.</param>
		public void ScaleLabel(float dpiFactorFont)
		{
			// Each call multiplies the current size, so calling twice scales twice.
			this.InnerLabel.Font = new Font(InnerLabel.Font.Name, InnerLabel.Font.Size * dpiFactorFont, InnerLabel.Font.Style);
		}
	}
}
