/*
 * Extends the serial quantities base screen with a quantity box, an Add button and a New serial
 * button for receipt by products. FillDataRepeater writes display text into each stock row and
 * binds the list to the base DataRepeater. Pressing Enter in the quantity box validates it and, if
 * valid, fires the Add button, whose click, like New serial, goes to
 * ReceiptByProductsQuantitiesSerialEvents. The events object reads and clears the quantity through
 * the accessor methods and can hide the serial input.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BXMobileClientFrameworkWM6.Controls;
using BXMobileClientFrameworkWM6.UI;
using MelneTor.Events;
using MelneTor.Screens;
using BXMobileLMSData;
using VelmeDor;

namespace TalviVel.Screens
{
    /// <summary>
    /// The Receipt By Products 'Quantities Serial' screen.
    /// </summary>
	public class ReceiptByProductsQuantitiesSerialScreen : QuantitiesSerialBaseScreen, IReceiptByProductsQuantitiesSerialScreen
	{
        #region --- Constructors ---

        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        public ReceiptByProductsQuantitiesSerialScreen()
		{
			// ScreenEvents needs AppLogicEventHandler to hold a
			// ReceiptByProductsQuantitiesSerialEvents; this constructor does not assign it.
			InitializeComponent();
        }

        #endregion

        #region --- Properties ---

        /// <summary>
        /// Gets the screen events.
        /// </summary>
        /// <value>The screen events.</value>
        public ReceiptByProductsQuantitiesSerialEvents ScreenEvents
        {
            // Throws InvalidCastException if the handler is of any other events type.
            get { return (ReceiptByProductsQuantitiesSerialEvents)(AppLogicEventHandler); }
        }

        #endregion

        #region --- Methods ---

        public void FillDataRepeater(List<BinLocationStockSerial> selectedBinLocationStocks)
        {
            // A null list skips formatting, and null is still bound to the repeater below.
            if (selectedBinLocationStocks != null)
                foreach (BinLocationStockSerial binLocationStock in selectedBinLocationStocks)
                {
                    // The rows are changed in place. With no bin code and warehouse code 01, the
                    // row shows the warehouse short label followed by ": 01".
                    binLocationStock.UIBinLocationCode = string.IsNullOrEmpty(binLocationStock.BinLocationCode) ?
                        L.WarehouseShort + ": " + binLocationStock.WarehouseCode : binLocationStock.BinLocationCode;
                    // A row with on-hand 1 and serial S1 shows the serial label with S1. A row
                    // with on-hand 3, or 1 with no serial, shows the quantity label with the
                    // number.
                    binLocationStock.UISerialNumber = binLocationStock.OnHandQuantity == 1 && !string.IsNullOrEmpty(binLocationStock.SerialNumber)
                        ? L.SerialNumberShort + ": " + binLocationStock.SerialNumber : L.Quantity + ": " + binLocationStock.OnHandQuantity;
                }

            DataRepeater.DataSource = selectedBinLocationStocks;
        }

        #endregion

        #region --- Event Handlers ---

        /// <summary>
        /// Handles the Click event of the ButtonNewSerial control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The instance containing the event data.</param>
        private void ButtonNewSerial_Click(object sender, System.EventArgs e)
        {
            ScreenEvents.OnButtonNewSerial_Click();
        }

        /// <summary>
        /// Handles the Click event of the ButtonAdd control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The instance containing the event data.</param>
        private void ButtonAdd_Click(object sender, System.EventArgs e)
        {
            ScreenEvents.OnButtonAdd_Click();
        }

        public void HideSerialField()
        {
            // ButtonAdd sits at the same spot, 198,49, as ButtonNewSerial but lower in z-order, so
            // hiding these leaves the Add button showing on that row.
            this.TextSerial.TabStop = false;
            this.TextSerial.Visible = false;

            this.ButtonNewSerial.TabStop = false;
            this.ButtonNewSerial.Visible = false;
        }

        public string GetTextQuantity()
        {
            // Returns the raw text; nothing here parses or checks it.
            return this.TextQuantity.Text;
        }

        public void ClearQuantityField()
        {
            this.TextQuantity.Text = string.Empty;
        }

        private void TextQuantity_TextBoxKeyPressed(object sender, System.EventArgs e)
        {
            // The event arrives as plain EventArgs and is cast, so the control must raise it with
            // KeyPressEventArgs. '\r' is the Enter key.
            if (((KeyPressEventArgs)e).KeyChar == '\r')
            {
                ((KeyPressEventArgs)e).Handled = true;

                // An invalid quantity leaves Add unfired; CustomClick routes through
                // ButtonAdd_Click to the events object.
                if (ValidateQuantityInnerTextBox(this.TextQuantity))
                    this.ButtonAdd.CustomClick();
            }
        }

        /// <summary>
        /// Handles the Paint event of the ReceiptByProductsQuantitiesSerialScreen control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="PaintEventArgs"/> instance containing the event data.</param>
        private void ReceiptByProductsQuantitiesSerialScreen_Paint(object sender, PaintEventArgs e)
        {
            // Forwards painting to the base two-argument OnPaint.
            OnPaint(sender, e);
        }

        #endregion

        #region VS Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Frees the designer container before the base class disposes the screen.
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
            this.TextQuantity = new BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox();
            this.ButtonAdd = new BXMobileClientFrameworkWM6.Controls.BXButton();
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
            this.DataRepeater.Size = new System.Drawing.Size(220, 165);
            // 
            // ScrollBarDataRepeater
            // 
            this.ScrollBarDataRepeater.Size = new System.Drawing.Size(15, 165);
            // 
            // TextItem
            // 
            this.TextItem.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            // 
            // ButtonPrint
            // 
            this.ButtonPrint.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.ButtonPrint.TabIndex = 4;
            // 
            // ButtonDelete
            // 
            this.ButtonDelete.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.ButtonDelete.TabIndex = 5;
            // 
            // TextTotalQuantity
            // 
            this.TextTotalQuantity.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.TextTotalQuantity.TabIndex = 6;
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
            this.ValueElementRejected.Location = new System.Drawing.Point(136, 3);
            this.ValueElementRejected.Size = new System.Drawing.Size(80, 15);
            this.ValueElementRejected.Visible = false;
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
            this.ButtonNewSerial.Click += new System.EventHandler(this.ButtonNewSerial_Click);
            // 
            // TextQuantity
            // 
            this.TextQuantity.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextQuantity.Caption = "Quantity";
            this.TextQuantity.CFLButtonEnabled = false;
            this.TextQuantity.ForeColor = System.Drawing.Color.Black;
            this.TextQuantity.LabelWidthPercent = 36;
            this.TextQuantity.Location = new System.Drawing.Point(2, 49);
            this.TextQuantity.MaxLength = 32767;
            this.TextQuantity.MultiLine = false;
            this.TextQuantity.Name = "TextQuantity";
            this.TextQuantity.PasswordChar = '\0';
            this.TextQuantity.ReadOnly = false;
            this.TextQuantity.Size = new System.Drawing.Size(195, 21);
            this.TextQuantity.TabIndex = 2;
            this.TextQuantity.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.TextQuantity.TranslateCaption = true;
            this.TextQuantity.TextBoxKeyPressed += new System.EventHandler(this.TextQuantity_TextBoxKeyPressed);
            // 
            // ButtonAdd
            // 
            this.ButtonAdd.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonAdd.ForeColor = System.Drawing.Color.White;
            this.ButtonAdd.IsAccessible = false;
            this.ButtonAdd.Location = new System.Drawing.Point(198, 49);
            this.ButtonAdd.Name = "ButtonAdd";
            this.ButtonAdd.Size = new System.Drawing.Size(39, 21);
            this.ButtonAdd.TabIndex = 3;
            this.ButtonAdd.TabStop = false;
            this.ButtonAdd.Text = "Add";
            this.ButtonAdd.TranslateText = true;
            this.ButtonAdd.Click += new System.EventHandler(this.ButtonAdd_Click);
            // 
            // ReceiptByProductsQuantitiesSerialScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Caption = "ReceiptByProductsShort";
            this.Controls.Add(this.ButtonNewSerial);
            this.Controls.Add(this.TextQuantity);
            this.Controls.Add(this.ButtonAdd);
            this.IsFocusingEnabled = false;
            this.Name = "ReceiptByProductsQuantitiesSerialScreen";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ReceiptByProductsQuantitiesSerialScreen_Paint);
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
        /// Controls added by this screen; the other controls referenced in InitializeComponent are
        /// set up in the base screen.
        /// </summary>
        private IContainer components;
        private BXButton ButtonNewSerial;
        private BXLabelledTextBox TextQuantity;
        private BXButton ButtonAdd;
    }
}
