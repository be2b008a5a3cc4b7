using System.Windows.Forms;
using BXMobileClientFramework.Utilities;
using BXMobileClientFrameworkWM6.Utilities;

namespace BXMobileClientFrameworkWM6.Controls
{
	public class BXLabel : Label
	{
		private System.ComponentModel.IContainer components = null;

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
            this.SuspendLayout();
            // 
            // BXLabel
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.ForeColor = System.Drawing.Color.Black;
            this.ResumeLayout(false);

        }

	    #region Properties
	    /// <summary>
	    /// Assignments through this property are ignored. Being declared new, it hides the base
	    /// property only when accessed through a BXLabel reference.
	    /// </summary>
	    public new System.Drawing.Color BackColor
	    {
	        get { return base.BackColor; }
	        set { }
	    }

        private bool myTranslateText;
        public bool TranslateText
        {
            get { return myTranslateText; }
            set { myTranslateText = value; }
        }

	    /// <summary>
	    /// Translated on set while TranslateText is true (the default). The getter returns the
	    /// translated text, so writing it back translates again.
	    /// </summary>
	    public new string Text
	    {
	        get { return base.Text; }
	        set { base.Text = myTranslateText ? BXMobileClientFrameworkWM6.Utilities.Translator.GetTranslatedText(value) : value; }
	    }

	    #endregion

	    public BXLabel()
        {
            myTranslateText = true;
        }
	}
}
