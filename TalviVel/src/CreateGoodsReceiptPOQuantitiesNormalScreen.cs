/*
 * Collects goods-receipt quantities on QuantitiesNormalBaseScreen and passes them to a
 * CreateGoodsReceiptPOQuantitiesNormalEvents handler, which ScreenEvents reaches by casting the
 * base AppLogicEventHandler. The constructor builds the designer layout first, then sets the OK
 * caption and, for a non-free receipt, the screen Name. FillTotalQuantity uses that handler's
 * QuantityFormat to render the totals line.
 */
#region Using
using System.Windows.Forms;
using AppLogicBaseCustomization;
using MelneTor.Events;
using MelneTor.Screens;
using VelmeDor;

#endregion

namespace TalviVel.Screens
{
    /// <summary>
    /// Represents a screen to get the quantities from user.
    /// </summary>
    public partial class CreateGoodsReceiptPOQuantitiesNormalScreen : QuantitiesNormalBaseScreen, IGoodsReceiptPOQuantitiesNormalScreen
    {
        #region Public Properties

        /// <summary>
        /// Gets screen events.
        /// </summary>
        public CreateGoodsReceiptPOQuantitiesNormalEvents ScreenEvents
        {
            get
            {
                // An explicit cast: a handler of another type throws InvalidCastException on
                // access, and a null handler returns null.
                return (CreateGoodsReceiptPOQuantitiesNormalEvents)this.AppLogicEventHandler;
            }
        }

        /// <summary>
        /// Gets or sets caption of OK button
        /// </summary>
        public override string OKCaption
        {
            get { return myOKCaption;  }
            // Writes both the local field and the base property, so the getter and the base stay
            // in step.
            set { base.OKCaption = myOKCaption = value; }
        }

        #endregion // Public Properties

        #region Constructors
        /// <summary>
        /// CreateGoodsReceiptPOQuantitiesNormalScreen constructor.
        /// </summary>
        /// <param name="isFreeGRPO"></param>
        public CreateGoodsReceiptPOQuantitiesNormalScreen(bool isFreeGRPO)
        {
            InitializeComponent();
            myOKCaption = VelmeDor.L.OK;

            // Runs after InitializeComponent, which sets Name itself and would otherwise overwrite
            // this value.
            if (!isFreeGRPO)
            {
                this.Name = "GoodsReceiptQuantitiesNormalScreen";
            }
        }
        #endregion // Constructors

        #region IGoodsReceiptPOQuantitiesNormalScreen implementation

        public void SetCaption(string caption)
        {
            base.Caption = caption;
        }

        public override void FillTotalQuantity(decimal totalQuantity, decimal selectedBinQuantity, decimal qtyMultiplier, string uom)
        {
            // Both quantities are scaled by qtyMultiplier; for example, bin 5, total 10,
            // multiplier 2 and HasTotalQuantity true give "10", the L.Of text, "20", then uom.
            TextTotalQuantity.Text = ( selectedBinQuantity * qtyMultiplier ).ToString(this.ScreenEvents.QuantityFormat) 
                + (HasTotalQuantity ? " " + VelmeDor.L.Of + " " + (totalQuantity * qtyMultiplier).ToString(this.ScreenEvents.QuantityFormat) : "") + " " + uom;
        }

        #endregion // GoodsReceiptPOQuantitiesNormalScreen implementation

        private void CreateGoodsReceiptPOQuantitiesNormalScreen_Paint(object sender, PaintEventArgs e)
        {
            // Passes the event to the base two-argument OnPaint; the designer subscribes this
            // method to Paint.
            OnPaint(sender, e);
        }
    }
}
