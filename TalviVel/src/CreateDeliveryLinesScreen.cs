/*
 * Shows the lines of a delivery being built on a small mobile form and hands every user action to
 * the screen's event handler. Clicks, list-option picks, validation, the Enter key and focus
 * changes in the line list are forwarded to ScreenEvents. The public setters, focus helpers and
 * FillDataRepeater let callers push values back into the controls. FillDataRepeater writes display
 * strings onto each DeliveryLine and binds the list to a repeater whose hidden template panel
 * shows the UIItem, UIQuantity and UIWarehouse fields. The only state kept on the screen is an
 * item-code filter, which FillDataRepeater reads on its next call.
 */
namespace TalviVel.Screens
{
    using AppLogicBaseCustomization;
    using BXMobileClientFrameworkWM6;
    using BXMobileClientFrameworkWM6.Controls;
    using BXMobileClientFrameworkWM6.UI;
    using MelneTor.Events;
    using MelneTor.Screens;
    using BXMobileLMSData;
    using VelmeDor;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;

    public class CreateDeliveryLinesScreen : LMSScreenBase, ICreateDeliveryLinesScreen
    {
        /// <summary>
        /// ID of the only menu option; OnOptionClicked matches clicks against it.
        /// </summary>
        private const int OPTION_BACK = 2;

        /// <summary>
        /// When non-empty, FillDataRepeater shows only lines with exactly this item code, whatever
        /// their warehouse; null or empty shows every line.
        /// </summary>
        private string myItemCodeFilter;
        private System.ComponentModel.IContainer components;
        private BXLabelledSeparatorTextBox TextItem;
        private BXDataRepeater DataRepeater;
        private Panel PanelDataRepeater;
        private BXDataRepeaterValueElement ValueElementItem;
        private BXDataRepeaterValueElement ValueElementQuantity;
        private VScrollBar ScrollBarDataRepeater;
        private BXLabelledStaticTextBox TextCustomer;
        private BXLabelledStaticTextBox TextUoM;
        private BXLabelledTextBox TextQuantity;
        private BXButton ButtonAdd;
        private BXButton ButtonUpdate;
        private BXDataRepeaterValueElement ValueElementWarehouse;
        private BXLabelledTextBox TextWarehouse;

        /// <summary>
        /// Explicit cast of the base handler, so a handler of any other type throws
        /// InvalidCastException on first use.
        /// </summary>
        public CreateDeliveryLinesEvents ScreenEvents
        {
            get
            {
                return (CreateDeliveryLinesEvents)this.AppLogicEventHandler;
            }
        }

        /// <summary>
        /// The getter ignores what the setter stores in the base and always returns an empty
        /// caption.
        /// </summary>
        public override string OKCaption
        {
            get
            {
                return string.Empty;
            }

            set
            {
                base.OKCaption = value;
            }
        }

        public override IEnumerable<OptionItem> Options
        {
            get
            {
                return new OptionItem[] { new OptionItem() { Caption = VelmeDor.L.Back, ID = OPTION_BACK } };
            }
        }

        /// <summary>
        /// Together with the empty OK caption this turns the OK action off, leaving the Back option
        /// for leaving the screen.
        /// </summary>
        public override bool OKEnabled
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// The repeater is wired to its template panel and scroll bar only after
        /// InitializeComponent has created them.
        /// </summary>
        public CreateDeliveryLinesScreen()
        {
            this.InitializeComponent();
            this.DataRepeater.Visualizer = this.PanelDataRepeater;
            this.DataRepeater.ScrollBar = this.ScrollBarDataRepeater;
        }

        /// <summary>
        /// Refills the list: filters by myItemCodeFilter, fills the UI* display fields on each line
        /// in place, then binds the result.
        /// </summary>
        public void FillDataRepeater(List<DeliveryLine> deliveryLines)
        {
            List<DeliveryLine> dataRepeaterList;

            if (!string.IsNullOrEmpty(this.myItemCodeFilter))
            {
                // The null-conditional keeps a null input null, so the repeater is then bound to
                // null.
                dataRepeaterList = deliveryLines?.Where(line => line.ItemCode == this.myItemCodeFilter).ToList();
            }
            else
            {
                dataRepeaterList = deliveryLines;
            }

            if (dataRepeaterList != null)
            {
                foreach (DeliveryLine line in dataRepeaterList)
                {
                    line.UIItem = VelmeDor.L.ItemShort + ": " + line.ItemCode + " * " + line.ItemName;

                    // Fallback unit for empty Unit or UoM values: SalesUnit if set, otherwise
                    // InventoryUoMName.
                    string uom = string.IsNullOrEmpty(line.Item.SalesUnit) ? line.Item.InventoryUoMName : line.Item.SalesUnit;
                    string finalUom;
                    // A line matching the selected line on both item code and warehouse takes its
                    // unit from ScreenEvents.UoM when the item has a UoM group (UoMGroup >= 0).
                    if (this.ScreenEvents.SelectedDeliveryLine != null && line.ItemCode == this.ScreenEvents.SelectedDeliveryLine.ItemCode && line.WarehouseCode == this.ScreenEvents.SelectedDeliveryLine.WarehouseCode)
                    {
                        // Example: UoMGroup -1, Unit empty, SalesUnit "BOX" gives "BOX".
                        finalUom = line.Item.UoMGroup >= 0 ? this.ScreenEvents.UoM : string.IsNullOrEmpty(line.Unit) ? uom : line.Unit;
                    }
                    else
                    {
                        // Other lines prefer their own UoM when in a group and their Unit when
                        // not, each falling back to the unit above.
                        finalUom = line.Item.UoMGroup >= 0 ? string.IsNullOrEmpty(line.UoM) ? uom : line.UoM : string.IsNullOrEmpty(line.Unit) ? uom : line.Unit;
                    }

                    line.UIUoM = finalUom;

                    // Outside a group the stored quantity is divided by SalesUnitMsr: Quantity 24
                    // with SalesUnitMsr 12 gives 24 × (1/12), about 2 after decimal rounding; a
                    // zero SalesUnitMsr throws DivideByZeroException.
                    decimal qty = line.Quantity * (line.Item.UoMGroup >= 0
                                                   ? this.ScreenEvents.GetFromInventoryQtyMultiplier(line.Item, finalUom)
                                                   : 1 / line.Item.SalesUnitMsr);
                    line.UIQuantity = qty.ToString(this.ScreenEvents.QuantityFormat) + " " + line.UIUoM;
                    line.UIWarehouse = VelmeDor.L.WarehouseShort + ": " + line.WarehouseCode;
                }
            }

            // The filtered list is a new list that holds the same DeliveryLine objects, so the UI
            // fields set above are shown either way.
            this.DataRepeater.DataSource = dataRepeaterList;
        }

        public override void OnOptionClicked(int id)
        {
            base.OnOptionClicked(id);
            // The base handler runs first; IDs other than OPTION_BACK get no handling here.
            switch (id)
            {
                case OPTION_BACK:
                    this.ScreenEvents.OnBack_Pressed();
                    break;
            }
        }

        public override void OnOKClicked()
        {
            base.OnOKClicked();
        }

        #region Event callbacks
        private void DataRepeater_FocusedChanged(object sender, EventArgs e)
        {
            // Hard cast: FocusedItem must be a DeliveryLine or null.
            this.ScreenEvents.OnFocused_Changed((DeliveryLine)DataRepeater.FocusedItem);
        }

        private void ButtonAdd_Click(object sender, EventArgs e)
        {
            this.ScreenEvents.OnButtonAdd_Click();
        }

        private void ButtonUpdate_Click(object sender, EventArgs e)
        {
            this.ScreenEvents.OnButtonUpdate_Click();
        }

        /// <summary>
        /// With two or more lines, the first line matching both codes gets focus, and a second
        /// match turns on the item-code filter and reloads. Example: lines A/W1, B/W1, A/W1
        /// searched for A/W1 focus index 0, then index 2 sets the filter to A. Without a second
        /// match the filter is cleared and the list reloads. With zero or one line nothing changes.
        /// </summary>
        public void SelectOrFilterByItemAndWarehouseCode(string filterByItemCode, string filterByWarehouseCode, List<DeliveryLine> deliveryLines)
        {
            // Check only if the lines are more than 1
            if (deliveryLines != null && deliveryLines.Count > 1)
            {
                bool isFirstItem = true;
                for (int index = 0; index < deliveryLines.Count; index++)
                {
                    DeliveryLine line = deliveryLines[index];
                    if (line.ItemCode == filterByItemCode && line.WarehouseCode == filterByWarehouseCode)
                    {
                        // When the item with the warehouse is found first time
                        // we will select it
                        if (isFirstItem)
                        {
                            this.DataRepeater.FocusedIndex = index;
                            isFirstItem = false;
                        }
                        // When the item with the warehouse is found second time
                        // we will filter by it as unfortunately we have more items with the same code and warehouse
                        else
                        {
                            // The filter only has an effect when FillDataRepeater next runs.
                            this.myItemCodeFilter = filterByItemCode;
                            this.ScreenEvents.ReloadWithoutFocusChange(null, null, false);
                            return;
                        }
                    }
                }

                // Set no filter
                this.myItemCodeFilter = string.Empty;
                this.ScreenEvents.ReloadWithoutFocusChange(null, null, false);
            }
        }

        public void FocusOnItem()
        {
            this.TextItem.Focus();
        }

        public void FocusOnQuantity()
        {
            this.TextQuantity.Focus();
        }

        public void ClearItem()
        {
            this.TextItem.Text = string.Empty;
        }

        public void ClearWarehouse()
        {
            this.TextWarehouse.Text = string.Empty;
        }

        public void SetUoMText(string uom)
        {
            // An empty unit shows SelectedUoMGroupDetailsUoMCode instead.
            this.TextUoM.Text = string.IsNullOrEmpty(uom) ? this.ScreenEvents.SelectedUoMGroupDetailsUoMCode : uom;
        }

        public void SetItemText(string itemText)
        {
            this.TextItem.Text = itemText;
        }

        public void SetQuantity(decimal quantity)
        {
            // Zero is shown as an empty field, not as a formatted "0".
            if (quantity == 0)
            {
                this.TextQuantity.Text = string.Empty;
            }
            else
            {
                this.TextQuantity.Text = quantity.ToString(this.ScreenEvents.QuantityFormat);
            }
        }

        public void SetWarehouseText(string whCode)
        {
            this.TextWarehouse.Text = whCode;
        }

        public void SetCustomerText(string cardCode, string cardName)
        {
            this.TextCustomer.Text = cardCode + " * " + cardName;
        }

        public void ClearFilter()
        {
            // Captured before clearing so OnReload runs only when a filter was actually active;
            // the item text is cleared in both cases.
            bool needToReload = !string.IsNullOrEmpty(this.myItemCodeFilter);
            this.myItemCodeFilter = string.Empty;

            if (needToReload)
            {
                this.ScreenEvents.OnReload();
            }

            this.ClearItem();
        }

        private void TextUoM_CFLClick(object sender, EventArgs e)
        {
            this.ScreenEvents.OnUoM_CFL_Click();
        }

        private void TextWarehouse_CFLClick(object sender, EventArgs e)
        {
            this.ScreenEvents.OnTextWarehouse_CFL_Click();
        }

        /// <summary>
        /// Returns the item and warehouse codes of the line at FocusedIndex, or two nulls when the
        /// repeater has no data.
        /// </summary>
        public void TryGetDataRepeaterFocused(out string itemCode, out string warehouseCode)
        {
            if (this.DataRepeater.DataSource != null && this.DataRepeater.DataSource.Count > 0)
            {
                DeliveryLine lineFocused = this.DataRepeater.DataSource[this.DataRepeater.FocusedIndex] as DeliveryLine;
                itemCode = lineFocused.ItemCode;
                warehouseCode = lineFocused.WarehouseCode;
            }
            else
            {
                itemCode = warehouseCode = null;
            }
        }

        /// <summary>
        /// Moves focus to the first line matching both codes; it does nothing when either code is
        /// empty, no line matches, or that line already has focus.
        /// </summary>
        public void TrySetDataRepeaterFocused(string itemCode, string warehouseCode)
        {
            if (string.IsNullOrEmpty(itemCode) || string.IsNullOrEmpty(warehouseCode))
            {
                return;
            }

            if (this.DataRepeater.DataSource != null && this.DataRepeater.DataSource.Count > 0)
            {
                int index = (this.DataRepeater.DataSource as List<DeliveryLine>).FindIndex(line => line.ItemCode == itemCode && line.WarehouseCode == warehouseCode);
                if (index < 0)
                {
                    return;
                }
                else if (this.DataRepeater.FocusedIndex != index)
                {
                    this.DataRepeater.FocusedIndex = index;
                }
            }
        }

        /// <summary>
        /// FocusedIndex is written only when it differs from the last index.
        /// </summary>
        public void SetDataRepeaterFocusedOnLastItem()
        {
            if (this.DataRepeater.DataSource != null && this.DataRepeater.DataSource.Count > 0)
            {
                int index = this.DataRepeater.DataSource.Count - 1;
                if (this.DataRepeater.FocusedIndex != index)
                {
                    this.DataRepeater.FocusedIndex = index;
                }
            }
        }
        #endregion
        #region Validation event handlers

        /// <summary>
        /// The validation handlers pass the raw text on and never set e.Cancel, so focus is never
        /// held in the field.
        /// </summary>
        private void TextWarehouse_TextBoxValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.ScreenEvents.OnTextWarehouse_Validating(this.TextWarehouse.Text);
        }

        private void TextQuantity_TextBoxValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.ScreenEvents.OnTextQuantity_Validating(this.TextQuantity.Text);
        }

        private void TextItem_CFLClick(object sender, EventArgs e)
        {
            this.ScreenEvents.OnTextItem_CFLClick();
        }

        private void TextItem_TextBoxValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.ScreenEvents.OnTextItem_Validating(this.TextItem.Text);
        }

        /// <summary>
        /// Enter is marked handled, the text is passed to ScreenEvents, and the Add button is
        /// clicked only when the base quantity check passes.
        /// </summary>
        private void TextQuantity_TextBoxKeyPressed(object sender, EventArgs e)
        {
            if (((KeyPressEventArgs)e).KeyChar == '\r')
            {
                ((KeyPressEventArgs)e).Handled = true;

                this.ScreenEvents.OnTextQuantity_Validating(this.TextQuantity.Text);

                if (this.ValidateQuantityInnerTextBox(this.TextQuantity))
                {
                    this.ButtonAdd.CustomClick();
                }
            }
        }

        /// <summary>
        /// Forwards painting to the base OnPaint overload that takes the sender.
        /// </summary>
        private void CreateDeliveryLinesScreen_Paint(object sender, PaintEventArgs e)
        {
            this.OnPaint(sender, e);
        }
        #endregion

        #region Designer code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Standard designer disposal: the components container is released only on explicit
            // disposal, then the base cleans up.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ScrollBarDataRepeater = new System.Windows.Forms.VScrollBar();
            this.PanelDataRepeater = new System.Windows.Forms.Panel();
            this.ValueElementWarehouse = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementItem = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementQuantity = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ButtonUpdate = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.ButtonAdd = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.TextQuantity = new BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox();
            this.TextUoM = new BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox();
            this.TextCustomer = new BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox();
            this.DataRepeater = new BXMobileClientFrameworkWM6.Controls.BXDataRepeater();
            this.TextItem = new BXMobileClientFrameworkWM6.Controls.BXLabelledSeparatorTextBox();
            this.TextWarehouse = new BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox();
            this.PanelDataRepeater.SuspendLayout();
            this.SuspendLayout();
            // 
            // ScrollBarDataRepeater
            // 
            this.ScrollBarDataRepeater.LargeChange = 1;
            this.ScrollBarDataRepeater.Location = new System.Drawing.Point(222, 118);
            this.ScrollBarDataRepeater.Maximum = 0;
            this.ScrollBarDataRepeater.Name = "ScrollBarDataRepeater";
            this.ScrollBarDataRepeater.Size = new System.Drawing.Size(15, 147);
            this.ScrollBarDataRepeater.TabIndex = 11;
            // 
            // PanelDataRepeater
            // 
            this.PanelDataRepeater.Controls.Add(this.ValueElementWarehouse);
            this.PanelDataRepeater.Controls.Add(this.ValueElementItem);
            this.PanelDataRepeater.Controls.Add(this.ValueElementQuantity);
            this.PanelDataRepeater.Location = new System.Drawing.Point(3, 121);
            this.PanelDataRepeater.Name = "PanelDataRepeater";
            this.PanelDataRepeater.Size = new System.Drawing.Size(218, 38);
            this.PanelDataRepeater.Visible = false;
            // 
            // ValueElementWarehouse
            // 
            this.ValueElementWarehouse.DataField = "UIWarehouse";
            this.ValueElementWarehouse.Location = new System.Drawing.Point(3, 20);
            this.ValueElementWarehouse.Name = "ValueElementWarehouse";
            this.ValueElementWarehouse.Size = new System.Drawing.Size(91, 15);
            this.ValueElementWarehouse.TabIndex = 15;
            this.ValueElementWarehouse.TabStop = false;
            this.ValueElementWarehouse.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ValueElementWarehouse.UoM = "a";
            // 
            // ValueElementItem
            // 
            this.ValueElementItem.DataField = "UIItem";
            this.ValueElementItem.Location = new System.Drawing.Point(3, 3);
            this.ValueElementItem.Name = "ValueElementItem";
            this.ValueElementItem.Size = new System.Drawing.Size(212, 15);
            this.ValueElementItem.TabIndex = 13;
            this.ValueElementItem.TabStop = false;
            this.ValueElementItem.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ValueElementItem.UoM = "a";
            // 
            // ValueElementQuantity
            // 
            this.ValueElementQuantity.DataField = "UIQuantity";
            this.ValueElementQuantity.Location = new System.Drawing.Point(95, 20);
            this.ValueElementQuantity.Name = "ValueElementQuantity";
            this.ValueElementQuantity.Size = new System.Drawing.Size(120, 15);
            this.ValueElementQuantity.TabIndex = 14;
            this.ValueElementQuantity.TabStop = false;
            this.ValueElementQuantity.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ValueElementQuantity.UoM = "a";
            // 
            // ButtonUpdate
            // 
            this.ButtonUpdate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonUpdate.ForeColor = System.Drawing.Color.White;
            this.ButtonUpdate.IsAccessible = false;
            this.ButtonUpdate.Location = new System.Drawing.Point(197, 95);
            this.ButtonUpdate.Name = "ButtonUpdate";
            this.ButtonUpdate.Size = new System.Drawing.Size(40, 21);
            this.ButtonUpdate.TabIndex = 6;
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
            this.ButtonAdd.Location = new System.Drawing.Point(157, 95);
            this.ButtonAdd.Name = "ButtonAdd";
            this.ButtonAdd.Size = new System.Drawing.Size(40, 21);
            this.ButtonAdd.TabIndex = 5;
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
            this.TextQuantity.Location = new System.Drawing.Point(2, 95);
            this.TextQuantity.MaxLength = 32767;
            this.TextQuantity.MultiLine = false;
            this.TextQuantity.Name = "TextQuantity";
            this.TextQuantity.PasswordChar = '\0';
            this.TextQuantity.ReadOnly = false;
            this.TextQuantity.Size = new System.Drawing.Size(155, 21);
            this.TextQuantity.TabIndex = 4;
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
            this.TextUoM.Location = new System.Drawing.Point(3, 72);
            this.TextUoM.Name = "TextUoM";
            this.TextUoM.Size = new System.Drawing.Size(234, 21);
            this.TextUoM.TabIndex = 3;
            this.TextUoM.TabStop = false;
            this.TextUoM.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.TextUoM.TranslateCaption = true;
            this.TextUoM.CFLClick += new System.EventHandler(this.TextUoM_CFLClick);
            // 
            // TextCustomer
            // 
            this.TextCustomer.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextCustomer.Caption = "Customer";
            this.TextCustomer.CFLButtonEnabled = false;
            this.TextCustomer.ForeColor = System.Drawing.Color.Black;
            this.TextCustomer.LabelWidthPercent = 30;
            this.TextCustomer.Location = new System.Drawing.Point(3, 3);
            this.TextCustomer.Name = "TextCustomer";
            this.TextCustomer.Size = new System.Drawing.Size(234, 21);
            this.TextCustomer.TabIndex = 0;
            this.TextCustomer.TabStop = false;
            this.TextCustomer.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.TextCustomer.TranslateCaption = true;
            // 
            // DataRepeater
            // 
            this.DataRepeater.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(231)))));
            this.DataRepeater.FocusedIndex = -1;
            this.DataRepeater.ForeColor = System.Drawing.Color.Black;
            this.DataRepeater.Location = new System.Drawing.Point(2, 118);
            this.DataRepeater.Name = "DataRepeater";
            this.DataRepeater.ScrollBar = this.ScrollBarDataRepeater;
            this.DataRepeater.Size = new System.Drawing.Size(220, 147);
            this.DataRepeater.TabIndex = 10;
            this.DataRepeater.TabStop = false;
            this.DataRepeater.FocusedChanged += new System.EventHandler(this.DataRepeater_FocusedChanged);
            // 
            // TextItem
            // 
            this.TextItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextItem.Caption = "Item";
            this.TextItem.CFLButtonEnabled = true;
            this.TextItem.ForeColor = System.Drawing.Color.Black;
            this.TextItem.IsRemoveSeparator = true;
            this.TextItem.LabelWidthPercent = 30;
            this.TextItem.Location = new System.Drawing.Point(3, 49);
            this.TextItem.MaxLength = 32767;
            this.TextItem.MultiLine = false;
            this.TextItem.Name = "TextItem";
            this.TextItem.PasswordChar = '\0';
            this.TextItem.ReadOnly = false;
            this.TextItem.Separator = " * ";
            this.TextItem.Size = new System.Drawing.Size(234, 21);
            this.TextItem.TabIndex = 2;
            this.TextItem.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.TextItem.TranslateCaption = true;
            this.TextItem.CFLClick += new System.EventHandler(this.TextItem_CFLClick);
            this.TextItem.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextItem_TextBoxValidating);
            // 
            // TextWarehouse
            // 
            this.TextWarehouse.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextWarehouse.Caption = "Warehouse";
            this.TextWarehouse.CFLButtonEnabled = true;
            this.TextWarehouse.ForeColor = System.Drawing.Color.Black;
            this.TextWarehouse.LabelWidthPercent = 30;
            this.TextWarehouse.Location = new System.Drawing.Point(3, 26);
            this.TextWarehouse.MaxLength = 32767;
            this.TextWarehouse.MultiLine = false;
            this.TextWarehouse.Name = "TextWarehouse";
            this.TextWarehouse.PasswordChar = '\0';
            this.TextWarehouse.ReadOnly = false;
            this.TextWarehouse.Size = new System.Drawing.Size(234, 21);
            this.TextWarehouse.TabIndex = 1;
            this.TextWarehouse.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.TextWarehouse.TranslateCaption = true;
            this.TextWarehouse.CFLClick += new System.EventHandler(this.TextWarehouse_CFLClick);
            this.TextWarehouse.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextWarehouse_TextBoxValidating);
            // 
            // CreateDeliveryLinesScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Caption = "CreateDelivery";
            this.Controls.Add(this.TextWarehouse);
            this.Controls.Add(this.ButtonUpdate);
            this.Controls.Add(this.ButtonAdd);
            this.Controls.Add(this.TextQuantity);
            this.Controls.Add(this.TextUoM);
            this.Controls.Add(this.TextCustomer);
            this.Controls.Add(this.ScrollBarDataRepeater);
            this.Controls.Add(this.PanelDataRepeater);
            this.Controls.Add(this.DataRepeater);
            this.Controls.Add(this.TextItem);
            this.Name = "CreateDeliveryLinesScreen";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.CreateDeliveryLinesScreen_Paint);
            this.Controls.SetChildIndex(this.TextItem, 0);
            this.Controls.SetChildIndex(this.DataRepeater, 0);
            this.Controls.SetChildIndex(this.PanelDataRepeater, 0);
            this.Controls.SetChildIndex(this.ScrollBarDataRepeater, 0);
            this.Controls.SetChildIndex(this.TextCustomer, 0);
            this.Controls.SetChildIndex(this.TextUoM, 0);
            this.Controls.SetChildIndex(this.TextQuantity, 0);
            this.Controls.SetChildIndex(this.ButtonAdd, 0);
            this.Controls.SetChildIndex(this.ButtonUpdate, 0);
            this.Controls.SetChildIndex(this.TextWarehouse, 0);
            this.PanelDataRepeater.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
        #endregion
    }
}
