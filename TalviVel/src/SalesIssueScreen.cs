/*
 * Lists open sales documents (sales orders and reserve invoices) to be issued, with filters for
 * document number, customer, due date and item above a paged repeater. Each filter forwards its
 * text or its choose-from-list click to SalesIssueEvents, and when the filter takes effect the
 * repeater goes back to its first page. The events handler fills the repeater through
 * FillDataRepeater, which writes display strings and flags into each SalesDocumentBase before
 * binding, and sets paging through SetDataRepeaterTotalPages. Reload requests from the repeater
 * come back through OnReload_Pressed. Post, Reload, OK and the Cancel option each map to a single
 * handler call.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

using BXMobileClientFrameworkWM6.Controls;
using BXMobileClientFrameworkWM6.Utilities;
using BXMobileClientFrameworkWM6.UI;

using BXMobileLMSData;
using MelneTor.Screens;
using VelmeDor;
using MelneTor.Events;



namespace TalviVel.Screens
{
    /// <summary>
    /// All controls are created and wired in InitializeComponent, which the constructor must call
    /// before touching any of them.
    /// </summary>
    public class SalesIssueScreen : LMSScreenBase, ISalesIssueScreen
    {
        #region fields
        /// <summary>
        /// Released in Dispose, and only when it is not null.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Document number and due date are plain text filters, while customer and item also offer
        /// a choose-from-list button.
        /// </summary>
        private BXLabelledTextBox TextDueDate;
        private BXLabelledSeparatorTextBox TextItem;
        private BXDataRepeater DataRepeater;
        /// <summary>
        /// Reload and Post sit at the bottom of the screen, and each forwards straight to the
        /// events handler.
        /// </summary>
        private BXButton ButtonReload;
        private Panel PanelDataRepeater;
        /// <summary>
        /// Each value element sits on PanelDataRepeater and shows, for every row, the UI property
        /// named by its DataField.
        /// </summary>
        private BXDataRepeaterValueElement ValueElementDocNumber;
        private BXDataRepeaterValueElement ValueElementDocDueDate;
        private BXDataRepeaterValueElement ValueElementSupplier;
        /// <summary>
        /// The repeater receives this scroll bar both in InitializeComponent and again in the
        /// constructor.
        /// </summary>
        private VScrollBar ScrollBarDataRepeater;
        private BXButton ButtonPost;
        private BXDataRepeaterValueElement ValueElementDelv;
        private BXDataRepeaterValueElement ValueElementRemarks;
        private BXLabelledTextBox TextDocumentNumber;
        private BXDataRepeaterValueElement ValueElementAvailableStocksInWarehouseForLines;
        private BXLabelledSeparatorTextBox TextCustomer;
        private BXDataRepeaterValueElement ValueElementDetails;

        #endregion

        /// <summary>
        /// The component container is disposed only on an explicit dispose call; the base Dispose
        /// is always called afterwards.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region DesignerGeneratedCode
        /// <summary>
        /// Creates every control, sets its layout and binding names, and hooks the event handlers;
        /// layout is suspended during setup and resumed at the end without forcing an immediate
        /// relayout.
        /// </summary>
        private void InitializeComponent()
        {
            this.ButtonPost = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.ScrollBarDataRepeater = new System.Windows.Forms.VScrollBar();
            this.PanelDataRepeater = new System.Windows.Forms.Panel();
            this.ValueElementDetails = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementRemarks = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementDelv = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementDocDueDate = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementSupplier = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementDocNumber = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementAvailableStocksInWarehouseForLines = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ButtonReload = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.DataRepeater = new BXMobileClientFrameworkWM6.Controls.BXDataRepeater();
            this.TextItem = new BXMobileClientFrameworkWM6.Controls.BXLabelledSeparatorTextBox();
            this.TextDueDate = new BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox();
            this.TextDocumentNumber = new BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox();
            this.TextCustomer = new BXMobileClientFrameworkWM6.Controls.BXLabelledSeparatorTextBox();
            this.PanelDataRepeater.SuspendLayout();
            this.SuspendLayout();
            // 
            // ButtonPost
            // 
            this.ButtonPost.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonPost.ForeColor = System.Drawing.Color.White;
            this.ButtonPost.IsAccessible = false;
            this.ButtonPost.Location = new System.Drawing.Point(147, 240);
            this.ButtonPost.Name = "ButtonPost";
            this.ButtonPost.Size = new System.Drawing.Size(90, 25);
            this.ButtonPost.TabIndex = 6;
            this.ButtonPost.TabStop = false;
            this.ButtonPost.Text = "Post";
            this.ButtonPost.TranslateText = true;
            this.ButtonPost.Click += new System.EventHandler(this.ButtonPost_Click);
            // 
            // ScrollBarDataRepeater
            // 
            this.ScrollBarDataRepeater.LargeChange = 1;
            this.ScrollBarDataRepeater.Location = new System.Drawing.Point(222, 95);
            this.ScrollBarDataRepeater.Maximum = 0;
            this.ScrollBarDataRepeater.Name = "ScrollBarDataRepeater";
            this.ScrollBarDataRepeater.Size = new System.Drawing.Size(15, 143);
            this.ScrollBarDataRepeater.TabIndex = 11;
            // 
            // PanelDataRepeater
            // 
            this.PanelDataRepeater.Controls.Add(this.ValueElementDetails);
            this.PanelDataRepeater.Controls.Add(this.ValueElementRemarks);
            this.PanelDataRepeater.Controls.Add(this.ValueElementDelv);
            this.PanelDataRepeater.Controls.Add(this.ValueElementDocDueDate);
            this.PanelDataRepeater.Controls.Add(this.ValueElementSupplier);
            this.PanelDataRepeater.Controls.Add(this.ValueElementDocNumber);
            this.PanelDataRepeater.Controls.Add(this.ValueElementAvailableStocksInWarehouseForLines);
            this.PanelDataRepeater.Location = new System.Drawing.Point(3, 96);
            this.PanelDataRepeater.Name = "PanelDataRepeater";
            this.PanelDataRepeater.Size = new System.Drawing.Size(219, 55);
            this.PanelDataRepeater.Visible = false;
            // 
            // ValueElementDetails
            // 
            this.ValueElementDetails.DataField = "UIDetails";
            this.ValueElementDetails.Location = new System.Drawing.Point(204, 41);
            this.ValueElementDetails.Name = "ValueElementDetails";
            this.ValueElementDetails.Size = new System.Drawing.Size(6, 8);
            this.ValueElementDetails.TabIndex = 21;
            this.ValueElementDetails.TabStop = false;
            this.ValueElementDetails.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ValueElementDetails.UoM = "";
            // 
            // ValueElementRemarks
            // 
            this.ValueElementRemarks.DataField = "UIRemarks";
            this.ValueElementRemarks.Location = new System.Drawing.Point(3, 37);
            this.ValueElementRemarks.Name = "ValueElementRemarks";
            this.ValueElementRemarks.Size = new System.Drawing.Size(182, 15);
            this.ValueElementRemarks.TabIndex = 16;
            this.ValueElementRemarks.TabStop = false;
            this.ValueElementRemarks.Text = "DocDueDate";
            this.ValueElementRemarks.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ValueElementRemarks.UoM = "a";
            // 
            // ValueElementDelv
            // 
            this.ValueElementDelv.DataField = "UIDelivered";
            this.ValueElementDelv.Location = new System.Drawing.Point(116, 20);
            this.ValueElementDelv.Name = "ValueElementDelv";
            this.ValueElementDelv.Size = new System.Drawing.Size(100, 15);
            this.ValueElementDelv.TabIndex = 15;
            this.ValueElementDelv.TabStop = false;
            this.ValueElementDelv.Text = "bxDataRepeaterValueElement1";
            this.ValueElementDelv.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.ValueElementDelv.UoM = "a";
            // 
            // ValueElementDocDueDate
            // 
            this.ValueElementDocDueDate.DataField = "UIDocDueDate";
            this.ValueElementDocDueDate.Location = new System.Drawing.Point(3, 20);
            this.ValueElementDocDueDate.Name = "ValueElementDocDueDate";
            this.ValueElementDocDueDate.Size = new System.Drawing.Size(112, 15);
            this.ValueElementDocDueDate.TabIndex = 14;
            this.ValueElementDocDueDate.TabStop = false;
            this.ValueElementDocDueDate.Text = "DocDueDate";
            this.ValueElementDocDueDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ValueElementDocDueDate.UoM = "a";
            // 
            // ValueElementSupplier
            // 
            this.ValueElementSupplier.DataField = "UICardCode";
            this.ValueElementSupplier.Location = new System.Drawing.Point(81, 3);
            this.ValueElementSupplier.Name = "ValueElementSupplier";
            this.ValueElementSupplier.Size = new System.Drawing.Size(135, 15);
            this.ValueElementSupplier.TabIndex = 13;
            this.ValueElementSupplier.TabStop = false;
            this.ValueElementSupplier.Text = "Supplier";
            this.ValueElementSupplier.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ValueElementSupplier.UoM = "a";
            // 
            // ValueElementDocNumber
            // 
            this.ValueElementDocNumber.DataField = "UIDocNum";
            this.ValueElementDocNumber.Location = new System.Drawing.Point(3, 3);
            this.ValueElementDocNumber.Name = "ValueElementDocNumber";
            this.ValueElementDocNumber.Size = new System.Drawing.Size(77, 15);
            this.ValueElementDocNumber.TabIndex = 12;
            this.ValueElementDocNumber.TabStop = false;
            this.ValueElementDocNumber.Text = "DocNumber";
            this.ValueElementDocNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ValueElementDocNumber.UoM = "a";
            // 
            // ValueElementAvailableStocksInWarehouseForLines
            // 
            this.ValueElementAvailableStocksInWarehouseForLines.DataField = "UIAvailableStocksInWarehouseForLines";
            this.ValueElementAvailableStocksInWarehouseForLines.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold);
            this.ValueElementAvailableStocksInWarehouseForLines.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.ValueElementAvailableStocksInWarehouseForLines.Location = new System.Drawing.Point(188, 39);
            this.ValueElementAvailableStocksInWarehouseForLines.Name = "ValueElementAvailableStocksInWarehouseForLines";
            this.ValueElementAvailableStocksInWarehouseForLines.Size = new System.Drawing.Size(11, 11);
            this.ValueElementAvailableStocksInWarehouseForLines.TabIndex = 20;
            this.ValueElementAvailableStocksInWarehouseForLines.TabStop = false;
            this.ValueElementAvailableStocksInWarehouseForLines.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ValueElementAvailableStocksInWarehouseForLines.UoM = "";
            // 
            // ButtonReload
            // 
            this.ButtonReload.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonReload.ForeColor = System.Drawing.Color.White;
            this.ButtonReload.IsAccessible = false;
            this.ButtonReload.Location = new System.Drawing.Point(2, 240);
            this.ButtonReload.Name = "ButtonReload";
            this.ButtonReload.Size = new System.Drawing.Size(90, 25);
            this.ButtonReload.TabIndex = 5;
            this.ButtonReload.TabStop = false;
            this.ButtonReload.Text = "Reload";
            this.ButtonReload.TranslateText = true;
            this.ButtonReload.Click += new System.EventHandler(this.ButtonReload_Click);
            // 
            // DataRepeater
            // 
            this.DataRepeater.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(231)))));
            this.DataRepeater.FocusedIndex = -1;
            this.DataRepeater.ForeColor = System.Drawing.Color.Black;
            this.DataRepeater.Location = new System.Drawing.Point(2, 95);
            this.DataRepeater.Name = "DataRepeater";
            this.DataRepeater.ScrollBar = this.ScrollBarDataRepeater;
            this.DataRepeater.Size = new System.Drawing.Size(220, 143);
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
            this.TextItem.Location = new System.Drawing.Point(3, 72);
            this.TextItem.MaxLength = 32767;
            this.TextItem.MultiLine = false;
            this.TextItem.Name = "TextItem";
            this.TextItem.PasswordChar = '\0';
            this.TextItem.ReadOnly = false;
            this.TextItem.Separator = " * ";
            this.TextItem.Size = new System.Drawing.Size(234, 21);
            this.TextItem.TabIndex = 4;
            this.TextItem.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.TextItem.TranslateCaption = true;
            this.TextItem.CFLClick += new System.EventHandler(this.TextItem_CFLClick);
            this.TextItem.TextBoxValidating += new CancelEventHandler(this.TextItem_TextBoxValidating);
            // 
            // TextDueDate
            // 
            this.TextDueDate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextDueDate.Caption = "DueDate";
            this.TextDueDate.CFLButtonEnabled = false;
            this.TextDueDate.ForeColor = System.Drawing.Color.Black;
            this.TextDueDate.LabelWidthPercent = 30;
            this.TextDueDate.Location = new System.Drawing.Point(3, 49);
            this.TextDueDate.MaxLength = 32767;
            this.TextDueDate.MultiLine = false;
            this.TextDueDate.Name = "TextDueDate";
            this.TextDueDate.PasswordChar = '\0';
            this.TextDueDate.ReadOnly = false;
            this.TextDueDate.Size = new System.Drawing.Size(234, 21);
            this.TextDueDate.TabIndex = 3;
            this.TextDueDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.TextDueDate.TranslateCaption = true;
            this.TextDueDate.TextBoxValidating += new CancelEventHandler(this.TextDueDate_TextBoxValidating);
            // 
            // TextDocumentNumber
            // 
            this.TextDocumentNumber.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextDocumentNumber.Caption = "DocumentNumberShort";
            this.TextDocumentNumber.CFLButtonEnabled = false;
            this.TextDocumentNumber.ForeColor = System.Drawing.Color.Black;
            this.TextDocumentNumber.LabelWidthPercent = 30;
            this.TextDocumentNumber.Location = new System.Drawing.Point(3, 3);
            this.TextDocumentNumber.MaxLength = 32767;
            this.TextDocumentNumber.MultiLine = false;
            this.TextDocumentNumber.Name = "TextDocumentNumber";
            this.TextDocumentNumber.PasswordChar = '\0';
            this.TextDocumentNumber.ReadOnly = false;
            this.TextDocumentNumber.Size = new System.Drawing.Size(234, 21);
            this.TextDocumentNumber.TabIndex = 1;
            this.TextDocumentNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.TextDocumentNumber.TranslateCaption = true;
            this.TextDocumentNumber.TextBoxValidating += new CancelEventHandler(this.TextDocumentNumber_TextBoxValidating); 
            // 
            // TextCustomer
            // 
            this.TextCustomer.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextCustomer.Caption = "Customer";
            this.TextCustomer.CFLButtonEnabled = true;
            this.TextCustomer.ForeColor = System.Drawing.Color.Black;
            this.TextCustomer.IsRemoveSeparator = true;
            this.TextCustomer.LabelWidthPercent = 30;
            this.TextCustomer.Location = new System.Drawing.Point(3, 26);
            this.TextCustomer.MaxLength = 32767;
            this.TextCustomer.MultiLine = false;
            this.TextCustomer.Name = "TextCustomer";
            this.TextCustomer.PasswordChar = '\0';
            this.TextCustomer.ReadOnly = false;
            this.TextCustomer.Separator = " * ";
            this.TextCustomer.Size = new System.Drawing.Size(234, 21);
            this.TextCustomer.TabIndex = 2;
            this.TextCustomer.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.TextCustomer.TranslateCaption = true;
            this.TextCustomer.CFLClick += new System.EventHandler(this.TextCustomer_CFLClick);
            this.TextCustomer.TextBoxValidating += new CancelEventHandler(this.TextCustomer_TextBoxValidating);

            // 
            // SalesIssueScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Caption = "SalesOrder";

            this.Controls.Add(this.TextCustomer);
            this.Controls.Add(this.ButtonPost);
            this.Controls.Add(this.ScrollBarDataRepeater);
            this.Controls.Add(this.PanelDataRepeater);
            this.Controls.Add(this.ButtonReload);
            this.Controls.Add(this.DataRepeater);
            this.Controls.Add(this.TextItem);
            this.Controls.Add(this.TextDueDate);
            this.Controls.Add(this.TextDocumentNumber);
            this.Name = "SalesIssueScreen";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.SalesIssueScreen_Paint);
            this.Controls.SetChildIndex(this.TextDocumentNumber, 0);
            this.Controls.SetChildIndex(this.TextDueDate, 0);
            this.Controls.SetChildIndex(this.TextItem, 0);
            this.Controls.SetChildIndex(this.DataRepeater, 0);
            this.Controls.SetChildIndex(this.ButtonReload, 0);
            this.Controls.SetChildIndex(this.PanelDataRepeater, 0);
            this.Controls.SetChildIndex(this.ScrollBarDataRepeater, 0);
            this.Controls.SetChildIndex(this.ButtonPost, 0);
            this.Controls.SetChildIndex(this.TextCustomer, 0);
            this.PanelDataRepeater.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        #region Properties
        /// <summary>
        /// Typed view of the shared events handler that every handler on this screen goes through.
        /// </summary>
        public SalesIssueEvents ScreenEvents
        {
            // The cast fails if the screen is attached to an event handler of another type.
            get { return (SalesIssueEvents)this.AppLogicEventHandler; }
        }
        /// <summary>
        /// Caption of the OK button, shown as the Issue label; pressing the button reaches
        /// OnOKClicked.
        /// </summary>
        public override string OKCaption
        {
            get
            {
                return L.Issue;
            }
        }
        public override IEnumerable<OptionItem> Options
        {
            get
            {
                // Cancel is the only menu option; its ID must match the case in OnOptionClicked.
                return new OptionItem[] {
                    new OptionItem(){ Caption = L.Cancel , ID = OPTION_CANCEL }
                };
            }
        }
          /// <summary>
          /// Menu ID for Cancel; it is returned by Options and matched in OnOptionClicked.
          /// </summary>
          private const int OPTION_CANCEL = 1;
        /// <summary>
        /// Returns the current page number of the data repeater
        /// </summary>
        public int CurrentPageNum
        {
            // Read from the repeater on each call rather than cached in the screen.
            get { return this.DataRepeater.CurrentPage; }
        }
        #endregion
        #region Constructor
        /// <summary>
        /// Standard constructor
        /// </summary>
        public SalesIssueScreen()
        {
            // Must run first, because the lines below use the controls it creates.
            InitializeComponent();

            // The stock and details elements draw images instead of text, a cross and a details
            // icon, and bind to the boolean flags set in FillDataRepeater.
            ValueElementAvailableStocksInWarehouseForLines.ValueType = Types.Image;
            ValueElementAvailableStocksInWarehouseForLines.ImageType = ImageType.Cross;

            ValueElementDetails.ValueType = Types.Image;
            ValueElementDetails.ImageType = ImageType.Details;


            // The panel serves as the template for each repeater row, which is why it is kept
            // invisible in the designer.
            this.DataRepeater.Visualizer = this.PanelDataRepeater;
            this.DataRepeater.ScrollBar = this.ScrollBarDataRepeater;
            // Paging or refresh requests from the repeater go through the same reload path as the
            // Reload button.
            this.DataRepeater.ReloadEvent += (sender, e) => { this.ScreenEvents.OnReload_Pressed(true); };
        }
        #endregion
        #region public interface implementation
        /// <summary>
        /// Sets the total page and result counts of the data repeater
        /// </summary>
        public void SetDataRepeaterTotalPages(int totalPages, int totalResultCount)
        {
            // The result count is set before the page count.
            this.DataRepeater.TotalResultCount = totalResultCount;
            this.DataRepeater.TotalPages = totalPages;

        }

        /// <summary>
        /// Attaches an additional handler to the extra event of the data repeater
        /// </summary>
        public void SetDataRepeaterExtraEvent()
        {
            // Each call adds another handler, so calling this more than once raises the extra
            // event several times per trigger.
            this.DataRepeater.ExtraEvent+=(sender,e)
                                          =>
                                              {
                                                  // The sender and event arguments are not passed on
                                                  // to the handler.
                                                  this.ScreenEvents.OnDataRepeaterExtraEvent();
                                              };
        }

        /// <summary>
        /// Filling up the data repeater.
        /// </summary>
        /// <param name="listForDataSource">The list containing the SalesIssue records</param>
        public void FillDataRepeater(List<SalesDocumentBase> listForDataSource)
        {
            // A null list is still assigned as the data source below, which clears the repeater
            // instead of keeping the previous page.
            if (listForDataSource != null)
            {
                // Each document is changed in place, so the caller's list carries the UI strings
                // after this call returns.
                foreach (var info in listForDataSource)
                {
                    // These UI fields are written into the same list objects that become the data
                    // source, so the repeater elements bind to them by the DataField names set in
                    // InitializeComponent. Changing a UI property name here needs the matching
                    // DataField renamed.
                    info.UICardCode = info.CardCode + " * " + info.CardName;
                    // Shows delivered count against open line count, for example "Delivered: 2 /
                    // 5" when two of five open lines are delivered.
                    info.UIDelivered = L.DeliveredShort + ": " + info.Delivered + " / " + info.LineCountOpen;
                    // The due date is formatted by Utility.ToUIString and follows the short
                    // due-date label.
                    info.UIDocDueDate = L.DueDateShort + ": " + Utility.ToUIString(info.DocDueDate);
                    // The prefix tells a sales order apart from a reserve invoice, since both
                    // document kinds share this list.
                    info.UIDocNum = (info.IsSalesOrder ? L.SalesOrderVeryShort : L.ARReserveInvoiceVeryShort) + " " + L.DocNumShort + info.DocNum;
                    info.UILineCount = L.Lines + ": " + info.LineCountOpen;
                    // Remarks are joined as they are, so an empty remark shows only the label and
                    // the colon.
                    info.UIRemarks = L.Remarks + ": " + info.Remarks;
                    // The stock warning image is shown only when the document lacks warehouse
                    // stock for its lines and has no non-inventory item; a document holding any
                    // non-inventory item never shows the warning.
                    info.UIAvailableStocksInWarehouseForLines = info.AvailableStocksInWarehouseForLines || info.HasNonInventoryItem ? false : true;
                    // Every row gets the same details flag, read from the screen events rather
                    // than from the document itself.
                    info.UIDetails = ScreenEvents.SalesIssueDetailsExist ? true : false;
                }
            }
            this.DataRepeater.DataSource = listForDataSource;
        }
        #endregion

        #region UI events
        /// <summary>
        /// Post goes straight to OnPost_Pressed; HidePostButton can take the button off the screen.
        /// </summary>
        private void ButtonPost_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnPost_Pressed();
        }
        /// <summary>
        /// Passes true, the same argument the repeater's reload event uses.
        /// </summary>
        private void ButtonReload_Click(object sender, EventArgs e)
        {
            this.ScreenEvents.OnReload_Pressed(true);
        }
         
        /// <summary>
        /// Handler of the Cancel option
        /// </summary>
        public override void OnOptionClicked(int id)
        {
            // The base handler runs before the screen-specific option, so shared option handling
            // comes first.
            base.OnOptionClicked(id);
            // Any other ID falls to the default branch and does nothing here.
            switch (id)
            { 
            case OPTION_CANCEL: 
                ScreenEvents.OnCancel_Pressed();
                break; 
            default: 
                break; 
            }
        }

        /// <summary>
        /// Handler of the OK button
        /// </summary>
        public override void OnOKClicked()
        {
            // The base OK handling runs before the issue request is passed to the screen events.
            base.OnOKClicked();
            ScreenEvents.OnIssue_Pressed();
        }

        private void TextCustomer_TextBoxValidating(object sender, CancelEventArgs e)
        {
            // Paging goes back to the first page only when the filter was accepted, so a rejected
            // value keeps the user on the current page.
            if (this.ScreenEvents.OnTextCustomer_Validating(this.TextCustomer.Text))
                DataRepeater.ResetPaging();
        }

        /// <summary>
        /// After a choose-from-list pick the paging is always reset, whether or not the chosen
        /// value changed.
        /// </summary>
        private void TextCustomer_CFLClick(object sender, EventArgs e)
        {
            this.ScreenEvents.OnTextCustomer_CFLClick();
            DataRepeater.ResetPaging();
        }

        /// <summary>
        /// Follows the same rule as the customer filter: paging resets only when the handler
        /// returns true.
        /// </summary>
        private void TextDueDate_TextBoxValidating(object sender, CancelEventArgs e)
        {
            if (this.ScreenEvents.OnTextDueDate_Validating(this.TextDueDate.Text))
                DataRepeater.ResetPaging();
        }

        private void TextItem_TextBoxValidating(object sender, CancelEventArgs e)
        {
            if (this.ScreenEvents.OnTextItem_Validating(this.TextItem.Text))
                DataRepeater.ResetPaging();
        }

        /// <summary>
        /// As with the customer pick, paging is reset after every choose-from-list for the item.
        /// </summary>
        private void TextItem_CFLClick(object sender, EventArgs e)
        {
            this.ScreenEvents.OnTextItem_CFLClick();
            DataRepeater.ResetPaging();
        }

        /// <summary>
        /// A document number that the handler accepts also sends the list back to page one.
        /// </summary>
        private void TextDocumentNumber_TextBoxValidating(object sender, CancelEventArgs e)
        {
            if (this.ScreenEvents.OnTextDocumentNumber_Validating(this.TextDocumentNumber.Text))
                DataRepeater.ResetPaging();
        }

        /// <summary>
        /// Focuses the screen to an item in the list
        /// </summary>
        /// <param name="index">index, where the focus has to be set to</param>
        public void FocusDataRepeater(int index)
        {
            // An index beyond the loaded rows is ignored, so focus stays where it was; a negative
            // index is not checked here.
            if (this.DataRepeater.DataSource != null && this.DataRepeater.DataSource.Count > index)
            {
                // With 5 rows loaded, index 4 is applied and index 5 is ignored.
                this.DataRepeater.FocusedIndex = index;
            }
        }

        /// <summary>
        /// Focuses the screen on the top field
        /// </summary>
        public void FocusOnSalesDocNumber()
        {
            // The document number field is the top field and comes first in tab order.
            this.TextDocumentNumber.Focus();
        }

        public void FocusOnCustomer()
        {
            this.TextCustomer.Focus();
        }

        public void FocusOnDueDate()
        {
            this.TextDueDate.Focus();
        }

        public void FocusOnItem()
        {
            this.TextItem.Focus();
        }

        /// <summary>
        /// Clears the Doc number field
        /// </summary>
        public void ClearSalesDocNumber()
        {
            this.TextDocumentNumber.Text = string.Empty;
        }
        /// <summary>
        /// Clears the Customer field
        /// </summary>
        public void ClearCustomer()
        {
            this.TextCustomer.Text = string.Empty;
        }

        /// <summary>
        /// Clears the Due Date field
        /// </summary>
        public void ClearDueDate()
        {
            this.TextDueDate.Text = string.Empty;
        }

        /// <summary>
        /// Clears the Item field
        /// </summary>
        public void ClearItem()
        {
            this.TextItem.Text = string.Empty;
        }
        /// <summary>
        ///  Sets the customer filter text
        /// </summary>
        public void SetCustomerText(string customerText)
        {
            this.TextCustomer.Text = customerText;
        }

        /// <summary>
        ///  Sets the item filter text
        /// </summary>
        public void SetItemText(string itemText)
        {
            this.TextItem.Text = itemText;
        }

        public void HidePostButton()
        {
            // Hide and Show only change visibility; the Click handler stays attached either way.
            this.ButtonPost.Hide();
        }

        public void ShowPostButton()
        {
            this.ButtonPost.Show();
        }

        private void DataRepeater_FocusedChanged(object sender, EventArgs e)
        {
            // The focused item is cast to SalesDocumentBase, which holds because the data source
            // is only ever set from a list of that type in FillDataRepeater.
            ScreenEvents.OnFocused_Changed((SalesDocumentBase)DataRepeater.FocusedItem);
        }

        private void SalesIssueScreen_Paint(object sender, PaintEventArgs e)
        {
            // Painting is forwarded to the base OnPaint with the sender and arguments of this
            // event.
            OnPaint(sender,e);
        } 
        #endregion
    }
}
