/*
 * A Windows Forms screen for entering quantities when goods are received against an order, built
 * on the shared quantities base screen; the constructor runs the designer layout (fonts, caption,
 * name), sets the OK caption, and can rename the screen for a goods return.
 */
using System.Drawing;
using System.Windows.Forms;
using MelneTor.Events;
using MelneTor.Screens;

namespace TalviVel.Screens
{
    /// <summary>
    /// Экран ввода количества при приемке по заказу
    /// </summary>
    public class GoodsReceiptPOQuantitiesNormalScreen : QuantitiesNormalBaseScreen, IGoodsReceiptPOQuantitiesNormalScreen
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The cast throws InvalidCastException if the attached handler is of another type.
        /// </summary>
        public GoodsReceiptPOQuantitiesNormalEvents ScreenEvents { get => (GoodsReceiptPOQuantitiesNormalEvents)this.AppLogicEventHandler; }

        /// <summary>
        /// Reads return the stored field; writes update both that field and the base caption.
        /// </summary>
        public override string OKCaption { get => myOKCaption; set => base.OKCaption = myOKCaption = value; }

        /// <summary>
        /// Конструктор экрана приемки по заказу
        /// </summary>
        public GoodsReceiptPOQuantitiesNormalScreen( bool isGoodsReturn )
        {
            InitializeComponent();

            myOKCaption = VelmeDor.L.OK;

            // This runs after InitializeComponent, which sets the default Name, so the return name
            // replaces it.
            if( isGoodsReturn )
            {
                this.Name = "GoodsReturnQuantitiesNormalScreen";
            }
        }

        public void SetCaption( string caption )
        {
            Caption = caption;
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Метод для поддержки конструктора - не изменяйте 
        /// содержимое данного метода при помощи редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.PanelDataRepeater.SuspendLayout();
            this.SuspendLayout();

            // 
            // TextBinLocation
            // 
            this.TextBinLocation.Font = new System.Drawing.Font( "Tahoma", 9F, System.Drawing.FontStyle.Regular );
            // 
            // DataRepeater
            // 
            this.DataRepeater.Font = new System.Drawing.Font( "Tahoma", 9F, System.Drawing.FontStyle.Regular );
            // 
            // TextQuantity
            // 
            this.TextQuantity.Font = new System.Drawing.Font( "Tahoma", 9F, System.Drawing.FontStyle.Regular );
            // 
            // ButtonUpdate
            // 
            this.ButtonUpdate.Font = new System.Drawing.Font( "Tahoma", 9F, System.Drawing.FontStyle.Bold );
            // 
            // ButtonPrint
            // 
            this.ButtonPrint.Font = new System.Drawing.Font( "Tahoma", 9F, System.Drawing.FontStyle.Bold );
            // 
            // TextTotalQuantity
            // 
            this.TextTotalQuantity.Font = new System.Drawing.Font( "Tahoma", 9F, System.Drawing.FontStyle.Regular );
            // 
            // ButtonAdd
            // 
            this.ButtonAdd.Font = new System.Drawing.Font( "Tahoma", 9F, System.Drawing.FontStyle.Bold );
            // 
            // ValueElementBinLocation
            // 
            this.ValueElementBinLocation.Font = new System.Drawing.Font( "Tahoma", 9F, System.Drawing.FontStyle.Regular );
            // 
            // ValueElementRejected
            // 
            this.ValueElementRejected.Font = new System.Drawing.Font( "Tahoma", 9F, System.Drawing.FontStyle.Regular );
            // 
            // TextItem
            // 
            this.TextItem.Font = new System.Drawing.Font( "Tahoma", 9F, System.Drawing.FontStyle.Regular );
            // 
            // TextUoM
            // 
            this.TextUoM.Font = new System.Drawing.Font( "Tahoma", 9F, System.Drawing.FontStyle.Regular );
            // 
            // GoodsReceiptPOQuantitiesNormalScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 96F, 96F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Caption = "GoodsReceiptPOShort";
            this.Name = "GoodsReceiptPOQuantitiesNormalScreen";
            this.Paint += new System.Windows.Forms.PaintEventHandler( this.GoodsReceiptPOQuantitiesNormalScreen_Paint );
            this.PanelDataRepeater.ResumeLayout( false );
            this.ResumeLayout( false );
        }

        #endregion

        private void GoodsReceiptPOQuantitiesNormalScreen_Paint( object sender, PaintEventArgs e )
        {
            OnPaint( sender, e );
        }

        /// <summary>
        /// Освобождение занятых ресурсов.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
    }
}
