using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using System.Data;
using BXMobileClientFrameworkWM6.UI;
using BXMobileClientFrameworkWM6.Controls;
using BxServiceCommon.Data;
using BXMobileClientFramework.Utilities;
using AppLogicBaseCustomization;

namespace BXMobileClientFramework.UI
{
    /// <summary>
    /// Shows the parent screen's custom fields that belong on the external form, grouped into one
    /// tab per folder name, and copies values between these fields and the parent's controls of the
    /// same name.
    /// </summary>
    public class CustomExternalDataScreen : ScreenBase
    {
		public CustomExternalDataScreen()
            : base()
		{
			InitializeComponent();
		}
        public override void OnScreenLoad()
        {
      
        }

        public override void OnScreenUnload()
        {

        }

        public override void OnScreenActivate()
        {
            if (ParentScreen != null)
                ParentScreen.OnExternalScreenActivate(this);
        }

        protected internal override void AddCflEvents(BXLabelledTextBox cflTextBox)
        {
            if (ParentScreen != null)
                ParentScreen.AddCflEvents(cflTextBox);
        }

        public override void OnOKClicked()
        {
            UpdateFields(true);
            Close();
        }

        /// <summary>
        /// When parentUpdate is true, this screen's texts and check states are pushed to the
        /// parent; when false, they are pulled from it. A field is skipped if it is not on the
        /// external form, is unknown to the parent's customization info, or has no same-named
        /// parent control.
        /// </summary>
        private void UpdateFields(bool parentUpdate)
        {
            if (CustomFields == null)
                return;

            foreach (var item in CustomFields)
            {
                if (item.Key == null || item.Value == null)
                    continue;

                if (!item.Value.IsOnExternalForm)
                    continue;

                if (ParentScreen.PageCustomizationInfo.CustomFields == null || ParentScreen.Controls == null)
                    continue;

                if (ParentScreen.PageCustomizationInfo.CustomFields.All(cf => cf.FieldName != item.Value.FieldName))
                    continue;

                // Matching is by control Name against FieldName, and only the parent's direct
                // Controls are searched.
                var parentControl = ParentScreen.Controls.Cast<Control>().FirstOrDefault(c => c.Name == item.Value.FieldName);

                if (parentControl == null)
                    continue;

                if (parentUpdate)
                {
                    parentControl.Text = item.Key.Text;  
                }
                else
                {
                    var cfl = item.Key as BXLabelledTextBox;

                    if (cfl != null && cfl.CFLButtonEnabled)
                    {
                        // The "_load_values" event runs first so that SelectableValues can be
                        // filled before the lookup below.
                        CustomEvent(cfl, cfl.NameOfControl + "_load_values");

                        var list = cfl.SelectableValues != null ? cfl.SelectableValues : new List<KeyValuePair<string, string>>();  

                        // With no match, cflItem is the default pair whose Key is null, which the
                        // check below handles.
                        var cflItem = list.FirstOrDefault(x => x.Key == parentControl.Text);

                        // For example, parent text "A1" matching a key "A1" with value "Main"
                        // shows "A1 * Main"; without a match the raw parent text is shown.
                        cfl.Text = string.IsNullOrEmpty(cflItem.Key) || cflItem.Key.Trim().Length == 0 ? parentControl.Text : cflItem.Key + " * " + cflItem.Value;  
                    }
                    else
                    {
                        item.Key.Text = parentControl.Text;
                    }
                }

                // Check states are copied in addition to text, and only when both sides are
                // BXLabelledCheckBox.
                var checkBox = item.Key as BXLabelledCheckBox;
                var parentCheckBox = parentControl as BXLabelledCheckBox;  

                if (checkBox == null || parentCheckBox == null)
                    continue;

                if (parentUpdate)
                    parentCheckBox.Checked = checkBox.Checked;
                else
                    checkBox.Checked = parentCheckBox.Checked;
            }
        }

        #region Member variables

        private Dictionary<string, TabPage> myTabPages;

        private int rightBound;

        private Dictionary<string, int> myCurrentControlVerticalCoordinate;

        private TabControl TabPages;

        private System.ComponentModel.IContainer components = null;

        #endregion

        #region Properties

        private ScreenBase ParentScreen { get; set; }

        private BXDataRepeater DataRepeater { get; set; }

        #endregion

        #region Overridden methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        private void InitializeComponent()
        {
            this.TabPages = new System.Windows.Forms.TabControl();
            this.SuspendLayout();
            // 
            // TabPages
            // 
            this.TabPages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TabPages.Location = new System.Drawing.Point(0, 0);
            this.TabPages.Name = "TabPages";
            this.TabPages.SelectedIndex = 0;
            this.TabPages.Size = new System.Drawing.Size(240, 268);
            this.TabPages.TabIndex = 2;
            this.TabPages.TabStop = false;
            // 
            // CustomExternalDataScreen
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.TabPages);
            this.Name = "CustomExternalDataScreen";
            this.Controls.SetChildIndex(this.TabPages, 0);
            this.ResumeLayout(false);
        }

        #region Mehods
        /// <summary>
        /// Set up all the properties and controls.
        /// </summary>
        public void InitializeScreenFromParent(ScreenBase parentScreen, BXDataRepeater dataRepeater)
        {
            ParentScreen = parentScreen;
            DataRepeater = dataRepeater;

            CustomFields = new Dictionary<Control, CustomScreenField>();
            myTabPages = new Dictionary<string, TabPage>();
            myCurrentControlVerticalCoordinate = new Dictionary<string, int>();

            // The width is scaled by 300/240, multiplying first so integer division keeps
            // precision: a width of 240 gives 300, and 480 gives 600.
            rightBound = parentScreen.Width * 300 / 240;

            this.Width = parentScreen.Width;
            this.Height = parentScreen.Height;

			foreach (CustomScreenField cf in ParentScreen.PageCustomizationInfo.CustomFields)
			{
                // Because && binds before ||, a field whose DataRepeater matches the given
                // repeater is added whatever its IsOnExternalForm and Visible values.
                if (cf.IsOnExternalForm && cf.Visible && DataRepeater == null && string.IsNullOrEmpty(cf.DataRepeater) ||
                    DataRepeater != null && cf.DataRepeater == DataRepeater.Name )
                {
                    AddCustomField(cf);
                }
			}

            // Fields must exist before parent values are pulled into them, and the load event sees
            // the filled values.
            UpdateFields(false);

            if(DataRepeater == null)
                ParentScreen.CustomEvent_ExtraScreen(this);
            else
                DataRepeater.CustomEvent_ExternalScreenLoad(this);  

            // Handlers are attached only to controls present at this point, so this runs after all
            // fields are added.
            SetupCustomEvents();
        }

        public void SetupCustomEvents()
        {
            myCustomEvents = new List<string>();
            // Event names take the form program_page_event, e.g. "M_7_x".
            string prefix = ParentScreen.PageCustomizationInfo.MobileProgramID + "_" + ParentScreen.PageCustomizationInfo.PageID;
            foreach (Control childControl in GetControlsRecursive(Controls))
            {
                if (childControl is ICustomControlEvent)
                {
                    ICustomControlEvent customChildControl = (ICustomControlEvent)childControl;
                    customChildControl.CustomEventHandler = new CustomEventHandlerDelegate(CustomEvent);
                    foreach (string eventName in customChildControl.ListCustomEvents())
                        myCustomEvents.Add(prefix + "_" + eventName);
                }
            }
        }
        
        private bool CustomEvent(object sender, string controlAndEventName)
        {
            // A sender that is not a Control raises nothing and lets normal handling continue.
            if (!(sender is Control))
                return true;

            try
            {
               return ParentScreen.CustomizationEvents.Customization_Event(ParentScreen.PageCustomizationInfo.PageID, controlAndEventName, this);
            }
            catch (Exception ex)
            {
                if (!string.IsNullOrEmpty(ex.Message))
                {
                    MessageBox.Show("External CustomEvent error: " + ex.Message);
                }

                return true; // ExecuteEvent = true. The event will be continued to be handled in the "normal" way.
            }
        }

        private void AddCustomField(CustomScreenField fi)
        {
             // Fields without a folder name go to the "General" tab.
             string tabPageName = fi.FolderName ?? "General";

            if (!myTabPages.ContainsKey(tabPageName))
                InitializeNewTabPage(tabPageName);

            // The returned Y becomes the next top for this tab, so fields stack downward.
            myCurrentControlVerticalCoordinate[tabPageName] = AddCustomField(myTabPages[tabPageName], myCurrentControlVerticalCoordinate[tabPageName], fi, CustomLayoutData.importer.Translate(fi.PositionData));                 
        }

        int AddCustomField(Control parentControl, int top, CustomScreenField fi, CustomLayoutData layout)
        {
            var p = new Point(3, top);

            if (fi.FieldType == "Button")
            {
                if (layout.FontSize == null)
                {
                    layout.FontSize = 9;
                }
                // A button's font defaults to 9 and is scaled by the DPI factor, with 0 treated as
                // 1: 9 at factor 2 gives 18.
                layout.FontSize *= MainForm.DPIFactorFont == 0 ? 1 : MainForm.DPIFactorFont;
            }

            // ChooseFromList fields span to the tab's right edge minus the 3 px left margin; other
            // fields use rightBound.
            var width = fi.FieldType == "ChooseFromList" ? parentControl.Width - p.X : rightBound;

            AddCustomField(parentControl, ref p, fi, width, true, layout);
            return p.Y;
        }

        private void InitializeNewTabPage(string tabPageName)
        {
            TabPage newTabPage = new TabPage();
            newTabPage.BackColor = Color.FromArgb(233, 240, 246);
            newTabPage.Name = tabPageName;
            newTabPage.Text = tabPageName;
            newTabPage.TabIndex = TabPages.TabPages.Count;
            // The height is 90% of the tab control, e.g. 268 gives 241.
            newTabPage.Size = new System.Drawing.Size(TabPages.Size.Width, (int)(TabPages.Size.Height * 0.9)); ;
            TabPages.TabPages.Add(newTabPage);
            myTabPages.Add(tabPageName, newTabPage);
            // The first field on each tab starts at y = 16.
            myCurrentControlVerticalCoordinate.Add(tabPageName, 16);

        }

        #endregion
    }
}
