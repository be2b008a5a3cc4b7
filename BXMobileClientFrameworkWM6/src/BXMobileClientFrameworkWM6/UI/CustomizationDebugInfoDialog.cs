/*
 * Builds a read-only style debug summary in a multiline text box above a Close button. SetScreenID
 * prepends a "Screen:" line, while SetParameters and SetEvents append one line per entry, so the
 * screen line stays on top whatever order they are called in. The Resize handler keeps the text
 * box sized to the panel space left above the button.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace BXMobileClientFrameworkWM6.UI
{
    public class CustomizationDebugInfoDialog : Form
    {
        protected Dictionary<string, object> myParameters;
        protected List<string> myCustomEvents;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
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
            this.TextSummary = new System.Windows.Forms.TextBox();
            this.ButtonClose = new System.Windows.Forms.Button();
            this.PanelSummary = new System.Windows.Forms.Panel();
            this.PanelSummary.SuspendLayout();
            this.SuspendLayout();
            // 
            // TextSummary
            // 
            this.TextSummary.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(231)))));
            this.TextSummary.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TextSummary.ForeColor = System.Drawing.Color.Black;
            this.TextSummary.Location = new System.Drawing.Point(0, 0);
            this.TextSummary.Multiline = true;
            this.TextSummary.Name = "TextSummary";
            this.TextSummary.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.TextSummary.Size = new System.Drawing.Size(240, 272);
            this.TextSummary.TabIndex = 0;
            // 
            // ButtonClose
            // 
            this.ButtonClose.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonClose.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ButtonClose.ForeColor = System.Drawing.Color.White;
            this.ButtonClose.Location = new System.Drawing.Point(0, 272);
            this.ButtonClose.Name = "ButtonClose";
            this.ButtonClose.Size = new System.Drawing.Size(240, 22);
            this.ButtonClose.TabIndex = 1;
            this.ButtonClose.Text = "Close";
            this.ButtonClose.Click += new System.EventHandler(this.ButtonClose_Click);
            // 
            // PanelSummary
            // 
            this.PanelSummary.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(231)))));
            this.PanelSummary.Controls.Add(this.TextSummary);
            this.PanelSummary.Controls.Add(this.ButtonClose);
            this.PanelSummary.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PanelSummary.Location = new System.Drawing.Point(0, 0);
            this.PanelSummary.Name = "PanelSummary";
            this.PanelSummary.Size = new System.Drawing.Size(240, 294);
            // 
            // CustomizationDebugInfoDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(231)))));
            this.ClientSize = new System.Drawing.Size(240, 294);
            this.Controls.Add(this.PanelSummary);
            this.ForeColor = System.Drawing.Color.Black;
            this.Name = "CustomizationDebugInfoDialog";
            this.Text = "Customization";
            this.Resize += new System.EventHandler(this.CustomizationDebugInfoDialog_Resize);
            this.PanelSummary.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        #region Fields
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox TextSummary;
        private System.Windows.Forms.Button ButtonClose;
        private System.Windows.Forms.Panel PanelSummary;
        #endregion Fields

        public CustomizationDebugInfoDialog()
        {
            InitializeComponent();
        }

        public void SetScreenID(string screenID)
        {
            // Prepends rather than appends, so calling this after the other setters still puts the
            // screen line first; calling it twice stacks two screen lines.
            TextSummary.Text = "Screen: " + screenID + System.Environment.NewLine + TextSummary.Text;
        }

        public void SetParameters(Dictionary<string, object> vals)
        {
            myParameters = vals;
            if (myParameters.Count > 0)
            {
                for (int i = 0; i < myParameters.Keys.Count; i++)
                {
                    // ElementAt walks the keys in the dictionary's enumeration order, so lines
                    // appear in that order.
                    string key = myParameters.Keys.ElementAt(i);
                    string value = BxServiceCommon.Data.UserQueryNamedParameterUtil.Serialize(key, myParameters[key]).Value;
                    TextSummary.Text += "$[" + key + "] = " + value + System.Environment.NewLine;
                }
            }
        }

        public void SetEvents(List<string> customEvents, List<string> customizedEvents)
        {
            myCustomEvents = customEvents;
            if(myCustomEvents.Count > 0)
            {
                for(int i = 0; i < myCustomEvents.Count; i++)
                {
                    bool isCustomized = false;
                    string evname = myCustomEvents[i];
					
                    // Match ignores case, so "OnSave" in the custom list counts as customized when
                    // the other list holds "onsave".
                    if(customizedEvents.Where(x => string.Compare(x, evname, true) == 0).FirstOrDefault() != null)
                    {
                        isCustomized = true;
                    }
                    // The bool concatenates as "True" or "False", giving lines like "OnSave :
                    // True".
                    TextSummary.Text += evname + " : " + isCustomized + System.Environment.NewLine;
                }
            }
        }

        private void ButtonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void CustomizationDebugInfoDialog_Resize(object sender, EventArgs e)
        {
            // Gives the text box the height the button leaves free, e.g. panel 294 minus button 22
            // gives 272, matching the designer size.
            TextSummary.Height = PanelSummary.Height - ButtonClose.Height;
        }
    }
}
