/*
 * Screen for entering quantities against serials on a goods receipt line, or on a goods return
 * when the constructor flag is set. Button, key and tap handlers forward to the events object that
 * the base screen keeps in AppLogicEventHandler, which ScreenEvents casts to the goods receipt
 * events type. An explicit cast throws if a different events type was assigned. Pressing Enter in
 * the quantity box leads to Add only when the box holds a number above zero.
 */
using System;
using System.Windows.Forms;

namespace TalviVel.Screens
{
    using System.Threading;

    public partial class GoodsReceiptPOQuantitiesSerialScreen : QuantitiesSerialBaseScreen, MelneTor.Screens.IGoodsReceiptPOQuantitiesSerialScreen
    {
        public MelneTor.Events.GoodsReceiptPOQuantitiesSerialEvents ScreenEvents
        {
            get { return (MelneTor.Events.GoodsReceiptPOQuantitiesSerialEvents)this.AppLogicEventHandler; }
        }

        public override string OKCaption
        {
            get
            {
                return this.myOKCaption;
            }

            // The value goes both into the field and into the framework screen, so the getter
            // returns the last caption set.
            set
            {
                base.OKCaption = this.myOKCaption = value;
            }
        }

        public GoodsReceiptPOQuantitiesSerialScreen(bool isGoodsReturn)
        {
            this.InitializeComponent();
            this.myOKCaption = VelmeDor.L.OK;

            if (isGoodsReturn)
            {
                // A goods return shares this screen but runs under its own screen name.
                this.Name = "GoodsReturnQuantitiesSerialScreen";
            }
        }

        public void SetCaption(string caption)
        {
            this.Caption = caption;
        }

        public override void FillTotalQuantity(decimal totalQuantity, decimal selectedBinQuantity, string uom)
        {
            // With selected 3, total 10 and uom "pcs", the text is "3 <Of text> 10 pcs" when
            // HasTotalQuantity is set, else "3 pcs".
            this.TextTotalQuantity.Text = selectedBinQuantity.ToString(this.ScreenEvents.QuantityFormat) +
                                          (this.HasTotalQuantity
                                               ? " " + VelmeDor.L.Of + " "
                                                 + totalQuantity.ToString(this.ScreenEvents.QuantityFormat)
                                               : "") + " " + uom;
        }

        #region Events

        private void ButtonNewSerial_Click(object sender, EventArgs e)
        {
            this.ScreenEvents.OnButtonNewSerial_Click();
        }

        private void ButtonAdd_Click(object sender, EventArgs e)
        {
            this.ScreenEvents.OnButtonAdd_Click();
        }

        #endregion Events

        public void HideSerialField()
        {
            this.TextSerial.TabStop = false;
            this.TextSerial.Visible = false;
            // Clearing TabStop as well keeps the hidden controls out of the tab order.
            this.ButtonNewSerial.TabStop = false;
            this.ButtonNewSerial.Visible = false;
        }

        public string GetTextQuantity()
        {
            return this.TextQuantity.Text;
        }

        public void ClearQuantityField()
        {
            this.TextQuantity.Text = string.Empty;
        }

        private void TextTotalQuantity_Click(object sender, EventArgs e)
        {
            this.ScreenEvents.OnReloadDetails();
        }

        private void TextQuantity_TextBoxKeyPressed(object sender, EventArgs e)
        {
            // Marking the key handled stops Enter from reaching the text box itself.
            if (((KeyPressEventArgs)e).KeyChar == (char)Keys.Enter)
            {
                ((KeyPressEventArgs)e).Handled = true;

                if (this.ValidateQuantityInnerTextBox(this.TextQuantity))
                {
                    this.ButtonAdd.CustomClick();
                }
            }
        }

        private void GoodsReceiptPOQuantitiesSerialScreen_Paint(object sender, PaintEventArgs e)
        {
            this.OnPaint(sender, e);
        }

        public void ProcessEventHandlers()
        {
            this.ButtonNewSerial.Enabled = false;
            this.ButtonNewSerial.Click -= this.ButtonNewSerial_Click;

            // Pumping messages around a 300 ms pause dispatches taps already queued while New is
            // disabled and unhooked, so they call no handler.
            Application.DoEvents();
            Thread.Sleep(300);
            Application.DoEvents();
        }
    }
}
