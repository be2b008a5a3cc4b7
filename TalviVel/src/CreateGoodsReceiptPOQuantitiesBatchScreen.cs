/*
 * A batch-quantities screen for goods receipts, built on QuantitiesBatchBaseScreen. It hands the
 * New button click to the events object that AppLogicEventHandler is cast to, keeps its own copy
 * of the OK caption, and formats the total-quantity line. The constructor sets a default caption
 * and renames the form when the receipt is not free.
 */
using System;
using System.Windows.Forms;
using VelmeDor;
using MelneTor.Events;
using MelneTor.Screens;

namespace TalviVel.Screens
{
    public partial class CreateGoodsReceiptPOQuantitiesBatchScreen : QuantitiesBatchBaseScreen, IGoodsReceiptPOQuantitiesBatchScreen
    {
        #region Properties

        /// <summary>
        /// The handler is cast on every read, so an assigned handler of another type throws
        /// InvalidCastException here rather than at assignment.
        /// </summary>
        public CreateGoodsReceiptPOQuantitiesBatchEvents ScreenEvents
        {
            get
            {
                return (CreateGoodsReceiptPOQuantitiesBatchEvents)AppLogicEventHandler;
            }
        }

        public override string OKCaption
        {
            get
            {
                return myOKCaption;
            }
            set
            {
                // Writes both the local field and the base property, so the getter returns the
                // value set here and the base screen shows it.
                base.OKCaption = myOKCaption = value;
            }
        }

        #endregion

        #region Constructors

        public CreateGoodsReceiptPOQuantitiesBatchScreen(bool isFreeGRPO)
        {
            InitializeComponent();

            // Assigned to myOKCaption directly rather than through OKCaption, so base.OKCaption is
            // not updated by the constructor.
            myOKCaption = L.OK;

            // Only non-free receipts get a different Name; free receipts keep the designer's name.
            if(!isFreeGRPO)
            {
                this.Name = "GoodsReceiptQuantitiesBatchScreen";
            }
        }

        #endregion

        #region IGoodsReceiptPOQuantitiesBatchScreen Implementation

        public void SetCaption(string caption)
        {
            this.Caption = caption;
        }

        #endregion

        public override void FillTotalQuantity(decimal totalQuantity, decimal selectedBinQuantity, decimal qtyMultiplier, string uom)
        {
            // The selected amount is always shown, and the total only when HasTotalQuantity is
            // true. For example, selected 2, multiplier 12, total 5 and uom "PCS" give "24 … 60
            // PCS" with L.Of between the two numbers, or "24 PCS" without a total.
            TextTotalQuantity.Text = (selectedBinQuantity * qtyMultiplier).ToString(ScreenEvents.QuantityFormat) +
                (HasTotalQuantity ? " " + L.Of + " " + (totalQuantity * qtyMultiplier).ToString(ScreenEvents.QuantityFormat) : "") + 
                " " + uom;
 
        }

        #region Event Handlers

        private void ButtonNewBatch_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnButtonNewBatch_Click();
        }

        private void CreateGoodsReceiptPOQuantitiesBatchScreen_Paint(object sender, PaintEventArgs e)
        {
            base.OnPaint(sender, e);
        }
        #endregion

        #region Disposer

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) { components.Dispose(); }
            base.Dispose(disposing);
        }

        #endregion
    }
}
