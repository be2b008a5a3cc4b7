/*
 * A quantities form for returning components that builds on the issue-for-production screen and
 * routes all of its input to one typed events object. Clicks on the two component buttons, the
 * Print button, the OK key and Paint each go straight to a call on ScreenEvents or OnPaint.
 * Nothing is computed locally.
 */
using System;
using System.Windows.Forms;
using MelneTor;
using MelneTor.Events;
using MelneTor.Screens;
using BXMobileClientFrameworkWM6;
using BXMobileClientFrameworkWM6.Controls;
using AppLogicBaseCustomization;


namespace TalviVel.Screens
{
    /// <summary>
    /// Reuses the issue-for-production quantities screen; the inherited Add and Update buttons are
    /// hidden at zero size and replaced by the component buttons, which fire this screen's own
    /// events.
    /// </summary>
    public class ReturnComponentsQuantitiesNormalScreen
        : IssueForProductionQuantitiesNormalScreen, IReturnComponentsQuantitiesNormalScreen
    {


        /// <summary>
        /// Placed at x=197, directly right of ButtonAddComp (157 + 40 = 197); both are 40x21 at
        /// y=72.
        /// </summary>
        protected BXButton ButtonUpdateComp;
        protected BXButton ButtonAddComp;
        private System.ComponentModel.IContainer components;
        
        protected override void Dispose( bool disposing )
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            // The screen's own container is released before the base form disposes its controls.
            base.Dispose( disposing );
        }
      
        
        /// <summary>
        /// Each SetChildIndex call moves a control to index 0, so the last one moved,
        /// ButtonUpdateComp, ends up frontmost in the z-order.
        /// </summary>
        private void InitializeComponent()
        {
            this.ButtonUpdateComp = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.ButtonAddComp = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.PanelDataRepeater.SuspendLayout();
            this.SuspendLayout();
            // 
            // TextBinLocation
            // 
            this.TextBinLocation.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            // 
            // DataRepeater
            // 
            this.DataRepeater.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            // 
            // TextQuantity
            // 
            this.TextQuantity.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            // 
            // ButtonUpdate
            // 
            this.ButtonUpdate.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.ButtonUpdate.Location = new System.Drawing.Point(0, 0);
            this.ButtonUpdate.Size = new System.Drawing.Size(0, 0);
            this.ButtonUpdate.Visible = false;
            // 
            // ButtonPrint
            // 
            this.ButtonPrint.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.ButtonPrint.Text = "Print";
            this.ButtonPrint.Click += new System.EventHandler(this.ButtonPrint_Click);
            // 
            // TextTotalQuantity
            // 
            this.TextTotalQuantity.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            // 
            // ButtonAdd
            // 
            this.ButtonAdd.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.ButtonAdd.Location = new System.Drawing.Point(0, 0);
            this.ButtonAdd.Size = new System.Drawing.Size(0, 0);
            this.ButtonAdd.Visible = false;
            // 
            // ValueElementBinLocation
            // 
            this.ValueElementBinLocation.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            // 
            // ValueElementRejected
            // 
            this.ValueElementRejected.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            // 
            // TextItem
            // 
            this.TextItem.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            // 
            // TextUoM
            // 
            this.TextUoM.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            // 
            // ButtonUpdateComp
            // 
            this.ButtonUpdateComp.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(29)), ((System.Byte)(75)));
            this.ButtonUpdateComp.ForeColor = System.Drawing.Color.White;
            this.ButtonUpdateComp.IsAccessible = false;
            this.ButtonUpdateComp.Location = new System.Drawing.Point(197, 72);
            this.ButtonUpdateComp.Name = "ButtonUpdateComp";
            this.ButtonUpdateComp.Size = new System.Drawing.Size(40, 21);
            this.ButtonUpdateComp.TabIndex = 15;
            this.ButtonUpdateComp.Text = "UpdateShort";
            this.ButtonUpdateComp.TranslateText = true;
            this.ButtonUpdateComp.Click += new System.EventHandler(this.ButtonUpdateComp_Click);
            // 
            // ButtonAddComp
            // 
            this.ButtonAddComp.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(29)), ((System.Byte)(75)));
            this.ButtonAddComp.ForeColor = System.Drawing.Color.White;
            this.ButtonAddComp.IsAccessible = false;
            this.ButtonAddComp.Location = new System.Drawing.Point(157, 72);
            this.ButtonAddComp.Name = "ButtonAddComp";
            this.ButtonAddComp.Size = new System.Drawing.Size(40, 21);
            this.ButtonAddComp.TabIndex = 14;
            this.ButtonAddComp.Text = "Add";
            this.ButtonAddComp.TranslateText = true;
            this.ButtonAddComp.Click += new System.EventHandler(this.ButtonAddComp_Click);
            // 
            // ReturnComponentsQuantitiesNormalScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Caption = "ReturnComponentsShort";
            this.Controls.Add(this.ButtonUpdateComp);
            this.Controls.Add(this.ButtonAddComp);
            this.IsFocusingEnabled = false;
            this.Name = "ReturnComponentsQuantitiesNormalScreen";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ReturnComponentsQuantitiesNormalScreen_Paint);
            this.Controls.SetChildIndex(this.TextBinLocation, 0);
            this.Controls.SetChildIndex(this.DataRepeater, 0);
            this.Controls.SetChildIndex(this.PanelDataRepeater, 0);
            this.Controls.SetChildIndex(this.ScrollBarDataRepeater, 0);
            this.Controls.SetChildIndex(this.TextItem, 0);
            this.Controls.SetChildIndex(this.TextQuantity, 0);
            this.Controls.SetChildIndex(this.ButtonPrint, 0);
            this.Controls.SetChildIndex(this.TextTotalQuantity, 0);
            this.Controls.SetChildIndex(this.TextUoM, 0);
            this.Controls.SetChildIndex(this.ButtonAdd, 0);
            this.Controls.SetChildIndex(this.ButtonUpdate, 0);
            this.Controls.SetChildIndex(this.ButtonAddComp, 0);
            this.Controls.SetChildIndex(this.ButtonUpdateComp, 0);
            this.PanelDataRepeater.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #region Public members

        /// <summary>
        /// Hides the base property and casts the shared handler; the cast throws if the logic
        /// attached a different events type.
        /// </summary>
        public new ReturnComponentsQuantitiesNormalEvents ScreenEvents
        {
            get
            {
                return (ReturnComponentsQuantitiesNormalEvents)AppLogicEventHandler;
            }
        }

        public ReturnComponentsQuantitiesNormalScreen()
        {
            InitializeComponent();

            // The base constructor may wire Print to the stock search; removing that handler
            // leaves ButtonPrint_Click as the only Print action. Order matters:
            // InitializeComponent must run first.
            this.ButtonPrint.Click -= new System.EventHandler(this.ButtonFindStocks_Click);

        }
        #endregion

        #region Protected members

        /// <summary>
        /// The OK key confirms the screen as done.
        /// </summary>
        public override void OnOKClicked()
        {
            ScreenEvents.OnButtonDone_Click();
        }
      
        #endregion

        #region Event handlers

        private void ButtonAddComp_Click(object sender, EventArgs e)
        {
            // The component buttons reuse the generic add and update calls on the events object.
            ScreenEvents.OnButtonAdd_Click();
        }

        private void ButtonUpdateComp_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnButtonUpdate_Click();
        }
        
        private void ButtonPrint_Click(object sender, EventArgs e)
        {
            // Print raises OnPrint_Pressed and does not start a stock search.
            ScreenEvents.OnPrint_Pressed();
        }

        private void ReturnComponentsQuantitiesNormalScreen_Paint(object sender, PaintEventArgs e)
        {
            // Passes the form's sender and paint arguments unchanged to the two-argument OnPaint.
            OnPaint(sender, e);
        }
        #endregion

      

    }
}
