/*
 * Shows the lines of one production order in a scrolling list, with item-filter, unit-of-measure
 * and quantity fields, and Add and Update buttons, for issuing components to production. Every
 * user action is forwarded to the ScreenEvents handler, which calls back into the public Fill,
 * Set, Clear and Focus methods to update the view. FillDataRepeater fills in the display
 * properties of each line, and FillProductionOrderLines chooses when a refill is needed. The
 * item-code filter and the first-load flag are shared between the fill, select and clear methods,
 * and the list's focused index is read and restored around every refill.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using BXMobileClientFrameworkWM6;
using BXMobileClientFrameworkWM6.Controls;
using BXMobileClientFrameworkWM6.Utilities;
using BXMobileLMSData;
using MelneTor;
using MelneTor.Screens;
using MelneTor.Events;
using VelmeDor;

namespace TalviVel.Screens
{
    /// <summary>
    /// Fill methods are virtual and the repeater and buttons are protected, so derived screens can
    /// change how lines are shown; SelectOrFilterByItemCode checks the runtime type to use return
    /// quantities instead of issue quantities.
    /// </summary>
    public class IssueForProductionLinesScreen : LMSScreenBase, IIssueForProductionLinesScreen
    {
        private System.ComponentModel.IContainer components;

        #region WinMobile code

        private System.Windows.Forms.VScrollBar ScrollBarDataRepeater;
        protected const int OPTION_BACK = 1;

        /// <summary>
        /// Each row is drawn from the hidden panel's value elements, whose DataField names match
        /// the UI* properties that FillDataRepeater sets on every line.
        /// </summary>
        protected BXMobileClientFrameworkWM6.Controls.BXDataRepeater DataRepeater;
        private System.Windows.Forms.Panel PanelDataRepeater;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementItem;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementLineNo;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementWarehouse;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementQuantityDetails;

        private BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox TextQuantity;
        private BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox TextUoM;
        private BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox TextProductionOrder;
        private BXMobileClientFrameworkWM6.Controls.BXLabelledSeparatorTextBox TextItem;
        protected BXMobileClientFrameworkWM6.Controls.BXButton ButtonUpdate;
        protected BXMobileClientFrameworkWM6.Controls.BXButton ButtonAdd;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementIsPrepared;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementAvailableStocksInWarehouse;

        /// <summary>
        /// Null or empty means no filter; it is set on a second match in SelectOrFilterByItemCode,
        /// cleared by ClearFilter, and read on every FillProductionOrderLines call.
        /// </summary>
        protected string myItemCodeFilter;
        /// <summary>
        /// Stays true until the first FillProductionOrderLines call, so only that first call fills
        /// unconditionally.
        /// </summary>
        protected bool myFirstReload = true;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// Controls are laid out at fixed pixel positions for 96 DPI, and AutoScaleMode.Dpi scales
        /// them on other screens. Every SetChildIndex(x, 0) call brings a control to the front, so
        /// the last one called, ButtonUpdate, ends up on top. The scroll bar starts with Maximum 0
        /// until data arrives. The event handlers below are connected here: focus change, button
        /// clicks, field validation, key press, the UoM choose-from-list click and Paint.
        /// </summary>
        private void InitializeComponent()
        {
            this.ScrollBarDataRepeater = new System.Windows.Forms.VScrollBar();
            this.DataRepeater = new BXMobileClientFrameworkWM6.Controls.BXDataRepeater();
            this.PanelDataRepeater = new System.Windows.Forms.Panel();
            this.ValueElementLineNo = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementWarehouse = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementQuantityDetails = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementItem = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementIsPrepared = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementAvailableStocksInWarehouse = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ButtonUpdate = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.ButtonAdd = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.TextQuantity = new BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox();
            this.TextUoM = new BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox();
            this.TextProductionOrder = new BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox();
            this.TextItem = new BXMobileClientFrameworkWM6.Controls.BXLabelledSeparatorTextBox();
            this.PanelDataRepeater.SuspendLayout();
            this.SuspendLayout();
            // 
            // ScrollBarDataRepeater
            // 
            this.ScrollBarDataRepeater.LargeChange = 1;
            this.ScrollBarDataRepeater.Location = new System.Drawing.Point(222, 96);
            this.ScrollBarDataRepeater.Maximum = 0;
            this.ScrollBarDataRepeater.Name = "ScrollBarDataRepeater";
            this.ScrollBarDataRepeater.Size = new System.Drawing.Size(15, 169);
            this.ScrollBarDataRepeater.TabIndex = 11;
            // 
            // DataRepeater
            // 
            this.DataRepeater.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(231)))));
            this.DataRepeater.FocusedIndex = -1;
            this.DataRepeater.ForeColor = System.Drawing.Color.Black;
            this.DataRepeater.Location = new System.Drawing.Point(2, 96);
            this.DataRepeater.Name = "DataRepeater";
            this.DataRepeater.ScrollBar = this.ScrollBarDataRepeater;
            this.DataRepeater.Size = new System.Drawing.Size(220, 169);
            this.DataRepeater.TabIndex = 10;
            this.DataRepeater.TabStop = false;
            this.DataRepeater.FocusedChanged += new System.EventHandler(this.DataRepeater_FocusedChanged);
            // 
            // PanelDataRepeater
            // 
            this.PanelDataRepeater.Controls.Add(this.ValueElementLineNo);
            this.PanelDataRepeater.Controls.Add(this.ValueElementWarehouse);
            this.PanelDataRepeater.Controls.Add(this.ValueElementQuantityDetails);
            this.PanelDataRepeater.Controls.Add(this.ValueElementItem);
            this.PanelDataRepeater.Controls.Add(this.ValueElementIsPrepared);
            this.PanelDataRepeater.Controls.Add(this.ValueElementAvailableStocksInWarehouse);
            this.PanelDataRepeater.Location = new System.Drawing.Point(3, 97);
            this.PanelDataRepeater.Name = "PanelDataRepeater";
            this.PanelDataRepeater.Size = new System.Drawing.Size(219, 38);
            this.PanelDataRepeater.Visible = false;
            // 
            // ValueElementLineNo
            // 
            this.ValueElementLineNo.DataField = "UILineNo";
            this.ValueElementLineNo.Location = new System.Drawing.Point(3, 3);
            this.ValueElementLineNo.Name = "ValueElementLineNo";
            this.ValueElementLineNo.Size = new System.Drawing.Size(37, 15);
            this.ValueElementLineNo.TabIndex = 12;
            this.ValueElementLineNo.TabStop = false;
            this.ValueElementLineNo.TextAlign = HorizontalAlignment.Left;
            this.ValueElementLineNo.UoM = "a";
            // 
            // ValueElementWarehouse
            // 
            this.ValueElementWarehouse.DataField = "UIWarehouse";
            this.ValueElementWarehouse.Location = new System.Drawing.Point(40, 20);
            this.ValueElementWarehouse.Name = "ValueElementWarehouse";
            this.ValueElementWarehouse.Size = new System.Drawing.Size(70, 15);
            this.ValueElementWarehouse.TabIndex = 15;
            this.ValueElementWarehouse.TabStop = false;
            this.ValueElementWarehouse.TextAlign = HorizontalAlignment.Left;
            this.ValueElementWarehouse.UoM = "a";
            // 
            // ValueElementQuantityDetails
            // 
            this.ValueElementQuantityDetails.DataField = "UIQuantityDetails";
            this.ValueElementQuantityDetails.Location = new System.Drawing.Point(111, 20);
            this.ValueElementQuantityDetails.Name = "ValueElementQuantityDetails";
            this.ValueElementQuantityDetails.Size = new System.Drawing.Size(105, 15);
            this.ValueElementQuantityDetails.TabIndex = 14;
            this.ValueElementQuantityDetails.TabStop = false;
            this.ValueElementQuantityDetails.TextAlign = HorizontalAlignment.Right;
            this.ValueElementQuantityDetails.UoM = "a";
            // 
            // ValueElementItem
            // 
            this.ValueElementItem.DataField = "UIItem";
            this.ValueElementItem.Location = new System.Drawing.Point(41, 3);
            this.ValueElementItem.Name = "ValueElementItem";
            this.ValueElementItem.Size = new System.Drawing.Size(175, 15);
            this.ValueElementItem.TabIndex = 13;
            this.ValueElementItem.TabStop = false;
            this.ValueElementItem.TextAlign = HorizontalAlignment.Left;
            this.ValueElementItem.UoM = "a";
            // 
            // ValueElementIsPrepared
            // 
            this.ValueElementIsPrepared.DataField = "UIIsPrepared";
            this.ValueElementIsPrepared.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold);
            this.ValueElementIsPrepared.ForeColor = System.Drawing.Color.FromArgb(0, 192, 0);
            this.ValueElementIsPrepared.Location = new System.Drawing.Point(5, 21);
            this.ValueElementIsPrepared.Name = "ValueElementIsPrepared";
            this.ValueElementIsPrepared.Size = new System.Drawing.Size(11, 11);
            this.ValueElementIsPrepared.TabIndex = 18;
            this.ValueElementIsPrepared.TabStop = false;
            this.ValueElementIsPrepared.TextAlign = HorizontalAlignment.Center;
            this.ValueElementIsPrepared.UoM = "a";
            // 
            // ValueElementAvailableStocksInWarehouse
            // 
            this.ValueElementAvailableStocksInWarehouse.DataField = "UIAvailableStocksInWarehouse";
            this.ValueElementAvailableStocksInWarehouse.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold);
            this.ValueElementAvailableStocksInWarehouse.ForeColor = System.Drawing.Color.FromArgb(192, 0, 0);
            this.ValueElementAvailableStocksInWarehouse.Location = new System.Drawing.Point(21, 21);
            this.ValueElementAvailableStocksInWarehouse.Name = "ValueElementAvailableStocksInWarehouse";
            this.ValueElementAvailableStocksInWarehouse.Size = new System.Drawing.Size(11, 11);
            this.ValueElementAvailableStocksInWarehouse.TabIndex = 20;
            this.ValueElementAvailableStocksInWarehouse.TabStop = false;
            this.ValueElementAvailableStocksInWarehouse.TextAlign = HorizontalAlignment.Center;
            this.ValueElementAvailableStocksInWarehouse.UoM = "a";
            // 
            // ButtonUpdate
            // 
            this.ButtonUpdate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonUpdate.ForeColor = System.Drawing.Color.White;
            this.ButtonUpdate.IsAccessible = false;
            this.ButtonUpdate.Location = new System.Drawing.Point(197, 72);
            this.ButtonUpdate.Name = "ButtonUpdate";
            this.ButtonUpdate.Size = new System.Drawing.Size(40, 21);
            this.ButtonUpdate.TabIndex = 5;
            this.ButtonUpdate.TabStop = false;
            this.ButtonUpdate.Text = "UpdateShort";
            this.ButtonUpdate.TranslateText = true;
            this.ButtonUpdate.Click += new System.EventHandler(this.ButtonUpdate_Click);
            // 
            // ButtonAdd
            // 
            this.ButtonAdd.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonAdd.ForeColor = System.Drawing.Color.White;
            this.ButtonAdd.IsAccessible = false;
            this.ButtonAdd.Location = new System.Drawing.Point(157, 72);
            this.ButtonAdd.Name = "ButtonAdd";
            this.ButtonAdd.Size = new System.Drawing.Size(40, 21);
            this.ButtonAdd.TabIndex = 4;
            this.ButtonAdd.TabStop = false;
            this.ButtonAdd.Text = "Add";
            this.ButtonAdd.TranslateText = true;
            this.ButtonAdd.Click += new System.EventHandler(this.ButtonAdd_Click);
            // 
            // TextQuantity
            // 
            this.TextQuantity.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextQuantity.Caption = "Quantity";
            this.TextQuantity.CFLButtonEnabled = false;
            this.TextQuantity.ForeColor = System.Drawing.Color.Black;
            this.TextQuantity.LabelWidthPercent = 46;
            this.TextQuantity.Location = new System.Drawing.Point(3, 72);
            this.TextQuantity.MaxLength = 32767;
            this.TextQuantity.MultiLine = false;
            this.TextQuantity.Name = "TextQuantity";
            this.TextQuantity.PasswordChar = '\0';
            this.TextQuantity.ReadOnly = false;
            this.TextQuantity.Size = new System.Drawing.Size(154, 21);
            this.TextQuantity.TabIndex = 3;
            this.TextQuantity.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.TextQuantity.TranslateCaption = true;
            this.TextQuantity.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextQuantity_TextBoxValidating);
            this.TextQuantity.TextBoxKeyPressed += new System.EventHandler(this.TextQuantity_TextBoxKeyPressed);
            // 
            // TextUoM
            // 
            this.TextUoM.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextUoM.Caption = "UoM";
            this.TextUoM.CFLButtonEnabled = true;
            this.TextUoM.ForeColor = System.Drawing.Color.Black;
            this.TextUoM.LabelWidthPercent = 30;
            this.TextUoM.Location = new System.Drawing.Point(3, 49);
            this.TextUoM.Name = "TextUoM";
            this.TextUoM.Size = new System.Drawing.Size(234, 21);
            this.TextUoM.TabIndex = 2;
            this.TextUoM.TabStop = false;
            this.TextUoM.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.TextUoM.TranslateCaption = true;
            this.TextUoM.CFLClick += new System.EventHandler(this.TextUoM_CFLClick);
            // 
            // TextProductionOrder
            // 
            this.TextProductionOrder.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextProductionOrder.Caption = "ProductionOrderShort";
            this.TextProductionOrder.CFLButtonEnabled = false;
            this.TextProductionOrder.ForeColor = System.Drawing.Color.Black;
            this.TextProductionOrder.LabelWidthPercent = 30;
            this.TextProductionOrder.Location = new System.Drawing.Point(3, 3);
            this.TextProductionOrder.Name = "TextProductionOrder";
            this.TextProductionOrder.Size = new System.Drawing.Size(234, 21);
            this.TextProductionOrder.TabIndex = 0;
            this.TextProductionOrder.TabStop = false;
            this.TextProductionOrder.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.TextProductionOrder.TranslateCaption = true;
            // 
            // TextItem
            // 
            this.TextItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextItem.Caption = "ItemFilter";
            this.TextItem.CFLButtonEnabled = false;
            this.TextItem.ForeColor = System.Drawing.Color.Black;
            this.TextItem.IsRemoveSeparator = true;
            this.TextItem.LabelWidthPercent = 30;
            this.TextItem.Location = new System.Drawing.Point(3, 26);
            this.TextItem.MaxLength = 32767;
            this.TextItem.MultiLine = false;
            this.TextItem.Name = "TextItem";
            this.TextItem.PasswordChar = '\0';
            this.TextItem.ReadOnly = false;
            this.TextItem.Separator = " * ";
            this.TextItem.Size = new System.Drawing.Size(234, 21);
            this.TextItem.TabIndex = 1;
            this.TextItem.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.TextItem.TranslateCaption = true;
            this.TextItem.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextItem_TextBoxValidating);
            // 
            // IssueForProductionLinesScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Caption = "IssueForProductionShort";
            this.Controls.Add(this.ButtonUpdate);
            this.Controls.Add(this.ButtonAdd);
            this.Controls.Add(this.TextQuantity);
            this.Controls.Add(this.TextUoM);
            this.Controls.Add(this.TextProductionOrder);
            this.Controls.Add(this.TextItem);
            this.Controls.Add(this.PanelDataRepeater);
            this.Controls.Add(this.ScrollBarDataRepeater);
            this.Controls.Add(this.DataRepeater);
            this.Name = "IssueForProductionLinesScreen";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.IssueForProductionLinesScreen_Paint);
            this.Controls.SetChildIndex(this.DataRepeater, 0);
            this.Controls.SetChildIndex(this.ScrollBarDataRepeater, 0);
            this.Controls.SetChildIndex(this.PanelDataRepeater, 0);
            this.Controls.SetChildIndex(this.TextItem, 0);
            this.Controls.SetChildIndex(this.TextProductionOrder, 0);
            this.Controls.SetChildIndex(this.TextUoM, 0);
            this.Controls.SetChildIndex(this.TextQuantity, 0);
            this.Controls.SetChildIndex(this.ButtonAdd, 0);
            this.Controls.SetChildIndex(this.ButtonUpdate, 0);
            this.PanelDataRepeater.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #region IMScreenCustomizationServices Members


        /// <summary>
        /// The cast runs on every access, so if AppLogicEventHandler holds any other type, each use
        /// throws InvalidCastException.
        /// </summary>
        public MelneTor.Events.IssueForProductionLinesEvents ScreenEvents
        {
            get { return (MelneTor.Events.IssueForProductionLinesEvents)AppLogicEventHandler; }
        }
        #endregion
        #region IMScreen Members

        /// <summary>
        /// Returns false, so this screen does not offer an options menu.
        /// </summary>
        public override bool OptionsEnabled
        {
            get { return false; }
        }
        public override string OKCaption
        {
            get
            {
                return L.OK;
            }
        }


        #endregion

        #region IIssueForProductionLinesScreen Members

        public IssueForProductionLinesScreen()
        {
            InitializeComponent();

            // These are set after InitializeComponent because the elements are created there; they
            // make the prepared flag show as a check mark and the missing-stock flag as a cross.
            this.ValueElementIsPrepared.ValueType = BXMobileClientFrameworkWM6.Utilities.Types.Image;
            this.ValueElementIsPrepared.ImageType = BXMobileClientFrameworkWM6.Utilities.ImageType.CheckMark;
            this.ValueElementAvailableStocksInWarehouse.ValueType = BXMobileClientFrameworkWM6.Utilities.Types.Image;
            this.ValueElementAvailableStocksInWarehouse.ImageType = BXMobileClientFrameworkWM6.Utilities.ImageType.Cross;


            // The hidden panel becomes the row template for the repeater.
            DataRepeater.Visualizer = PanelDataRepeater;
            DataRepeater.ScrollBar = ScrollBarDataRepeater;
        }


        /// <summary>
        /// Changes the passed line objects in place by writing their UI* display fields, then binds
        /// the list. A null list skips the formatting and binds null, which empties the repeater.
        /// </summary>
        public virtual void FillDataRepeater(List<ProductionOrderLine> productionOrderLines)
        {
            // Captured before the data source is replaced, because assigning DataSource can reset
            // FocusedIndex.
            int selectedIndex = DataRepeater.FocusedIndex;
            // Row count before the refill, compared afterwards to decide whether the old focus
            // index still fits.
            int count = (DataRepeater.DataSource == null) ? 0 : DataRepeater.DataSource.Count;
            if (productionOrderLines != null)
            {
                // Declared outside the loop; both branches below assign them before they are read.
                decimal pQuantity;
                decimal plQuantity;
                foreach (ProductionOrderLine productionOrderLine in productionOrderLines)
                {
                    productionOrderLine.UILineNo = L.LineNumShort + productionOrderLine.VisualOrder;
                    // Uses the same " * " separator that TextItem is set to remove, so the item
                    // number and name read alike in both places.
                    productionOrderLine.UIItem = productionOrderLine.ItemNo + " * " + productionOrderLine.ItemName;


                    // Stays null unless transaction separation is configured, and it is passed to
                    // GetQtyDetails as null in that case.
                    decimal? pForUserQuantity = null;
                    // Only the selected line is shown in the unit chosen on screen; every other
                    // line keeps its own UoM and raw inventory quantities, so the rows can show
                    // different units at once.
                    if (ScreenEvents.SelectedProductionOrderLine != null && productionOrderLine.LineNumber == ScreenEvents.SelectedProductionOrderLine.LineNumber)
                    {
                        // Items with a UoM group (value zero or above) use the screen's UoM;
                        // otherwise the line's UoM is used, falling back to the item's inventory
                        // UoM when the line has none.
                        string uom = (productionOrderLine.Item.UoMGroup >= 0) ? ScreenEvents.UoM : (String.IsNullOrEmpty(productionOrderLine.UoM) ? productionOrderLine.Item.InventoryUoMName : productionOrderLine.UoM);
                        // Converts inventory quantities to the chosen unit; all three quantities
                        // of the selected line are scaled by this same factor.
                        decimal multiplier = ScreenEvents.GetFromInventoryQtyMultiplier(productionOrderLine.Item, uom);
                        productionOrderLine.UIUoM = uom;

                        // Quantities are held in inventory units and scaled for display, e.g. 12
                        // prepared with a multiplier of 0.5 shows as 6 in the chosen unit.
                        pQuantity = productionOrderLine.PreparedForIssueQuantity * multiplier;
                        // Open quantity is planned minus issued, e.g. planned 10 and issued 4
                        // leaves 6 still to issue.
                        plQuantity = (productionOrderLine.PlannedQuantity - productionOrderLine.IssuedQuantity) * multiplier;

                        if (AppLogic.Configuration.TransactionSeparationForProductionIssue)
                        {
                            pForUserQuantity = productionOrderLine.PreparedForIssueQuantityForUser * multiplier;
                        }
                    }
                    else
                    {
                        // Unselected lines are shown unscaled, in their stored inventory
                        // quantities.
                        pQuantity = productionOrderLine.PreparedForIssueQuantity;
                        if (AppLogic.Configuration.TransactionSeparationForProductionIssue)
                        {
                            pForUserQuantity = productionOrderLine.PreparedForIssueQuantityForUser;
                        }

                        plQuantity = productionOrderLine.PlannedQuantity - productionOrderLine.IssuedQuantity;
                        // Unlike the selected-line branch, there is no fallback to the item's
                        // inventory UoM here, so an empty line UoM leaves the unit text empty.
                        productionOrderLine.UIUoM = productionOrderLine.UoM;
                    }

                    // The unit is appended after a space, e.g. quantity text followed by " " and
                    // UIUoM.
                    productionOrderLine.UIQuantityDetails = GetQtyDetails(pQuantity, plQuantity, pForUserQuantity) + " " + productionOrderLine.UIUoM;
                    // The flag is inverted so the red mark appears on lines whose warehouse lacks
                    // available stock.
                    productionOrderLine.UIAvailableStocksInWarehouse = !productionOrderLine.AvailableStocksInWarehouse;
                    productionOrderLine.UIWarehouse = L.WarehouseShort + ": " + productionOrderLine.Warehouse;
                    // Receives the same prepared and open values as the quantity text, so both
                    // agree on which unit they use.
                    productionOrderLine.UIIsPrepared = GetPrepared(pQuantity, plQuantity);
                }
            }

            // The bound list is the same object that was just changed, so the repeater reads the
            // new UI* values.
            DataRepeater.DataSource = productionOrderLines;

            // Focus is restored only when the new list has as many rows as the old one; otherwise
            // the old index could point at a different line or past the end, so the repeater keeps
            // whatever focus it sets itself.
            if (DataRepeater.DataSource != null && DataRepeater.DataSource.Count == count)
            {
                DataRepeater.FocusedIndex = selectedIndex;
            }
        }


        /// <summary>
        /// A non-empty filter calls Where on productionOrderLines, so the list must not be null
        /// then, or LINQ throws ArgumentNullException.
        /// </summary>
        public virtual void FillProductionOrderLines(List<ProductionOrderLine> productionOrderLines, bool uomChanged)
        {
            // An empty filter shows all lines; otherwise only exact, case-sensitive matches on
            // item number remain.
            List<ProductionOrderLine> lines = String.IsNullOrEmpty(myItemCodeFilter) ? productionOrderLines : productionOrderLines.Where(line => line.ItemNo == myItemCodeFilter).ToList();

            // The first load always fills the list; later loads refill only when something
            // changed, so a redundant reload does not clear the item text and quantity the user is
            // typing.
            if (myFirstReload)
            {
                FillDataRepeater(lines);
                myFirstReload = false;
            }
            else
            {
                // The data source was bound from a List by FillDataRepeater, so this cast matches
                // what the earlier fill stored.
                List<ProductionOrderLine> currentLines = (List<ProductionOrderLine>)DataRepeater.DataSource;
                // Demo mode always refills, even when the lines are unchanged.
                if (uomChanged || !ProductionOrderLine.AreTheSame(lines, currentLines) || AppLogic.DemoMode)
                {
                    FillDataRepeater(lines);
                    // After a real refill, the item field is emptied and SetQuantity(0) blanks the
                    // quantity box.
                    ClearItem();
                    SetQuantity(0.0m);
                }
            }
        }


        /// <summary>
        /// The repeater is refilled with the unfiltered list before the null check, so a null list
        /// still clears the repeater before returning.
        /// </summary>
        public void SelectOrFilterByItemCode(string itemCodeFilter, List<ProductionOrderLine> productionOrderLines)
        {
            FillDataRepeater(productionOrderLines);
            if (productionOrderLines == null)
            {
                return;
            }


            // A single matching line is just focused; a second match switches to filtering by that
            // item and reloads, so the focus step below runs once per extra match.
            bool firstMatchingLine = true;
            for (int i = 0; i < productionOrderLines.Count; i++)
            {
                if (productionOrderLines[i].ItemNo == itemCodeFilter)
                {
                    if (firstMatchingLine)
                    {
                        // The first match only moves the focus, which raises FocusedChanged and
                        // notifies ScreenEvents of the selected line.
                        DataRepeater.FocusedIndex = i;
                        firstMatchingLine = false;
                    }
                    else
                    {
                        // The filter is stored before the reload, so a reload that goes through
                        // FillProductionOrderLines sees it.
                        myItemCodeFilter = itemCodeFilter;
                        ScreenEvents.OnReload(false);
                        // After the reload, the repeater's current data source is searched, not
                        // the list passed in, since the reload may have bound a different,
                        // filtered list.
                        if (!String.IsNullOrEmpty(myItemCodeFilter) && DataRepeater.DataSource != null)
                        {
                            // The runtime type check picks which quantities count as done: return
                            // quantities for ReturnComponentsLinesScreen, issue quantities
                            // otherwise.
                            if (this is ReturnComponentsLinesScreen)
                            {
                                List<ProductionOrderLine> lines = DataRepeater.DataSource as List<ProductionOrderLine>;
                                // Rows are compared through their formatted text, so differences
                                // smaller than the quantity format's precision count as equal and
                                // the line is treated as done.
                                int index = lines.FindIndex(l => l.ItemNo == myItemCodeFilter &&
                                                                 l.PreparedForReturnQuantity.ToString(ScreenEvents.QuantityFormat) !=
                                                                 l.IssuedQuantity.ToString(ScreenEvents.QuantityFormat));
                                // Falls back to the first row when every matching line is already
                                // complete.
                                DataRepeater.FocusedIndex = index >= 0 ? index : 0;
                            }
                            else
                            {
                                List<ProductionOrderLine> lines = DataRepeater.DataSource as List<ProductionOrderLine>;
                                // A line counts as unfinished when its prepared quantity text
                                // differs from its open quantity text, e.g. prepared 4 and planned
                                // 10 minus issued 4 gives "4" against "6", so the line is chosen.
                                int index = lines.FindIndex(l => l.ItemNo == myItemCodeFilter &&
                                                                 l.PreparedForIssueQuantity.ToString(ScreenEvents.QuantityFormat) !=
                                                                (l.PlannedQuantity - l.IssuedQuantity).ToString(ScreenEvents.QuantityFormat));
                                DataRepeater.FocusedIndex = index >= 0 ? index : 0;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This handler and the two below only forward the event to ScreenEvents; the item, unit
        /// and quantity logic is handled there.
        /// </summary>
        protected void TextUoM_CFLClick(object sender, EventArgs e)
        {
            ScreenEvents.OnUoM_CFL_Pressed();
        }

        protected void ButtonAdd_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnButtonAdd_Click();
        }

        protected void ButtonUpdate_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnButtonUpdate_Click();
        }
        #region IIssueForProductionLinesScreenEvents Members



        /// <summary>
        /// The base OK handling runs first, and the done event is raised after it.
        /// </summary>
        public override void OnOKClicked()
        {
            base.OnOKClicked();

            ScreenEvents.OnButtonDone_Click();
        }

        /// <summary>
        /// e.Cancel is never set, so validation never keeps focus in the field; the text goes to
        /// ScreenEvents as typed.
        /// </summary>
        protected void TextItem_TextBoxValidating(object sender, CancelEventArgs e)
        {
            ScreenEvents.OnTextItem_Validating(TextItem.Text);
        }

        protected void TextQuantity_TextBoxValidating(object sender, CancelEventArgs e)
        {
            ScreenEvents.OnTextQuantity_Validating(TextQuantity.Text);
        }




        public void SetItemText(string itemText)
        {
            TextItem.Text = itemText;
        }

        /// <summary>
        /// The due date text is appended directly with no separator added, so any spacing has to
        /// come from productionOrderText.
        /// </summary>
        public void SetProductionOrder(string productionOrderText, DateTime dueDate)
        {
            TextProductionOrder.Text = productionOrderText + Utility.ToUIString(dueDate);
        }

        public void SetUoMText(string uom)
        {
            TextUoM.Text = uom;
        }


        public void SetQuantity(decimal quantity)
        {
            // Zero is shown as an empty box, so the user types into a blank field instead of
            // deleting a zero first.
            if (quantity == 0.0m)
            {
                TextQuantity.Text = String.Empty;
            }
            else
            {
                // Non-zero values use the quantity format from ScreenEvents, the same one used for
                // the text comparisons in SelectOrFilterByItemCode.
                TextQuantity.Text = quantity.ToString(ScreenEvents.QuantityFormat);
            }
        }

        /// <summary>
        /// Only the item text is cleared; the item-code filter is left as it is.
        /// </summary>
        public void ClearItem()
        {
            TextItem.Text = string.Empty;
        }

        public void FocusOnItem()
        {
            TextItem.Focus();
        }


        public void FocusOnQuantity()
        {
            TextQuantity.Focus();
        }


        /// <summary>
        /// The filter is emptied before OnReload, so a reload that reads myItemCodeFilter sees no
        /// filter.
        /// </summary>
        public void ClearFilter()
        {
            // A reload is requested only when a filter was actually active, so clearing an empty
            // filter costs nothing.
            bool reload = !String.IsNullOrEmpty(myItemCodeFilter);
            myItemCodeFilter = string.Empty;

            if (reload)
            {
                ScreenEvents.OnReload(true);
            }

            // The item text is cleared whether or not a reload happened.
            ClearItem();
        }


        /// <summary>
        /// Returns Int32.MinValue when nothing is focused; TrySetDataRepeaterFocusedLineNumber
        /// ignores negative values, so that result is a no-op there.
        /// </summary>
        public int TryGetDataRepeaterFocusedLineNumber(bool keepPreviousLine)
        {
            if (DataRepeater.DataSource != null && DataRepeater.DataSource.Count > 0 && DataRepeater.FocusedIndex >= 0)
            {
                // With keepPreviousLine the focused line is returned unchanged, without checking
                // its quantities.
                if (keepPreviousLine)
                {
                    return (DataRepeater.DataSource[DataRepeater.FocusedIndex] as ProductionOrderLine).LineNumber;
                }
                else
                {
                    // Scans forward from the focused row for the first line that still has
                    // quantity left to prepare, so after an add the focus can move on to the next
                    // unfinished line.
                    for (int i = DataRepeater.FocusedIndex; i < DataRepeater.DataSource.Count; i++)
                    {
                        ProductionOrderLine productionOrderLine = DataRepeater.DataSource[i] as ProductionOrderLine;
                        // Raw inventory quantities are compared here, not the formatted text used
                        // in SelectOrFilterByItemCode, so even a tiny remainder counts as
                        // unfinished.
                        decimal pQuantity = productionOrderLine.PreparedForIssueQuantity;
                        decimal plQuantity = productionOrderLine.PlannedQuantity - productionOrderLine.IssuedQuantity;
                        // Example: planned 10, issued 4, prepared 6 leaves 6 - 6 = 0, so the line
                        // is skipped; with 5 prepared it leaves 1, and this line is returned.
                        if ((plQuantity - pQuantity) > 0.0M)
                        {
                            return productionOrderLine.LineNumber;
                        }
                    }

                    // If no later line is unfinished, the focused line itself is kept.
                    return (DataRepeater.DataSource[DataRepeater.FocusedIndex] as ProductionOrderLine).LineNumber;
                }
            }
            else
            {
                return Int32.MinValue;
            }
        }


        /// <summary>
        /// Negative numbers, including the Int32.MinValue returned by
        /// TryGetDataRepeaterFocusedLineNumber, end the call without changing focus.
        /// </summary>
        public void TrySetDataRepeaterFocusedLineNumber(int lineNumber)
        {
            if (lineNumber < 0)
            {
                return;
            }

            if (DataRepeater.DataSource != null && DataRepeater.DataSource.Count > 0)
            {
                // The line is found by its LineNumber and not by its position, so focus follows
                // the same line even after a refill reorders or filters the list.
                List<ProductionOrderLine> lines = DataRepeater.DataSource as List<ProductionOrderLine>;
                // FindIndex returns -1 when the line is gone, which clears the focus.
                int index = lines.FindIndex(line => line.LineNumber == lineNumber);
                // Assigned only on change, so FocusedChanged does not fire when focus is already
                // there.
                if (DataRepeater.FocusedIndex != index)
                {
                    DataRepeater.FocusedIndex = index;
                }
            }
        }



        #endregion


        #endregion
        /// <summary>
        /// The cast through object compiles whatever static type FocusedItem has; the selected
        /// line, or a null FocusedItem, goes to ScreenEvents.
        /// </summary>
        protected void DataRepeater_FocusedChanged(object sender, EventArgs e)
        {
            ScreenEvents.OnFocused_Changed((ProductionOrderLine)(object)DataRepeater.FocusedItem);
        }
        void TextQuantity_TextBoxKeyPressed(object sender, EventArgs e)
        {
            // This handler is connected to TextBoxKeyPressed, whose EventArgs are cast here as
            // KeyPressEventArgs to read the key.
            KeyPressEventArgs ex = (KeyPressEventArgs)e;
            // Enter validates the quantity and then acts as Add; Handled stops the key from
            // reaching the text box.
            if (ex.KeyChar == '\r')
            {
                ex.Handled = true;
                // Validation is raised here by hand, because pressing Enter does not move focus
                // out of the box and so does not trigger it.
                ScreenEvents.OnTextQuantity_Validating(TextQuantity.Text);

                // Add is triggered only when the base-class check of the quantity box returns
                // true; otherwise nothing more happens and the typed text stays.
                if (ValidateQuantityInnerTextBox(TextQuantity))
                {
                    ButtonAdd.CustomClick();
                }
            }
        }
        /// <summary>
        /// Passes the form's Paint event on to the OnPaint(sender, e) overload with the same
        /// arguments.
        /// </summary>
        private void IssueForProductionLinesScreen_Paint(object sender, PaintEventArgs e)
        {
            OnPaint(sender, e);
        }

    }
}
