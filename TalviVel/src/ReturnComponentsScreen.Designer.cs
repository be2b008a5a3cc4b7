using System;
using System.Windows.Forms;
using System.Drawing;
using MelneTor.Events;
using VelmeDor;
using BXMobileClientFrameworkWM6.Controls;
using BXMobileClientFrameworkWM6.Utilities;

namespace TalviVel.Screens
{
    /// <summary>
    /// Screen for returning components of production orders
    /// </summary>
    public  partial class ReturnComponentsScreen : IssueForProductionScreen, MelneTor.Screens.IReturnComponentsScreen
    {
        private System.ComponentModel.IContainer components;

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ButtonPostComp = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.ButtonReloadComp = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.SuspendLayout();
            // 
            // ButtonReload
            // 
            this.ButtonReload.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.ButtonReload.Location = new System.Drawing.Point(0, 0);
            this.ButtonReload.Size = new System.Drawing.Size(0, 0);
            this.ButtonReload.Visible = false;
            // 
            // ButtonPost
            // 
            this.ButtonPost.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.ButtonPost.Location = new System.Drawing.Point(0, 0);
            this.ButtonPost.Size = new System.Drawing.Size(0, 0);
            this.ButtonPost.Visible = false;
            // 
            // DataRepeater
            // 
            this.DataRepeater.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            // 
            // ButtonPostComp
            // 
            this.ButtonPostComp.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonPostComp.ForeColor = System.Drawing.Color.White;
            this.ButtonPostComp.IsAccessible = false;
            this.ButtonPostComp.Location = new System.Drawing.Point(147, 240);
            this.ButtonPostComp.Name = "ButtonPostComp";
            this.ButtonPostComp.Size = new System.Drawing.Size(90, 25);
            this.ButtonPostComp.TabIndex = 12;
            this.ButtonPostComp.TabStop = false;
            this.ButtonPostComp.Text = "Post";
            this.ButtonPostComp.TranslateText = true;
            this.ButtonPostComp.Click += new System.EventHandler(this.ButtonPostComp_Click);
            // 
            // ButtonReloadComp
            // 
            this.ButtonReloadComp.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonReloadComp.ForeColor = System.Drawing.Color.White;
            this.ButtonReloadComp.IsAccessible = false;
            this.ButtonReloadComp.Location = new System.Drawing.Point(2, 240);
            this.ButtonReloadComp.Name = "ButtonReloadComp";
            this.ButtonReloadComp.Size = new System.Drawing.Size(90, 25);
            this.ButtonReloadComp.TabIndex = 13;
            this.ButtonReloadComp.TabStop = false;
            this.ButtonReloadComp.Text = "Reload";
            this.ButtonReloadComp.TranslateText = true;
            this.ButtonReloadComp.Click += new System.EventHandler(this.ButtonReloadComp_Click);
            // 
            // ReturnComponentsScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Caption = "ReturnComponentsShort";
            this.Controls.Add(this.ButtonReloadComp);
            this.Controls.Add(this.ButtonPostComp);
            this.IsFocusingEnabled = false;
            this.Name = "ReturnComponentsScreen";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ReturnComponentsScreen_Paint);
            this.Controls.SetChildIndex(this.DataRepeater, 0);
            this.Controls.SetChildIndex(this.ButtonReload, 0);
            this.Controls.SetChildIndex(this.ButtonPost, 0);
            this.Controls.SetChildIndex(this.ButtonPostComp, 0);
            this.Controls.SetChildIndex(this.ButtonReloadComp, 0);
            this.ResumeLayout(false);

        }
        #endregion

        private BXButton ButtonPostComp;
        protected BXButton ButtonReloadComp;
    }
}
