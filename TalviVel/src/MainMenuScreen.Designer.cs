namespace TalviVel.Screens
{
    partial class MainMenuScreen
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.TextCompany = new BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox();
            this.TextEmployee = new BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox();
            this.TextBranch = new BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox();
            this.PanelButtons = new System.Windows.Forms.Panel();
            this.ButtonGRPO = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.ButtonFreeGRPO = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.ButtonPurchaseReturn = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.ButtonIssueForProd = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.ButtonProdReturn = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.ButtonReceiptFromProd = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.ButtonReceiptByProd = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.ButtonSalesIssue = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.ButtonBatchSOCreation = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.ButtonPicking = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.ButtonPacking = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.ButtonCashAndCarry = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.ButtonBatchDelivery = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.ButtonSalesReturn = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.ButtonSalesReturnByRequest = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.ButtonCreditNote = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.ButtonStockTransfer = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.ButtonMassTransfer = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.ButtonBatchTransfer = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.ButtonTransferRequest = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.ButtonSOTransfer = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.ButtonBatchSOTransfer = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.ButtonRecIncoming = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.ButtonRecReplenishment = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.ButtonGoodsReceipt = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.ButtonGoodsIssue = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.ButtonStockCounting = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.ButtonQuickCounting = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.ButtonQueryStocks = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.ButtonPrintLabels = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.ButtonBinLocking = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.ButtonBinAttributes = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.ButtonSurvey = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.ButtonNews = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.PanelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // TextCompany
            // 
            this.TextCompany.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextCompany.Caption = "Company";
            this.TextCompany.CFLButtonEnabled = false;
            this.TextCompany.ForeColor = System.Drawing.Color.Black;
            this.TextCompany.LabelWidthPercent = 30;
            this.TextCompany.Location = new System.Drawing.Point(3, 3);
            this.TextCompany.Name = "TextCompany";
            this.TextCompany.Size = new System.Drawing.Size(234, 21);
            this.TextCompany.TabIndex = 0;
            this.TextCompany.TabStop = false;
            this.TextCompany.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.TextCompany.TranslateCaption = true;
            // 
            // TextEmployee
            // 
            this.TextEmployee.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextEmployee.Caption = "Employee";
            this.TextEmployee.CFLButtonEnabled = false;
            this.TextEmployee.ForeColor = System.Drawing.Color.Black;
            this.TextEmployee.LabelWidthPercent = 30;
            this.TextEmployee.Location = new System.Drawing.Point(3, 26);
            this.TextEmployee.Name = "TextEmployee";
            this.TextEmployee.Size = new System.Drawing.Size(234, 21);
            this.TextEmployee.TabIndex = 1;
            this.TextEmployee.TabStop = false;
            this.TextEmployee.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.TextEmployee.TranslateCaption = true;
            // 
            // TextBranch
            // 
            this.TextBranch.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextBranch.Caption = "BusinessPlace";
            this.TextBranch.CFLButtonEnabled = false;
            this.TextBranch.ForeColor = System.Drawing.Color.Black;
            this.TextBranch.LabelWidthPercent = 30;
            this.TextBranch.Location = new System.Drawing.Point(3, 49);
            this.TextBranch.Name = "TextBranch";
            this.TextBranch.Size = new System.Drawing.Size(234, 21);
            this.TextBranch.TabIndex = 2;
            this.TextBranch.TabStop = false;
            this.TextBranch.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.TextBranch.TranslateCaption = true;
            // 
            // PanelButtons
            // 
            this.PanelButtons.AutoScroll = true;
            this.PanelButtons.Controls.Add(this.ButtonNews);
            this.PanelButtons.Controls.Add(this.ButtonSurvey);
            this.PanelButtons.Controls.Add(this.ButtonBinAttributes);
            this.PanelButtons.Controls.Add(this.ButtonBinLocking);
            this.PanelButtons.Controls.Add(this.ButtonPrintLabels);
            this.PanelButtons.Controls.Add(this.ButtonQueryStocks);
            this.PanelButtons.Controls.Add(this.ButtonQuickCounting);
            this.PanelButtons.Controls.Add(this.ButtonStockCounting);
            this.PanelButtons.Controls.Add(this.ButtonGoodsIssue);
            this.PanelButtons.Controls.Add(this.ButtonGoodsReceipt);
            this.PanelButtons.Controls.Add(this.ButtonRecReplenishment);
            this.PanelButtons.Controls.Add(this.ButtonRecIncoming);
            this.PanelButtons.Controls.Add(this.ButtonBatchSOTransfer);
            this.PanelButtons.Controls.Add(this.ButtonSOTransfer);
            this.PanelButtons.Controls.Add(this.ButtonTransferRequest);
            this.PanelButtons.Controls.Add(this.ButtonBatchTransfer);
            this.PanelButtons.Controls.Add(this.ButtonMassTransfer);
            this.PanelButtons.Controls.Add(this.ButtonStockTransfer);
            this.PanelButtons.Controls.Add(this.ButtonCreditNote);
            this.PanelButtons.Controls.Add(this.ButtonSalesReturnByRequest);
            this.PanelButtons.Controls.Add(this.ButtonSalesReturn);
            this.PanelButtons.Controls.Add(this.ButtonBatchDelivery);
            this.PanelButtons.Controls.Add(this.ButtonCashAndCarry);
            this.PanelButtons.Controls.Add(this.ButtonPacking);
            this.PanelButtons.Controls.Add(this.ButtonPicking);
            this.PanelButtons.Controls.Add(this.ButtonBatchSOCreation);
            this.PanelButtons.Controls.Add(this.ButtonSalesIssue);
            this.PanelButtons.Controls.Add(this.ButtonReceiptByProd);
            this.PanelButtons.Controls.Add(this.ButtonReceiptFromProd);
            this.PanelButtons.Controls.Add(this.ButtonProdReturn);
            this.PanelButtons.Controls.Add(this.ButtonIssueForProd);
            this.PanelButtons.Controls.Add(this.ButtonPurchaseReturn);
            this.PanelButtons.Controls.Add(this.ButtonFreeGRPO);
            this.PanelButtons.Controls.Add(this.ButtonGRPO);
            this.PanelButtons.Location = new System.Drawing.Point(3, 72);
            this.PanelButtons.Name = "PanelButtons";
            this.PanelButtons.Size = new System.Drawing.Size(234, 194);
            this.PanelButtons.TabIndex = 3;
            // 
            // ButtonGRPO
            // 
            this.ButtonGRPO.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonGRPO.ForeColor = System.Drawing.Color.White;
            this.ButtonGRPO.IsAccessible = false;
            this.ButtonGRPO.Location = new System.Drawing.Point(1, 1);
            this.ButtonGRPO.Name = "ButtonGRPO";
            this.ButtonGRPO.Size = new System.Drawing.Size(105, 25);
            this.ButtonGRPO.TabIndex = 0;
            this.ButtonGRPO.Text = "GoodsReceiptPOShort";
            this.ButtonGRPO.TranslateText = true;
            this.ButtonGRPO.Click += new System.EventHandler(this.ButtonGRPO_Click);
            // 
            // ButtonFreeGRPO
            // 
            this.ButtonFreeGRPO.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonFreeGRPO.ForeColor = System.Drawing.Color.White;
            this.ButtonFreeGRPO.IsAccessible = false;
            this.ButtonFreeGRPO.Location = new System.Drawing.Point(108, 1);
            this.ButtonFreeGRPO.Name = "ButtonFreeGRPO";
            this.ButtonFreeGRPO.Size = new System.Drawing.Size(105, 25);
            this.ButtonFreeGRPO.TabIndex = 1;
            this.ButtonFreeGRPO.Text = "FreeGoodsReceiptPOShort";
            this.ButtonFreeGRPO.TranslateText = true;
            this.ButtonFreeGRPO.Click += new System.EventHandler(this.ButtonFreeGRPO_Click);
            // 
            // ButtonPurchaseReturn
            // 
            this.ButtonPurchaseReturn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonPurchaseReturn.ForeColor = System.Drawing.Color.White;
            this.ButtonPurchaseReturn.IsAccessible = false;
            this.ButtonPurchaseReturn.Location = new System.Drawing.Point(1, 28);
            this.ButtonPurchaseReturn.Name = "ButtonPurchaseReturn";
            this.ButtonPurchaseReturn.Size = new System.Drawing.Size(105, 25);
            this.ButtonPurchaseReturn.TabIndex = 2;
            this.ButtonPurchaseReturn.Text = "GoodsReturnShort";
            this.ButtonPurchaseReturn.TranslateText = true;
            this.ButtonPurchaseReturn.Click += new System.EventHandler(this.ButtonPurchaseReturn_Click);
            // 
            // ButtonIssueForProd
            // 
            this.ButtonIssueForProd.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonIssueForProd.ForeColor = System.Drawing.Color.White;
            this.ButtonIssueForProd.IsAccessible = false;
            this.ButtonIssueForProd.Location = new System.Drawing.Point(108, 28);
            this.ButtonIssueForProd.Name = "ButtonIssueForProd";
            this.ButtonIssueForProd.Size = new System.Drawing.Size(105, 25);
            this.ButtonIssueForProd.TabIndex = 3;
            this.ButtonIssueForProd.Text = "IssueForProductionShort";
            this.ButtonIssueForProd.TranslateText = true;
            this.ButtonIssueForProd.Click += new System.EventHandler(this.ButtonIssueForProd_Click);
            // 
            // ButtonProdReturn
            // 
            this.ButtonProdReturn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonProdReturn.ForeColor = System.Drawing.Color.White;
            this.ButtonProdReturn.IsAccessible = false;
            this.ButtonProdReturn.Location = new System.Drawing.Point(1, 55);
            this.ButtonProdReturn.Name = "ButtonProdReturn";
            this.ButtonProdReturn.Size = new System.Drawing.Size(105, 25);
            this.ButtonProdReturn.TabIndex = 4;
            this.ButtonProdReturn.Text = "ReturnComponentsShort";
            this.ButtonProdReturn.TranslateText = true;
            this.ButtonProdReturn.Click += new System.EventHandler(this.ButtonProdReturn_Click);
            // 
            // ButtonReceiptFromProd
            // 
            this.ButtonReceiptFromProd.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonReceiptFromProd.ForeColor = System.Drawing.Color.White;
            this.ButtonReceiptFromProd.IsAccessible = false;
            this.ButtonReceiptFromProd.Location = new System.Drawing.Point(108, 55);
            this.ButtonReceiptFromProd.Name = "ButtonReceiptFromProd";
            this.ButtonReceiptFromProd.Size = new System.Drawing.Size(105, 25);
            this.ButtonReceiptFromProd.TabIndex = 5;
            this.ButtonReceiptFromProd.Text = "ReceiptFromProductionShort";
            this.ButtonReceiptFromProd.TranslateText = true;
            this.ButtonReceiptFromProd.Click += new System.EventHandler(this.ButtonReceiptFromProd_Click);
            // 
            // ButtonReceiptByProd
            // 
            this.ButtonReceiptByProd.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonReceiptByProd.ForeColor = System.Drawing.Color.White;
            this.ButtonReceiptByProd.IsAccessible = false;
            this.ButtonReceiptByProd.Location = new System.Drawing.Point(1, 82);
            this.ButtonReceiptByProd.Name = "ButtonReceiptByProd";
            this.ButtonReceiptByProd.Size = new System.Drawing.Size(105, 25);
            this.ButtonReceiptByProd.TabIndex = 6;
            this.ButtonReceiptByProd.Text = "ReceiptByProductsShort";
            this.ButtonReceiptByProd.TranslateText = true;
            this.ButtonReceiptByProd.Click += new System.EventHandler(this.ButtonReceiptByProd_Click);
            // 
            // ButtonSalesIssue
            // 
            this.ButtonSalesIssue.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonSalesIssue.ForeColor = System.Drawing.Color.White;
            this.ButtonSalesIssue.IsAccessible = false;
            this.ButtonSalesIssue.Location = new System.Drawing.Point(108, 82);
            this.ButtonSalesIssue.Name = "ButtonSalesIssue";
            this.ButtonSalesIssue.Size = new System.Drawing.Size(105, 25);
            this.ButtonSalesIssue.TabIndex = 7;
            this.ButtonSalesIssue.Text = "SalesOrderIssueShort";
            this.ButtonSalesIssue.TranslateText = true;
            this.ButtonSalesIssue.Click += new System.EventHandler(this.ButtonSalesIssue_Click);
            // 
            // ButtonBatchSOCreation
            // 
            this.ButtonBatchSOCreation.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonBatchSOCreation.ForeColor = System.Drawing.Color.White;
            this.ButtonBatchSOCreation.IsAccessible = false;
            this.ButtonBatchSOCreation.Location = new System.Drawing.Point(1, 109);
            this.ButtonBatchSOCreation.Name = "ButtonBatchSOCreation";
            this.ButtonBatchSOCreation.Size = new System.Drawing.Size(105, 25);
            this.ButtonBatchSOCreation.TabIndex = 8;
            this.ButtonBatchSOCreation.Text = "CreateBatchSalesOrderShort";
            this.ButtonBatchSOCreation.TranslateText = true;
            this.ButtonBatchSOCreation.Click += new System.EventHandler(this.ButtonBatchSOCreation_Click);
            // 
            // ButtonPicking
            // 
            this.ButtonPicking.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonPicking.ForeColor = System.Drawing.Color.White;
            this.ButtonPicking.IsAccessible = false;
            this.ButtonPicking.Location = new System.Drawing.Point(108, 109);
            this.ButtonPicking.Name = "ButtonPicking";
            this.ButtonPicking.Size = new System.Drawing.Size(105, 25);
            this.ButtonPicking.TabIndex = 9;
            this.ButtonPicking.Text = "PickingShort";
            this.ButtonPicking.TranslateText = true;
            this.ButtonPicking.Click += new System.EventHandler(this.ButtonPicking_Click);
            // 
            // ButtonPacking
            // 
            this.ButtonPacking.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonPacking.ForeColor = System.Drawing.Color.White;
            this.ButtonPacking.IsAccessible = false;
            this.ButtonPacking.Location = new System.Drawing.Point(1, 136);
            this.ButtonPacking.Name = "ButtonPacking";
            this.ButtonPacking.Size = new System.Drawing.Size(105, 25);
            this.ButtonPacking.TabIndex = 10;
            this.ButtonPacking.Text = "Packing";
            this.ButtonPacking.TranslateText = true;
            this.ButtonPacking.Click += new System.EventHandler(this.ButtonPacking_Click);
            // 
            // ButtonCashAndCarry
            // 
            this.ButtonCashAndCarry.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonCashAndCarry.ForeColor = System.Drawing.Color.White;
            this.ButtonCashAndCarry.IsAccessible = false;
            this.ButtonCashAndCarry.Location = new System.Drawing.Point(108, 136);
            this.ButtonCashAndCarry.Name = "ButtonCashAndCarry";
            this.ButtonCashAndCarry.Size = new System.Drawing.Size(105, 25);
            this.ButtonCashAndCarry.TabIndex = 11;
            this.ButtonCashAndCarry.Text = "CreateDeliveryFromScratchShort";
            this.ButtonCashAndCarry.TranslateText = true;
            this.ButtonCashAndCarry.Click += new System.EventHandler(this.ButtonCashAndCarry_Click);
            // 
            // ButtonBatchDelivery
            // 
            this.ButtonBatchDelivery.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonBatchDelivery.ForeColor = System.Drawing.Color.White;
            this.ButtonBatchDelivery.IsAccessible = false;
            this.ButtonBatchDelivery.Location = new System.Drawing.Point(1, 163);
            this.ButtonBatchDelivery.Name = "ButtonBatchDelivery";
            this.ButtonBatchDelivery.Size = new System.Drawing.Size(105, 25);
            this.ButtonBatchDelivery.TabIndex = 12;
            this.ButtonBatchDelivery.Text = "BatchDeliveryShort";
            this.ButtonBatchDelivery.TranslateText = true;
            this.ButtonBatchDelivery.Click += new System.EventHandler(this.ButtonBatchDelivery_Click);
            // 
            // ButtonSalesReturn
            // 
            this.ButtonSalesReturn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonSalesReturn.ForeColor = System.Drawing.Color.White;
            this.ButtonSalesReturn.IsAccessible = false;
            this.ButtonSalesReturn.Location = new System.Drawing.Point(108, 163);
            this.ButtonSalesReturn.Name = "ButtonSalesReturn";
            this.ButtonSalesReturn.Size = new System.Drawing.Size(105, 25);
            this.ButtonSalesReturn.TabIndex = 13;
            this.ButtonSalesReturn.Text = "SalesReturnShort";
            this.ButtonSalesReturn.TranslateText = true;
            this.ButtonSalesReturn.Click += new System.EventHandler(this.ButtonSalesReturn_Click);
            // 
            // ButtonSalesReturnByRequest
            // 
            this.ButtonSalesReturnByRequest.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonSalesReturnByRequest.ForeColor = System.Drawing.Color.White;
            this.ButtonSalesReturnByRequest.IsAccessible = false;
            this.ButtonSalesReturnByRequest.Location = new System.Drawing.Point(1, 190);
            this.ButtonSalesReturnByRequest.Name = "ButtonSalesReturnByRequest";
            this.ButtonSalesReturnByRequest.Size = new System.Drawing.Size(105, 25);
            this.ButtonSalesReturnByRequest.TabIndex = 14;
            this.ButtonSalesReturnByRequest.Text = "SalesReturnByRequestShort";
            this.ButtonSalesReturnByRequest.TranslateText = true;
            this.ButtonSalesReturnByRequest.Click += new System.EventHandler(this.ButtonSalesReturnByRequest_Click);
            // 
            // ButtonCreditNote
            // 
            this.ButtonCreditNote.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonCreditNote.ForeColor = System.Drawing.Color.White;
            this.ButtonCreditNote.IsAccessible = false;
            this.ButtonCreditNote.Location = new System.Drawing.Point(108, 190);
            this.ButtonCreditNote.Name = "ButtonCreditNote";
            this.ButtonCreditNote.Size = new System.Drawing.Size(105, 25);
            this.ButtonCreditNote.TabIndex = 15;
            this.ButtonCreditNote.Text = "CreditNote";
            this.ButtonCreditNote.TranslateText = true;
            this.ButtonCreditNote.Click += new System.EventHandler(this.ButtonCreditNote_Click);
            // 
            // ButtonStockTransfer
            // 
            this.ButtonStockTransfer.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonStockTransfer.ForeColor = System.Drawing.Color.White;
            this.ButtonStockTransfer.IsAccessible = false;
            this.ButtonStockTransfer.Location = new System.Drawing.Point(1, 217);
            this.ButtonStockTransfer.Name = "ButtonStockTransfer";
            this.ButtonStockTransfer.Size = new System.Drawing.Size(105, 25);
            this.ButtonStockTransfer.TabIndex = 16;
            this.ButtonStockTransfer.Text = "StockTransferShort";
            this.ButtonStockTransfer.TranslateText = true;
            this.ButtonStockTransfer.Click += new System.EventHandler(this.ButtonStockTransfer_Click);
            // 
            // ButtonMassTransfer
            // 
            this.ButtonMassTransfer.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonMassTransfer.ForeColor = System.Drawing.Color.White;
            this.ButtonMassTransfer.IsAccessible = false;
            this.ButtonMassTransfer.Location = new System.Drawing.Point(108, 217);
            this.ButtonMassTransfer.Name = "ButtonMassTransfer";
            this.ButtonMassTransfer.Size = new System.Drawing.Size(105, 25);
            this.ButtonMassTransfer.TabIndex = 17;
            this.ButtonMassTransfer.Text = "MassTransferShort";
            this.ButtonMassTransfer.TranslateText = true;
            this.ButtonMassTransfer.Click += new System.EventHandler(this.ButtonMassTransfer_Click);
            // 
            // ButtonBatchTransfer
            // 
            this.ButtonBatchTransfer.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonBatchTransfer.ForeColor = System.Drawing.Color.White;
            this.ButtonBatchTransfer.IsAccessible = false;
            this.ButtonBatchTransfer.Location = new System.Drawing.Point(1, 244);
            this.ButtonBatchTransfer.Name = "ButtonBatchTransfer";
            this.ButtonBatchTransfer.Size = new System.Drawing.Size(105, 25);
            this.ButtonBatchTransfer.TabIndex = 18;
            this.ButtonBatchTransfer.Text = "BatchTransferShort";
            this.ButtonBatchTransfer.TranslateText = true;
            this.ButtonBatchTransfer.Click += new System.EventHandler(this.ButtonBatchTransfer_Click);
            // 
            // ButtonTransferRequest
            // 
            this.ButtonTransferRequest.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonTransferRequest.ForeColor = System.Drawing.Color.White;
            this.ButtonTransferRequest.IsAccessible = false;
            this.ButtonTransferRequest.Location = new System.Drawing.Point(108, 244);
            this.ButtonTransferRequest.Name = "ButtonTransferRequest";
            this.ButtonTransferRequest.Size = new System.Drawing.Size(105, 25);
            this.ButtonTransferRequest.TabIndex = 19;
            this.ButtonTransferRequest.Text = "StockTransferListShort";
            this.ButtonTransferRequest.TranslateText = true;
            this.ButtonTransferRequest.Click += new System.EventHandler(this.ButtonTransferRequest_Click);
            // 
            // ButtonSOTransfer
            // 
            this.ButtonSOTransfer.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonSOTransfer.ForeColor = System.Drawing.Color.White;
            this.ButtonSOTransfer.IsAccessible = false;
            this.ButtonSOTransfer.Location = new System.Drawing.Point(1, 271);
            this.ButtonSOTransfer.Name = "ButtonSOTransfer";
            this.ButtonSOTransfer.Size = new System.Drawing.Size(105, 25);
            this.ButtonSOTransfer.TabIndex = 20;
            this.ButtonSOTransfer.Text = "SOTransferShort";
            this.ButtonSOTransfer.TranslateText = true;
            this.ButtonSOTransfer.Click += new System.EventHandler(this.ButtonSOTransfer_Click);
            // 
            // ButtonBatchSOTransfer
            // 
            this.ButtonBatchSOTransfer.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonBatchSOTransfer.ForeColor = System.Drawing.Color.White;
            this.ButtonBatchSOTransfer.IsAccessible = false;
            this.ButtonBatchSOTransfer.Location = new System.Drawing.Point(108, 271);
            this.ButtonBatchSOTransfer.Name = "ButtonBatchSOTransfer";
            this.ButtonBatchSOTransfer.Size = new System.Drawing.Size(105, 25);
            this.ButtonBatchSOTransfer.TabIndex = 21;
            this.ButtonBatchSOTransfer.Text = "SOBatchTransferShort";
            this.ButtonBatchSOTransfer.TranslateText = true;
            this.ButtonBatchSOTransfer.Click += new System.EventHandler(this.ButtonBatchSOTransfer_Click);
            // 
            // ButtonRecIncoming
            // 
            this.ButtonRecIncoming.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonRecIncoming.ForeColor = System.Drawing.Color.White;
            this.ButtonRecIncoming.IsAccessible = false;
            this.ButtonRecIncoming.Location = new System.Drawing.Point(1, 298);
            this.ButtonRecIncoming.Name = "ButtonRecIncoming";
            this.ButtonRecIncoming.Size = new System.Drawing.Size(105, 25);
            this.ButtonRecIncoming.TabIndex = 22;
            this.ButtonRecIncoming.Text = "IncomingRecommendationShort";
            this.ButtonRecIncoming.TranslateText = true;
            this.ButtonRecIncoming.Click += new System.EventHandler(this.ButtonRecIncoming_Click);
            // 
            // ButtonRecReplenishment
            // 
            this.ButtonRecReplenishment.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonRecReplenishment.ForeColor = System.Drawing.Color.White;
            this.ButtonRecReplenishment.IsAccessible = false;
            this.ButtonRecReplenishment.Location = new System.Drawing.Point(108, 298);
            this.ButtonRecReplenishment.Name = "ButtonRecReplenishment";
            this.ButtonRecReplenishment.Size = new System.Drawing.Size(105, 25);
            this.ButtonRecReplenishment.TabIndex = 23;
            this.ButtonRecReplenishment.Text = "ReplenishmentRecommendationShort";
            this.ButtonRecReplenishment.TranslateText = true;
            this.ButtonRecReplenishment.Click += new System.EventHandler(this.ButtonRecReplenishment_Click);
            // 
            // ButtonGoodsReceipt
            // 
            this.ButtonGoodsReceipt.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonGoodsReceipt.ForeColor = System.Drawing.Color.White;
            this.ButtonGoodsReceipt.IsAccessible = false;
            this.ButtonGoodsReceipt.Location = new System.Drawing.Point(1, 325);
            this.ButtonGoodsReceipt.Name = "ButtonGoodsReceipt";
            this.ButtonGoodsReceipt.Size = new System.Drawing.Size(105, 25);
            this.ButtonGoodsReceipt.TabIndex = 24;
            this.ButtonGoodsReceipt.Text = "GoodsReceipt";
            this.ButtonGoodsReceipt.TranslateText = true;
            this.ButtonGoodsReceipt.Click += new System.EventHandler(this.ButtonGoodsReceipt_Click);
            // 
            // ButtonGoodsIssue
            // 
            this.ButtonGoodsIssue.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonGoodsIssue.ForeColor = System.Drawing.Color.White;
            this.ButtonGoodsIssue.IsAccessible = false;
            this.ButtonGoodsIssue.Location = new System.Drawing.Point(108, 325);
            this.ButtonGoodsIssue.Name = "ButtonGoodsIssue";
            this.ButtonGoodsIssue.Size = new System.Drawing.Size(105, 25);
            this.ButtonGoodsIssue.TabIndex = 25;
            this.ButtonGoodsIssue.Text = "GoodsIssue";
            this.ButtonGoodsIssue.TranslateText = true;
            this.ButtonGoodsIssue.Click += new System.EventHandler(this.ButtonGoodsIssue_Click);
            // 
            // ButtonStockCounting
            // 
            this.ButtonStockCounting.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonStockCounting.ForeColor = System.Drawing.Color.White;
            this.ButtonStockCounting.IsAccessible = false;
            this.ButtonStockCounting.Location = new System.Drawing.Point(1, 352);
            this.ButtonStockCounting.Name = "ButtonStockCounting";
            this.ButtonStockCounting.Size = new System.Drawing.Size(105, 25);
            this.ButtonStockCounting.TabIndex = 26;
            this.ButtonStockCounting.Text = "StockCountingShort";
            this.ButtonStockCounting.TranslateText = true;
            this.ButtonStockCounting.Click += new System.EventHandler(this.ButtonStockCounting_Click);
            // 
            // ButtonQuickCounting
            // 
            this.ButtonQuickCounting.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonQuickCounting.ForeColor = System.Drawing.Color.White;
            this.ButtonQuickCounting.IsAccessible = false;
            this.ButtonQuickCounting.Location = new System.Drawing.Point(108, 352);
            this.ButtonQuickCounting.Name = "ButtonQuickCounting";
            this.ButtonQuickCounting.Size = new System.Drawing.Size(105, 25);
            this.ButtonQuickCounting.TabIndex = 27;
            this.ButtonQuickCounting.Text = "QuickCountingShort";
            this.ButtonQuickCounting.TranslateText = true;
            this.ButtonQuickCounting.Click += new System.EventHandler(this.ButtonQuickCounting_Click);
            // 
            // ButtonQueryStocks
            // 
            this.ButtonQueryStocks.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonQueryStocks.ForeColor = System.Drawing.Color.White;
            this.ButtonQueryStocks.IsAccessible = false;
            this.ButtonQueryStocks.Location = new System.Drawing.Point(1, 379);
            this.ButtonQueryStocks.Name = "ButtonQueryStocks";
            this.ButtonQueryStocks.Size = new System.Drawing.Size(105, 25);
            this.ButtonQueryStocks.TabIndex = 28;
            this.ButtonQueryStocks.Text = "QueryStocksShort";
            this.ButtonQueryStocks.TranslateText = true;
            this.ButtonQueryStocks.Click += new System.EventHandler(this.ButtonQueryStocks_Click);
            // 
            // ButtonPrintLabels
            // 
            this.ButtonPrintLabels.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonPrintLabels.ForeColor = System.Drawing.Color.White;
            this.ButtonPrintLabels.IsAccessible = false;
            this.ButtonPrintLabels.Location = new System.Drawing.Point(108, 379);
            this.ButtonPrintLabels.Name = "ButtonPrintLabels";
            this.ButtonPrintLabels.Size = new System.Drawing.Size(105, 25);
            this.ButtonPrintLabels.TabIndex = 29;
            this.ButtonPrintLabels.Text = "PrintLabelsShort";
            this.ButtonPrintLabels.TranslateText = true;
            this.ButtonPrintLabels.Click += new System.EventHandler(this.ButtonPrintLabels_Click);
            // 
            // ButtonBinLocking
            // 
            this.ButtonBinLocking.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonBinLocking.ForeColor = System.Drawing.Color.White;
            this.ButtonBinLocking.IsAccessible = false;
            this.ButtonBinLocking.Location = new System.Drawing.Point(1, 406);
            this.ButtonBinLocking.Name = "ButtonBinLocking";
            this.ButtonBinLocking.Size = new System.Drawing.Size(105, 25);
            this.ButtonBinLocking.TabIndex = 30;
            this.ButtonBinLocking.Text = "LockBinLocationShort";
            this.ButtonBinLocking.TranslateText = true;
            this.ButtonBinLocking.Click += new System.EventHandler(this.ButtonBinLocking_Click);
            // 
            // ButtonBinAttributes
            // 
            this.ButtonBinAttributes.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonBinAttributes.ForeColor = System.Drawing.Color.White;
            this.ButtonBinAttributes.IsAccessible = false;
            this.ButtonBinAttributes.Location = new System.Drawing.Point(108, 406);
            this.ButtonBinAttributes.Name = "ButtonBinAttributes";
            this.ButtonBinAttributes.Size = new System.Drawing.Size(105, 25);
            this.ButtonBinAttributes.TabIndex = 31;
            this.ButtonBinAttributes.Text = "BinAttributesShort";
            this.ButtonBinAttributes.TranslateText = true;
            this.ButtonBinAttributes.Click += new System.EventHandler(this.ButtonBinAttributes_Click);
            // 
            // ButtonSurvey
            // 
            this.ButtonSurvey.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonSurvey.ForeColor = System.Drawing.Color.White;
            this.ButtonSurvey.IsAccessible = false;
            this.ButtonSurvey.Location = new System.Drawing.Point(1, 433);
            this.ButtonSurvey.Name = "ButtonSurvey";
            this.ButtonSurvey.Size = new System.Drawing.Size(105, 25);
            this.ButtonSurvey.TabIndex = 32;
            this.ButtonSurvey.Text = "Survey";
            this.ButtonSurvey.TranslateText = true;
            this.ButtonSurvey.Click += new System.EventHandler(this.ButtonSurvey_Click);
            // 
            // ButtonNews
            // 
            this.ButtonNews.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonNews.ForeColor = System.Drawing.Color.White;
            this.ButtonNews.IsAccessible = false;
            this.ButtonNews.Location = new System.Drawing.Point(108, 433);
            this.ButtonNews.Name = "ButtonNews";
            this.ButtonNews.Size = new System.Drawing.Size(105, 25);
            this.ButtonNews.TabIndex = 33;
            this.ButtonNews.Text = "News";
            this.ButtonNews.TranslateText = true;
            this.ButtonNews.Click += new System.EventHandler(this.ButtonNews_Click);
            // 
            // MainMenuScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Caption = "MainMenu";
            this.Controls.Add(this.PanelButtons);
            this.Controls.Add(this.TextBranch);
            this.Controls.Add(this.TextEmployee);
            this.Controls.Add(this.TextCompany);
            this.Name = "MainMenuScreen";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.MainMenuScreen_Paint);
            this.Controls.SetChildIndex(this.TextCompany, 0);
            this.Controls.SetChildIndex(this.TextEmployee, 0);
            this.Controls.SetChildIndex(this.TextBranch, 0);
            this.Controls.SetChildIndex(this.PanelButtons, 0);
            this.PanelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox TextCompany;
        private BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox TextEmployee;
        private BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox TextBranch;
        private System.Windows.Forms.Panel PanelButtons;
        private BXMobileClientFrameworkWM6.Controls.BXButton ButtonGRPO;
        private BXMobileClientFrameworkWM6.Controls.BXButton ButtonFreeGRPO;
        private BXMobileClientFrameworkWM6.Controls.BXButton ButtonPurchaseReturn;
        private BXMobileClientFrameworkWM6.Controls.BXButton ButtonIssueForProd;
        private BXMobileClientFrameworkWM6.Controls.BXButton ButtonProdReturn;
        private BXMobileClientFrameworkWM6.Controls.BXButton ButtonReceiptFromProd;
        private BXMobileClientFrameworkWM6.Controls.BXButton ButtonReceiptByProd;
        private BXMobileClientFrameworkWM6.Controls.BXButton ButtonSalesIssue;
        private BXMobileClientFrameworkWM6.Controls.BXButton ButtonBatchSOCreation;
        private BXMobileClientFrameworkWM6.Controls.BXButton ButtonPicking;
        private BXMobileClientFrameworkWM6.Controls.BXButton ButtonPacking;
        private BXMobileClientFrameworkWM6.Controls.BXButton ButtonCashAndCarry;
        private BXMobileClientFrameworkWM6.Controls.BXButton ButtonBatchDelivery;
        private BXMobileClientFrameworkWM6.Controls.BXButton ButtonSalesReturn;
        private BXMobileClientFrameworkWM6.Controls.BXButton ButtonSalesReturnByRequest;
        private BXMobileClientFrameworkWM6.Controls.BXButton ButtonCreditNote;
        private BXMobileClientFrameworkWM6.Controls.BXButton ButtonStockTransfer;
        private BXMobileClientFrameworkWM6.Controls.BXButton ButtonMassTransfer;
        private BXMobileClientFrameworkWM6.Controls.BXButton ButtonBatchTransfer;
        private BXMobileClientFrameworkWM6.Controls.BXButton ButtonTransferRequest;
        private BXMobileClientFrameworkWM6.Controls.BXButton ButtonSOTransfer;
        private BXMobileClientFrameworkWM6.Controls.BXButton ButtonBatchSOTransfer;
        private BXMobileClientFrameworkWM6.Controls.BXButton ButtonRecIncoming;
        private BXMobileClientFrameworkWM6.Controls.BXButton ButtonRecReplenishment;
        private BXMobileClientFrameworkWM6.Controls.BXButton ButtonGoodsReceipt;
        private BXMobileClientFrameworkWM6.Controls.BXButton ButtonGoodsIssue;
        private BXMobileClientFrameworkWM6.Controls.BXButton ButtonStockCounting;
        private BXMobileClientFrameworkWM6.Controls.BXButton ButtonQuickCounting;
        private BXMobileClientFrameworkWM6.Controls.BXButton ButtonQueryStocks;
        private BXMobileClientFrameworkWM6.Controls.BXButton ButtonPrintLabels;
        private BXMobileClientFrameworkWM6.Controls.BXButton ButtonBinLocking;
        private BXMobileClientFrameworkWM6.Controls.BXButton ButtonBinAttributes;
        private BXMobileClientFrameworkWM6.Controls.BXButton ButtonSurvey;
        private BXMobileClientFrameworkWM6.Controls.BXButton ButtonNews;
    }
}
