/*
 * Provides the goods-receipt screen for entering quantities of serial-managed items, built on the
 * shared serial-quantities base screen that supplies the serial box, bin, item and list controls.
 * Each user action (New, Add, Enter in the quantity box, tapping the total) goes to the event
 * object held by the base, cast to the receipt events type, which also supplies the number format
 * for the total. The constructor flag picks the screen name. ProcessEventHandlers detaches New for
 * the rest of the screen's life.
 */
using System;
using System.Windows.Forms;

namespace TalviVel.Screens
{
    using System.Threading;

    public class CreateGoodsReceiptPOQuantitiesSerialScreen : QuantitiesSerialBaseScreen,
                                                              MelneTor.Screens.
                                                                  IGoodsReceiptPOQuantitiesSerialScreen
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Casts the base's handler on every read, so it throws InvalidCastException if the base
        /// holds an events object of any other type.
        /// </summary>
        public MelneTor.Events.CreateGoodsReceiptPOQuantitiesSerialEvents ScreenEvents
        {
            get { return (MelneTor.Events.CreateGoodsReceiptPOQuantitiesSerialEvents)this.AppLogicEventHandler; }
        }

        public override string OKCaption
        {
            get
            {
                // Reads the local field rather than base.OKCaption, so it returns the value last
                // set through this property, or the constructor's default.
                return this.myOKCaption;
            }

            set
            {
                // Both assignments are needed: the field serves the getter here and the base
                // property updates what the base screen shows.
                base.OKCaption = this.myOKCaption = value;
            }
        }

        public CreateGoodsReceiptPOQuantitiesSerialScreen(bool isFreeGRPO)
        {
            this.InitializeComponent();
            // Sets only the field, so the base caption is not changed until the setter runs.
            this.myOKCaption = VelmeDor.L.OK;

            if (!isFreeGRPO)
            {
                // A non-free receipt shares this screen but runs under a different screen name.
                this.Name = "GoodsReceiptQuantitiesSerialScreen";
            }
        }

        public void SetCaption(string caption)
        {
            this.Caption = caption;
        }

        public override void FillTotalQuantity(decimal totalQuantity, decimal selectedBinQuantity, string uom)
        {
            // Shows the selected bin quantity, then "of" and the total only when HasTotalQuantity
            // is set, then the unit; for example 5 and 12 in PCS give "5 of 12 PCS".
            this.TextTotalQuantity.Text = selectedBinQuantity.ToString(this.ScreenEvents.QuantityFormat) +
                                          (this.HasTotalQuantity
                                               ? " " + VelmeDor.L.Of + " "
                                                 + totalQuantity.ToString(this.ScreenEvents.QuantityFormat)
                                               : "") + " " + uom;
        }

        #region Events

        private void ButtonNewSerial_Click(object sender, EventArgs e)
        {
            // Once ProcessEventHandlers has removed this handler, nothing in this class attaches
            // it again.
            this.ScreenEvents.OnButtonNewSerial_Click();
        }

        private void ButtonAdd_Click(object sender, EventArgs e)
        {
            this.ScreenEvents.OnButtonAdd_Click();
        }

        #endregion Events

        /// <summary>
        /// Hides the serial box and its New button and takes both out of the tab order.
        /// </summary>
        public void HideSerialField()
        {
            this.TextSerial.TabStop = false;
            this.TextSerial.Visible = false;
            this.ButtonNewSerial.TabStop = false;
            this.ButtonNewSerial.Visible = false;
        }

        /// <summary>
        /// Returns the raw text with no parsing, so callers must handle empty or non-numeric input.
        /// </summary>
        public string GetTextQuantity()
        {
            return this.TextQuantity.Text;
        }

        public void ClearQuantityField()
        {
            // Uses string.Empty, not null, so later reads through GetTextQuantity get an empty
            // string.
            this.TextQuantity.Text = string.Empty;
        }

        private void TextTotalQuantity_Click(object sender, EventArgs e)
        {
            // Tapping the total quantity reloads the details.
            this.ScreenEvents.OnReloadDetails();
        }

        private void TextQuantity_TextBoxKeyPressed(object sender, EventArgs e)
        {
            // Enter (character 13) is consumed here so the text box does not act on it, and it
            // adds the quantity only if validation passes.
            if (((KeyPressEventArgs)e).KeyChar == (char)Keys.Enter)
            {
                ((KeyPressEventArgs)e).Handled = true;

                // When validation fails nothing further happens, but Enter has already been marked
                // handled.
                if (this.ValidateQuantityInnerTextBox(this.TextQuantity))
                {
                    // Goes through CustomClick so Enter takes the same path as pressing Add.
                    this.ButtonAdd.CustomClick();
                }
            }
        }

        private void CreateGoodsReceiptPOQuantitiesSerialScreen_Paint(object sender, PaintEventArgs e)
        {
            // Passes the paint event to the base screen's handler so the base does the drawing.
            this.OnPaint(sender, e);
        }

        public void ProcessEventHandlers()
        {
            // Disabling the button and detaching its handler stops further New Serial events, so
            // repeated taps cannot create more serials.
            this.ButtonNewSerial.Enabled = false;
            // Removing a handler that is no longer attached does nothing, so calling this method
            // twice does no harm.
            this.ButtonNewSerial.Click -= this.ButtonNewSerial_Click;

            // Pumps the message queue twice around a short pause so taps already queued are
            // handled while the handler is detached.
            Application.DoEvents();
            // Blocks the UI thread for 300 ms, so the screen does not respond during the pause.
            Thread.Sleep(300);
            Application.DoEvents();
        }

        #region "Windows Form Designer generated code"

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is null unless the designer adds container-owned parts; the controls
            // themselves are released through base.Dispose.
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
            this.ButtonNewSerial = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.ButtonAdd = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.TextQuantity = new BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox();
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
            // TextItem
            // 
            this.TextItem.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            // 
            // ButtonPrint
            // 
            this.ButtonPrint.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.ButtonPrint.TabIndex = 6;
            // 
            // ButtonDelete
            // 
            this.ButtonDelete.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.ButtonDelete.TabIndex = 7;
            // 
            // TextTotalQuantity
            // 
            this.TextTotalQuantity.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.TextTotalQuantity.TabIndex = 8;
            this.TextTotalQuantity.Click += this.TextTotalQuantity_Click;
            // 
            // TextSerial
            // 
            this.TextSerial.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.TextSerial.LabelWidthPercent = 36;
            this.TextSerial.Size = new System.Drawing.Size(195, 21);
            // 
            // ValueElementBinLocation
            // 
            this.ValueElementBinLocation.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            // 
            // ValueElementRejected
            // 
            this.ValueElementRejected.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            // 
            // ButtonDummy
            // 
            this.ButtonDummy.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            // 
            // ButtonNewSerial
            // 
            this.ButtonNewSerial.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonNewSerial.ForeColor = System.Drawing.Color.White;
            this.ButtonNewSerial.IsAccessible = false;
            this.ButtonNewSerial.Location = new System.Drawing.Point(198, 49);
            this.ButtonNewSerial.Name = "ButtonNewSerial";
            this.ButtonNewSerial.Size = new System.Drawing.Size(39, 21);
            this.ButtonNewSerial.TabIndex = 3;
            this.ButtonNewSerial.TabStop = false;
            this.ButtonNewSerial.Text = "New";
            this.ButtonNewSerial.TranslateText = true;
            this.ButtonNewSerial.Click += this.ButtonNewSerial_Click;
            // 
            // ButtonAdd
            // 
            this.ButtonAdd.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonAdd.ForeColor = System.Drawing.Color.White;
            this.ButtonAdd.IsAccessible = false;
            this.ButtonAdd.Location = new System.Drawing.Point(199, 49);
            this.ButtonAdd.Name = "ButtonAdd";
            this.ButtonAdd.Size = new System.Drawing.Size(39, 21);
            this.ButtonAdd.TabIndex = 5;
            this.ButtonAdd.TabStop = false;
            this.ButtonAdd.Text = "Add";
            this.ButtonAdd.TranslateText = true;
            this.ButtonAdd.Click += this.ButtonAdd_Click;
            // 
            // TextQuantity
            // 
            this.TextQuantity.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextQuantity.Caption = "Quantity";
            this.TextQuantity.CFLButtonEnabled = false;
            this.TextQuantity.ForeColor = System.Drawing.Color.Black;
            this.TextQuantity.LabelWidthPercent = 36;
            this.TextQuantity.Location = new System.Drawing.Point(3, 49);
            this.TextQuantity.MaxLength = 32767;
            this.TextQuantity.MultiLine = false;
            this.TextQuantity.Name = "TextQuantity";
            this.TextQuantity.PasswordChar = '\0';
            this.TextQuantity.ReadOnly = false;
            this.TextQuantity.Size = new System.Drawing.Size(195, 21);
            this.TextQuantity.TabIndex = 4;
            this.TextQuantity.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.TextQuantity.TranslateCaption = true;
            this.TextQuantity.TextBoxKeyPressed += this.TextQuantity_TextBoxKeyPressed;
            // 
            // CreateGoodsReceiptPOQuantitiesSerialScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Caption = "CreateGoodsReceiptPOShort";
            this.Controls.Add(this.ButtonNewSerial);
            this.Controls.Add(this.TextQuantity);
            this.Controls.Add(this.ButtonAdd);
            this.Name = "CreateGoodsReceiptPOQuantitiesSerialScreen";
            this.Paint += this.CreateGoodsReceiptPOQuantitiesSerialScreen_Paint;
            this.Controls.SetChildIndex(this.ButtonAdd, 0);
            this.Controls.SetChildIndex(this.TextQuantity, 0);
            this.Controls.SetChildIndex(this.ButtonDummy, 0);
            this.Controls.SetChildIndex(this.ButtonDelete, 0);
            this.Controls.SetChildIndex(this.TextBinLocation, 0);
            this.Controls.SetChildIndex(this.DataRepeater, 0);
            this.Controls.SetChildIndex(this.PanelDataRepeater, 0);
            this.Controls.SetChildIndex(this.ScrollBarDataRepeater, 0);
            this.Controls.SetChildIndex(this.TextItem, 0);
            this.Controls.SetChildIndex(this.ButtonPrint, 0);
            this.Controls.SetChildIndex(this.TextTotalQuantity, 0);
            this.Controls.SetChildIndex(this.TextSerial, 0);
            this.Controls.SetChildIndex(this.ButtonNewSerial, 0);
            this.PanelDataRepeater.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// The form creates only these three controls; the serial box, list and other buttons come
        /// from the base screen.
        /// </summary>
        private BXMobileClientFrameworkWM6.Controls.BXButton ButtonNewSerial;
        private BXMobileClientFrameworkWM6.Controls.BXButton ButtonAdd;
        private BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox TextQuantity;
    }
}
