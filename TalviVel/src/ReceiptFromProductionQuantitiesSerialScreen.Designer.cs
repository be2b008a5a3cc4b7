using System.ComponentModel;
using BXMobileClientFrameworkWM6.Controls;

namespace TalviVel.Screens
{
    partial class ReceiptFromProductionQuantitiesSerialScreen
    {
        #region VS Designer generated code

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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ButtonNewSerial = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.TextQuantity = new BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox();
            this.ButtonAdd = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.CheckBoxRejected = new BXMobileClientFrameworkWM6.Controls.BXLabelledCheckBox();
            this.PanelDataRepeater.SuspendLayout();
            this.SuspendLayout();
            // 
            // TextBinLocation
            // 
            this.TextBinLocation.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            // 
            // DataRepeater
            // 
            this.DataRepeater.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.DataRepeater.Location = new System.Drawing.Point(2, 95);
            this.DataRepeater.Size = new System.Drawing.Size(220, 143);
            // 
            // PanelDataRepeater
            // 
            this.PanelDataRepeater.Location = new System.Drawing.Point(3, 96);
            // 
            // ScrollBarDataRepeater
            // 
            this.ScrollBarDataRepeater.Location = new System.Drawing.Point(222, 95);
            this.ScrollBarDataRepeater.Size = new System.Drawing.Size(15, 143);
            // 
            // TextItem
            // 
            this.TextItem.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            // 
            // ButtonPrint
            // 
            this.ButtonPrint.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.ButtonPrint.TabIndex = 5;
            // 
            // ButtonDelete
            // 
            this.ButtonDelete.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.ButtonDelete.TabIndex = 6;
            // 
            // TextTotalQuantity
            // 
            this.TextTotalQuantity.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.TextTotalQuantity.TabIndex = 7;
            // 
            // TextSerial
            // 
            this.TextSerial.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.TextSerial.LabelWidthPercent = 36;
            this.TextSerial.Size = new System.Drawing.Size(195, 21);
            // 
            // ValueElementBinLocation
            // 
            this.ValueElementBinLocation.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.ValueElementBinLocation.Size = new System.Drawing.Size(132, 15);
            // 
            // ValueElementRejected
            // 
            this.ValueElementRejected.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.ValueElementRejected.Location = new System.Drawing.Point(136, 3);
            this.ValueElementRejected.Size = new System.Drawing.Size(80, 15);
            // 
            // ButtonDummy
            // 
            this.ButtonDummy.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            // 
            // ButtonNewSerial
            // 
            this.ButtonNewSerial.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonNewSerial.ForeColor = System.Drawing.Color.White;
            this.ButtonNewSerial.IsAccessible = false;
            this.ButtonNewSerial.Location = new System.Drawing.Point(198, 49);
            this.ButtonNewSerial.Name = "ButtonNewSerial";
            this.ButtonNewSerial.Size = new System.Drawing.Size(39, 21);
            this.ButtonNewSerial.TabIndex = 3;
            this.ButtonNewSerial.TabStop = false;
            this.ButtonNewSerial.Text = "New";
            this.ButtonNewSerial.TranslateText = true;
            this.ButtonNewSerial.Click += new System.EventHandler(this.ButtonNewSerial_Click);
            // 
            // TextQuantity
            // 
            this.TextQuantity.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextQuantity.Caption = "Quantity";
            this.TextQuantity.CFLButtonEnabled = false;
            this.TextQuantity.ForeColor = System.Drawing.Color.Black;
            this.TextQuantity.LabelWidthPercent = 36;
            this.TextQuantity.Location = new System.Drawing.Point(2, 49);
            this.TextQuantity.MaxLength = 32767;
            this.TextQuantity.MultiLine = false;
            this.TextQuantity.Name = "TextQuantity";
            this.TextQuantity.PasswordChar = '\0';
            this.TextQuantity.ReadOnly = false;
            this.TextQuantity.Size = new System.Drawing.Size(195, 21);
            this.TextQuantity.TabIndex = 2;
            this.TextQuantity.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.TextQuantity.TranslateCaption = true;
            this.TextQuantity.TextBoxKeyPressed += new System.EventHandler(this.TextQuantity_TextBoxKeyPressed);
            // 
            // ButtonAdd
            // 
            this.ButtonAdd.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonAdd.ForeColor = System.Drawing.Color.White;
            this.ButtonAdd.IsAccessible = false;
            this.ButtonAdd.Location = new System.Drawing.Point(198, 49);
            this.ButtonAdd.Name = "ButtonAdd";
            this.ButtonAdd.Size = new System.Drawing.Size(39, 21);
            this.ButtonAdd.TabIndex = 3;
            this.ButtonAdd.TabStop = false;
            this.ButtonAdd.Text = "Add";
            this.ButtonAdd.TranslateText = true;
            this.ButtonAdd.Click += new System.EventHandler(this.ButtonAdd_Click);
            // 
            // CheckBoxRejected
            // 
            this.CheckBoxRejected.ForeColor = System.Drawing.Color.Black;
            this.CheckBoxRejected.Location = new System.Drawing.Point(73, 72);
            this.CheckBoxRejected.Name = "CheckBoxRejected";
            this.CheckBoxRejected.TabIndex = 4;
            this.CheckBoxRejected.Text = "Rejected";
            this.CheckBoxRejected.CheckStateChanged += new System.EventHandler(this.CheckBoxRejected_CheckStateChanged);
            // 
            // ReceiptFromProductionQuantitiesSerialScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Caption = "ReceiptFromProductionShort";
            this.Controls.Add(this.ButtonNewSerial);
            this.Controls.Add(this.TextQuantity);
            this.Controls.Add(this.ButtonAdd);
            this.Controls.Add(this.CheckBoxRejected);
            this.IsFocusingEnabled = false;
            this.Name = "ReceiptFromProductionQuantitiesSerialScreen";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ReceiptFromProductionQuantitiesSerialScreen_Paint);
            this.Controls.SetChildIndex(this.ButtonAdd, 0);
            this.Controls.SetChildIndex(this.TextQuantity, 0);
            this.Controls.SetChildIndex(this.ButtonDummy, 0);
            this.Controls.SetChildIndex(this.ButtonDelete, 0);
            this.Controls.SetChildIndex(this.TextBinLocation, 0);
            this.Controls.SetChildIndex(this.DataRepeater, 0);
            this.Controls.SetChildIndex(this.PanelDataRepeater, 0);
            this.Controls.SetChildIndex(this.ScrollBarDataRepeater, 0);
            this.Controls.SetChildIndex(this.TextItem, 0);
            this.Controls.SetChildIndex(this.ButtonPrint, 0);
            this.Controls.SetChildIndex(this.TextTotalQuantity, 0);
            this.Controls.SetChildIndex(this.TextSerial, 0);
            this.Controls.SetChildIndex(this.ButtonNewSerial, 0);
            this.Controls.SetChildIndex(this.CheckBoxRejected, 0);
            this.PanelDataRepeater.ResumeLayout(false);
            this.ResumeLayout(false);

        }

		#endregion

        private IContainer components;
        private BXButton ButtonNewSerial;
        private BXLabelledTextBox TextQuantity;
        private BXButton ButtonAdd;
        private BXLabelledCheckBox CheckBoxRejected;
    }
}
