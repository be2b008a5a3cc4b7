/*
 * Runs a handheld screen for moving a quantity of one item from a source location to a target
 * location, with a scrolling list of the transfers entered so far. Each user action (button
 * clicks, field validation, list focus, the option menu and OK) is forwarded to the events object
 * taken from the base class's AppLogicEventHandler. That object drives the screen back through the
 * public fill, enable, clear and focus methods. List rows show display strings written into the
 * UI* fields of each BinStockTransferNormal, and the repeater's value elements bind to those
 * fields by their DataField names.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BXMobileClientFrameworkWM6.Controls;
using BXMobileClientFrameworkWM6.UI;
using MelneTor.Events;
using MelneTor.Screens;
using BXMobileLMSData;
using System.ComponentModel;

namespace TalviVel.Screens
{
    public class TransferStocksQuantitiesNormalScreen : LMSScreenBase, MelneTor.Screens.ITransferStocksQuantitiesNormalScreen
    {
        #region Consturctor

        public TransferStocksQuantitiesNormalScreen()
        {
            InitializeComponent();
            // The hidden PanelDataRepeater and its three value elements act as the row layout that
            // the repeater draws for each bound item.
            DataRepeater.Visualizer = PanelDataRepeater;
            DataRepeater.ScrollBar = ScrollBarDataRepeater;
        }

        #endregion

        #region Events

        public TransferStocksQuantitiesNormalEvents ScreenEvents
        {
            // The cast throws InvalidCastException if the base handler is of any other type, so
            // every ScreenEvents call depends on the screen being paired with a
            // TransferStocksQuantitiesNormalEvents.
            get { return (TransferStocksQuantitiesNormalEvents)base.AppLogicEventHandler; }
        }

        #endregion

        #region Membervariables

        /// <summary>
        /// Option id that OnOptionClicked matches to route the Cancel menu entry.
        /// </summary>
        private const int OPTION_CANCEL = 2;

        private IContainer components;
        private BXLabelledSeparatorTextBox TextFromLocation;
        private BXLabelledStaticTextBox TextItem;
        private BXLabelledSeparatorTextBox TextToLocation;
        private BXLabelledStaticTextBox TextTotalQuantity;
        protected VScrollBar ScrollBarDataRepeater;
        protected BXDataRepeater DataRepeater;
        protected BXButton ButtonUpdate;
        protected BXButton ButtonAdd;
        protected BXLabelledTextBox TextQuantity;
        protected Panel PanelDataRepeater;
        protected BXDataRepeaterValueElement ValueElementToBinLocation;
        protected BXDataRepeaterValueElement ValueElementQuantity;
        protected BXDataRepeaterValueElement ValueElementFromBinLocation;
        private BXButton ButtonFindStocks;
        private BXLabelledStaticTextBox TextUoM;

        #endregion

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Wires the validating, key-press, click and focus handlers below to their controls;
        /// layout is suspended while all child controls are configured.
        /// </summary>
        private void InitializeComponent()
        {
            this.TextToLocation = new BXLabelledSeparatorTextBox();
            this.TextFromLocation = new BXLabelledSeparatorTextBox();
            this.TextItem = new BXLabelledStaticTextBox();
            this.ScrollBarDataRepeater = new VScrollBar();
            this.DataRepeater = new BXDataRepeater();
            this.TextTotalQuantity = new BXLabelledStaticTextBox();
            this.ButtonUpdate = new BXButton();
            this.ButtonAdd = new BXButton();
            this.TextQuantity = new BXLabelledTextBox();
            this.PanelDataRepeater = new Panel();
            this.ValueElementToBinLocation = new BXDataRepeaterValueElement();
            this.ValueElementQuantity = new BXDataRepeaterValueElement();
            this.ValueElementFromBinLocation = new BXDataRepeaterValueElement();
            this.ButtonFindStocks = new BXButton();
            this.TextUoM = new BXLabelledStaticTextBox();
            this.PanelDataRepeater.SuspendLayout();
            this.SuspendLayout();
            // 
            // TextToLocation
            // 
            this.TextToLocation.BackColor = Color.FromArgb(247, 247, 247);
            this.TextToLocation.Caption = "To";
            this.TextToLocation.CFLButtonEnabled = false;
            this.TextToLocation.ForeColor = Color.Black;
            this.TextToLocation.IsRemoveSeparator = true;
            this.TextToLocation.LabelWidthPercent = 30;
            this.TextToLocation.Location = new Point(3, 49);
            this.TextToLocation.MaxLength = 32767;
            this.TextToLocation.MultiLine = false;
            this.TextToLocation.Name = "TextToLocation";
            this.TextToLocation.PasswordChar = '\0';
            this.TextToLocation.ReadOnly = false;
            this.TextToLocation.Separator = " * ";
            this.TextToLocation.Size = new Size(234, 21);
            this.TextToLocation.TabIndex = 2;
            this.TextToLocation.TextAlign = HorizontalAlignment.Left;
            this.TextToLocation.TranslateCaption = true;
            this.TextToLocation.TextBoxValidating += new CancelEventHandler(this.TextToLocation_TextBoxValidating);
            // 
            // TextFromLocation
            // 
            this.TextFromLocation.BackColor = Color.FromArgb(247, 247, 247);
            this.TextFromLocation.Caption = "From";
            this.TextFromLocation.CFLButtonEnabled = false;
            this.TextFromLocation.ForeColor = Color.Black;
            this.TextFromLocation.IsRemoveSeparator = true;
            this.TextFromLocation.LabelWidthPercent = 30;
            this.TextFromLocation.Location = new Point(3, 26);
            this.TextFromLocation.MaxLength = 32767;
            this.TextFromLocation.MultiLine = false;
            this.TextFromLocation.Name = "TextFromLocation";
            this.TextFromLocation.PasswordChar = '\0';
            this.TextFromLocation.ReadOnly = false;
            this.TextFromLocation.Separator = " * ";
            this.TextFromLocation.Size = new Size(234, 21);
            this.TextFromLocation.TabIndex = 1;
            this.TextFromLocation.TextAlign = HorizontalAlignment.Left;
            this.TextFromLocation.TranslateCaption = true;
            this.TextFromLocation.TextBoxValidating += new CancelEventHandler(this.TextFromLocation_TextBoxValidating);
            // 
            // TextItem
            // 
            this.TextItem.BackColor = Color.FromArgb(247, 247, 247);
            this.TextItem.Caption = "Item";
            this.TextItem.CFLButtonEnabled = false;
            this.TextItem.ForeColor = Color.Black;
            this.TextItem.LabelWidthPercent = 30;
            this.TextItem.Location = new Point(3, 3);
            this.TextItem.Name = "TextItem";
            this.TextItem.Size = new Size(234, 21);
            this.TextItem.TabIndex = 0;
            this.TextItem.TabStop = false;
            this.TextItem.TextAlign = ContentAlignment.TopLeft;
            this.TextItem.TranslateCaption = true;
            // 
            // ScrollBarDataRepeater
            // 
            this.ScrollBarDataRepeater.LargeChange = 1;
            this.ScrollBarDataRepeater.Location = new Point(222, 118);
            this.ScrollBarDataRepeater.Maximum = 0;
            this.ScrollBarDataRepeater.Name = "ScrollBarDataRepeater";
            this.ScrollBarDataRepeater.Size = new Size(15, 120);
            this.ScrollBarDataRepeater.TabIndex = 11;
            // 
            // DataRepeater
            // 
            this.DataRepeater.BackColor = Color.FromArgb(231, 231, 231);
            this.DataRepeater.FocusedIndex = -1;
            this.DataRepeater.ForeColor = Color.Black;
            this.DataRepeater.Location = new Point(2, 118);
            this.DataRepeater.Name = "DataRepeater";
            this.DataRepeater.ScrollBar = this.ScrollBarDataRepeater;
            this.DataRepeater.Size = new Size(220, 120);
            this.DataRepeater.TabIndex = 10;
            this.DataRepeater.TabStop = false;
            this.DataRepeater.GotFocus += new EventHandler(this.DataRepeater_GotFocus);
            this.DataRepeater.FocusedChanged += new EventHandler(this.DataRepeater_FocusedChanged);
            // 
            // TextTotalQuantity
            // 
            this.TextTotalQuantity.BackColor = Color.FromArgb(247, 247, 247);
            this.TextTotalQuantity.Caption = "TransferredShort";
            this.TextTotalQuantity.CFLButtonEnabled = false;
            this.TextTotalQuantity.ForeColor = Color.Black;
            this.TextTotalQuantity.LabelWidthPercent = 25;
            this.TextTotalQuantity.Location = new Point(93, 244);
            this.TextTotalQuantity.Name = "TextTotalQuantity";
            this.TextTotalQuantity.Size = new Size(145, 21);
            this.TextTotalQuantity.TabIndex = 7;
            this.TextTotalQuantity.TabStop = false;
            this.TextTotalQuantity.TextAlign = ContentAlignment.TopRight;
            this.TextTotalQuantity.TranslateCaption = true;
            // 
            // ButtonUpdate
            // 
            this.ButtonUpdate.BackColor = Color.FromArgb(35, 29, 75);
            this.ButtonUpdate.ForeColor = Color.White;
            this.ButtonUpdate.IsAccessible = false;
            this.ButtonUpdate.Location = new Point(196, 95);
            this.ButtonUpdate.Name = "ButtonUpdate";
            this.ButtonUpdate.Size = new Size(41, 21);
            this.ButtonUpdate.TabIndex = 5;
            this.ButtonUpdate.TabStop = false;
            this.ButtonUpdate.Text = "UpdateShort";
            this.ButtonUpdate.TranslateText = true;
            this.ButtonUpdate.Click += new EventHandler(this.ButtonUpdate_Click);
            // 
            // ButtonAdd
            // 
            this.ButtonAdd.BackColor = Color.FromArgb(35, 29, 75);
            this.ButtonAdd.ForeColor = Color.White;
            this.ButtonAdd.IsAccessible = false;
            this.ButtonAdd.Location = new Point(155, 95);
            this.ButtonAdd.Name = "ButtonAdd";
            this.ButtonAdd.Size = new Size(41, 21);
            this.ButtonAdd.TabIndex = 4;
            this.ButtonAdd.TabStop = false;
            this.ButtonAdd.Text = "Add";
            this.ButtonAdd.TranslateText = true;
            this.ButtonAdd.Click += new EventHandler(this.ButtonAdd_Click);
            // 
            // TextQuantity
            // 
            this.TextQuantity.BackColor = Color.FromArgb(247, 247, 247);
            this.TextQuantity.Caption = "Quantity";
            this.TextQuantity.CFLButtonEnabled = false;
            this.TextQuantity.ForeColor = Color.Black;
            this.TextQuantity.LabelWidthPercent = 47;
            this.TextQuantity.Location = new Point(1, 95);
            this.TextQuantity.MaxLength = 32767;
            this.TextQuantity.MultiLine = false;
            this.TextQuantity.Name = "TextQuantity";
            this.TextQuantity.PasswordChar = '\0';
            this.TextQuantity.ReadOnly = false;
            this.TextQuantity.Size = new Size(154, 21);
            this.TextQuantity.TabIndex = 3;
            this.TextQuantity.TextAlign = HorizontalAlignment.Left;
            this.TextQuantity.TranslateCaption = true;
            this.TextQuantity.TextBoxValidating += new CancelEventHandler(this.TextQuantity_TextBoxValidating);
            this.TextQuantity.TextBoxKeyPressed += new EventHandler(this.TextQuantity_TextBoxKeyPressed);
            // 
            // PanelDataRepeater
            // 
            this.PanelDataRepeater.Controls.Add(this.ValueElementToBinLocation);
            this.PanelDataRepeater.Controls.Add(this.ValueElementQuantity);
            this.PanelDataRepeater.Controls.Add(this.ValueElementFromBinLocation);
            this.PanelDataRepeater.Location = new Point(3, 119);
            this.PanelDataRepeater.Name = "PanelDataRepeater";
            this.PanelDataRepeater.Size = new Size(219, 38);
            this.PanelDataRepeater.Visible = false;
            // 
            // ValueElementToBinLocation
            // 
            this.ValueElementToBinLocation.DataField = "UIToBinLocationCode";
            this.ValueElementToBinLocation.Location = new Point(3, 20);
            this.ValueElementToBinLocation.Name = "ValueElementToBinLocation";
            this.ValueElementToBinLocation.Size = new Size(121, 15);
            this.ValueElementToBinLocation.TabIndex = 14;
            this.ValueElementToBinLocation.TabStop = false;
            this.ValueElementToBinLocation.Text = "ToBin";
            this.ValueElementToBinLocation.TextAlign = HorizontalAlignment.Left;
            this.ValueElementToBinLocation.UoM = "a";
            // 
            // ValueElementQuantity
            // 
            this.ValueElementQuantity.DataField = "UIQuantity";
            this.ValueElementQuantity.Location = new Point(130, 20);
            this.ValueElementQuantity.Name = "ValueElementQuantity";
            this.ValueElementQuantity.Size = new Size(86, 15);
            this.ValueElementQuantity.TabIndex = 13;
            this.ValueElementQuantity.TabStop = false;
            this.ValueElementQuantity.Text = "Qty";
            this.ValueElementQuantity.TextAlign = HorizontalAlignment.Left;
            this.ValueElementQuantity.UoM = "a";
            // 
            // ValueElementFromBinLocation
            // 
            this.ValueElementFromBinLocation.DataField = "UIFromBinLocationCode";
            this.ValueElementFromBinLocation.Location = new Point(3, 3);
            this.ValueElementFromBinLocation.Name = "ValueElementFromBinLocation";
            this.ValueElementFromBinLocation.Size = new Size(213, 15);
            this.ValueElementFromBinLocation.TabIndex = 12;
            this.ValueElementFromBinLocation.TabStop = false;
            this.ValueElementFromBinLocation.Text = "FromBin";
            this.ValueElementFromBinLocation.TextAlign = HorizontalAlignment.Left;
            this.ValueElementFromBinLocation.UoM = "a";
            // 
            // ButtonFindStocks
            // 
            this.ButtonFindStocks.BackColor = Color.FromArgb(35, 29, 75);
            this.ButtonFindStocks.ForeColor = Color.White;
            this.ButtonFindStocks.IsAccessible = false;
            this.ButtonFindStocks.Location = new Point(2, 240);
            this.ButtonFindStocks.Name = "ButtonFindStocks";
            this.ButtonFindStocks.Size = new Size(90, 25);
            this.ButtonFindStocks.TabIndex = 6;
            this.ButtonFindStocks.TabStop = false;
            this.ButtonFindStocks.Text = "FindStocks";
            this.ButtonFindStocks.TranslateText = true;
            this.ButtonFindStocks.Click += new EventHandler(this.ButtonFindStocks_Click);
            // 
            // TextUoM
            // 
            this.TextUoM.BackColor = Color.FromArgb(247, 247, 247);
            this.TextUoM.Caption = "UoM";
            this.TextUoM.CFLButtonEnabled = true;
            this.TextUoM.ForeColor = Color.Black;
            this.TextUoM.LabelWidthPercent = 30;
            this.TextUoM.Location = new Point(3, 72);
            this.TextUoM.Name = "TextUoM";
            this.TextUoM.Size = new Size(234, 21);
            this.TextUoM.TabIndex = 13;
            this.TextUoM.TabStop = false;
            this.TextUoM.TextAlign = ContentAlignment.TopLeft;
            this.TextUoM.TranslateCaption = true;
            this.TextUoM.CFLClick += new EventHandler(this.TextUoM_CFLClick);
            // 
            // TransferStocksQuantitiesNormalScreen
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Caption = "StockTransfer";
            this.Controls.Add(this.TextUoM);
            this.Controls.Add(this.ButtonFindStocks);
            this.Controls.Add(this.PanelDataRepeater);
            this.Controls.Add(this.ButtonUpdate);
            this.Controls.Add(this.ButtonAdd);
            this.Controls.Add(this.TextQuantity);
            this.Controls.Add(this.TextTotalQuantity);
            this.Controls.Add(this.ScrollBarDataRepeater);
            this.Controls.Add(this.DataRepeater);
            this.Controls.Add(this.TextToLocation);
            this.Controls.Add(this.TextFromLocation);
            this.Controls.Add(this.TextItem);
            this.Name = "TransferStocksQuantitiesNormalScreen";
            this.Paint += new PaintEventHandler(this.TransferStocksQuantitiesScreen_Paint);
            this.Controls.SetChildIndex(this.TextItem, 0);
            this.Controls.SetChildIndex(this.TextFromLocation, 0);
            this.Controls.SetChildIndex(this.TextToLocation, 0);
            this.Controls.SetChildIndex(this.DataRepeater, 0);
            this.Controls.SetChildIndex(this.ScrollBarDataRepeater, 0);
            this.Controls.SetChildIndex(this.TextTotalQuantity, 0);
            this.Controls.SetChildIndex(this.TextQuantity, 0);
            this.Controls.SetChildIndex(this.ButtonAdd, 0);
            this.Controls.SetChildIndex(this.ButtonUpdate, 0);
            this.Controls.SetChildIndex(this.PanelDataRepeater, 0);
            this.Controls.SetChildIndex(this.ButtonFindStocks, 0);
            this.Controls.SetChildIndex(this.TextUoM, 0);
            this.PanelDataRepeater.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        #region Properties
        public override string OKCaption
        {
            get
            {
                // Shows Post only for a direct transfer while multi-item transfers are disabled;
                // otherwise it shows Done. Both captions lead to the same OnButtonDoneOrPost_Click
                // call.
                if (!ScreenEvents.IsFromTransferRequest && !TransferStocksEvents.MultiItemStockTransfersEnabled)
                {
                    return VelmeDor.L.Post;
                }

                return VelmeDor.L.Done;
            }
        }
        public override IEnumerable<OptionItem> Options
        {
            get
            {
                return new[] { 
                    new OptionItem
                    {
                        Caption = VelmeDor.L.Cancel, 
                        ID = OPTION_CANCEL
                    },
                };
            }
        }
        public bool HasTotalQuantity { get; set; }

        public bool IsFromLocationEnabled
        {
            get { return TextFromLocation.Enabled; }
        }

        public bool IsToLocationEnabled
        {
            get { return TextToLocation.Enabled; }
        }
        #endregion

        #region Methods

        /// <summary>
        /// A null list skips the formatting loop but is still assigned as the DataSource.
        /// </summary>
        public void FillDataRepeater(List<BinStockTransferNormal> selectedBinStockTransfersNormal)
        {
            if (selectedBinStockTransfersNormal != null)
            {
                foreach (var item in selectedBinStockTransfersNormal)
                {
                    // Falls back to the warehouse code when no bin code is set; for example, an
                    // empty FromBinLocationCode with FromWarehouseCode "01" gives the localized
                    // "From" label, then ": 01".
                    item.UIFromBinLocationCode = VelmeDor.L.From
                                    + ": "
                                    + (!string.IsNullOrEmpty(item.FromBinLocationCode) ?
                                            item.FromBinLocationCode : item.FromWarehouseCode);
                    item.UIToBinLocationCode = VelmeDor.L.To
                                    + ": "
                                    + (!string.IsNullOrEmpty(item.ToBinLocationCode) ?
                                        item.ToBinLocationCode : item.ToWarehouseCode);

                    // Quantity is scaled by QtyMultiplier before formatting; for example, Quantity
                    // 2 with QtyMultiplier 12 displays as 24, followed by the UoM.
                    item.UIQuantity = (item.Quantity * item.QtyMultiplier).ToString(ScreenEvents.QuantityFormat)
                                      + " " + item.UoM;
                }
            }

            DataRepeater.DataSource = selectedBinStockTransfersNormal;
        }

        public void SetDisplayData(string itemCode, string itemName)
        {
            TextItem.Text = itemCode + " * " + itemName;
        }

        public void FillAndDisableFromLocation(string binLocationFrom)
        {
            TextFromLocation.Text = binLocationFrom;
            // Runs the same validation as the field's own Validating handler before the field is
            // disabled, so the event logic learns the value.
            ScreenEvents.OnTextFromLocation_Validating(TextFromLocation.Text);

            TextFromLocation.Enabled = false;
        }

        public override void OnOptionClicked(int id)
        {
            // The base handler runs first, then only the Cancel id is routed; other ids are left
            // to the base class.
            base.OnOptionClicked(id);

            switch (id)
            {
                case OPTION_CANCEL:
                    ScreenEvents.OnCancel_Pressed();
                    break;
            }
        }

        public override void OnOKClicked()
        {
            // The base OK handling runs before the done-or-post logic.
            base.OnOKClicked();
            this.ScreenEvents.OnButtonDoneOrPost_Click();
        }

        protected void ButtonUpdate_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnButtonUpdate_Click();
        }

        protected void ButtonAdd_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnButtonAdd_Click();
        }

        private void ButtonFindStocks_Click(object sender, EventArgs e)
        {
            this.ScreenEvents.OnFindStocks_Pressed();
        }

        private void TextUoM_CFLClick(object sender, EventArgs e)
        {
            this.ScreenEvents.OnTextUoM_Pressed();
        }

        private void TextFromLocation_TextBoxValidating(object sender, CancelEventArgs e)
        {
            ScreenEvents.OnTextFromLocation_Validating(TextFromLocation.Text);
        }

        private void TextToLocation_TextBoxValidating(object sender, CancelEventArgs e)
        {
            ScreenEvents.OnTextToLocation_Validating(TextToLocation.Text);
        }

        private void TextQuantity_TextBoxValidating(object sender, CancelEventArgs e)
        {
            this.ScreenEvents.OnTextQuantity_Validating(TextQuantity.Text);
        }

        public void ClearFromLocation()
        {
            // A disabled location keeps the value it was given when it was disabled.
            if (!TextFromLocation.Enabled)
            {
                return;
            }
            
            TextFromLocation.Text = string.Empty;
        }

        public void ClearToLocation()
        {
            if (!TextToLocation.Enabled)
            {
                return;
            }

            TextToLocation.Text = string.Empty;
        }

        public void FocusOnFromLocation()
        {
            TextFromLocation.Focus();
        }

        public void FocusOnToLocation()
        {
            TextToLocation.Focus();
        }

        public void FocusOnQuantity()
        {
            TextQuantity.Focus();
        }

        public void SetFromBinLocation(string binLocation, bool isRecommended)
        {
            // A recommended location is wrapped in angle brackets; for example, "A-01" becomes
            // "<A-01>", and a non-recommended one is shown unchanged.
            TextFromLocation.Text = string.Format("{0}" + binLocation + "{1}",
                                       isRecommended ? "<" : "",
                                       isRecommended ? ">" : "");
        }

        public void SetToBinLocation(string binLocation, bool isRecommended)
        {
            TextToLocation.Text = string.Format("{0}" + binLocation + "{1}",
                                       isRecommended ? "<" : "",
                                       isRecommended ? ">" : "");
        }

        public void SetUoMText(string uomName)
        {
            TextUoM.Text = uomName;
        }

        public void SetQuantity(decimal quantity)
        {
            // Zero leaves the field empty instead of showing a formatted 0.
            if (quantity == 0.0M)
            {
                TextQuantity.Text = string.Empty;
                return;
            }

            TextQuantity.Text = quantity.ToString(ScreenEvents.QuantityFormat);
        }

        public void DisableBinLocationFrom(string text)
        {
            // The caption is translated here and set raw, so it switches to the warehouse label
            // while the field shows a fixed value.
            TextFromLocation.SetCaptionWithoutTranslate(MelneTor.AppLogic.TranslateText("WarehouseFromShort"));
            TextFromLocation.Text = text;

            TextFromLocation.Enabled = false;
        }

        public void EnableBinLocationFrom()
        {
            // Restores the bin-location caption when the field becomes editable again.
            TextFromLocation.SetCaptionWithoutTranslate(MelneTor.AppLogic.TranslateText("FromBinLocationShort"));

            TextFromLocation.Enabled = true;
        }


        public void DisableBinLocationTo(string text)
        {
            TextToLocation.SetCaptionWithoutTranslate(MelneTor.AppLogic.TranslateText("WarehouseToShort"));
            TextToLocation.Text = text;

            TextToLocation.Enabled = false;
        }

        public void EnableBinLocationTo()
        {
            TextToLocation.SetCaptionWithoutTranslate(MelneTor.AppLogic.TranslateText("ToBinLocationShort"));

            TextToLocation.Enabled = true;
        }

        public void FillAndValidateLocations(string fromLocationCode, string toLocationCode)
        {
            // Only enabled fields take the new codes, so a disabled From or To keeps the value it
            // already shows.
            if (TextFromLocation.Enabled)
            {
                TextFromLocation.Text = fromLocationCode;
            }
            if (TextToLocation.Enabled)
            {
                TextToLocation.Text = toLocationCode;
            }

            // Both fields are validated with whatever text they now hold, including disabled ones,
            // so the event logic sees the current pair.
            ScreenEvents.OnTextFromLocation_Validating(TextFromLocation.Text);
            ScreenEvents.OnTextToLocation_Validating(TextToLocation.Text);
        }


        public void FillTotalQuantity(decimal totalQuantity, decimal selectedBinQuantity, decimal qtyMultiplier, string uom)
        {
            // Both figures are scaled by qtyMultiplier; for example, selected 3, total 10 and
            // multiplier 6 display as 18, the localized "of", then 60 and the UoM.
            TextTotalQuantity.Text = (selectedBinQuantity * qtyMultiplier).ToString(ScreenEvents.QuantityFormat)
                + " " + VelmeDor.L.Of + " "
                + (totalQuantity * qtyMultiplier).ToString(ScreenEvents.QuantityFormat) + " " + uom;
        }


        private void DataRepeater_GotFocus(object sender, EventArgs e)
        {
            // On entering a non-empty list, the first row is selected and the change is reported
            // directly; for a null or empty source, nothing happens.
            if (DataRepeater.DataSource != null && DataRepeater.DataSource.Count > 0)
            {
                DataRepeater.FocusedIndex = 0;
                DataRepeater_FocusedChanged(sender, e);
            }
        }

        private void DataRepeater_FocusedChanged(object sender, EventArgs e)
        {
            // FocusedItem is cast to BinStockTransferNormal, so the repeater must be bound to that
            // type, as FillDataRepeater does.
            ScreenEvents.OnFocused_Changed((BinStockTransferNormal)DataRepeater.FocusedItem);
        }

        private void TextQuantity_TextBoxKeyPressed(object sender, EventArgs e)
        {
            // Only Enter is intercepted. It is marked handled, the text is validated, and Add is
            // triggered only if the base-class quantity check passes; other keys pass through.
            if (((KeyPressEventArgs)e).KeyChar == (char)Keys.Return)
            {
                ((KeyPressEventArgs)e).Handled = true;
                ScreenEvents.OnTextQuantity_Validating(TextQuantity.Text);

                if (ValidateQuantityInnerTextBox(TextQuantity))
                {
                    ButtonAdd.CustomClick();
                }
            }
        }

        #endregion

        #region Events

        private void TransferStocksQuantitiesScreen_Paint(object sender, PaintEventArgs e)
        {
           // Painting is delegated to the base class's OnPaint overload that takes the sender and
           // the event arguments.
           OnPaint(sender, e);
        }
        #endregion
    }
}
