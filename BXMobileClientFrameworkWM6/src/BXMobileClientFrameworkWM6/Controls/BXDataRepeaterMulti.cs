/*
 * Draws a scrollable list of rows from any IList, one row per item, using a template panel of
 * value elements that read item properties by reflection. Clicking a row toggles its selection.
 * SelectItem also tracks a focused item and scrolls it into view. Each paint records where its
 * rows landed, and mouse hits are tested against those rectangles. On each change of data or
 * selection, Text is rebuilt as the XML serialization of the data source, with Focused and
 * Selected attributes on every item. It acts as a custom field and custom event source, and as a
 * remote list whose rows and columns are items and property names.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using BXMobileClientFrameworkWM6.Controls;
using BXMobileClientFrameworkWM6.Utilities;
using System.Xml;
using System.Reflection;
using System.Xml.Serialization;
using System.IO;
using System.Collections;
using BXMobileClientFramework.Utilities;

namespace BXMobileClientFrameworkWM6.Controls
{
    public class BXDataRepeaterMulti : Control, ICustomControlEvent, ICustomControlField, IRemoteList
    {        
        /// <summary>
        /// Event names are the control Name plus these suffixes, as returned by ListCustomEvents.
        /// </summary>
        private const string EVENTSUFFIX_EXTERNAL_SCREEN_LOAD = "_ExternalScreenLoad";
        public const string EVENTSUFFIX_INTERNAL_DATA_LOAD = "_InternalDataLoad";

        private const string INTERNAL_CUSTOM_DATA_FIELD = "@";
        private const int EXTERNAL_SCREEN_INDICATOR_WIDTH = 48;

        #region Private variables

        /// <summary>
        /// List of all the data repeater value elements
        /// </summary>
        private List<BXDataRepeaterValueElement> myElements;
        /// <summary>
        /// List of data objects, the DataSource generic objects are used as container.
        /// This list can be used to store any other object that is not possible to hold in the DataSource. (i.e.: custom internal data field)
        /// </summary>
        private Dictionary<string, List<object>> myUserFields;
        /// <summary>
        /// Default size for one row
        /// </summary>
        private Size myDefaultDataSize;
        /// <summary>
        /// List of selected items. (generic data elements)
        /// </summary>
        private List<object> mySelectedItems;
        /// <summary>
        /// Last selected item. (generic data element)
        /// </summary>
        private object myLastSelectedItem;
        /// <summary>
        /// List of the items currently on the screen with their position. (generic data elements)
        /// </summary>
        private List<KeyValuePair<object, Rectangle>> myItemsOnScreen;

        /// <summary>
        /// External scroll bar, positioned by SetupScrollBar beside the control. Its Value is the
        /// pixel offset of the first row.
        /// </summary>
        private VScrollBar myScrollBar;
        private IList myDataSource;

        #endregion

        #region Properties
        
        /// <summary>
        /// Passed unchanged to the custom value helper when the value is read.
        /// </summary>
        public String ExposeCustomizationDataFields { get; set; }

        /// <summary>
        /// Keyed by data field name; AddCustomUserField adds an empty list for each new field.
        /// </summary>
        public Dictionary<string, List<object>> UserFields
        {
            get { return myUserFields; }
            set { myUserFields = value; }
        }

        /// <summary>
        /// Skipped when an element for the same DataField is already parsed. Otherwise the element
        /// joins the saved template panel, and reassigning Visualizer re-parses it so the element
        /// is drawn. A template panel must already have been assigned.
        /// </summary>
        public void AddCustomUserField(BXDataRepeaterValueElement element)
        {
            if (myElements.SingleOrDefault(t => t.DataField == element.DataField) != null) return;
            if (!UserFields.ContainsKey(element.DataField)) UserFields.Add(element.DataField, new List<object>());
            VisualizerPanelSaved.Controls.Add(element);
            Visualizer = VisualizerPanelSaved;
        }

        public VScrollBar ScrollBar
        {
            get
            {
                return myScrollBar;
            }
            set
            {
                myScrollBar = value;
                if (myScrollBar != null)
                {
                    myScrollBar.ValueChanged += new EventHandler(ScrollBarValueChanged);
                    // Kept at least 1 because the row height starts from the default size until a
                    // template is parsed.
                    myScrollBar.SmallChange = Math.Max(myDefaultDataSize.Height, 1);
                }
            }
        }

        public IList DataSource
        {
            get
            {
                return myDataSource;
            }
            // The scroll range is recalculated before the selection changes. The internal data
            // load event fires only for a non-empty list and before the selection is rebuilt; a
            // null or empty list clears the selection.
            set
            {
                myDataSource = value;
                SetupScrollBar();

                if (myDataSource != null && myDataSource.Count > 0)
                {
                    if (CustomEventHandler != null) CustomEventHandler(this, Name + EVENTSUFFIX_INTERNAL_DATA_LOAD);
                    var l = new List<int>();
                    for (int i = 0; i > myDataSource.Count; i++)
                    {
                        l.Add(i);
                    }
                    SelectedIndexes = l;
                }
                else SelectedItems = new List<object>();
                Invalidate();
                UpdateTextField();
            }
        }

        /// <summary>
        /// Write-only. The panel's size becomes the row size and its value element children become
        /// the drawn columns, so the scroll range depends on it.
        /// </summary>
        public Panel Visualizer
        {
            set
            {
                VisualizerPanelSaved = value;
                ParseVisualizer(value);
                SetupScrollBar();
                Invalidate();
            }
        }

        /// <summary>
        /// The getter hands out the live list: SelectItem and DeselectAll change it in place, so
        /// they refresh Text and repaint themselves. The private setter does both.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public List<object> SelectedItems
        {
            get
            {
                return mySelectedItems;
            }
            private set
            {
                mySelectedItems = value;
                UpdateTextField();
                Invalidate();
            }

        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public List<int> SelectedIndexes
        {
            // Positions come from IndexOf, so an item no longer in DataSource maps to -1.
            get
            {
                List<int> selected = new List<int>();
                if (DataSource == null || mySelectedItems == null || mySelectedItems.Count < 1) return selected;
                foreach (object o in mySelectedItems)
                {
                    selected.Add(DataSource.IndexOf(o));
                }
                return selected;
            }
            private set
            {
                if (DataSource == null || value == null || value.Count < 1) SelectedItems = new List<object>();
                else
                {
                    List<object> selectedObjects = new List<object>();
                    foreach (int i in value)
                    {
                        selectedObjects.Add(DataSource[i]);
                    }
                    SelectedItems = selectedObjects;
                }
            }
        }
        /// <summary>
        /// -1 when nothing is focused. Only SelectItem and FocusedIndex set the focused item; mouse
        /// clicks do not.
        /// </summary>
        private int LastSelectedIndex
        {
            get
            {
                return myLastSelectedItem == null ? -1 : DataSource.IndexOf(myLastSelectedItem);
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised after selection changes from a mouse click, SelectItem, SelectAll or DeselectAll,
        /// but not when assigning DataSource replaces the selection.
        /// </summary>
        public event EventHandler FocusedChanged;

        #endregion

        #region Setup

        private System.ComponentModel.IContainer components = null;

        public BXDataRepeaterMulti()
        {
            myItemsOnScreen = new List<KeyValuePair<object, Rectangle>>();
            myDefaultDataSize = new Size(100, 22);
            myElements = new List<BXDataRepeaterValueElement>();
            mySelectedItems = new List<object>();
            UserFields = new Dictionary<string, List<object>>();
            InitializeComponent();
        }

        /// <summary>
        /// Clears the list of on-screen rectangles first, because OnMouseDown hit-tests against the
        /// rows of the latest paint only.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pe)
        {
            myItemsOnScreen.Clear();
            using (Pen p = new Pen(Color.Black))
                pe.Graphics.DrawRectangle(p, new Rectangle(0, 0, Width - 1, Height - 1));

            // Clip outside of border
            pe.Graphics.Clip = new Region(new Rectangle(1, 1, Width - 2, Height - 2));

            // Rows are laid out from minus the scroll offset. With row height 22 and scroll value
            // 30, the first row at -30 is skipped (-30 + 22 is not above 0) and the second, at -8,
            // is drawn partly clipped.
            int top = ScrollBar != null ? -ScrollBar.Value : 0;
            if (DataSource != null)
            {
                foreach (object o in DataSource)
                {
                    if (top < Size.Height && top + myDefaultDataSize.Height > 0)
                    {                        
                        myItemsOnScreen.Add(new KeyValuePair<object, Rectangle>(o, DrawItem(pe.Graphics, o, 1, top + 1)));
                    }
                    top += myDefaultDataSize.Height;
                }
            }
            // Fills the space below the last row with the plain row color when the list ends
            // inside the control.
            if (top <= Height)
            {
                using (SolidBrush brush = new SolidBrush(ControlDefaults.DataRepeaterElement))
                    pe.Graphics.FillRectangle(brush, 1, top, Width - 2, Height - top);
            }

            using (Pen p = new Pen(Color.Black))
                pe.Graphics.DrawRectangle(p, new Rectangle(0, 0, Width - 1, Height - 1));
        }
        /// <summary>
        /// Draws one row and returns its rectangle for later hit testing. Selected items get the
        /// focused color.
        /// </summary>
        private Rectangle DrawItem(Graphics g, object o, int left, int top)
        {
            Rectangle bounding = new Rectangle(left, top, Width - 2, myDefaultDataSize.Height);

            using (SolidBrush brush = new SolidBrush(SelectedItems.Contains(o) ? ControlDefaults.DataRepeaterFocusedElement : ControlDefaults.DataRepeaterElement))
                g.FillRectangle(brush, bounding);

            using (Pen p = new Pen(Color.FromArgb(182, 185, 186)))
                g.DrawLine(p, 8, top + myDefaultDataSize.Height - 1, Width - 8, top + myDefaultDataSize.Height - 1);

            // Extra width compared with the template. A 240 wide control and a 200 wide template
            // give an offset of 42, which widens elements anchored left and right and shifts
            // elements anchored right only. Other anchors keep their template bounds.
            int offset = (Width + 2) - myDefaultDataSize.Width;

            foreach (BXDataRepeaterValueElement element in myElements)
            {
                Rectangle area = new Rectangle(left + element.Left, top + element.Top, element.Width, element.Height);
                if ((element.Anchor & AnchorStyles.Left) == AnchorStyles.Left)
                {
                    if ((element.Anchor & AnchorStyles.Right) == AnchorStyles.Right) area.Width += offset;
                }
                else
                {
                    if ((element.Anchor & AnchorStyles.Right) == AnchorStyles.Right) area.Offset(offset, 0);
                }
                // Reads the property named by DataField. If the item has no such public property,
                // GetProperty returns null and this line throws. Image elements get the raw value;
                // others get it formatted by ToUIString.
                if (element.ValueType == Types.Image)
                    element.RenderImage(g, area, o.GetType().GetProperty(element.DataField).GetValue(o, null));                
                else
                    element.Render(g, area, Utility.ToUIString(o.GetType().GetProperty(element.DataField).GetValue(o, null), element.ValueType, element.UoMAlignment, element.UoM));
            }

            return bounding;
        }

        public Panel VisualizerPanelSaved { get; set; }

        private void ParseVisualizer(Panel panel)
        {
            myDefaultDataSize = panel.Size;
            myElements.Clear();
            foreach (Control c in panel.Controls)
            {
                if (c is BXDataRepeaterValueElement)
                {
                    myElements.Add(c as BXDataRepeaterValueElement);
                }
            }
        }

        /// <summary>
        /// Puts the scroll bar against the control's right edge with the same top and height.
        /// Maximum is the total row height, for example 10 rows of 22 give 220. LargeChange is one
        /// visible page, so the highest value a user can scroll to is Maximum minus LargeChange
        /// plus 1.
        /// </summary>
        private void SetupScrollBar()
        {
            if (ScrollBar == null) return;
            ScrollBar.Left = Right;
            ScrollBar.Top = Top;
            ScrollBar.Height = Height;
            if (DataSource != null)
            {
                ScrollBar.Maximum = Math.Max(0, myDefaultDataSize.Height * (DataSource.Count));
            }
            else
            {
                ScrollBar.Maximum = 0;
                ScrollBar.Value = 0;
            }

            ScrollBar.SmallChange = myDefaultDataSize.Height;
            ScrollBar.LargeChange = ScrollBar.Height;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            SetupScrollBar();
        }

        /// <summary>
        /// Only the first row containing the point is handled. Any ObjectDisposedException during
        /// handling is swallowed.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            try
            {
                base.OnMouseDown(e);
                if (!Focused) Focus();

                Point p = new Point(e.X, e.Y);
            
                foreach (var itemOnScreen in myItemsOnScreen)
                {
                    if (itemOnScreen.Value.Contains(p))
                    {
                        List<object> l;
                        if (SelectedItems.Contains(itemOnScreen.Key))
                        {
                            // Deselect
                            SelectedItems = SelectedItems.Where(item => item != itemOnScreen.Key).ToList();
                        }
                        else
                        {
                            // Select
                            l = SelectedItems;
                            // Appends to the live list, then assigns it back only so the setter
                            // refreshes Text and repaints.
                            l.Add(itemOnScreen.Key);
                            SelectedItems = l;
                        }
                        if (FocusedChanged != null) FocusedChanged(this, new EventArgs());
                        return;
                    }
                }
            } catch (ObjectDisposedException) {}
        }
        
        /// <summary>
        /// Does nothing when the focused row is already visible or the target lies outside the
        /// scroll range.
        /// </summary>
        protected void CheckFocusedVisibility()
        {
            if (DataSource == null || ScrollBar == null || SelectedItems == null) return;

            if (!IsFocusedItemVisible())
            {
                // Puts the row at the top. If the view is above it, the code instead aims to end
                // the view at the row. With index 10, row height 22, Height 100 and scroll value
                // 0, x becomes 220 - 100 - 2 + 22 = 140.
                int x = LastSelectedIndex * myDefaultDataSize.Height;
                if (ScrollBar.Value < x) x = x - Height - 2 + myDefaultDataSize.Height;
                if (x > ScrollBar.Maximum || x < ScrollBar.Minimum) return;
                ScrollBar.Value = x;
            }
        }
        private bool IsFocusedItemVisible()
        {
            // Position of the focused row inside the view; it counts as visible only when the
            // whole row fits between 0 and Height minus the row height.
            int y = (LastSelectedIndex * myDefaultDataSize.Height) - ScrollBar.Value;
            if (y >= 0 && y <= Height - myDefaultDataSize.Height) return true;
            return false;
        }

        /// <summary>
        /// A null argument clears the focus and returns with no repaint or event. Otherwise it
        /// toggles the item, so focusing a row that is already selected deselects it.
        /// </summary>
        public void SelectItem(object o)
        {
            myLastSelectedItem = o;
            
            if (myLastSelectedItem == null) return;            
            if (mySelectedItems.Contains(myLastSelectedItem)) mySelectedItems.Remove(myLastSelectedItem);
            else mySelectedItems.Add(myLastSelectedItem);

            // Runs before UpdateTextField so scrolling happens first. Text then carries the new
            // Focused attribute.
            CheckFocusedVisibility();

            UpdateTextField();
            Invalidate();
            if (FocusedChanged != null) FocusedChanged(this, new EventArgs());
        }

        /// <summary>
        /// Copies every item into a new list through the setter; the focused item is unchanged. The
        /// event is raised even for an empty list.
        /// </summary>
        public void SelectAll()
        {
            if (DataSource != null && DataSource.Count > 0)
            {
                var l = new List<object>();
                foreach (var item in DataSource) l.Add(item);
                SelectedItems = l;
            }
            Invalidate();
            if (FocusedChanged != null) FocusedChanged(this, new EventArgs());
        }

        public void DeselectAll()
        {
            // Clears in place, which bypasses the setter, so Text is refreshed explicitly.
            SelectedItems.Clear();
            UpdateTextField();
            Invalidate();
            if (FocusedChanged != null) FocusedChanged(this, new EventArgs());
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }

        /// <summary>
        /// Row positions depend on ScrollBar.Value, so every scroll repaints.
        /// </summary>
        private void ScrollBarValueChanged(object sender, EventArgs e)
        {
            Invalidate();
        }
        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            SetupScrollBar();
            Invalidate();
        }

        /// <summary>
        /// Every selection or data change serializes the whole data source again. Text is first set
        /// to the plain serialization and then replaced by the annotated version.
        /// </summary>
        private void UpdateTextField()
        {
            if (DataSource == null)
            {
                Text = "";
                return;
            }
            
            var xmlSerializer = new XmlSerializer(DataSource.GetType());
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Encoding = Encoding.Unicode;
            settings.Indent = true;
            StringBuilder sb = new StringBuilder();
            XmlWriter xmlTw = XmlWriter.Create(sb, settings);
            xmlSerializer.Serialize(xmlTw, DataSource);
            xmlTw.Close();
            Text = sb.ToString();

            var xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(sb.ToString());
            int x = 0;
            // Indexes of the selected rows; those items get their Selected attribute written as "true".
            List<int> selIndex = SelectedIndexes;
            // Child 0 is the XML declaration and child 1 is the root element, whose children
            // follow DataSource order. So x is the item index: with three items, selection {0, 2}
            // and focus on 2, item 1 gets false/false and item 2 gets Focused and Selected both
            // true.
            foreach (XmlNode xmlN in xmlDoc.ChildNodes[1].ChildNodes)
            {
                XmlAttribute xmlAtt = xmlDoc.CreateAttribute("Focused");
                xmlAtt.Value = x == LastSelectedIndex ? "true" : "false";
                xmlN.Attributes.Append(xmlAtt);
                XmlAttribute xmlAtt2 = xmlDoc.CreateAttribute("Selected");
                xmlAtt2.Value = selIndex.Contains(x) ? "true" : "false";
                xmlN.Attributes.Append(xmlAtt2);
                x++;
            }
                        
            var sw = new StringWriter();
            var xmlTw2 = new XmlTextWriter(sw);
            xmlTw2.Formatting = Formatting.Indented;
            xmlDoc.WriteTo(xmlTw2);
            Text = sw.ToString();

        }
        #endregion



        #region ICustomControlEvent Members

        public void CustomEvent_ExternalScreenLoad(AppLogicBaseCustomization.IMScreenCustomizationServices targetScreen)
        {
            // Called without a null check, so CustomEventHandler must be assigned first.
            CustomEventHandler(this, Name + EVENTSUFFIX_EXTERNAL_SCREEN_LOAD);
        }
        
        public CustomEventHandlerDelegate CustomEventHandler { get; set; }
        public CustomInternalDataEventHandlerDelegate CustomInternalDataEventHandler { get; set; }

        public List<String> ListCustomEvents()
        {
            return new List<String>() { Name + EVENTSUFFIX_EXTERNAL_SCREEN_LOAD, Name + EVENTSUFFIX_INTERNAL_DATA_LOAD };
        }

        #endregion

        #region ICustomControlField Members

        public string CustomFieldName
        {
            get 
            {
                return Name;
            }
        }

        public object GetCustomValue()
        {
            return CustomValue;
        }

        public void SetCustomValue(object val)
        {
            CustomValue = val;
        }

        public void ControlValidated()
        {
            //Not needed
        }

        private object CustomValue
        {
            get
            {
                // Hands the parsed elements, data, field name, exposed fields, selected positions
                // and user fields to the shared BXDataRepeater helper.
                return BXDataRepeater.GetDRCustomValue(myElements, DataSource, CustomFieldName, ExposeCustomizationDataFields, SelectedIndexes, UserFields);
            }
            set
            {               
                // Writes through to the data source and user fields without changing the
                // selection.
                BXDataRepeater.SetDRCustomValue(value, DataSource, UserFields);
            }
        }

        public void CustomClick()
        {
        }

        public Nullable<bool> CustomReadonly
        {
            set
            {
            }
        }
        public Nullable<bool> CustomVisible
        {
            set
            {
            }
        }
        public string CustomLabel
        {
            set
            {
            }
        }
        public void SetCustomVisibility()
        {
        }
        #endregion

        #region IRemoteList Members

        public int FocusedIndex
        {
            get
            {
                return LastSelectedIndex;
            }
            // Goes through SelectItem, so the row is focused, its selection is toggled and it is
            // scrolled into view. An index outside the list throws.
            set
            {
                SelectItem(DataSource[value]);
            }
        }
        
        /// <summary>
        /// Requires DataSource to be set.
        /// </summary>
        public int RowCount
        {
            get { return DataSource.Count; }
        }

        /// <summary>
        /// Reads the property named columnID by reflection; a name with no matching public property
        /// throws.
        /// </summary>
        public object GetFieldData(int row, string columnID)
        {
            return DataSource[row].GetType().GetProperty(columnID).GetValue(DataSource[row], null);
        }

        public bool ColumnExists(String columnID)
        {
            // Checks only the first item's type and needs at least one row.
            return DataSource[0].GetType().GetProperty(columnID) != null;
        }
        
        #endregion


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

        /// <summary>
        /// Sets the control's default colors; called once from the constructor before any data is
        /// bound.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(231)))));
            this.ForeColor = System.Drawing.Color.Black;
            this.ResumeLayout(false);
        }

    }
}
