using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BXMobileClientFrameworkWM6.Controls;

namespace TalviVel.Screens
{
    public partial class PickingLinesPickNormalScreen
    {
        #region Designer

        private IContainer components;

        private BXLabelledStaticTextBox TextPickList;
        private BXLabelledStaticTextBox TextCustomer;
        private BXLabelledSeparatorTextBox TextBinLocation;
        private BXLabelledSeparatorTextBox TextItem;
        private BXLabelledStaticTextBox TextOpenQty;
        private BXLabelledStaticTextBox TextRecBin;
        private BXLabelledTextBox TextQuantity;
        private BXLabelledStaticTextBox LabelUoMQuantity;

        private BXButton ButtonFindStocks;
        private BXLabelledStaticTextBox TextUoM;
        private BXButton ButtonDummy;
        private BXLabelledStaticTextBox StaticTextItem;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            TextBinLocation = new BXLabelledSeparatorTextBox();
            TextCustomer = new BXLabelledStaticTextBox();
            TextPickList = new BXLabelledStaticTextBox();
            TextItem = new BXLabelledSeparatorTextBox();
            TextOpenQty = new BXLabelledStaticTextBox();
            TextRecBin = new BXLabelledStaticTextBox();
            TextQuantity = new BXLabelledTextBox();
            LabelUoMQuantity = new BXLabelledStaticTextBox();
            ButtonFindStocks = new BXButton();
            TextUoM = new BXLabelledStaticTextBox();
            ButtonDummy = new BXButton();
            StaticTextItem = new BXLabelledStaticTextBox();
            SuspendLayout();
            // 
            // TextBinLocation
            // 
            TextBinLocation.BackColor = Color.FromArgb(247, 247, 247);
            TextBinLocation.Caption = "BinLocationShort";
            TextBinLocation.CFLButtonEnabled = false;
            TextBinLocation.ForeColor = Color.Black;
            TextBinLocation.IsRemoveSeparator = true;
            TextBinLocation.LabelWidthPercent = 30;
            TextBinLocation.Location = new Point(3, 118);
            TextBinLocation.MaxLength = 32767;
            TextBinLocation.MultiLine = false;
            TextBinLocation.Name = "TextBinLocation";
            TextBinLocation.PasswordChar = '\0';
            TextBinLocation.ReadOnly = false;
            TextBinLocation.Separator = " * ";
            TextBinLocation.Size = new Size(234, 21);
            TextBinLocation.TabIndex = 5;
            TextBinLocation.TextAlign = HorizontalAlignment.Left;
            TextBinLocation.TranslateCaption = true;
            TextBinLocation.TextBoxValidating += new CancelEventHandler(TextBinLocation_TextBoxValidating);
            // 
            // TextCustomer
            // 
            TextCustomer.BackColor = Color.FromArgb(247, 247, 247);
            TextCustomer.Caption = "Customer";
            TextCustomer.CFLButtonEnabled = false;
            TextCustomer.ForeColor = Color.Black;
            TextCustomer.LabelWidthPercent = 30;
            TextCustomer.Location = new Point(3, 26);
            TextCustomer.Name = "TextCustomer";
            TextCustomer.Size = new Size(234, 21);
            TextCustomer.TabIndex = 1;
            TextCustomer.TabStop = false;
            TextCustomer.TextAlign = ContentAlignment.TopLeft;
            TextCustomer.TranslateCaption = true;
            // 
            // TextPickList
            // 
            TextPickList.BackColor = Color.FromArgb(247, 247, 247);
            TextPickList.Caption = "PickList";
            TextPickList.CFLButtonEnabled = false;
            TextPickList.ForeColor = Color.Black;
            TextPickList.LabelWidthPercent = 30;
            TextPickList.Location = new Point(3, 3);
            TextPickList.Name = "TextPickList";
            TextPickList.Size = new Size(234, 21);
            TextPickList.TabIndex = 0;
            TextPickList.TabStop = false;
            TextPickList.TextAlign = ContentAlignment.TopLeft;
            TextPickList.TranslateCaption = true;
            // 
            // TextItem
            // 
            TextItem.BackColor = Color.FromArgb(247, 247, 247);
            TextItem.Caption = "Item";
            TextItem.CFLButtonEnabled = false;
            TextItem.ForeColor = Color.Black;
            TextItem.IsRemoveSeparator = true;
            TextItem.LabelWidthPercent = 30;
            TextItem.Location = new Point(3, 49);
            TextItem.MaxLength = 32767;
            TextItem.MultiLine = false;
            TextItem.Name = "TextItem";
            TextItem.PasswordChar = '\0';
            TextItem.ReadOnly = false;
            TextItem.Separator = " * ";
            TextItem.Size = new Size(234, 21);
            TextItem.TabIndex = 2;
            TextItem.TabStop = false;
            TextItem.TextAlign = HorizontalAlignment.Left;
            TextItem.TranslateCaption = true;
            TextItem.TextBoxValidating += new CancelEventHandler(TextItem_TextBoxValidating);
            // 
            // TextOpenQty
            // 
            TextOpenQty.BackColor = Color.FromArgb(247, 247, 247);
            TextOpenQty.Caption = "OpenQuantityShort";
            TextOpenQty.CFLButtonEnabled = false;
            TextOpenQty.ForeColor = Color.Black;
            TextOpenQty.LabelWidthPercent = 30;
            TextOpenQty.Location = new Point(3, 72);
            TextOpenQty.Name = "TextOpenQty";
            TextOpenQty.Size = new Size(234, 21);
            TextOpenQty.TabIndex = 3;
            TextOpenQty.TabStop = false;
            TextOpenQty.TextAlign = ContentAlignment.TopLeft;
            TextOpenQty.TranslateCaption = true;
            TextOpenQty.UoM = "";
            // 
            // TextRecBin
            // 
            TextRecBin.BackColor = Color.FromArgb(247, 247, 247);
            TextRecBin.Caption = "RecommendedBinShort";
            TextRecBin.CFLButtonEnabled = false;
            TextRecBin.ForeColor = Color.Black;
            TextRecBin.LabelWidthPercent = 30;
            TextRecBin.Location = new Point(3, 95);
            TextRecBin.Name = "TextRecBin";
            TextRecBin.Size = new Size(234, 21);
            TextRecBin.TabIndex = 4;
            TextRecBin.TabStop = false;
            TextRecBin.TextAlign = ContentAlignment.TopLeft;
            TextRecBin.TranslateCaption = true;
            // 
            // TextQuantity
            // 
            TextQuantity.BackColor = Color.FromArgb(247, 247, 247);
            TextQuantity.Caption = "Quantity";
            TextQuantity.CFLButtonEnabled = false;
            TextQuantity.ForeColor = Color.Black;
            TextQuantity.LabelWidthPercent = 47;
            TextQuantity.Location = new Point(3, 164);
            TextQuantity.MaxLength = 32767;
            TextQuantity.MultiLine = false;
            TextQuantity.Name = "TextQuantity";
            TextQuantity.PasswordChar = '\0';
            TextQuantity.ReadOnly = false;
            TextQuantity.Size = new Size(150, 21);
            TextQuantity.TabIndex = 7;
            TextQuantity.TextAlign = HorizontalAlignment.Left;
            TextQuantity.TranslateCaption = true;
            TextQuantity.TextBoxValidating += new CancelEventHandler(TextQuantity_TextBoxValidating);
            TextQuantity.TextBoxKeyPressed += new EventHandler(TextQuantity_TextBoxKeyPressed);
            // 
            // LabelUoMQuantity
            // 
            LabelUoMQuantity.BackColor = Color.FromArgb(247, 247, 247);
            LabelUoMQuantity.Caption = "";
            LabelUoMQuantity.CFLButtonEnabled = false;
            LabelUoMQuantity.ForeColor = Color.Black;
            LabelUoMQuantity.LabelWidthPercent = 0;
            LabelUoMQuantity.Location = new Point(153, 164);
            LabelUoMQuantity.Name = "LabelUoMQuantity";
            LabelUoMQuantity.Size = new Size(84, 21);
            LabelUoMQuantity.TabIndex = 8;
            LabelUoMQuantity.TabStop = false;
            LabelUoMQuantity.TextAlign = ContentAlignment.TopLeft;
            LabelUoMQuantity.TranslateCaption = true;
            LabelUoMQuantity.UoM = "";
            // 
            // ButtonFindStocks
            // 
            ButtonFindStocks.BackColor = Color.FromArgb(35, 29, 75);
            ButtonFindStocks.ForeColor = Color.White;
            ButtonFindStocks.IsAccessible = false;
            ButtonFindStocks.Location = new Point(2, 240);
            ButtonFindStocks.Name = "ButtonFindStocks";
            ButtonFindStocks.Size = new Size(90, 25);
            ButtonFindStocks.TabIndex = 9;
            ButtonFindStocks.TabStop = false;
            ButtonFindStocks.Text = "FindStocks";
            ButtonFindStocks.TranslateText = true;
            ButtonFindStocks.Click += new EventHandler(ButtonFindStocks_Click);
            // 
            // TextUoM
            // 
            TextUoM.BackColor = Color.FromArgb(247, 247, 247);
            TextUoM.Caption = "UoM";
            TextUoM.CFLButtonEnabled = true;
            TextUoM.ForeColor = Color.Black;
            TextUoM.LabelWidthPercent = 30;
            TextUoM.Location = new Point(3, 141);
            TextUoM.Name = "TextUoM";
            TextUoM.Size = new Size(234, 21);
            TextUoM.TabIndex = 6;
            TextUoM.TabStop = false;
            TextUoM.TextAlign = ContentAlignment.TopLeft;
            TextUoM.TranslateCaption = true;
            TextUoM.CFLClick += new EventHandler(TextUoM_CFLClick);
            // 
            // ButtonDummy
            // 
            ButtonDummy.BackColor = Color.FromArgb(35, 29, 75);
            ButtonDummy.IsAccessible = false;
            ButtonDummy.Location = new Point(0, 0);
            ButtonDummy.Name = "ButtonDummy";
            ButtonDummy.Size = new Size(0, 0);
            ButtonDummy.TabIndex = 10;
            ButtonDummy.TranslateText = true;
            ButtonDummy.GotFocus += new EventHandler(ButtonDummy_GotFocus);
            // 
            // StaticTextItem
            // 
            StaticTextItem.BackColor = Color.FromArgb(247, 247, 247);
            StaticTextItem.Caption = "Item";
            StaticTextItem.CFLButtonEnabled = false;
            StaticTextItem.ForeColor = Color.Black;
            StaticTextItem.LabelWidthPercent = 30;
            StaticTextItem.Location = new Point(3, 26);
            StaticTextItem.Name = "StaticTextItem";
            StaticTextItem.Size = new Size(234, 21);
            StaticTextItem.TabIndex = 11;
            StaticTextItem.TabStop = false;
            StaticTextItem.TextAlign = ContentAlignment.TopLeft;
            StaticTextItem.TranslateCaption = true;
            StaticTextItem.Visible = false;
            // 
            // PickingLinesPickNormalScreen
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            Caption = "Picking";
            Controls.Add(StaticTextItem);
            Controls.Add(ButtonDummy);
            Controls.Add(LabelUoMQuantity);
            Controls.Add(TextRecBin);
            Controls.Add(TextUoM);
            Controls.Add(TextBinLocation);
            Controls.Add(TextQuantity);
            Controls.Add(TextOpenQty);
            Controls.Add(TextItem);
            Controls.Add(TextCustomer);
            Controls.Add(TextPickList);
            Controls.Add(ButtonFindStocks);
            Name = "PickingLinesPickNormalScreen";
            Paint += new PaintEventHandler(PickingLinesPickNormalScreen_Paint);
            Controls.SetChildIndex(ButtonFindStocks, 0);
            Controls.SetChildIndex(TextPickList, 0);
            Controls.SetChildIndex(TextCustomer, 0);
            Controls.SetChildIndex(TextItem, 0);
            Controls.SetChildIndex(TextOpenQty, 0);
            Controls.SetChildIndex(TextQuantity, 0);
            Controls.SetChildIndex(TextBinLocation, 0);
            Controls.SetChildIndex(TextUoM, 0);
            Controls.SetChildIndex(TextRecBin, 0);
            Controls.SetChildIndex(LabelUoMQuantity, 0);
            Controls.SetChildIndex(ButtonDummy, 0);
            Controls.SetChildIndex(StaticTextItem, 0);
            ResumeLayout(false);
        }

        #endregion
    }
}
