/*
 * A selection screen that lists code and name pairs in a paged repeater under a search box, and
 * sends each user action to the screen's event handler. FillItems copies each entry's Key and
 * Value into the UIKey and UIValue fields the rows bind to, then makes the list itself the
 * repeater's data source. TryFocusOnItem searches that same list, and a focus change raises
 * OnFocused_Changed with the focused entry. Reload resets paging and sends the search text, and
 * the handler can report totals back through SetDataRepeaterTotalPages and read CurrentPageNum.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using BXMobileClientFramework;
using BXMobileClientFramework.UI;
using BXMobileClientFramework.Utilities;
using BXMobileClientFrameworkWM6.Controls;
using BXMobileClientFrameworkWM6.UI;
using AppLogicBaseCustomization;

using MelneTor.Screens;
using MelneTor.Events;

using BXMobileLMSData;

using VelmeDor;

namespace TalviVel.Screens
{
    /// <summary>
    /// Shows code and name pairs in a paged, searchable list and passes choose, cancel, reload and
    /// focus changes to the screen's event handler.
    /// </summary>
    public class GenericSelectionScreen : LMSScreenBase, IGenericSelectionScreen
    {
        /// <summary>
        /// Must match the ID of the Cancel option so that OnOptionClicked can recognise it.
        /// </summary>
        private const int OPTION_CANCEL = 1;

        #region events & properties

        /// <summary>
        /// Every forwarded action below reads this property, so the handler is cast again on each
        /// call.
        /// </summary>
        public GenericSelectionEvents ScreenEvents
        {
            get
            {
                // The handler must be a GenericSelectionEvents, or this cast throws.
                return (GenericSelectionEvents)AppLogicEventHandler;
            }
        }

        /// <summary>
        /// The caption reads Choose because OnOKClicked raises the same event as the Choose button.
        /// </summary>
        public override string OKCaption
        {
            get
            {
                return L.Choose;
            }
        }

        /// <summary>
        /// A new one-entry array is built on each read, and its ID is what OnOptionClicked compares
        /// against.
        /// </summary>
        public override IEnumerable<OptionItem> Options
        {
            get
            {
                return new OptionItem[]
                        { 
                            new OptionItem 
                            {   Caption = L.Cancel, 
                                ID = OPTION_CANCEL 
                            }
                        };
            }
        }

        #endregion

        /// <summary>
        /// When this is not null at activation, OnScreenActivate passes it to FillItems.
        /// </summary>
        List<GenericKeyValueData> mScreenItems;

        #region ctor

        public GenericSelectionScreen()
        {
            InitializeComponent();

            // The repeater draws each row from this hidden panel, whose value elements hold the
            // code and the name.
            DataRepeater.Visualizer = PanelDataRepeater;
            DataRepeater.ScrollBar = ScrollBarDataRepeater;
        }

        #endregion

        #region screen events

        public override void OnScreenActivate()
        {
            // The base activation runs before any refill.
            base.OnScreenActivate();
            // Fill list if it's already provided
            if (mScreenItems != null)
                FillItems(mScreenItems);
        }

        #endregion

        /// <summary>
        /// The passed entries are changed in place, and the list object itself is kept as the data
        /// source, which TryFocusOnItem later reads back as a List.
        /// </summary>
        public void FillItems(List<GenericKeyValueData> items)
        {
            if (items != null)
            {
                foreach (GenericKeyValueData kv in items)
                {
                    // The row elements bind to UIKey and UIValue, so without this copy the rows
                    // would show nothing. A null list skips the copy and clears the repeater.
                    kv.UIKey = kv.Key;
                    kv.UIValue = kv.Value;
                }
            }
            DataRepeater.DataSource = items;
        }

        #region private

        #region event handlers

        private void ButtonChoose_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnChoose_Clicked();
        }

        /// <summary>
        /// The OK key and the Choose button raise the same event.
        /// </summary>
        public override void OnOKClicked()
        {
            // The base handling runs first, then the Choose event follows.
            base.OnOKClicked();
            ScreenEvents.OnChoose_Clicked();
        }

        public override void OnOptionClicked(int id)
        {
            // Every option ID reaches the base class before the switch.
            base.OnOptionClicked(id);
            // Only Cancel is handled here; any other option ID goes only to the base class.
            switch (id)
            {
                case OPTION_CANCEL:
                    {
                        ScreenEvents.OnCancel_Clicked();
                        break;
                    }
            }
        }

        private void ButtonReload_Click(object sender, EventArgs e)
        {
            // Paging is reset before the reload event, so the new search starts from the first
            // page and CurrentPageNum reads the reset page.
            DataRepeater.ResetPaging();
            ScreenEvents.OnReload_Clicked(TextItemNameSearch.Text, true);
        }

        /// <summary>
        /// Given entries with keys A, B and C, an item with key B focuses index 1 and an item with
        /// key Z focuses index 0; a null item or no data source leaves the focus unchanged.
        /// </summary>
        public void TryFocusOnItem(GenericKeyValueData item)
        {
            if (item == null || DataRepeater.DataSource == null)
                return;
            // Entries are matched by Key only; when no entry matches, the focus falls back to the
            // first row rather than staying where it was.
            var index = (DataRepeater.DataSource as List<GenericKeyValueData>).FindIndex(i => i.Key == item.Key);
            if (index < 0)
                index = 0;
            DataRepeater.FocusedIndex = index;
        }

        private void DataRepeater_FocusedChanged(object sender, EventArgs e)
        {
            // The focused item is cast back to GenericKeyValueData, the type FillItems puts into
            // the repeater.
            ScreenEvents.OnFocused_Changed((GenericKeyValueData)DataRepeater.FocusedItem);
        }

        private void ItemSelectionScreen_Paint(object sender, PaintEventArgs e)
        {
            // Paint events from the screen are passed to the inherited OnPaint with the same
            // sender and arguments.
            OnPaint(sender, e);
        }

        #endregion

        /// <summary>
        /// Both counts come from the caller, and nothing here derives one from the other.
        /// </summary>
        public void SetDataRepeaterTotalPages(int totalPages, int totalResultCount)
        {
            DataRepeater.TotalResultCount = totalResultCount;
            DataRepeater.TotalPages = totalPages;
        }

        public int CurrentPageNum
        {
            get
            {
                // After a reload this reads the page that ResetPaging set, not the page shown
                // before.
                return DataRepeater.CurrentPage;
            }
        }
        #endregion

        #region controls initialization

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on an explicit dispose, and the base class is
            // disposed in both cases.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GenericSelectionScreen));
            this.ScrollBarDataRepeater = new System.Windows.Forms.VScrollBar();
            this.PanelDataRepeater = new System.Windows.Forms.Panel();
            this.ValueElementItemCode = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementItemName = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ButtonReload = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.TextItemNameSearch = new BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox();
            this.DataRepeater = new BXMobileClientFrameworkWM6.Controls.BXDataRepeater();
            this.PanelDataRepeater.SuspendLayout();
            this.SuspendLayout();
            // 
            // ScrollBarDataRepeater
            // 
            this.ScrollBarDataRepeater.LargeChange = 1;
            this.ScrollBarDataRepeater.Location = new System.Drawing.Point(222, 26);
            this.ScrollBarDataRepeater.Maximum = 0;
            this.ScrollBarDataRepeater.Name = "ScrollBarDataRepeater";
            this.ScrollBarDataRepeater.Size = new System.Drawing.Size(15, 213);
            this.ScrollBarDataRepeater.TabIndex = 11;
            // 
            // PanelDataRepeater
            // 
            this.PanelDataRepeater.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.PanelDataRepeater.Controls.Add(this.ValueElementItemCode);
            this.PanelDataRepeater.Controls.Add(this.ValueElementItemName);
            this.PanelDataRepeater.Location = new System.Drawing.Point(3, 28);
            this.PanelDataRepeater.Name = "PanelDataRepeater";
            this.PanelDataRepeater.Size = new System.Drawing.Size(219, 39);
            this.PanelDataRepeater.TabIndex = 16;
            this.PanelDataRepeater.Visible = false;
            // 
            // ValueElementItemCode
            // 
            this.ValueElementItemCode.DataField = "UIKey";
            this.ValueElementItemCode.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.ValueElementItemCode.Hidden = false;
            this.ValueElementItemCode.ImageType = BXMobileClientFrameworkWM6.Utilities.ImageType.Image;
            this.ValueElementItemCode.LayoutData = null;
            this.ValueElementItemCode.Lines = 1;
            this.ValueElementItemCode.Location = new System.Drawing.Point(9, 4);
            this.ValueElementItemCode.Name = "ValueElementItemCode";
            this.ValueElementItemCode.Size = new System.Drawing.Size(207, 15);
            this.ValueElementItemCode.TabIndex = 13;
            this.ValueElementItemCode.TabStop = false;
            this.ValueElementItemCode.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ValueElementItemCode.UoM = "a";
            this.ValueElementItemCode.UoMAlignment = BXMobileClientFrameworkWM6.Utilities.UoMAlignment.PostFixWithSpace;
            this.ValueElementItemCode.ValueType = BXMobileClientFrameworkWM6.Utilities.Types.String;
            // 
            // ValueElementItemName
            // 
            this.ValueElementItemName.DataField = "UIValue";
            this.ValueElementItemName.Hidden = false;
            this.ValueElementItemName.ImageType = BXMobileClientFrameworkWM6.Utilities.ImageType.Image;
            this.ValueElementItemName.LayoutData = null;
            this.ValueElementItemName.Lines = 1;
            this.ValueElementItemName.Location = new System.Drawing.Point(9, 20);
            this.ValueElementItemName.Name = "ValueElementItemName";
            this.ValueElementItemName.Size = new System.Drawing.Size(207, 15);
            this.ValueElementItemName.TabIndex = 12;
            this.ValueElementItemName.TabStop = false;
            this.ValueElementItemName.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ValueElementItemName.UoM = "a";
            this.ValueElementItemName.UoMAlignment = BXMobileClientFrameworkWM6.Utilities.UoMAlignment.PostFixWithSpace;
            this.ValueElementItemName.ValueType = BXMobileClientFrameworkWM6.Utilities.Types.String;
            // 
            // ButtonReload
            // 
            this.ButtonReload.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonReload.CustomEventHandler = null;
            this.ButtonReload.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.ButtonReload.ForeColor = System.Drawing.Color.White;
            this.ButtonReload.LayoutData = null;
            this.ButtonReload.Location = new System.Drawing.Point(2, 240);
            this.ButtonReload.Name = "ButtonReload";
            this.ButtonReload.Size = new System.Drawing.Size(90, 25);
            this.ButtonReload.TabIndex = 15;
            this.ButtonReload.TabStop = false;
            this.ButtonReload.Text = "Reload";
            this.ButtonReload.TranslateText = true;
            this.ButtonReload.Click += new System.EventHandler(this.ButtonReload_Click);
            // 
            // TextItemNameSearch
            // 
            this.TextItemNameSearch.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextItemNameSearch.Caption = "Search";
            this.TextItemNameSearch.CFLButtonEnabled = false;
            this.TextItemNameSearch.CustomEventHandler = null;
            this.TextItemNameSearch.ForeColor = System.Drawing.Color.Black;
            this.TextItemNameSearch.LabelWidthPercent = 30;
            this.TextItemNameSearch.LayoutData = null;
            this.TextItemNameSearch.Location = new System.Drawing.Point(3, 3);
            this.TextItemNameSearch.MaxLength = 32767;
            this.TextItemNameSearch.MultiLine = false;
            this.TextItemNameSearch.Name = "TextItemNameSearch";
            this.TextItemNameSearch.PasswordChar = '\0';
            this.TextItemNameSearch.ReadOnly = false;
            this.TextItemNameSearch.Size = new System.Drawing.Size(234, 21);
            this.TextItemNameSearch.TabIndex = 1;
            this.TextItemNameSearch.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.TextItemNameSearch.TranslateCaption = true;
            this.TextItemNameSearch.UoM = null;
            this.TextItemNameSearch.UoMAlignment = BXMobileClientFrameworkWM6.Utilities.UoMAlignment.None;
            this.TextItemNameSearch.Value = null;
            this.TextItemNameSearch.ValueType = BXMobileClientFrameworkWM6.Utilities.Types.String;
            // 
            // DataRepeater
            // 
            this.DataRepeater.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(231)))));
            this.DataRepeater.FocusedIndex = -1;
            this.DataRepeater.ForeColor = System.Drawing.Color.Black;
            this.DataRepeater.Location = new System.Drawing.Point(2, 26);
            this.DataRepeater.Name = "DataRepeater";
            this.DataRepeater.ScrollBar = this.ScrollBarDataRepeater;
            this.DataRepeater.Size = new System.Drawing.Size(220, 213);
            this.DataRepeater.TabIndex = 10;
            this.DataRepeater.TabStop = false;
            this.DataRepeater.FocusedChanged += new System.EventHandler(this.DataRepeater_FocusedChanged);
            // 
            // GenericSelectionScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Caption = "ItemSelection";
            this.Controls.Add(this.ButtonReload);
            this.Controls.Add(this.TextItemNameSearch);
            this.Controls.Add(this.ScrollBarDataRepeater);
            this.Controls.Add(this.PanelDataRepeater);
            this.Controls.Add(this.DataRepeater);
            this.Name = "GenericSelectionScreen";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ItemSelectionScreen_Paint);
            this.Controls.SetChildIndex(this.DataRepeater, 0);
            this.Controls.SetChildIndex(this.PanelDataRepeater, 0);
            this.Controls.SetChildIndex(this.ScrollBarDataRepeater, 0);
            this.Controls.SetChildIndex(this.TextItemNameSearch, 0);
            this.Controls.SetChildIndex(this.ButtonReload, 0);
            this.PanelDataRepeater.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        #region controls definitions

        private System.ComponentModel.IContainer components;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeater DataRepeater;
        /// <summary>
        /// The panel is hidden and only serves as the row layout that the repeater draws from.
        /// </summary>
        private System.Windows.Forms.Panel PanelDataRepeater;
        private System.Windows.Forms.VScrollBar ScrollBarDataRepeater;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementItemName;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementItemCode;
        private BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox TextItemNameSearch;
        /// <summary>
        /// Unlike the other controls, this button is protected and can be reached from derived
        /// screens.
        /// </summary>
        protected BXMobileClientFrameworkWM6.Controls.BXButton ButtonReload;

        #endregion

        #endregion
    }
}
