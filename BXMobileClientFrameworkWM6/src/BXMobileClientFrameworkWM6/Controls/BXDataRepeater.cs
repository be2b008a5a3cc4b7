/*
 * Draws a vertically scrolling list of records from an IList, stamping the value elements of a
 * template panel onto each row and filling them from reflected item properties or from per-row
 * UserFields lists. An external VScrollBar supplies the vertical offset, and the rectangles
 * painted for each row are kept for mouse hit-testing. Clicks and index changes update
 * FocusedItem, which scrolls the row into view and raises focus events. Bottom paging buttons
 * change CurrentPage and then raise ReloadEvent so a host can fetch that page. Columns are read
 * and written as a dictionary keyed "Name.Field", and the list is also mirrored as XML in Text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.IO;

using AppLogicBaseCustomization;
using BXMobileClientFrameworkWM6.UI;
using BXMobileClientFrameworkWM6.Utilities;

namespace BXMobileClientFrameworkWM6.Controls
{
    public class BXDataRepeater : Control, ICustomControlEvent, ICustomControlField, IRemoteList
    {
        /// <summary>
        /// Each suffix is appended to the control's Name to form the event names passed to
        /// CustomEventHandler and returned by ListCustomEvents.
        /// </summary>
        private const string EVENTSUFFIX_EXTERNAL_SCREEN_LOAD = "_ExternalScreenLoad";
        public const string EVENTSUFFIX_INTERNAL_DATA_LOAD = "_InternalDataLoad";
        public const string EVENTSUFFIX_FOCUSED_CHANGED = "_FocusedChanged";
        /// <summary>
        /// A value element bound to this field name is left out of the dictionary built by
        /// GetDRCustomValue.
        /// </summary>
        private const string INTERNAL_CUSTOM_DATA_FIELD = "@";
        private const int EXTERNAL_SCREEN_INDICATOR_WIDTH = 48;
        private const int ButtonWidth   = 23;
        private const int ButtonHeight  = 14;
        private const int ButtonMargin  = 3;

        public string PagingInfoText { get { return myPagingInfo.Text; } set { myPagingInfo.Text = value; } }
        public int CurrentPage { get { return myCurrentPage; } }
        public int TotalResultCount { get { return myTotalResultCount; } set { myTotalResultCount = value; } }
        /// <summary>
        /// The label shows the page as one-based, so with page 1, 5 pages and 98 results it reads
        /// "2 / 5 (98)". TotalResultCount must be set before this for the count to appear.
        /// </summary>
        public int TotalPages { get { return myTotalPages; } set { myTotalPages = value; PagingInfoText = (myCurrentPage + 1) + " / " + myTotalPages + " (" + myTotalResultCount + ")"; } }
        public event EventHandler ReloadEvent;
        /// <summary>
        /// Extra scroll range added below the last row for the paging band.
        /// </summary>
        private int PagingInfoHeight { get { return 17; } }

        private IContainer components = null;
        private IList myDataSource;
        private List< BXDataRepeaterValueElement > myElements;
        private Size myDefaultDataSize;
        /// <summary>
        /// Compared by reference, both here and in DrawItem, so an equal but distinct object does
        /// not count as focused.
        /// </summary>
        private object myFocusedItem;
        private object myLastFocusedItem;
        private Dictionary< string, List< object > > myUserFields;
        /// <summary>
        /// Rebuilt on every paint with the rows that overlapped the view and their rectangles.
        /// OnMouseDown hit-tests against this list, so clicks match what was last drawn.
        /// </summary>
        private List< KeyValuePair< object, Rectangle > > myItemsOnScreen;
        private VScrollBar myScrollBar;
        
        private BXButton myFirstButton;
        private BXButton myPrevButton;
        private BXButton myNextButton;
        private BXButton myLastButton;
        private Label myPagingInfo;
        private int myCurrentPage;
        private int myTotalResultCount;
        private int myTotalPages;
        private bool myAreButtonsScaled = false; // Buttons should scale only once

        private Panel myVisualizerPanelSaved;
        private CustomEventHandlerDelegate myCustomEventHandler;
        private CustomInternalDataEventHandlerDelegate myCustomInternalDataEventHandler;

        public Dictionary< string, List< object > > UserFields
        {
            get { return myUserFields; }
            set { myUserFields = value; }
        }

        public VScrollBar ScrollBar
        {
            get { return myScrollBar; }
            // Hooks ValueChanged so scrolling repaints, and sets a small step of one row, at least
            // 1 pixel.
            set 
            { 
                myScrollBar = value;
                if (myScrollBar != null)
                {
                    myScrollBar.ValueChanged += new EventHandler(ScrollBarValueChanged);
                    myScrollBar.SmallChange   = Math.Max(myDefaultDataSize.Height, 1);
                }
            }
        }

        public IList DataSource
        {
            get { return myDataSource; }
            set 
            {
                myDataSource = value;
                // Called before the focus reset so Maximum already reflects the new row count when
                // the FocusedItem setter scrolls the focused row into view.
                SetupScrollBar();
                if (myDataSource != null && myDataSource.Count > 0)
                {
                    // Data load custom event
                    if (CustomEventHandler != null) CustomEventHandler(this, Name + EVENTSUFFIX_INTERNAL_DATA_LOAD);

                    // IndexOf gives -1 when the old focused item is not in the new list, so the
                    // first row gets focus.
                    if (FocusedIndex < 0) FocusedIndex = 0;
                    // Only the focused item's type is checked. Each template field that is not a
                    // property of that type gets an empty UserFields list, which SetDRCustomValue
                    // can later fill by row index.
                    Type tItemType = myDataSource[FocusedIndex].GetType();
                    foreach (BXDataRepeaterValueElement dre in myElements)
                        if (tItemType.GetProperty(dre.DataField) == null && !UserFields.Keys.Contains(dre.DataField))
                            UserFields.Add(dre.DataField, new List<object>());
                }
                Invalidate();
                // Runs after the focus reset so the Focused attribute in the XML marks the new
                // focused row.
                UpdateTextField();
                SetupScrollBar();
            }
        }

        public Panel Visualizer
        {
            get
            {
                return VisualizerPanelSaved;
            }
            set
            {
                VisualizerPanelSaved = value;
                // The template's size becomes the row size and its value elements become the
                // per-row renderers.
                ParseVisualizer(value);
                SetupScrollBar();
                Invalidate();
            }
        }

        public string ExposeCustomizationDataFields { get; set; }
        public EventHandler ExtraEvent { get; set; }

        /// <summary>
        /// Needs Visualizer to be set. A field already bound to a parsed element is skipped,
        /// otherwise the element is added to the template and the template is re-parsed so it is
        /// drawn in every row.
        /// </summary>
        public void AddCustomUserField(BXDataRepeaterValueElement element)
        {
            if (myElements.SingleOrDefault(t => t.DataField == element.DataField) != null) return;
            if (!UserFields.ContainsKey(element.DataField)) UserFields.Add(element.DataField, new List<object>());
            Visualizer.Controls.Add(element);
            ParseVisualizer(Visualizer);
        }



        [EditorBrowsable(EditorBrowsableState.Never)]
        public object FocusedItem
        {
            get { return myFocusedItem; }
            set
            {
                // Setting the same item again raises no events. Otherwise the previous item is
                // kept, the new one is scrolled into view and repainted, and both FocusedChanged
                // and the custom focus event fire.
                if (value != myFocusedItem)
                {
                    myLastFocusedItem = myFocusedItem;
                    myFocusedItem = value;
                    CheckFocusedVisibility();
                    Invalidate();
                    if (FocusedChanged != null) FocusedChanged(this, new EventArgs());
                    if (CustomEventHandler != null) CustomEventHandler(this, Name + EVENTSUFFIX_FOCUSED_CHANGED);
                }
            }
        }

        public int FocusedIndex
        {
            get { return DataSource != null ? DataSource.IndexOf(FocusedItem) : - 1; }
            // Any index outside the list, or a null DataSource, clears the focus.
            set { FocusedItem = DataSource == null || value < 0 || value >= DataSource.Count ? null : DataSource[value]; }
        }
        
        public event EventHandler FocusedChanged;



        public BXDataRepeater()
        {
            myUserFields     = new Dictionary< string, List< object > >();
            myItemsOnScreen  = new List< KeyValuePair< object, Rectangle > >();
            // Row size used until a Visualizer template supplies its own size.
            myDefaultDataSize = new Size(100, 22);
            myElements       = new List< BXDataRepeaterValueElement >();

            Color myButtonColor = Color.FromArgb(150,150,150);
            myFirstButton = new BXButton (myButtonColor, ControlDefaults.ButtonForeColor) { Name = "ButtonFirst", Size = new Size(ButtonWidth, ButtonHeight), TabStop = false, Parent = this};
            myPrevButton  = new BXButton (myButtonColor, ControlDefaults.ButtonForeColor) { Name = "ButtonPrev",  Size = new Size(ButtonWidth, ButtonHeight), TabStop = false, Parent = this};
            myNextButton  = new BXButton (myButtonColor, ControlDefaults.ButtonForeColor) { Name = "ButtonNext",  Size = new Size(ButtonWidth, ButtonHeight), TabStop = false, Parent = this};
            myLastButton  = new BXButton (myButtonColor, ControlDefaults.ButtonForeColor) { Name = "ButtonLast",  Size = new Size(ButtonWidth, ButtonHeight), TabStop = false, Parent = this};
            myPagingInfo  = new Label () { Name = "PagingInfoLabel", TextAlign = ContentAlignment.MiddleCenter, Parent = this};
            // Sets the button captions, fonts and click handlers once, before the designer
            // defaults are applied.
            SetPagingButtons();
            InitializeComponent();
        }

        public void ResetPaging()
        {
            // The label text is not refreshed here; it changes on the next TotalPages assignment.
            myCurrentPage = 0;
            myTotalPages = 0;
            SetPagingInfoVisibility();
        }

        private void SetPagingButtons()
        {
            myFirstButton.TranslateText = myPrevButton.TranslateText = myNextButton.TranslateText = myLastButton.TranslateText = false;
            myPagingInfo.Font = myFirstButton.Font = myPrevButton.Font = myNextButton.Font = myLastButton.Font = new Font (myFirstButton.Font.Name, 7, myFirstButton.Font.Style);
            myFirstButton.Text = "|<";
            myPrevButton.Text  = "<" ;
            myNextButton.Text  = ">" ;
            myLastButton.Text  = ">|";

            // Each handler changes myCurrentPage before raising ReloadEvent, so the handler can
            // read CurrentPage for the page to load. Next stops on the last page: with 5 pages,
            // page 3 moves to 4, and page 4 returns because 4 > 3.
            myFirstButton.Click += delegate (object sender, EventArgs e) { if (myCurrentPage == 0)            return; myCurrentPage = 0;                OnReload(); };
            myPrevButton.Click  += delegate (object sender, EventArgs e) { if (myCurrentPage < 1)            return; myCurrentPage--;                  OnReload(); };
            myNextButton.Click  += delegate (object sender, EventArgs e) { if (myCurrentPage > myTotalPages - 2) return; myCurrentPage++;              OnReload(); };
            myLastButton.Click  += delegate (object sender, EventArgs e) { if (myCurrentPage  == myTotalPages - 1) return; myCurrentPage = myTotalPages - 1; OnReload(); };
        }

        private void OnReload()
        {
            if (ReloadEvent != null) ReloadEvent(this, EventArgs.Empty);
        }

        private void SetPagingInfoVisibility()
        {
            // First and Previous appear past the first page, Next and Last before the last one.
            // With one page or fewer, pivis hides every button and the label.
            bool cfvis = myCurrentPage > 0,             pvis = myCurrentPage > 0;
            bool nvis = myCurrentPage < myTotalPages - 1, lvis = myCurrentPage < myTotalPages - 1;
            bool pivis = myTotalPages > 1;

            myFirstButton.Visible = (cfvis && pivis);
            myPrevButton.Visible = (pvis && pivis);
            myNextButton.Visible = (nvis && pivis);
            myLastButton.Visible = (lvis && pivis);
            myPagingInfo.Visible = pivis;
        }

        


#region Paint routine

        protected override void OnPaint(PaintEventArgs pe)
        {
            myItemsOnScreen.Clear();
            using (var pen = new Pen(Color.Black)) pe.Graphics.DrawRectangle(pen, new Rectangle (0, 0, Width - 1, Height - 1));
            // Clips row drawing to the inside of the border. The border is drawn again after the
            // background fill below.
            pe.Graphics.Clip = new Region(new Rectangle (1, 1, Width - 2, Height - 2));

            // Rows start at minus the scroll value. With 22-pixel rows and a scroll value of 30,
            // row 0 spans -30 to -8 and is skipped, and row 1 at -8 is drawn partly cut off.
            int dy = ScrollBar != null ? -ScrollBar.Value : 0;
            if (DataSource != null)
            {
                var data = from object line in DataSource select line;
                for (int i = 0; i < data.Count(); i++)
                {
                    if (dy < Size.Height && dy + myDefaultDataSize.Height > 0)
                    {
                        myItemsOnScreen.Add(new KeyValuePair<object, Rectangle>(DataSource[i], DrawItem(pe.Graphics, DataSource[i], 1, dy + 1, i)));
                    }
                    dy += myDefaultDataSize.Height;
                }

                // The paging band sits just below the last row, which is why SetupScrollBar adds
                // PagingInfoHeight to the scroll range.
                Rectangle rect = new Rectangle(1, dy + 2 , Width - 2, PagingInfoHeight); 
                using (var brush = new SolidBrush(ControlDefaults.DataRepeaterElement)) pe.Graphics.FillRectangle(brush, rect);
                using (var brush = new SolidBrush(ForeColor)) using (var format = new StringFormat() { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                        pe.Graphics.DrawString(string.Empty, Font, brush, rect, format);
                dy += PagingInfoHeight;
            }

            // Fills any space left below the content with the element background.
            if (dy <= Height) using (var brush = new SolidBrush(ControlDefaults.DataRepeaterElement)) { pe.Graphics.FillRectangle(brush, 1, dy, Width - 2, Height - dy); }
            using (var pen = new Pen(Color.Black)) pe.Graphics.DrawRectangle(pen, new Rectangle(0, 0, Width - 1, Height - 1));

            // The button sizes are scaled by the DPI factors, and a factor of 0 counts as 1. At
            // factor 1 and a width of 240, the buttons start at x = 3, 29, 188 and 214, all 16
            // pixels above the bottom edge.
            int dpiY   = (int)(14 * (MainForm.DPIFactorY != 0 ? MainForm.DPIFactorY : 1));
            int dpiX   = (int)(23 * (MainForm.DPIFactorX != 0 ? MainForm.DPIFactorX : 1));
            int dpiMin = (int)(3  * ((MainForm.DPIFactorX == 0 || MainForm.DPIFactorY == 0) ? 1 : Math.Min(MainForm.DPIFactorX, MainForm.DPIFactorY)));
            myFirstButton.Location = new Point((int)dpiMin, (int)(Height - dpiY - 2));
            ScaleButton(myFirstButton);
            myPrevButton.Location = new Point((int)(2*dpiMin + dpiX), (int)(Height - dpiY - 2));
            ScaleButton(myPrevButton);
            myNextButton.Location = new Point((int)(Width - 2*(dpiX + dpiMin)), (int)(Height - dpiY - 2));
            ScaleButton(myNextButton);
            myLastButton.Location = new Point((int)(Width - (dpiX + dpiMin)), (int)(Height - dpiY - 2));
            ScaleButton(myLastButton);
            
            myPagingInfo.Size = new Size(Width - 2, (int)dpiY + 1);
            myPagingInfo.Location = new Point(1, (int)(Height - dpiY - 2));

            // The label font is scaled only before the first paint. The flag set on the next line
            // also stops ScaleButton, so the DPI scaling is not compounded on later repaints.
            if (!myAreButtonsScaled && MainForm.DPIFactorFont != 0) myPagingInfo.Font = new Font(myPagingInfo.Font.Name, myPagingInfo.Font.Size * (float)MainForm.DPIFactorFont, myPagingInfo.Font.Style);
            myAreButtonsScaled = true;

            SetPagingInfoVisibility();
        }

        private void ScaleButton(Button button)
        {
            if (!myAreButtonsScaled)
            {
                if (MainForm.DPIFactorX    != 0) button.Width   = (int)(button.Width * (float)MainForm.DPIFactorX);
                if (MainForm.DPIFactorY    != 0) button.Height  = (int)(button.Height * (float)MainForm.DPIFactorY);
                if (MainForm.DPIFactorFont != 0) button.Font    = new Font(button.Font.Name, button.Font.Size * (float)MainForm.DPIFactorFont, button.Font.Style);
            }
        }

        private Rectangle DrawItem(Graphics g, object o, int left, int top, int index)
        {
            // The returned rectangle is the full row and is what mouse clicks are tested against.
            Rectangle res = new Rectangle(left, top, Width - 2, myDefaultDataSize.Height);
            using (var brush = new SolidBrush(o == FocusedItem ? ControlDefaults.DataRepeaterFocusedElement : ControlDefaults.DataRepeaterElement))
                g.FillRectangle(brush, res);

            using (var pen = new Pen(Color.FromArgb(182, 185, 186)))
                g.DrawLine(pen, 8, top + myDefaultDataSize.Height - 1, Width - 8, top + myDefaultDataSize.Height - 1);

            // Extra width compared with the template. A 100-pixel template in a 240-pixel control
            // gives 142.
            int elemDX = Width + 2 - myDefaultDataSize.Width;

            foreach (BXDataRepeaterValueElement del in myElements)
            {
                Rectangle r;
                // Percent layout values are taken from the control width horizontally and from the
                // row height vertically, using integer division. For example, LeftPercent 50 at a
                // width of 240 gives 120.
                if (del.LayoutData == null)
                    r = new Rectangle(left + del.Left, top + del.Top, del.Width, del.Height);
                else
                    r = new Rectangle(left + (!del.LayoutData.LeftPercent.HasValue ? del.Left : (Width * del.LayoutData.LeftPercent.Value / 100)), 
                                      top  + (!del.LayoutData.TopPercent.HasValue ? del.Top : (myDefaultDataSize.Height * del.LayoutData.TopPercent.Value / 100)),
                                      !del.LayoutData.WidthPercent.HasValue ? del.Width : (Width * del.LayoutData.WidthPercent.Value / 100),
                                      !del.LayoutData.HeightPercent.HasValue ? del.Height : (myDefaultDataSize.Height * del.LayoutData.HeightPercent.Value / 100));

                
                // Anchored left and right, the element stretches by elemDX. Anchored only right,
                // it shifts by elemDX and keeps its right margin.
                if ((del.Anchor & AnchorStyles.Left) != 0)
                {
                    if ((del.Anchor & AnchorStyles.Right) != 0) r.Width  += elemDX;
                }
                else
                {
                    if ((del.Anchor & AnchorStyles.Right) != 0) r.Offset(elemDX, 0);
                }
                
                //get property of class
                PropertyInfo prop = o.GetType().GetProperty(del.DataField);
                // A real property of the item wins. Otherwise the UserFields list is read at this
                // row's index. If neither exists, or the list is too short, the element is not
                // drawn for this row.
                if (prop != null)
                {
                    if (del.ValueType == Types.Image) del.RenderImage(g, r, o.GetType().GetProperty(del.DataField).GetValue(o, null));
                    else del.Render(g, r, Utility.ToUIString(o.GetType().GetProperty(del.DataField).GetValue(o, null), del.ValueType, del.UoMAlignment, del.UoM));
                }
                // if field NOT in class ==> look for user value
                else if (UserFields.Keys.Contains(del.DataField) && UserFields[del.DataField].Count > index)
                {
                    if (del.ValueType == Types.Image) del.RenderImage(g, r, UserFields[del.DataField][index]);
                    else del.Render(g, r, Utility.ToUIString(UserFields[del.DataField][index], del.ValueType, del.UoMAlignment, del.UoM));
                }
                

                
            }
            return res;
        }

    #endregion

        public Panel VisualizerPanelSaved { get => myVisualizerPanelSaved; set => myVisualizerPanelSaved = value; }

        private void ParseVisualizer(Panel panel)
        {
            // Row height and width come from the template panel. Only direct children that are
            // value elements are kept; nested controls are ignored.
            myDefaultDataSize = panel.Size;
            myElements.Clear();
            foreach (Control c in panel.Controls)
            {
                if ( c is BXDataRepeaterValueElement )
                {
                    myElements.Add(c as BXDataRepeaterValueElement);
                }
            }
        }

        private void SetupScrollBar()
        {
            if (ScrollBar == null) return;
            // The scroll bar is placed in the parent's coordinates, flush against this control's
            // right edge and matching its height.
            ScrollBar.Left = Right;
            ScrollBar.Top  = Top;
            ScrollBar.Height = Height;
            if (DataSource != null) 
            { 
                // Range covers every row plus the paging band. Ten 22-pixel rows give 237.
                // LargeChange equals the visible height, so one page step moves a full screen.
                ScrollBar.Maximum = Math.Max(0, myDefaultDataSize.Height * DataSource.Count) + PagingInfoHeight;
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

        protected override void OnMouseDown(MouseEventArgs e)
        {
            try
            {
                base.OnMouseDown(e);
                // Takes focus first so keyboard handling and the focused-item colour apply.
                if (!Focused) Focus();
                Point pt = new Point(e.X, e.Y);
                foreach (KeyValuePair<object, Rectangle> kvp in myItemsOnScreen)
                {
                    if (kvp.Value.Contains(pt))
                    {
                        FocusedItem = kvp.Key;
                        break;
                    }
                }
                // A press in the rightmost tenth of the control also raises ExtraEvent, for
                // example x > 216 at a width of 240, whether or not a row was hit.
                if (pt.X > Width * 0.9 && ExtraEvent != null)
                {
                    ExtraEvent(this, e);
                }
            }
            catch (ObjectDisposedException) { }
        }

        /// <summary>
        /// Moves the focus by a relative amount and clamps it to the list. From index -1 with +1
        /// this gives 0, and past the end it stays on the last row.
        /// </summary>
        private void FocusOnIndexBy(int delta)
        {
            if (DataSource == null || DataSource.Count == 0) return;
            int idx = FocusedIndex + delta;
            if (idx < 0) idx = 0;
            if (idx > DataSource.Count - 1) idx = DataSource.Count - 1;
            FocusedIndex = idx;
        }

        protected void CheckFocusedVisibility()
        {
            // the focus should be visible IN THE VIEW
            if (DataSource == null || ScrollBar == null || FocusedItem == null) return;
            if (!IsFocusedItemVisible())
            {
                // Scrolling up puts the row at the top of the view. When the row lies below the
                // view, the bottom of the row is aligned with the bottom of the view instead. With
                // 22-pixel rows, a height of 100 and index 6, that gives 132 - 100 - 2 + 22 = 52.
                int targetScrollVal = FocusedIndex * myDefaultDataSize.Height;
                if (ScrollBar.Value < targetScrollVal) targetScrollVal = targetScrollVal - Height - 2 + myDefaultDataSize.Height;
                // A target outside the scroll range, such as a negative value near the top, leaves
                // the scroll position unchanged.
                if (targetScrollVal > ScrollBar.Maximum || targetScrollVal < ScrollBar.Minimum) return;
                ScrollBar.Value = targetScrollVal;
            }
        }

        private bool IsFocusedItemVisible()
        {
            // The row counts as visible only if it fits completely between the top of the view and
            // the bottom edge minus one row height.
            int fy = FocusedIndex * myDefaultDataSize.Height - ScrollBar.Value;
            if (fy >= 0 && fy <= Height - myDefaultDataSize.Height) return true;
                                                               else return false;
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
        /// Raises the external screen-load event through CustomEventHandler using the Name-based
        /// event name.
        /// </summary>
        public void CustomEvent_ExternalScreenLoad(IMScreenCustomizationServices targetScreen)
        {
            if (CustomEventHandler != null) CustomEventHandler(this, Name + EVENTSUFFIX_EXTERNAL_SCREEN_LOAD);
        }

        public CustomEventHandlerDelegate CustomEventHandler { get => myCustomEventHandler; set => myCustomEventHandler = value; }

        public CustomInternalDataEventHandlerDelegate CustomInternalDataEventHandler { get => myCustomInternalDataEventHandler; set => myCustomInternalDataEventHandler = value; }

        public List<string> ListCustomEvents()
        {
            return new List<string>() { Name + EVENTSUFFIX_EXTERNAL_SCREEN_LOAD,
                                        Name + EVENTSUFFIX_INTERNAL_DATA_LOAD,
                                        Name + EVENTSUFFIX_FOCUSED_CHANGED
                                      };
        }




        /// <summary>
        /// Keys such as "Grid.Price" are cut after the first dot to "Price". Each list entry idx is
        /// written to that property of row idx, or into the existing UserFields list, which is
        /// padded with nulls up to idx. Entries past the row count are dropped, and names that are
        /// neither a property nor a user field are ignored.
        /// </summary>
        internal static void SetDRCustomValue(object value, IList dataSource, Dictionary<string, List<object>> UserFields)
        {
            if (!(value is Dictionary<string, List<object>>)) return;

            var map = (Dictionary<string, List<object>>)value;
            foreach (string fname in map.Keys)
            {
                if (map[fname] == null) continue;
                string identifier = fname.Contains(".") ? fname.Substring(fname.IndexOf(".") + 1) : fname;

                for (int idx = 0; idx < map[fname].Count; idx++)
                {
                    if (idx >= dataSource.Count) break;
                    var fValue = map[fname][idx];
                    var classElem = dataSource[idx];
                    var classProp = classElem.GetType().GetProperty(identifier);
                    if (classProp != null) classProp.SetValue(classElem, fValue, null);
                    else if (UserFields.Keys.Contains(identifier))
                    {
                        while (UserFields[identifier].Count <= idx) UserFields[identifier].Add(null);
                        UserFields[identifier][idx] = fValue;
                    }
                }
            }
        }

        /// <summary>
        /// Returns "Name.Field" with every row's value and "Name.SelectedField" with the values of
        /// the selected rows, plus "Name.SelectedIndexes". For example, Grid with Price, 3 rows and
        /// selection [1] gives Grid.Price=[p0,p1,p2], Grid.SelectedPrice=[p1] and
        /// Grid.SelectedIndexes=[1].
        /// </summary>
        internal static object GetDRCustomValue(IList drElements, IList dataSource, string customFieldName, string exposeCustomizationDataFields, List<int> selectedIndexes, Dictionary<string, List<object>> userFields)
        {
            if (drElements == null) return null;
            var drvElems    = new List<string>();
            var customNames = new List<string>();
            // Splitting on both comma and space turns "A, B" into "A", "" and "B". The empty
            // entries are skipped below.
            if (!string.IsNullOrEmpty(exposeCustomizationDataFields))    customNames = exposeCustomizationDataFields.Split(new char[] { ',', ' ' }).ToList();

            foreach (BXDataRepeaterValueElement bxdrve in drElements)
            {
                if (!string.IsNullOrEmpty(bxdrve.DataField) && bxdrve.DataField != INTERNAL_CUSTOM_DATA_FIELD)
                {
                    if (!drvElems.Contains(bxdrve.DataField)) drvElems.Add(bxdrve.DataField);
                }
            }

            if (selectedIndexes == null) selectedIndexes = new List<int>();
            var res = new Dictionary<string, List<object>>();
            // With no rows, every field and exposed name is returned with a null value so the
            // expected keys are still present, and no SelectedIndexes key is added.
            if (dataSource == null || dataSource.Count == 0)
            {
                // drElements contains the expect values
                foreach (string customFieldItem in customNames)
                {
                    if (!string.IsNullOrEmpty(customFieldItem)) if (!drvElems.Contains(customFieldItem)) drvElems.Add(customFieldItem);
                }

                foreach (var identifier in drvElems)
                {
                    var elemName = customFieldName + "." + identifier;
                    res.Add(elemName, null);
                }
                return res;
            }

            foreach (string customFieldItem in customNames)
            {
                if (string.IsNullOrEmpty(customFieldItem)) continue;
                var classElem = dataSource[0];
                // When rows exist, an exposed name is added only if the first row's type has that
                // property.
                if (classElem.GetType().GetProperty(customFieldItem) != null) if (!drvElems.Contains(customFieldItem)) drvElems.Add(customFieldItem);
            }

            foreach (var identifier in drvElems)
            {
                var elemName     = customFieldName + "." + identifier;
                var selElemName  = customFieldName + ".Selected" + identifier;
                                      res.Add(elemName,    new List<object>());
                                      res.Add(selElemName, new List<object>());
                for (int idx = 0; idx < dataSource.Count; idx++)
                {
                    PropertyInfo cls  = dataSource[idx].GetType().GetProperty(identifier);
                    // Same lookup order as drawing: the property first, then the UserFields value
                    // at the same row index, otherwise null.
                    object value      =  cls != null ? 
                                                       cls.GetValue(dataSource[idx], null) : 
                                        userFields.Keys.Contains(identifier) ?
                                                                                  userFields[identifier].Count > idx ? userFields[identifier][idx] : null :
                                                                                  null;
                    res[elemName].Add(value);
                    if (selectedIndexes.Contains(idx)) res[selElemName].Add(value);
                }
            }
            res[customFieldName + ".SelectedIndexes"] = selectedIndexes.Cast<object>().ToList(); 
            return res;

        }
        public object GetCustomValue() { return CustomValue; }

        private object CustomValue
        {
            // The focused row is the only selection. With nothing focused this passes -1, which
            // gives empty Selected lists and SelectedIndexes [-1].
            get { return GetDRCustomValue(myElements, DataSource, CustomFieldName, ExposeCustomizationDataFields, new List<int>() { FocusedIndex }, UserFields); }
            set { SetDRCustomValue(value, DataSource, UserFields); }
        }

        /// <summary>
        /// Prefix of every key in the custom-value dictionary.
        /// </summary>
        public string CustomFieldName { get { return Name; } }

        public void SetCustomValue(object val) { CustomValue = val; }
        public void ControlValidated() { }
        public void CustomClick() { }

        private void UpdateTextField()
        {
            if (DataSource == null) Text = "";
            else
            {
                // Serializes the list with its runtime type, then re-parses the XML to tag each
                // item element.
                XmlSerializer formatter = new XmlSerializer(DataSource.GetType());
                XmlWriterSettings xmlsettings = new XmlWriterSettings() { Encoding = Encoding.Unicode, Indent = true };
                StringBuilder sb = new StringBuilder();
                XmlWriter writer = XmlWriter.Create(sb, xmlsettings);
                formatter.Serialize(writer, DataSource);
                writer.Close();
                Text = sb.ToString();

                XmlDocument xdoc = new XmlDocument();
                xdoc.LoadXml(sb.ToString());
                int i = 0;
                var selectedIndexes = new List<int>();
                   
                // ChildNodes[0] is the XML declaration written by XmlWriter, so index 1 is the
                // root element whose children are the items in list order.
                foreach (XmlNode node in xdoc.ChildNodes[1].ChildNodes)
                {
                    XmlAttribute focusedAtt = xdoc.CreateAttribute("Focused");
                    // Marks only the element whose position equals FocusedIndex.
                    focusedAtt.Value = i == FocusedIndex ? "true" : "false";
                    node.Attributes.Append(focusedAtt);

                    XmlAttribute selectedAtt = xdoc.CreateAttribute(SELECTEDFIELD_PREFIX);
                    selectedAtt.Value = selectedIndexes.Contains(i) ? "true" : "false";
                    node.Attributes.Append(selectedAtt);

                    i++;
                }
                StringWriter sw = new StringWriter();
                XmlTextWriter textWriter = new XmlTextWriter(sw);
                textWriter.Formatting = Formatting.Indented;
                xdoc.WriteTo(textWriter);
                Text = sw.ToString();
            }
        }

        public bool? CustomReadonly { set { } }

        public bool? CustomVisible { set { } }

        public string CustomLabel { set { } }

        public void SetCustomVisibility() { }

        /// <summary>
        /// Same text as the literals used for the "Selected" keys in GetDRCustomValue.
        /// </summary>
        public const string SELECTEDIDX_SUFFIX   = "SelectedIndexes";
        public const string SELECTEDFIELD_PREFIX = "Selected";

        #region IRemoteList members
        /// <summary>
        /// Requires DataSource to be set.
        /// </summary>
        public int RowCount { get { return DataSource.Count; } }

        public object GetFieldData(int row, string columnID)
        {
            // Looks up the property on the first row's type, so all rows must share it and the
            // list must not be empty.
            return DataSource[0].GetType().GetProperty(columnID).GetValue(DataSource[row], null);
        }

        public bool ColumnExists(string columnID)
        {
            // Also checks only the first row, so an empty list throws instead of returning false.
            return (DataSource[0].GetType().GetProperty(columnID) != null);
        }
        #endregion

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
            this.SuspendLayout();
            // 
            // BXDataRepeater
            // 
            this.BackColor = Color.FromArgb(231, 231, 231);
            this.ForeColor = Color.Black;
            this.ResumeLayout(false);

        }
        #endregion
    }
}
