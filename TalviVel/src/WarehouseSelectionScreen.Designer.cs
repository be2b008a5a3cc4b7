using System;
using System.ComponentModel;
using System.Windows.Forms;
using BXMobileClientFrameworkWM6.Controls;
using System.Drawing;
using MelneTor.Events;

namespace TalviVel.Screens
{
    partial class WarehouseSelectionScreen
    {
        private const int OPTION_CANCEL = 1;

        private System.ComponentModel.IContainer components = null;

        #region Designer Created

        public WarehouseSelectionEvents ScreenEvents
        {
            get
            {
                return (WarehouseSelectionEvents)this.AppLogicEventHandler;
            }
        }

        public override string OKCaption
        {
            get
            {
                return VelmeDor.L.Choose;
            }
        }

        public override System.Collections.Generic.IEnumerable<BXMobileClientFrameworkWM6.UI.OptionItem> Options
        {
            get
            {
                yield return new BXMobileClientFrameworkWM6.UI.OptionItem()
                {
                    Caption = VelmeDor.L.Cancel,
                    ID = OPTION_CANCEL,
                };
            }
        }

        public bool IsTargetWarehouse { get; private set; }

        public bool OnlyNonBinManaged { get; private set; }


        public WarehouseSelectionScreen(bool isTargetWarehouse, bool onlyNonBinManaged)
        {
            this.InitializeComponent();

            DataRepeater.Visualizer = PanelDataRepeater;
            DataRepeater.ScrollBar = ScrollBarDataRepeater;

            this.IsTargetWarehouse = isTargetWarehouse;

            this.OnlyNonBinManaged = onlyNonBinManaged;
        }

        public void FillWarehouses(System.Collections.Generic.List<BXMobileLMSData.Warehouse> warehouses)
        {
            var allowedWarehouses = new System.Collections.Generic.List<BXMobileLMSData.Warehouse>();

            if (warehouses != null)
            {
                foreach (var warehouse in warehouses)
                {
                    if (this.OnlyNonBinManaged && warehouse.BinActivated)
                    {
                        continue;
                    }

                    warehouse.UIWarehouseCode = warehouse.WarehouseCode;
                    warehouse.UIWarehouseName = warehouse.WarehouseName;

                    allowedWarehouses.Add(warehouse);
                }
            }

            this.DataRepeater.DataSource = allowedWarehouses;
        }

        public override void OnOKClicked()
        {
            base.OnOKClicked();
            this.ScreenEvents.OnChoose_Clicked();
        }

        public override void OnOptionClicked(int id)
        {
            base.OnOptionClicked(id);
            switch (id)
            {
                case OPTION_CANCEL:
                    ScreenEvents.OnCancel_Clicked();
                    break;
            }
        }

        public void TryFocusOnWarehouse(BXMobileLMSData.Warehouse warehouse)
        {
            if (warehouse == null)
            {
                return;
            }
            
            var warehouseIndex = (DataRepeater.DataSource as System.Collections.Generic.List<BXMobileLMSData.Warehouse>)
                .FindIndex(wh => wh.WarehouseCode == warehouse.WarehouseCode);

            this.DataRepeater.FocusedIndex = warehouseIndex;
        }

        private void DataRepeater_FocusedChanged(object sender, EventArgs e)
        {
            this.ScreenEvents.OnFocused_Changed((BXMobileLMSData.Warehouse)DataRepeater.FocusedItem);
        }

        private void WarehouseSelectionScreen_Paint(object sender, PaintEventArgs e)
        {
            this.OnPaint(sender, e);
        }

        #endregion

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
            this.ScrollBarDataRepeater = new System.Windows.Forms.VScrollBar();
            this.PanelDataRepeater = new System.Windows.Forms.Panel();
            this.ValueElementWarehouseCode = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementDescription = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.DataRepeater = new BXMobileClientFrameworkWM6.Controls.BXDataRepeater();
            this.PanelDataRepeater.SuspendLayout();
            this.SuspendLayout();
            // 
            // ScrollBarDataRepeater
            // 
            this.ScrollBarDataRepeater.LargeChange = 1;
            this.ScrollBarDataRepeater.Location = new System.Drawing.Point(222, 3);
            this.ScrollBarDataRepeater.Maximum = 0;
            this.ScrollBarDataRepeater.Name = "ScrollBarDataRepeater";
            this.ScrollBarDataRepeater.Size = new System.Drawing.Size(15, 262);
            this.ScrollBarDataRepeater.TabIndex = 11;
            // 
            // PanelDataRepeater
            // 
            this.PanelDataRepeater.Controls.Add(this.ValueElementWarehouseCode);
            this.PanelDataRepeater.Controls.Add(this.ValueElementDescription);
            this.PanelDataRepeater.Location = new System.Drawing.Point(3, 4);
            this.PanelDataRepeater.Name = "PanelDataRepeater";
            this.PanelDataRepeater.Size = new System.Drawing.Size(219, 39);
            this.PanelDataRepeater.Visible = false;
            // 
            // ValueElementWarehouseCode
            // 
            this.ValueElementWarehouseCode.DataField = "UIWarehouseCode";
            this.ValueElementWarehouseCode.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.ValueElementWarehouseCode.Location = new System.Drawing.Point(9, 4);
            this.ValueElementWarehouseCode.Name = "ValueElementWarehouseCode";
            this.ValueElementWarehouseCode.Size = new System.Drawing.Size(207, 15);
            this.ValueElementWarehouseCode.TabIndex = 13;
            this.ValueElementWarehouseCode.TabStop = false;
            this.ValueElementWarehouseCode.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ValueElementWarehouseCode.UoM = "a";
            // 
            // ValueElementDescription
            // 
            this.ValueElementDescription.DataField = "UIWarehouseName";
            this.ValueElementDescription.Location = new System.Drawing.Point(9, 20);
            this.ValueElementDescription.Name = "ValueElementDescription";
            this.ValueElementDescription.Size = new System.Drawing.Size(207, 15);
            this.ValueElementDescription.TabIndex = 12;
            this.ValueElementDescription.TabStop = false;
            this.ValueElementDescription.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ValueElementDescription.UoM = "a";
            // 
            // DataRepeater
            // 
            this.DataRepeater.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(231)))));
            this.DataRepeater.DataSource = null;
            this.DataRepeater.FocusedIndex = -1;
            this.DataRepeater.FocusedItem = null;
            this.DataRepeater.ForeColor = System.Drawing.Color.Black;
            this.DataRepeater.Location = new System.Drawing.Point(2, 3);
            this.DataRepeater.Name = "DataRepeater";
            this.DataRepeater.ScrollBar = this.ScrollBarDataRepeater;
            this.DataRepeater.Size = new System.Drawing.Size(220, 262);
            this.DataRepeater.TabIndex = 10;
            this.DataRepeater.TabStop = false;
            this.DataRepeater.VisualizerPanelSaved = null;
            this.DataRepeater.FocusedChanged += new System.EventHandler(this.DataRepeater_FocusedChanged);
            // 
            // WarehouseSelectionScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Caption = "WarehouseSelection";
            this.Controls.Add(this.ScrollBarDataRepeater);
            this.Controls.Add(this.PanelDataRepeater);
            this.Controls.Add(this.DataRepeater);
            this.Name = "WarehouseSelectionScreen";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.WarehouseSelectionScreen_Paint);
            this.Controls.SetChildIndex(this.DataRepeater, 0);
            this.Controls.SetChildIndex(this.PanelDataRepeater, 0);
            this.Controls.SetChildIndex(this.ScrollBarDataRepeater, 0);
            this.PanelDataRepeater.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private VScrollBar ScrollBarDataRepeater;
        private System.Windows.Forms.Panel PanelDataRepeater;
        private BXDataRepeaterValueElement ValueElementDescription;
        private BXDataRepeaterValueElement ValueElementWarehouseCode;
        private BXDataRepeater DataRepeater;
    }

   
}
