/*
 * Hosts custom fields shown on a separate screen for a parent screen, and hands activation and
 * choose-from-list wiring to that parent. UpdateFields keeps each external field in step with the
 * parent control of the same name, copying in either direction. AddCustomField places one field at
 * a given top and returns where the next should start.
 */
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
    public partial class CustomExternalDataScreen : ScreenBase
    {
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
        /// <summary>
        /// When parentUpdate is true, values go from this screen into the parent's controls; when
        /// false, they go from the parent into this screen. An entry is synced only if it is
        /// flagged IsOnExternalForm, its FieldName is in the parent's customization list, and a
        /// parent control has that Name.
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
                        // Fires the control's _load_values custom event before SelectableValues is
                        // read.
                        CustomEvent(cfl, cfl.NameOfControl + "_load_values");

                        var list = cfl.SelectableValues != null ? cfl.SelectableValues : new List<KeyValuePair<string, string>>();  

                        var cflItem = list.FirstOrDefault(x => x.Key == parentControl.Text);

                        // With no match, FirstOrDefault gives a default pair with a null Key, so
                        // the raw parent text is shown. For parent text C001 and a pair (C001,
                        // Acme), the box shows "C001 * Acme".
                        cfl.Text = string.IsNullOrEmpty(cflItem.Key) || cflItem.Key.Trim().Length == 0 ? parentControl.Text : cflItem.Key + " * " + cflItem.Value;  
                    }
                    else
                    {
                        item.Key.Text = parentControl.Text;
                    }
                }

                // Checkbox state is synced in the same direction, after the text copy.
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
        /// <summary>
        /// A button gets a default font size of 9, scaled by MainForm.DPIFactorFont with 0 treated
        /// as 1, so a factor of 2 gives 18; this changes the caller's layout object. A
        /// choose-from-list field spans from x=3 to the parent's width, and other fields use
        /// rightBound. The overload moves p by ref, and its Y is the next top.
        /// </summary>
        int AddCustomField(Control parentControl, int top, CustomScreenField fi, CustomLayoutData layout)
        {
            var p = new Point(3, top);

            if (fi.FieldType == "Button")
            {
                if (layout.FontSize == null)
                {
                    layout.FontSize = 9;
                }
                layout.FontSize *= MainForm.DPIFactorFont == 0 ? 1 : MainForm.DPIFactorFont;
            }

            var width = fi.FieldType == "ChooseFromList" ? parentControl.Width - p.X : rightBound;

            AddCustomField(parentControl, ref p, fi, width, true, layout);
            return p.Y;
        }
    }
}
