/*
 * Provides the common base for the client's screens: it scales controls to the main form's DPI
 * factors, swaps fonts when Translator.IsHackedChinese is set, and applies a page customization
 * that adds, hides, relabels and positions fields and raises named events. OnInitialize must come
 * first, because nearly every member reads MainForm. Customization then runs in two passes of
 * SetupCustomFieldsOnScreen: SetupCustomization creates the controls and records them in
 * CustomFields, and OnMainFormInitializeEvent positions them and moves the data repeater to fit.
 * The Remote_ and Customization_ methods find controls by walking the tree with
 * GetControlsRecursive and matching names, and a null myCustomizationEvents marks an uncustomized
 * screen.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using AppLogicBaseCustomization;
using System.Windows.Forms;
using BXMobileClientFrameworkWM6.Controls;
using BXMobileClientFrameworkWM6.Utilities;
using System.Reflection;
using BXMobileTester;
using System.Drawing;
using BXMobileClientFramework.Controls;
using System.Linq;
using BXMobileClientFramework.Utilities;
using BxServiceCommon.Data;
using ScanControls.Controls;
using BXMobileClientFramework.UI;

namespace BXMobileClientFrameworkWM6.UI
{
    public partial class ScreenBase : UserControl, IMScreenCustomizationServices
    {
        /// <summary>
        /// Font family that OnInitialize puts on every control of this screen, and of the main
        /// form, when Translator.IsHackedChinese is set; size and style are kept.
        /// </summary>
        public const string CHINESE_FONT_NAME = "SimSun";

        /// <summary>
        /// Event suffixes. SetupCustomEvents joins them to "MobileProgramID_PageID_" for the
        /// registered event list, while the raise methods below pass them bare, together with the
        /// PageID, to Customization_Event.
        /// </summary>
        protected const string EVENT_LOAD = "Load";
        protected const string EVENT_KEYPREVIEW = "KeyPreview";
        protected const string EVENT_EXTERNALSCREENLOAD = "ExternalScreenLoad";
        protected const string EVENT_ACTIVATE = "Activate";
        protected const string EVENT_OKCLICKED = "OK_clicked";
        protected const string EVENT_OKCLICKED_AFTER = "OK_clicked_after";
        protected const string EVENT_OPTIONCLICKED = "Option_clicked";
        protected const string EVENT_OPTIONCLICKED_AFTER = "Option_clicked_after";

        /// <summary>
        /// Null until SetupCustomization runs; nearly every customization method checks it and does
        /// nothing, or returns true, when it is null, so it also serves as the "screen is
        /// customized" flag.
        /// </summary>
        protected IMScreenCustomizationEvents myCustomizationEvents;
        protected string myCustomPageID;
        protected List<string> myCustomEvents;
        protected PageCustomizationInfo myPageCustomizationInfo;
        /// <summary>
        /// Stored by Customization_Focus even when no control with that name exists.
        /// </summary>
        protected string screenItemIDToFocus;

        /// <summary>
        /// Set only in OnInitialize; while it is empty, that method also switches the main form's
        /// fonts, so the main form is changed once per screen instance.
        /// </summary>
        private string DefaultFontName { get; set; }

        private string myCaption;
        private bool myTranslateCaption;

        /// <summary>
        /// Affects only later Caption assignments, because the setter translates at assignment
        /// time; set this before Caption for it to apply.
        /// </summary>
        public bool TranslateCaption
        {
            get { return myTranslateCaption; }
            set { myTranslateCaption = value; }
        }

        //BFB-48: a login screen is the screen that allows to enter the environment parameters 
        // in this case we want to display an environment separately from the normal screen caption
        // in the wm6 area in the upper left corner
        // (some login screens don't have fields (for example ADS): they are customizable so we need to differentiate them)
        public bool IsLoginScreen { get; set; }

        /// <summary>
        /// Set by OnInitialize; the device helpers, rescaling and most actions below dereference
        /// it, so they must not run before that call.
        /// </summary>
        public MainForm MainForm { get; private set; }

        public string Caption
        {
            get
            {
                return myCaption;
            }
            set
            {
                // The stored text is already translated when the flag is on, so reading Caption
                // never calls the translator again.
                myCaption = myTranslateCaption ? Translator.GetTranslatedText(value) : value;
            }
        }

        private Control myFocusedControlOnActivate = null;
        public Control FocusedControlOnActivate
        {
            get
            {
                return myFocusedControlOnActivate;
            }
            set
            {
                myFocusedControlOnActivate = value;
            }
        }

        private Control myFocusedControlOnReactivate = null;
        public Control FocusedControlOnReactivate
        {
            get
            {
                return myFocusedControlOnReactivate;
            }
            // Only code inside this assembly can change the control focused on reactivation.
            internal set
            {
                myFocusedControlOnReactivate = value;
            }
        }

        #region device type / screen size helpers

        /// <summary>
        /// Base screens expose no option items and return null rather than an empty sequence, so
        /// callers must handle null.
        /// </summary>
        public virtual IEnumerable<OptionItem> Options
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// These read through MainForm, so using them before OnInitialize assigned it throws
        /// NullReferenceException.
        /// </summary>
        public bool IsWindowsDesktop
        {
            get { return MainForm.IsWindowsDesktop; }
        }
        public bool IsWindowsCE
        {
            get { return MainForm.IsWindowsCE; }
        }
        public bool IsWindowsMobile
        {
            get { return MainForm.IsWindowsMobile; }
        }

        #endregion

        #region fields for UI
        public ScreenBase()
        {
            InitializeComponent();
            // Translation is on by default, so a Caption set by a subclass after construction is
            // translated unless TranslateCaption is turned off first.
            myTranslateCaption = true;

        }

        protected string myOKCaption;
        // ok caption getter accessed by main form
        public virtual string OKCaption
        {
            get
            {
                // An unset caption falls back to MENU_OK_ID, "OK", the same text Remote_Click and
                // Customization_Click recognise as the OK item.
                return myOKCaption == null ? MENU_OK_ID : myOKCaption;
            }
            set
            {
                myOKCaption = value;
            }
        }

        private string myOptionsCaption;
        // options caption getter accessed by main form
        public virtual string OptionsCaption
        {
            get
            {
                // Falls back to "Options", which differs from MENU_OPTIONS_ID ("Option"), the item
                // ID used for remote option clicks.
                return myOptionsCaption == null ? "Options" : myOptionsCaption;
            }
            set
            {
                myOptionsCaption = value;
            }
        }

        public virtual bool OKEnabled
        {
            get { return true; }
        }

        public virtual bool OptionsEnabled
        {
            get { return true; }
        }

        /// <summary>
        /// Multiplies a control's font size by the main form's DPI font factor; text boxes use
        /// their own factor and panels keep their font. A non-panel called with recursive=true
        /// passes true down; a panel always visits its children but passes false, so under a panel
        /// only nested panels go deeper. Example: a panel holding a label and an inner panel
        /// rescales the label, then enters the inner panel and its direct children.
        /// </summary>
        private void RescaleControlFont(Control c,bool recursive)
        {
            /*
             Sony Ericsson SE PRO Product Development Platform 1.0: 320x320 px, does not have satin finish
             Honeywell Dolphin 6100 WEH: 320x320 px, has satin finish
             Honeywell Dolphin 7800 mobile: 640x480 px, has satin finish
             Le chameau LC3-100: 240x320 px, has satin finish*/
            try
            {
                // On a 320x320 screen where either factor is below 1, fonts of 7 points or less
                // are left alone: a 7pt font stays 7 instead of shrinking.
                if (MainForm.IsScreenSize(320, 320) && (MainForm.DPIFactorFontTextBox < 1 || MainForm.DPIFactorFont < 1) && c.Font.Size <= 7)
                {
                    // nothing
                }
                else
                {
                    if (c is TextBox) // others?
                        c.Font = new Font(c.Font.Name, c.Font.Size * (float)MainForm.DPIFactorFontTextBox, c.Font.Style);
                    else if (!(c is Panel))
                        c.Font = new Font(c.Font.Name, c.Font.Size * (float)MainForm.DPIFactorFont, c.Font.Style);
                }
            }
            catch // exception occurred when searching for an nonexisted font in GetFontByName (!!!)
            {

            }
            // The descent runs outside the try, so children are still visited when creating the
            // parent's new font failed.
            if ((recursive || c is Panel) && c.Controls != null)
            {
                foreach (Control d in c.Controls)
                    RescaleControlFont(d, !(c is Panel));
            }
        }

        /// <summary>
        /// Scales position and size of each control by DPIFactorX/DPIFactorY, truncating to int:
        /// Left 100 at factor 1.5 becomes 150, a width of 25 at 1.3 becomes 32. Fonts are rescaled
        /// only when rescaleLaterDR is non-null, that is on the pass started by RescaleIfNeeded,
        /// not on its later visualizer pass. Repeaters found anywhere scanned are collected into
        /// the two lists for RescaleIfNeeded to finish.
        /// </summary>
        private void RescaleControls(IEnumerable conts, List<BXDataRepeater> rescaleLaterDR, List<BXDataRepeaterMulti> rescaleLaterDRM)
        {
            foreach (Control c in conts)
            {
                // just for DR?
                if (rescaleLaterDR != null)
                    RescaleControlFont(c, false);

                c.Left = (int)(c.Left * MainForm.DPIFactorX);
                c.Top = (int)(c.Top * MainForm.DPIFactorY);
                c.Size = new System.Drawing.Size((int)(c.Size.Width * MainForm.DPIFactorX), (int)(c.Size.Height * MainForm.DPIFactorY));
                
                // Only rescale fully-constructed DRs
                if (c is BXDataRepeater && rescaleLaterDR != null)
                    rescaleLaterDR.Add(c as BXDataRepeater);
                else if (c is BXDataRepeaterMulti && rescaleLaterDRM != null)
                    rescaleLaterDRM.Add(c as BXDataRepeaterMulti);

                // On desktop full screen only this level is scaled: nested controls keep their
                // coordinates, and only repeaters collected at this level get their saved
                // visualizer scaled afterwards.
                if (c.Controls != null && c.Controls.Count > 0)
                {
                    if (!MainForm.IsDesktopFullScreen)
                        RescaleControls(c.Controls, rescaleLaterDR, rescaleLaterDRM);
                }
            }
        }

        /// <summary>
        /// Skips all work when DPIFactorX is 0, or when both factors are exactly 1 (&amp;&amp;
        /// binds tighter than ||); factors 1 and 1.5 still rescale.
        /// </summary>
        public void RescaleIfNeeded()
        {
            if (MainForm.DPIFactorX == 0 || MainForm.DPIFactorX == 1 && MainForm.DPIFactorY == 1) return;

            List<BXDataRepeater> drc = new List<BXDataRepeater>();
            List<BXDataRepeaterMulti> drmc = new List<BXDataRepeaterMulti>();
            // Repeaters are finished only after the whole tree is scaled: each gets its saved
            // visualizer panel assigned back to Visualizer, and on desktop full screen that
            // panel's controls are scaled first, positions only, since the null lists skip font
            // scaling.
            RescaleControls(this.Controls, drc, drmc);

            foreach (BXDataRepeater dr in drc)
            {
                if (MainForm.IsDesktopFullScreen)
                    RescaleControls(dr.VisualizerPanelSaved.Controls, null, null);

                dr.Visualizer = dr.VisualizerPanelSaved;
            }
            foreach (BXDataRepeaterMulti drm in drmc)
            {
                if (MainForm.IsDesktopFullScreen)
                    RescaleControls(drm.VisualizerPanelSaved.Controls, null, null);

                drm.Visualizer = drm.VisualizerPanelSaved;
            }
        }

        public void OnInitialize(MainForm mainForm)
        {
            // Must be assigned before RescaleIfNeeded, which reads the DPI factors from MainForm.
            this.MainForm = mainForm;
            RescaleIfNeeded();
            if (Translator.IsHackedChinese)
            {
                if (String.IsNullOrEmpty(DefaultFontName))
                {
                    DefaultFontName = MainForm.Font.Name;
                    ChangeFontsOnAllControlAndChildsIfNeeded(MainForm, CHINESE_FONT_NAME);
                }
                ChangeFontsOnAllControlAndChildsIfNeeded(this, CHINESE_FONT_NAME);
            }
        }

        /// <summary>
        /// Walks depth-first, parent before children; a control that rejects the font does not stop
        /// the walk, because ChangeControlFontIfNeeded catches NotSupportedException.
        /// </summary>
        private void ChangeFontsOnAllControlAndChildsIfNeeded(Control control, string fontName)
        {
            ChangeControlFontIfNeeded(control, fontName);

            foreach (Control childControl in control.Controls)
            {
                ChangeFontsOnAllControlAndChildsIfNeeded(childControl, fontName);
            }
        }

        private void ChangeControlFontIfNeeded(Control control, string fontName)
        {
            try
            {
                // NotSupportedException is only logged, with the control type, to the debug
                // output; other exceptions propagate to the caller.
                control.Font = new Font(fontName, control.Font.Size, control.Font.Style); //Set the language specific font for the control
            }
            catch (NotSupportedException)
            {
                System.Diagnostics.Debug.WriteLine(control.GetType().ToString());
            }
        }

        /// <summary>
        /// The base implementation throws, so every concrete screen must override it without
        /// calling base.
        /// </summary>
        public virtual void OnScreenLoad()
        {
            throw new Exception("OnScreenLoad not overrided: you should implement and call AppLogic.[ScreenName]_Load");
        }

        //NOTICE: this is now called in OnActivate / on form frame (main menu frame is not updated!)
        public virtual void OnScreenActivate()
        {
        }

        public virtual void OnScreenUnload()
        {
            // Also throws in the base; concrete screens must override unload without calling base.
            throw new Exception("OnScreenUnload not overrided: you should implement and call AppLogic.[ScreenName]_Unload");
        }

        public virtual void OnScreenDeactivate()
        {
        }

        // called on the parent screen when its external data screen (CustomExternalDataScreen) is activated
        public virtual void OnExternalScreenActivate(ScreenBase externalScreen)
        {
        }
        #endregion

        #region custom screens

        /// <summary>
        /// Starts as an empty dictionary; the setter can replace it with any instance, null
        /// included.
        /// </summary>
        protected Dictionary<string, object> myExternalScreenFields = new Dictionary<string, object>();
        /// <summary>
        /// Item ID of the last custom control clicked through Remote_Click or Customization_Click;
        /// OK and option clicks leave it unchanged.
        /// </summary>
        protected string myCustomClickedLast = null;
        /// <summary>
        /// Holds "Screen_FieldName" keys of repeater fields already expanded by
        /// SetExistingDRValueElement, so the expansion happens once per field even though
        /// SetupCustomFieldsOnScreen runs in two passes.
        /// </summary>
        private List<string> myDRValueElementsSet = new List<string>();

        // this is used in custom screens: an extra screen is opened above this one. we need to allow 
        // the getting/setting of values on the extra screen: we maintain an internal dictionary representing 
        // the fields of the extra screen: when the extra screen sets some values it will be contained 
        // in this dictionary: we need to pull the values into the screen as existing fields
        public Dictionary<string, object> ExternalScreenFields
        {
            get
            {
                return myExternalScreenFields;
            }
            set
            {
                myExternalScreenFields = value;
            }
        }

        #region remote interface methods (maybe implement in another object?)

        /// <summary>
        /// Refreshes the customization's protected-field values from the screen. Controls are
        /// matched by Control.Name against the ProtectedFields keys, but the stored value comes
        /// from the custom field whose CustomFieldName equals that name, or null if none does.
        /// </summary>
        public void UpdateProtectedFields()
        {
            if (myCustomizationEvents == null)
                return; // not on a custom screen

            foreach (Control c in GetControlsRecursive(this.Controls))
            {
                if (myCustomizationEvents.ProtectedFields.ContainsKey(c.Name))
                {
                    myCustomizationEvents.ProtectedFields[c.Name] = Customization_GetFieldValue(c.Name);
                }
            }
        }

        //BFB-265: it has to be called just before the screen is exited (when a screen is greyed out, its functions should not be called (for example the corresponding DataSchema of custom fields will not be found)
        internal bool OnOKClicked_Before()
        {
            // Raised with the customization's page ID; the customization's bool answer is returned
            // unchanged, and uncustomized screens return true.
            if (myCustomizationEvents != null)
                return myCustomizationEvents.Customization_Event(myPageCustomizationInfo.PageID, EVENT_OKCLICKED, this);
            else
                return true;
        }

        internal bool OnOKClicked_After()
        {
            // The Id check runs only after the null check succeeds, so the throwing base Id is
            // read only on customized screens, which must override it. The after-event is raised
            // only when Id equals the page ID; otherwise the result is true.
            if (myCustomizationEvents != null && this.Id == myPageCustomizationInfo.PageID)
                return myCustomizationEvents.Customization_Event(myPageCustomizationInfo.PageID, EVENT_OKCLICKED_AFTER, this);
            else
                return true;
        }

        public virtual void OnOKClicked()
        {

        }

        internal bool OnOptionClicked_Before(int id)
        {
            // The option id parameter is not forwarded; the event carries only the page ID and
            // this screen.
            if (myCustomizationEvents != null)
                return myCustomizationEvents.Customization_Event(myPageCustomizationInfo.PageID, EVENT_OPTIONCLICKED, this);
            else
                return true;
        }

        internal bool OnOptionClicked_After(int id)
        {
            // No event is raised after an option click; callers always get true.
            return true;
        }

        public virtual void OnOptionClicked(int id)
        {

        }

        public void Close()
        {
            MainForm.GoBackOneScreen();
        }
        #endregion

        // custom screen fields: the ScreenBase doesn't know about the custom fields. the custom screen asks the servoces/mainform for the custom fields in its Screen_Load
        // it will call SetupCustomFieldsOnScreen that will create the controls and add them to a dictionary in the screen services: Customization_SetCustomFields which will perform the matching.
        // we need to keep a dictionary of the custom screen fields and their corresponding controls
        // we keep it in the screenservices (maybe in the screenbase)
        // all the customfield specific actions (Enable/Disable/set label...) need to be in ICustomControlField
        //GetField... from RBO RPLs need to be implemented in the custom controls (in ICustomControlField interface/custom controls)
        
        #region custom fields

        public Dictionary<Control, CustomScreenField> CustomFields
        {
            get; set;
        }

        public Dictionary<Control, CustomScreenField> CustomRepeaters
        {
            get; set;
        }

        public IMScreenCustomizationEvents CustomizationEvents
        {
            get
            {
                return myCustomizationEvents;
            }
        }

        public PageCustomizationInfo PageCustomizationInfo
        {
            get
            {
                return myPageCustomizationInfo;
            }
        }

        // IRlscreen methods: these are needed for the AL framework
        // ALForm screens get these in BRLibrary.RemoteClient_BXServices/RemoteClient_ScreenServices
        // customscreens: these are used for the whole graphic interface
        #region Remote

        /*
        
        Option_clicked
        Option_clicked_after
            event Option with parameter itemID in data object (Click item.ItemKind = KeyWord.LogicalName.OPTION)
            No GUI appears on Android
        
        OK_clicked
        OK_clicked_after
            event Option with parameter itemID in data object (Click item.ItemKind = KeyWord.LogicalName.EXECUTIONBUTTON)
            Effect on GUI: Click item.ItemKind = EXECUTIONBUTTON; CLICK ON SCREEN TITLE bar
        */

        // itemID: can be a custom field's name, or OK/Option
        public bool Remote_Click(string itemID, ClickType clickType, out string errorMessage)
        {
            // Answers a remote click by item ID. OK and Option go to the main form's menu
            // handlers; any other ID is looked up among custom controls in the tree. Returns false
            // with a message when the ID is unknown, or when a list click hits a text box without
            // an enabled CFL button.
            errorMessage = null;

            if (itemID == MENU_OK_ID)
            {
                // On Windows CE and on desktop outside test mode the double-OK protection flag is
                // set for the next screen before OK is processed, as in Customization_Click.
                if (MainForm.IsWindowsCE || MainForm.IsWindowsDesktopNoTest)
                    MainForm.EnableCEDoubleOKProtectionNextScreen = true;

                MainForm.MenuOK_Click(this, EventArgs.Empty);
                return true;
            }
            else if (itemID == MENU_OPTIONS_ID)
            {
                MainForm.MenuOptions_Click(this, new EventArgs());
                return true;
            }
            else
            {
                foreach (Control c in GetControlsRecursive(this.Controls))
                {
                    // Matches on Control.Name and the first match in tree order wins; a control
                    // with the right name that implements neither interface is skipped.
                    if (c.Name == itemID && (c is ICustomControlEvent || c is IRemoteTextBox)) // just custom fields
                    {
                        // Only a List click uses IRemoteTextBox; every other click type casts to
                        // ICustomControlEvent, so a matching control must implement that interface
                        // for those types.
                        if (c is IRemoteTextBox && clickType == ClickType.List)
                        {
                            if ((c as IRemoteTextBox).CFLButtonEnabled)
                            {
                                (c as IRemoteTextBox).PerformCFLClick();
                            }
                            else
                            {
                                errorMessage = string.Format("Click: ItemID {0} has no CFL button", itemID);
                                return false;
                            }
                        }
                        else
                        {
                            ICustomControlEvent customControlEvent = (ICustomControlEvent)c;
                            customControlEvent.CustomClick();
                        }

                        // Recorded only after a custom control was actually clicked.
                        myCustomClickedLast = itemID;
                        return true;
                    }
                }

                errorMessage = string.Format("Click: ItemID {0} not found", itemID);
                return false;
            }
        }

        // this is used on the screen when a custom button is clicked
        public void Customization_Click(string screenItemID)
        {
            /*
            Option_clicked
            Option_clicked_after
            event Option with parameter itemID in data object (Click item.ItemKind = KeyWord.LogicalName.OPTION)
            No GUI appears on Android
        
            OK_clicked
            OK_clicked_after
            event Option with parameter itemID in data object (Click item.ItemKind = KeyWord.LogicalName.EXECUTIONBUTTON)
            Effect on GUI: Click item.ItemKind = EXECUTIONBUTTON; CLICK ON SCREEN TITLE bar
            */

            if (screenItemID == MENU_OK_ID)
            {
                if (MainForm.IsWindowsCE || MainForm.IsWindowsDesktopNoTest)
                    MainForm.EnableCEDoubleOKProtectionNextScreen = true;

                MainForm.MenuOK_Click(this, EventArgs.Empty);
            }
            else if (screenItemID == MENU_OPTIONS_ID)
            {
                MainForm.MenuOptions_Click(this, new EventArgs());
            }
            else
            {
                // Unlike Remote_Click nothing is reported: an unknown ID is silently ignored and
                // only ICustomControlEvent controls can be clicked.
                foreach (Control c in GetControlsRecursive(this.Controls))
                {
                    if (c.Name == screenItemID && c is ICustomControlEvent)
                    {
                        ICustomControlEvent customControlEvent = (ICustomControlEvent)c;
                        customControlEvent.CustomClick();
                        myCustomClickedLast = screenItemID;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Item IDs of the menu OK and options entries, checked first by Remote_Click and
        /// Customization_Click.
        /// </summary>
        protected const string MENU_OK_ID = "OK";
        protected const string MENU_OPTIONS_ID = "Option";
        /// <summary>
        /// Pseudo item IDs wrapped in "#", answered directly by Remote_GetFieldValue from the
        /// screen or from Utility settings before any control is searched.
        /// </summary>
        protected const string REMOTE_OK_CAPTION = "#OKCaption#";
        protected const string REMOTE_OPTIONS_CAPTION = "#OptionsCaption#";
        protected const string REMOTE_SCREEN_ID = "#ScreenID#";
        protected const string REMOTE_LANGUAGE = "#Language#";
        protected const string REMOTE_DECIMALSEPARATOR = "#DecimalSeparator#";
        protected const string REMOTE_THOUSANDSEPARATOR = "#ThousandSeparator#";
        protected const string REMOTE_DATEFORMAT = "#DateFormat#";
        protected const string REMOTE_DATESEPARATOR = "#DateSeparator#";
        protected const string REMOTE_TIMEFORMAT = "#TimeFormat#";
        protected const string REMOTE_TIMESEPARATOR = "#TimeSeparator#";

        public void Customization_Focus(string screenItemID)
        {
            // Stored first, so the requested ID is kept even when no control matches; otherwise
            // the first control in tree order whose Control.Name matches gets focus.
            screenItemIDToFocus = screenItemID;

            foreach (Control c in GetControlsRecursive(this.Controls))
            {
                if (c.Name == screenItemID)
                {
                    c.Focus();
                    break;
                }
            }
        }

        /// <summary>
        /// Reads a value by item ID. Pseudo IDs are answered first, then custom fields are matched
        /// by CustomFieldName. For a list, row is 1-based and the column must exist; row 3 reads
        /// index 2 and a null row reads the focused row. Other fields return GetCustomValue and
        /// ignore row and column.
        /// </summary>
        public bool Remote_GetFieldValue(string itemID, string column, int? row, out object value, out string errorMessage)
        {
            errorMessage = null;
            value = null;

            switch (itemID)
            {
                case REMOTE_SCREEN_ID:
                    value = Name;
                    return true;
                case REMOTE_OK_CAPTION:
                    value = OKCaption;
                    return true;
                case REMOTE_OPTIONS_CAPTION:
                    value = OptionsCaption;
                    return true;
                // Language is reported as found, with a null value.
                case REMOTE_LANGUAGE:
                    return true;
                case REMOTE_DECIMALSEPARATOR:
                    value = Utility.DecimalSeparator;
                    return true;
                case REMOTE_THOUSANDSEPARATOR:
                    value = Utility.ThousandSeparator;
                    return true;
                case REMOTE_DATEFORMAT:
                    value = Utility.DateFormatString;
                    return true;
                case REMOTE_DATESEPARATOR:
                    value = Utility.DateSeparator;
                    return true;
                case REMOTE_TIMEFORMAT:
                    value = Utility.TimeFormatString;
                    return true;
                case REMOTE_TIMESEPARATOR:
                    value = Utility.TimeSeparator;
                    return true;
            }

            foreach (Control c in GetControlsRecursive(this.Controls))
            {
                if (c is ICustomControlField)
                {
                    ICustomControlField customControlField = c as ICustomControlField;

                    if (customControlField.CustomFieldName == itemID)
                    {
                        if (customControlField is IRemoteList)
                        {
                            IRemoteList customList = customControlField as IRemoteList;

                            // Row checks run only when a row is given: 0 or a negative row, and
                            // any row beyond RowCount, fail with a message.
                            if (row.HasValue)
                            {
                                if(row.Value <= 0)
                                {
                                    errorMessage = string.Format("GetField: Row must be greater than zero: {0}", row.Value);
                                    return false;
                                }
                                if (row.Value > customList.RowCount)
                                {
                                    errorMessage = string.Format("GetField: Row is greater than row count: {0} > {1}", row.Value, customList.RowCount);
                                    return false;
                                }
                            }

                            // The column is checked even when no row is given.
                            if (!customList.ColumnExists(column))
                            {
                                errorMessage = string.Format("GetField: Column not found: {0}", column);
                                return false;
                            }

                            // Converts the 1-based row to the list's 0-based index: row 1 reads
                            // index 0, while FocusedIndex is used as it is.
                            value = customList.GetFieldData(row.HasValue ? row.Value - 1 : customList.FocusedIndex, column);

                            return true;
                        }
                        else
                        {
                            value = customControlField.GetCustomValue();
                            return true;
                        }
                    }
                }
            }

            errorMessage = string.Format("GetField: ItemID {0} not found", itemID);
            return false;
        }

        // to (re)construct the customscreenfields
        public object Customization_GetFieldValue(string screenFieldname)
        {
            // Returns null when no field matches, so callers cannot tell "not found" from a field
            // holding null.
            foreach (Control c in GetControlsRecursive(this.Controls))
            {
                if (c is ICustomControlField)
                {
                    ICustomControlField customControlField = c as ICustomControlField;

                    if (customControlField.CustomFieldName == screenFieldname)
                    {
                        return customControlField.GetCustomValue();
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Collects every custom field value in tree order, keyed by CustomFieldName. A value that
        /// is an IDictionary is flattened into its own entries instead, and its keys must be
        /// strings. Dictionary.Add throws on a repeated key, for example when two fields produce
        /// the same name.
        /// </summary>
        public virtual Dictionary<string, object> Customization_GetFieldValues()
        {
            Dictionary<string, object> fieldValues = new Dictionary<string, object>();

            foreach (Control control in GetControlsRecursive(this.Controls))
            {
                if (control is ICustomControlField)
                {
                    ICustomControlField customControlField = control as ICustomControlField;
                    object value = customControlField.GetCustomValue();
                    if (value is IDictionary)
                    {
                        foreach (string key in ((IDictionary)value).Keys)
                        {
                            fieldValues.Add(key, ((IDictionary)value)[key]);
                        }
                    }
                    else
                    {
                        fieldValues.Add(customControlField.CustomFieldName, customControlField.GetCustomValue());
                    }
                }
            }

            return fieldValues;
        }

        /// <summary>
        /// Sets the first custom field whose CustomFieldName matches; unlike
        /// Customization_SetFieldValue it does not call ControlValidated afterwards, and it reports
        /// an unknown ID.
        /// </summary>
        public bool Remote_SetFieldValue(string itemID, object value, out string errorMessage)
        {
            errorMessage = null;

            foreach (Control c in GetControlsRecursive(this.Controls))
            {
                if (c is ICustomControlField)
                {
                    ICustomControlField customControlField = c as ICustomControlField;

                    if (customControlField.CustomFieldName == itemID)
                    {
                        customControlField.SetCustomValue(value);
                        return true;
                    }
                }
            }

            errorMessage = string.Format("SetField: ItemID {0} not found", itemID);
            return false;
        }

        /// <summary>
        /// Same lookup, but follows the set with ControlValidated, and silently does nothing when
        /// no field matches.
        /// </summary>
        public void Customization_SetFieldValue(string screenFieldname, object value)
        {
            foreach (Control c in GetControlsRecursive(this.Controls))
            {
                if (c is ICustomControlField)
                {
                    ICustomControlField customControlField = c as ICustomControlField;

                    if (customControlField.CustomFieldName == screenFieldname)
                    {
                        customControlField.SetCustomValue(value);
                        customControlField.ControlValidated();
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Moves a list's focus. With a row it focuses that 1-based row and ignores value and
        /// column. Without one it scans the column and focuses the count-th row matching value
        /// under compareType; count defaults to 1 and the direction to ascending.
        /// </summary>
        public bool Remote_LocateRow(string itemID, string column, int? row, object value, CompareType compareType, bool? isAscending, int? count, out string errorMessage)
        {
            errorMessage = null;

            if (count == null)
            {
                count = 1;
            }
            if (isAscending == null)
            {
                isAscending = true;
            }

            foreach (Control c in GetControlsRecursive(this.Controls))
            {
                if (c is IRemoteList)
                {
                    IRemoteList customList = c as IRemoteList;

                    if (customList.CustomFieldName == itemID)
                    {
                        if (row.HasValue)
                        {
                            if (row.Value <= 0)
                            {
                                errorMessage = string.Format("LocateRow: Row must be greater than zero: {0}", row.Value);
                                return false;
                            }
                            if (row.Value > customList.RowCount)
                            {
                                errorMessage = string.Format("LocateRow: Row is greater than row count: {0} > {1}", row.Value, customList.RowCount);
                                return false;
                            }

                            customList.FocusedIndex = row.Value - 1;
                            return true;
                        }
                        else
                        {
                            if (customList.ColumnExists(column))
                            {
                                for (int i = 0; i < customList.RowCount; i++)
                                {
                                    // Descending maps i onto rows from the end: with RowCount 5
                                    // the scan visits 4, 3, 2, 1, 0.
                                    int rowIndex = isAscending.Value ? i : customList.RowCount - i - 1;
                                    // The decrement runs only for matching rows, because of &&.
                                    // With count 2, descending, and matches at indices 3 and 1,
                                    // count drops to 1 at 3 and to 0 at 1, so index 1 is focused.
                                    // A count of 0 or less never reaches 0 here, so such a call
                                    // ends in the not-found error.
                                    if (Remote_CheckEquality(value, customList.GetFieldData(rowIndex, column), compareType) && --count == 0)
                                    {
                                        customList.FocusedIndex = rowIndex;
                                        return true;
                                    }
                                }
                            }
                            else
                            {
                                errorMessage = string.Format("LocateRow: Column not found: {0}", column);
                                return false;
                            }
                        }
                    }
                }
            }

            // Also reached when too few rows match, after any further lists have been tried; a
            // null row or column prints as empty.
            errorMessage = string.Format("LocateRow: Cell {0}, {1} not found", row.HasValue ? row.Value.ToString() : string.Empty, column != null ? column : string.Empty);
            return false;
        }

        /// <summary>
        /// Compares with remote on the left, so LessThan is true when remote sorts before client.
        /// Both null satisfy Equals, &gt;= and &lt;=; exactly one null satisfies only NotEquals.
        /// </summary>
        private bool Remote_CheckEquality(object remote, object client, CompareType compareType)
        {
            if (remote == null)
            {
                if (client == null)
                {
                    return compareType == CompareType.Equals || compareType == CompareType.GreaterThanOrEqualsTo || compareType == CompareType.LessThanOrEqualsTo;
                }
                else
                    return compareType == CompareType.NotEquals;
            }
            else
            {
                if (client == null)
                    return compareType == CompareType.NotEquals;

                // Each side is widened on its own: int becomes long and double becomes decimal.
                // Other type differences still fail the type check below.
                if (client is int) client = Convert.ToInt64(client);
                else if (client is double) client = Convert.ToDecimal(client);
                if (remote is int) remote = Convert.ToInt64(remote);
                else if (remote is double) remote = Convert.ToDecimal(remote);

                // Int 5 against long 5 passes, both being long, and compares equal; int against
                // double ends as long against decimal and throws here.
                if (client.GetType() != remote.GetType())
                    throw new Exception(string.Format("Not matching object types (client/remote): {0}, {1}", client.GetType().Name, remote.GetType().Name));

                IComparable remoteComp = remote as IComparable;
                switch (compareType)
                {
                    case CompareType.Equals:
                        return remoteComp.CompareTo(client) == 0;
                    case CompareType.NotEquals:
                        return remoteComp.CompareTo(client) != 0;
                    case CompareType.LessThan:
                        return remoteComp.CompareTo(client) < 0;
                    case CompareType.LessThanOrEqualsTo:
                        return remoteComp.CompareTo(client) <= 0;
                    case CompareType.GreaterThan:
                        return remoteComp.CompareTo(client) > 0;
                    case CompareType.GreaterThanOrEqualsTo:
                        return remoteComp.CompareTo(client) >= 0;
                }
                // Reached only for a CompareType value not handled by the switch.
                throw new Exception("Invalid Compare Type: " + compareType);
            }
        }

        /// <summary>
        /// Throws in the base; OnOKClicked_After reads it on customized screens, so those screens
        /// must override it.
        /// </summary>
        public virtual string Id
        {
            get
            {
                throw new Exception("Not implemented, must be overridden");
            }
        }

        #endregion

        #region customized screen

        /// <summary>
        /// First customization pass. Stores the info and events, starts a fresh CustomFields
        /// dictionary, creates the custom controls with first=true, then registers events after the
        /// controls exist so created controls get the handler too. OnMainFormInitializeEvent later
        /// runs the second pass, which looks up the controls created here by name.
        /// </summary>
        public void SetupCustomization(PageCustomizationInfo customInfo, IMScreenCustomizationEvents screenEvents)
        {
            myPageCustomizationInfo = customInfo;
            myCustomizationEvents = screenEvents;

            CustomFields = new Dictionary<Control, CustomScreenField>();

            SetupCustomFieldsOnScreen(customInfo, true);
            SetupCustomEvents();
        }

        // This function adds controls on the screen based on the customfields dictionary
        // first pass will traverse the custom fields and will add only the controls that should be added below the existing
        // second pass is optional it will add the controls that should be added inside the first control
        private void SetupCustomFieldsOnScreen(PageCustomizationInfo customInfo, bool first)
        {
            // With no custom fields both passes return here, though SetupCustomEvents still runs
            // afterwards.
            if (customInfo.CustomFields.Count == 0)
            {
                return; // not customized
            }

            // Any FieldName used more than once aborts with an exception naming it; entries
            // sharing a null or empty name are grouped too.
            var duplicates = from x in customInfo.CustomFields
                             group x by x.FieldName into g
                             where g.Count() > 1
                             from x in g
                             select x;
            if (duplicates.Count() > 0)
            {
                throw new Exception(duplicates.FirstOrDefault().FieldName + " was customized multiple times");
            }

            // lastBottom marks where the next added field goes: X starts at 3 and only moves left,
            // Y moves down to the lowest counted bottom. rightBound becomes the rightmost counted
            // edge and sets field widths.
            Point lastBottom = new Point(3, 3);
            int rightBound = 0;

            Control firstListablePanel = null;
            Dictionary<string, Control> controlsToDate = new Dictionary<string, Control>();
            List<string> hiddenFieldNames = new List<string>();
            // Snapshot of the tree before anything is added; controls created in this call are not
            // in it.
            List<Control> controlsOnForm = GetControlsRecursive(this.Controls);
            foreach (Control uc in controlsOnForm)
            {
                // Indexes the screen's own custom fields by CustomFieldName, leaving out controls
                // created by the customization (found by Name in CustomFields), so the second pass
                // sees only original fields. Two such controls with the same CustomFieldName make
                // Add throw.
                if (!(uc is ICustomControlField))
                    continue;
                if (CustomFields.Keys.FirstOrDefault(x => x.Name == uc.Name) != null)
                    continue;
                controlsToDate.Add((uc as ICustomControlField).CustomFieldName, uc);
            }

            foreach (Control uc in controlsOnForm)
            {
                if (!(uc is ICustomLayoutControl))
                    continue;
                // Layout data comes from a created field's own definition or, for an original
                // control, from the definition whose FieldName equals the control's Name.
                Control customControl = CustomFields.Keys.FirstOrDefault(x => x.Name == uc.Name);
                if (customControl != null)
                    (uc as ICustomLayoutControl).LayoutData = CustomLayoutData.importer.Translate(CustomFields[customControl].PositionData);
                else if (customInfo.CustomFields.FirstOrDefault(x => x.FieldName == uc.Name) != null)
                    (uc as ICustomLayoutControl).LayoutData = CustomLayoutData.importer.Translate(customInfo.CustomFields.First(x => x.FieldName == uc.Name).PositionData);
            }

            foreach (CustomScreenField fi in customInfo.CustomFields)
            {
                // Original fields the customization hides; they are left out of the bounds below
                // and their places are reused by new fields.
                if (!string.IsNullOrEmpty(fi.FieldName) && controlsToDate.ContainsKey(fi.FieldName) && !fi.Visible)
                    hiddenFieldNames.Add(fi.FieldName);
            }

            // .. if we have DR, put the fields under it otherwise after the listbox
            int repeaterVerticalStart = -1;
            foreach (Control ga in controlsOnForm)
            {
                // The last repeater in tree order wins; its top and height bound which controls
                // are counted below.
                if (ga.GetType().Name == "BXDataRepeater" || ga.GetType().Name == "BXDataRepeaterMulti")
                {
                    firstListablePanel = ga;
                    repeaterVerticalStart = ga.Top;
                }
            }

            // here we assume a solid square screen layout without floaters on the right
            // we search for the rightmost non-panel bx control and the lowest, do not count the controls we are going to add
            foreach (Control uc in controlsOnForm)
            {
                if (CustomFields.Keys.FirstOrDefault(x => x.Name == uc.Name) != null)
                    continue; // do not count already added fields

                // Counts controls whose type name starts with "BX" or is exactly "Panel",
                // excluding type names containing "Button", repeaters, created fields, hidden
                // originals, invisible controls and, when there is a repeater, controls whose top
                // lies below its bottom edge.
                if ((uc.GetType().Name.StartsWith("BX") || uc.GetType().Name == "Panel") && !uc.GetType().Name.Contains("Button")) 
                {
                    if (uc.GetType().Name.Contains("DataRepeater") || uc.Name.Contains("DataRepeater"))
                        continue;
                    bool firstTest = uc is ICustomControlField && hiddenFieldNames.Contains((uc as ICustomControlField).CustomFieldName);
                    if(!firstTest && uc.Visible && (repeaterVerticalStart == -1 || uc.Top <= repeaterVerticalStart + firstListablePanel.Height))
                    { 
                        Point loc = new Point(uc.Left, uc.Bottom);
                        if (loc.Y > lastBottom.Y)
                            lastBottom.Y = loc.Y;
                        // Panels can lower Y and widen rightBound but never move X.
                        if (!uc.GetType().Name.Equals("Panel"))
                            if (loc.X < lastBottom.X)
                                lastBottom.X = loc.X;
                        if (rightBound < uc.Left + uc.Width)
                            rightBound = uc.Left + uc.Width;
                    }
                }
            }

            List<Control> controlsAddedToDateBottom = new List<Control>();
            // Applies each definition to its original field. Visibility and read-only are only
            // ever switched to hidden and read-only, never back, and a label is replaced only when
            // non-empty. Hidden fields are queued so new fields can take their places.
            foreach (CustomScreenField fi in customInfo.CustomFields)
            {
                if (!string.IsNullOrEmpty(fi.FieldName) && controlsToDate.ContainsKey(fi.FieldName))
                {
                    Control uc = controlsToDate[fi.FieldName];
                    if (!fi.Visible)
                    {
                        (uc as ICustomControlField).CustomVisible = fi.Visible;
                        controlsAddedToDateBottom.Add(uc);
                    }
                    if (fi.ReadOnly)
                        (uc as ICustomControlField).CustomReadonly = fi.ReadOnly;
                    if (!string.IsNullOrEmpty(fi.Label))
                        (uc as ICustomControlField).CustomLabel = fi.Label;
                    // The exact type is compared, so subclasses of these two text boxes get no CFL
                    // setup.
                    if (fi.FieldType == "ChooseFromList" && 
                        (uc.GetType() == typeof(BXLabelledTextBox) || uc.GetType() == typeof(BXLabelledSeparatorTextBox)))
                    {
                        SetupCFL(uc as BXLabelledTextBox, fi, first);
                    }
                }
            }
            if (controlsAddedToDateBottom.Count > 0)
            {
                // Sorted by Top so vacated slots are reused from the top down.
                controlsAddedToDateBottom.Sort((x, y) => { return (x.Top < y.Top) ? -1 : ((x.Top > y.Top) ? 1 : 0); });
            }

            foreach (CustomScreenField fi in customInfo.CustomFields)
            {
                // Adds fields not already on the screen: repeater fields become value elements,
                // the rest become controls placed below the counted content.
                if (!string.IsNullOrEmpty(fi.FieldName) && controlsToDate.ContainsKey(fi.FieldName))
                    continue;
                else if (!string.IsNullOrEmpty(fi.DataRepeater))
                {
                    List<BXDataRepeaterValueElement> valueElements = new List<BXDataRepeaterValueElement>();
                    foreach (Control el in controlsOnForm)
                    {
                        if (el is BXDataRepeaterValueElement) 
                        {
                            valueElements.Add(el as BXDataRepeaterValueElement);
                        }
                    }
                    // SingleOrDefault throws if two elements share the DataField.
                    BXDataRepeaterValueElement valueElem = valueElements.SingleOrDefault(c => c.DataField == fi.FieldName);
                    if (valueElem == null)
                    {
                        // A new element goes into the last repeater found, if any, not necessarily
                        // the one named by fi.DataRepeater. FieldType is parsed case-insensitively
                        // into Types, and a name outside that enum throws.
                        BXDataRepeaterValueElement newValueElement = new BXDataRepeaterValueElement()
                        {
                            DataField = fi.FieldName,
                            ValueType = (Types)Enum.Parse(typeof(Types), fi.FieldType, true),
                            Hidden = !fi.Visible
                        };
                        if (firstListablePanel is BXDataRepeater)
                        {
                            BXDataRepeater dr = (BXDataRepeater)firstListablePanel;
                            dr.AddCustomUserField(newValueElement);
                        }
                        else if (firstListablePanel is BXDataRepeaterMulti)
                        {
                            BXDataRepeaterMulti drm = (BXDataRepeaterMulti)firstListablePanel;
                            drm.AddCustomUserField(newValueElement);
                        }
                        valueElements.Add(newValueElement);

                        newValueElement.LayoutData = CustomLayoutData.importer.Translate(fi.PositionData);
                    }
                    else if (valueElem != null && valueElem != null)
                    {
                        valueElem.Hidden = !fi.Visible;
                        valueElem.LayoutData = CustomLayoutData.importer.Translate(fi.PositionData);
                    }

                    // Keyed per screen and field, and the set outlives both passes, so a field's
                    // extra lines are added only once.
                    if (!myDRValueElementsSet.Contains(fi.Screen + "_" + fi.FieldName))
                    {
                        SetExistingDRValueElement(controlsOnForm, valueElements, fi, rightBound, first);
                        myDRValueElementsSet.Add(fi.Screen + "_" + fi.FieldName);
                    }
                }
                else
                {
                    // Each new field starts at the top of the next hidden original's slot. With
                    // hidden fields at Top 40 and 80, the first new field starts at 40 (placed at
                    // 41 by AddCustomTextField), the second at 80; once the queue is empty, fields
                    // continue below the previous one.
                    if (controlsAddedToDateBottom.Count > 0)
                        lastBottom.Y = controlsAddedToDateBottom[0].Top;

                    if(fi.Visible)
                        AddCustomField(ref lastBottom, fi, rightBound, first, CustomLayoutData.importer.Translate(fi.PositionData));

                    // A slot is used up even by an invisible field that was not added.
                    if (controlsAddedToDateBottom.Count > 0)
                        controlsAddedToDateBottom.RemoveAt(0);
                }
            }

            // if a data repeater was set on the screen we should compress the controls on the top
            // otherwise it will cut of the controls because we set a fixed height
            // this function is called twice: on the first pass it creates the new controls and puts them in the right positions and 
            // gets the rightmost, bottommost coordinates 
            // on the second run it moves(compresses) the controls
            // move controls (to give the repeater more space)
            // the bottom right corner of the latest addded control will be $x0/$y0
            if (firstListablePanel != null && !first)
            {
                // Second pass only: finds the lowest bottom edge, among controls counted as
                // before, that still lies above the repeater's bottom, then does the same over
                // added custom fields other than repeater, external-form, invisible and button
                // ones.
                int repeaterTop = 0;

                foreach (Control uc in controlsOnForm)
                {
                    if (CustomFields.Keys.FirstOrDefault(x => x.Name == uc.Name) != null)
                        continue;
                    if ((uc.GetType().Name.StartsWith("BX") || uc.GetType().Name == "Panel") && !uc.GetType().Name.Contains("Button"))
                    {
                        if (uc.GetType().Name.Contains("DataRepeater") || uc.Name.Contains("DataRepeater"))
                            continue;
                        bool firstTest = uc is ICustomControlField && hiddenFieldNames.Contains((uc as ICustomControlField).CustomFieldName);
                        if (!firstTest && uc.Visible && (repeaterVerticalStart == -1 || uc.Top <= repeaterVerticalStart + firstListablePanel.Height))
                        {
                            if (uc.Top + uc.Height > repeaterTop
                                && uc.Top + uc.Height < firstListablePanel.Height + firstListablePanel.Top)
                                repeaterTop = uc.Top + uc.Height;
                        }
                    }
                }

                foreach(KeyValuePair<Control, CustomScreenField> kvp in CustomFields)
                {
                    if (kvp.Value.DataRepeater != null)
                        continue;

                    if (kvp.Value.IsOnExternalForm)
                        continue;

                    if (!kvp.Value.Visible)
                        continue;
                        
                    if (kvp.Key is BXButton)
                        continue;

                    bool firstTest = kvp.Value is ICustomControlField && hiddenFieldNames.Contains((kvp.Key as ICustomControlField).CustomFieldName);
                    // 1) do not compress above if repeater is on top (the 2 test fields visible/tip)
                    // 1) do not compress above the repeater found previously
                    if (!firstTest && (repeaterVerticalStart == -1 || kvp.Key.Top <= repeaterVerticalStart + firstListablePanel.Height))
                    {
                        if (kvp.Key.Top + kvp.Key.Height > repeaterTop
                            && kvp.Key.Top + kvp.Key.Height < firstListablePanel.Height + firstListablePanel.Top)
                        {
                            repeaterTop = kvp.Key.Top + kvp.Key.Height;
                        }
                    }
                }

                // Sent to back so overlapping fields stay on top; for BXDataRepeater its scroll
                // bar too.
                firstListablePanel.SendToBack();
                if (firstListablePanel is BXDataRepeater)
                    (firstListablePanel as BXDataRepeater).ScrollBar.SendToBack();

                int repeaterTopOld = firstListablePanel.Top;
                // Moves the repeater's top to 3 pixels under that edge while keeping its bottom
                // fixed: Top 100, Height 150 and an edge at 130 give Top 133 and Height 117,
                // bottom still 250. An edge above the old top moves the repeater up and makes it
                // taller instead.
                if (repeaterTop > 0)
                {
                    firstListablePanel.Top = repeaterTop + 3;
                    firstListablePanel.Height -= firstListablePanel.Top - repeaterTopOld;

                    // When the chosen panel is not a BXDataRepeater and the tree holds exactly one
                    // BXDataRepeater, that one gets the same top and keeps its own bottom.
                    if (!(firstListablePanel is BXDataRepeater) && controlsOnForm.Count(c => c is BXDataRepeater) == 1) // only one repeater should be moved at a time
                    {
                        BXDataRepeater repeater = controlsOnForm.First(c => c is BXDataRepeater) as BXDataRepeater;
                        repeaterTopOld = repeater.Top;
                        repeater.Top = firstListablePanel.Top;
                        repeater.Height -= repeater.Top - repeaterTopOld;
                    }
                }
            }
        }

        private BXMobileClientFrameworkWM6.Utilities.Types ParseType(string stype)
        {
            return Types.String;
        }

        private Point AddCustomField(ref Point lastBottom, CustomScreenField fi, int rightBound, bool first, CustomLayoutData layout)
        {
            // Adds to the screen itself; the protected overload takes any parent control.
            return AddCustomField(this, ref lastBottom, fi, rightBound, first, layout);
        }

        /// <summary>
        /// Grows a repeater value element by the digit after "lines:" in PositionData. Only one
        /// character is read, so "lines:3" gives 3 and "lines:12" gives 1, and a non-digit returns
        /// without change. Works only when fi.DataRepeater names a BXDataRepeater and the element
        /// exists.
        /// </summary>
        private void SetExistingDRValueElement(List<Control> controlsOnForm, List<BXDataRepeaterValueElement> drElements, CustomScreenField fi, int rightBound, bool first)
        {
            if (!String.IsNullOrEmpty(fi.PositionData) && fi.PositionData.Contains("lines:"))
            {
                int posLines = fi.PositionData.IndexOf("lines:") + "lines:".Length;
                string numberOfLinesStr = fi.PositionData.Substring(posLines, 1);

                int numberOfLines;
                try
                {
                    numberOfLines = int.Parse(numberOfLinesStr);
                }
                catch
                {
                    return;
                }

                // SingleOrDefault throws if two controls share the repeater's name.
                var downVisualizer = controlsOnForm.SingleOrDefault(c => c.Name == fi.DataRepeater);
                if (downVisualizer == null || !(downVisualizer is BXDataRepeater))
                    return;
                Panel dataViewPanel = (downVisualizer as BXDataRepeater).Visualizer;

                if (drElements.Count < 1)
                    return;
                var ValueElem = drElements.SingleOrDefault(el => el.DataField == fi.FieldName);
                if (ValueElem == null)
                    return;
                // Integer math, left to right: Height 38 and 3 lines give 38*3*14 = 1596, then /38
                // = 42.
                int offSet = ValueElem.Height * numberOfLines * 14 / 38;   // "*14/38" added for DPI scaling.
                // The visualizer panel gains the offset, the element's height is set to it rather
                // than grown by it, and the loop below shifts only elements strictly lower;
                // elements on the same row stay put.
                dataViewPanel.Height += offSet;
                (downVisualizer as BXDataRepeater).Visualizer = dataViewPanel;

                ValueElem.Height = offSet;
                ValueElem.Lines = numberOfLines;

                foreach (BXDataRepeaterValueElement el in drElements)
                {
                    if (el.Location.Y <= ValueElem.Location.Y)
                        continue;

                    el.Location = new Point(el.Location.X, el.Location.Y + offSet);
                }
            }
        }

        protected Point AddCustomField(Control parentControl, ref Point lastBottom, CustomScreenField fi, int rightBound, bool first, CustomLayoutData layout)
        {
            // External-form fields on a normal screen are still created, but shrunk to 0x0 at the
            // origin.
            bool invisible = fi.IsOnExternalForm && !(this is CustomExternalDataScreen);

            // Type is checked before read-only: a read-only Button stays a disabled button, and
            // only other types fall to static text when read-only. "Value" creates nothing and
            // leaves lastBottom unchanged.
            if (fi.FieldType == "Button")
                return AddCustomButton(parentControl, ref lastBottom, fi, rightBound, first, layout, invisible);
            else if (fi.FieldType == "Boolean")
                return AddCustomCheckBox(parentControl, ref lastBottom, fi, rightBound, first, layout, invisible);
            else if (fi.FieldType == "ChooseFromList")
                return AddCustomTextField(parentControl, ref lastBottom, fi, rightBound, first, layout, invisible, true);
            else if (fi.FieldType == "Value")
                return lastBottom;
            else if (fi.ReadOnly)
                return AddCustomStaticText(parentControl, ref lastBottom, fi, rightBound, first, layout, invisible);
            else
                return AddCustomTextField(parentControl, ref lastBottom, fi, rightBound, first, layout, invisible);
        }

        // do something with lastbottom - controls below will be anchored to it
        private Point AddCustomTextField(Control parentControl, ref Point lastBottom, CustomScreenField fi, int rightBound, bool first, CustomLayoutData layout, bool invisible, bool withCfl = false)
        {
            // Creates the text box on the first pass, or finds it by Name in CustomFields on the
            // second (throwing if it is absent or of another type), then places it under
            // lastBottom and moves lastBottom to its bottom.
            BXLabelledTextBox tb;

            if (first)
            {
                tb = new BXLabelledTextBox();
                if (withCfl)
                {
                    SetupCFL(tb, fi, first);
                }

                if (fi.IsOnExternalForm)
                    tb.BackColor = Color.FromArgb(233, 240, 246);
                tb.ForeColor = ControlDefaults.ControlText;

                tb.SetCaptionWithoutTranslate(fi.Label);

                // The width spans from lastBottom.X to rightBound; with nothing counted
                // (rightBound 0) it mirrors the left margin, so a 240-pixel screen at X 3 gives
                // 234.
                if (rightBound > lastBottom.X)
                    tb.Width = rightBound - lastBottom.X;
                else
                    tb.Width = Width - lastBottom.X * 2;

                bool lineEdit = false;
                // Only one digit after "lines:" is read and a non-digit keeps 1 line; any "lines:"
                // entry, even 1, also skips assigning LayoutData below.
                if (!string.IsNullOrEmpty(fi.PositionData) && fi.PositionData.Contains("lines:"))
                {
                    int numberOfLines = 1;
                    int posLines = fi.PositionData.IndexOf("lines:") + "lines:".Length;
                    try
                    {
                        numberOfLines = int.Parse(fi.PositionData.Substring(posLines, 1));
                    }
                    catch
                    {
                    }

                    if (numberOfLines > 1) tb.Height *= numberOfLines;
                    lineEdit = true;
                }

                // Applied after the line multiplication: 2 lines of 20 pixels at factor 1.5 give
                // 60.
                if (MainForm.DPIFactorY >= 1) // on higher resolutions the default field height is too short
                    tb.Height = (int)(tb.Height * MainForm.DPIFactorY);

                // ReadOnly and CustomReadonly both follow the definition, and read-only boxes
                // leave the tab order.
                tb.ReadOnly = fi.ReadOnly;
                if (fi.ReadOnly)
                    tb.TabStop = false;

                tb.CustomReadonly = fi.ReadOnly;
                // The Name is what the second pass and the CustomFields lookups match on.
                tb.Name = fi.FieldName;
                tb.ValueType = ParseType(fi.FieldType);

                parentControl.Controls.Add(tb);
                if(!lineEdit && layout != null)
                    tb.LayoutData = layout;

                // Key is the created control, value its definition; the later pass and the
                // repeater compression read this pairing.
                CustomFields.Add(tb, fi);
            }
            else
            {
                var uc = CustomFields.Keys.FirstOrDefault(x => x.Name == fi.FieldName);
                if (uc == null)
                    throw new Exception("Custom field not found in pass 2, shouldn't happen " + fi.FieldName);
                tb = (BXLabelledTextBox)uc;
            }

            // A zero-size box is still placed below, so it advances lastBottom by only its 1-pixel
            // gap.
            if (invisible)
            {
                tb.Location = new Point(0, 0);
                tb.Size = new Size(0, 0);
            }
            
            // Skipped when the layout fixes both percentages; otherwise an axis with a percentage
            // keeps its coordinate and the other follows lastBottom, 1 pixel below it. On the
            // second pass a box not exactly at lastBottom is moved again.
            if ((first || lastBottom.X != tb.Location.X || lastBottom.Y != tb.Location.Y) && !(layout != null && layout.LeftPercent.HasValue && layout.TopPercent.HasValue))
                tb.Location = new Point(layout != null && layout.LeftPercent.HasValue ? tb.Location.X : lastBottom.X,
                                        layout != null && layout.TopPercent.HasValue ? tb.Location.Y : lastBottom.Y + 1);
            tb.BringToFront();
            // The returned point equals the ref argument after this update, so callers can use
            // either.
            lastBottom.Y = tb.Bottom;

            return lastBottom;
        }

        private void SetupCFL(BXLabelledTextBox textbox, CustomScreenField fi, bool first)
        {
            // CFL values and events are set only on the first pass, so calls from the second pass
            // do nothing.
            if (first)
            {
                textbox.ForValidValue = true;

                textbox.SetValueWithKey(fi.DefaultValuePair());
                textbox.SetSelectableValues(fi.ValidValuePairs());

                AddCflEvents(textbox);
            }
        }

        /// <summary>
        /// Hook for subclasses to attach handlers to CFL boxes; empty in the base.
        /// </summary>
        protected internal virtual void AddCflEvents(BXLabelledTextBox cflTextBox)
        {
        }
        
        /// <summary>
        /// Same flow as AddCustomTextField for read-only fields, with a 2-pixel gap and without
        /// BringToFront.
        /// </summary>
        private Point AddCustomStaticText(Control parentControl, ref Point lastBottom, CustomScreenField fi, int rightBound, bool first, CustomLayoutData layout, bool invisible)
        {
            BXLabelledStaticTextBox tb;

            if (first)
            {
                tb = new BXLabelledStaticTextBox();
                if (fi.IsOnExternalForm)
                    tb.BackColor = Color.FromArgb(233, 240, 246);
                tb.ForeColor = ControlDefaults.ControlText;

                tb.SetCaptionWithoutTranslate(fi.Label);

                if (rightBound > lastBottom.X)
                    tb.Width = rightBound - lastBottom.X;
                else
                    tb.Width = Width - lastBottom.X * 2;

                bool lineEdit = false;
                if (!string.IsNullOrEmpty(fi.PositionData) && fi.PositionData.Contains("lines:"))
                {
                    int numberOfLines = 1;
                    int posLines = fi.PositionData.IndexOf("lines:") + "lines:".Length;
                    try
                    {
                        numberOfLines = int.Parse(fi.PositionData.Substring(posLines, 1));
                    }
                    catch
                    {
                    }

                    if (numberOfLines > 1) tb.Height *= numberOfLines;
                    lineEdit = true;
                }

                if (MainForm.DPIFactorY >= 1) // on higher resolutions the default field height is too short
                    tb.Height = (int)(tb.Height * MainForm.DPIFactorY);

                if (fi.ReadOnly)
                    tb.TabStop = false;

                tb.CustomReadonly = fi.ReadOnly;
                tb.Name = fi.FieldName;
                tb.ValueType = ParseType(fi.FieldType);

                parentControl.Controls.Add(tb);
                if (!lineEdit && layout != null)
                    tb.LayoutData = layout;

                CustomFields.Add(tb, fi);
            }
            else
            {
                var uc = CustomFields.Keys.FirstOrDefault(x => x.Name == fi.FieldName);
                if (uc == null)
                    throw new Exception("Custom field not found in pass 2, shouldn't happen " + fi.FieldName);
                tb = (BXLabelledStaticTextBox)uc;
            }

            if (invisible)
            {
                tb.Location = new Point(0, 0);
                tb.Size = new Size(0, 0);
            }

            if ((first || lastBottom.X != tb.Location.X || lastBottom.Y != tb.Location.Y) && !(layout != null && layout.LeftPercent.HasValue && layout.TopPercent.HasValue))
                tb.Location = new Point(layout != null && layout.LeftPercent.HasValue ? tb.Location.X : lastBottom.X,
                                        layout != null && layout.TopPercent.HasValue ? tb.Location.Y : lastBottom.Y + 2);
            lastBottom.Y = tb.Bottom;

            return lastBottom;

        }

        /// <summary>
        /// Buttons get a fixed 100x25 size and the layout, even a null one, are disabled when
        /// read-only and are never positioned here; lastBottom is returned unchanged, so they do
        /// not push later fields down.
        /// </summary>
        private Point AddCustomButton(Control parentControl, ref Point lastBottom, CustomScreenField fi, int rightBound, bool first, CustomLayoutData layout, bool invisible)
        {
            BXButton button;

            if (first)
            {
                button = new BXButton();

                button.Size = new Size(100, 25);
                button.SetCaptionWithoutTranslate(fi.Label);
                button.Enabled = !fi.ReadOnly;
                button.Name = fi.FieldName;

                parentControl.Controls.Add(button);
                button.LayoutData = layout;

                CustomFields.Add(button, fi);
            }
            else
            {
                var uc = CustomFields.Keys.FirstOrDefault(x => x.Name == fi.FieldName);
                if (uc == null)
                    throw new Exception("Custom button not found in pass 2, shouldn't happen " + fi.FieldName);
                button = (BXButton)uc;
            }

            if (invisible)
            {
                button.Location = new Point(0, 0);
                button.Size = new Size(0, 0);
            }

            return lastBottom;
        }

        private Point AddCustomCheckBox(Control parentControl, ref Point lastBottom, CustomScreenField fi, int rightBound, bool first, CustomLayoutData layout, bool invisible)
        {
            // Checkboxes span the screen width less 10 and sit at X 5, 2 pixels below lastBottom,
            // unless layout percentages say otherwise.
            BXLabelledCheckBox cb;

            if (first)
            {
                cb = new BXLabelledCheckBox();
                if (fi.IsOnExternalForm)
                    cb.BackColor = Color.FromArgb(233, 240, 246);
                cb.ForeColor = ControlDefaults.ControlText;

                cb.SetCaptionWithoutTranslate(fi.Label);

                cb.Width = Width - 10;

                if (MainForm.DPIFactorY >= 1) // on higher resolutions the default field height is too short
                    cb.Height = (int)(cb.Height * MainForm.DPIFactorY);

                cb.Enabled = !fi.ReadOnly;
                if (fi.ReadOnly)
                    cb.TabStop = false;
                cb.Name = fi.FieldName;
                parentControl.Controls.Add(cb);
                cb.LayoutData = layout;

                CustomFields.Add(cb, fi);
            }
            else
            {
                var uc = CustomFields.Keys.FirstOrDefault(x => x.Name == fi.FieldName);
                if (uc == null)
                    throw new Exception("Custom field not found in pass 2, shouldn't happen " + fi.FieldName);
                cb = (BXLabelledCheckBox)uc;
            }

            if (invisible)
            {
                cb.Location = new Point(0, 0);
                cb.Size = new Size(0, 0);
            }

            // "bottom" pins the box to the screen's lower edge: a 268-pixel screen and a 20-pixel
            // box give Y 247. lastBottom still moves to its bottom, so later fields go below it.
            if (!string.IsNullOrEmpty(fi.PositionData) && fi.PositionData.Contains("bottom"))
            {
                cb.Location = new Point(5, Height - cb.Height - 1);
            }
            else if ((first || lastBottom.X != cb.Location.X || lastBottom.Y != cb.Location.Y) && !(layout != null && layout.LeftPercent.HasValue && layout.TopPercent.HasValue))
            {
                cb.Location = new Point(layout != null && layout.LeftPercent.HasValue ? cb.Location.X : 5,
                                        layout != null && layout.TopPercent.HasValue ? cb.Location.Y : lastBottom.Y + 2);
            }
            // Checked for "true", "checked" or "y" in any case; other values leave the state as it
            // is rather than clearing it, and this runs on both passes.
            if (!string.IsNullOrEmpty(fi.DefaultValue) && (fi.DefaultValue.ToLower() == "true" || fi.DefaultValue.ToLower() == "checked" || fi.DefaultValue.ToLower() == "y"))
            {
                cb.Checked = true;
            }
            lastBottom.Y = cb.Bottom;

            return lastBottom;
        }

        /// <summary>
        /// Flattens a control tree depth-first, each parent before its children: [A(B, C), D] gives
        /// A, B, C, D. Every name lookup in this class uses this order, so the first match in it
        /// wins.
        /// </summary>
        protected List<Control> GetControlsRecursive(IList controls)
        {
            List<Control> listOfControls = new List<Control>();
            foreach(Control c in controls)
            {
                listOfControls.Add(c);
                if (c.Controls != null && c.Controls.Count > 0)
                    listOfControls.AddRange(GetControlsRecursive(c.Controls));
            }

            return listOfControls;
        }

        // this stuff is for server side distribution of events
        public void SetupCustomEvents()
        {
            // Rebuilt on every call. Names have the form "MobileProgramID_PageID_Event": program P
            // and page 10 give "P_10_Load".
            myCustomEvents = new List<string>();

            string pageIDPrefix = myPageCustomizationInfo.MobileProgramID + "_" + myPageCustomizationInfo.PageID;

            // we always register these events in case they are called without implementing them
            myCustomEvents.Add(pageIDPrefix + "_" + EVENT_LOAD);
            myCustomEvents.Add(pageIDPrefix + "_" + EVENT_KEYPREVIEW);
            myCustomEvents.Add(pageIDPrefix + "_" + EVENT_EXTERNALSCREENLOAD);
            myCustomEvents.Add(pageIDPrefix + "_" + EVENT_ACTIVATE);
            myCustomEvents.Add(pageIDPrefix + "_" + EVENT_OKCLICKED);
            myCustomEvents.Add(pageIDPrefix + "_" + EVENT_OPTIONCLICKED);

            foreach (Control c in GetControlsRecursive(this.Controls))
            {
                // Each control with events gets CustomEvent as its handler, and its event names
                // are registered with the same prefix.
                if(c is ICustomControlEvent)
                {
                    ICustomControlEvent customControlEvent = (ICustomControlEvent)c;
                    customControlEvent.CustomEventHandler = new CustomEventHandlerDelegate(CustomEvent);
                    foreach (var fldEvent in customControlEvent.ListCustomEvents())
                    {
                        myCustomEvents.Add(pageIDPrefix + "_" + fldEvent);
                    }
                }
            }
        }

        /// <summary>
        /// Shows the debug dialog with the screen's field values, the AL object values and any
        /// protected fields not yet present. An AL key equal to a screen field name makes
        /// Dictionary.Add throw, while protected fields are only added when missing.
        /// </summary>
        internal virtual void Customization_OnDebugClicked()
        {
            if (myPageCustomizationInfo == null)
            { // test mode or non customized screen
                MessageBox.Show("This screen is not customizable");
                return;
            }
            CustomizationDebugInfoDialog customizationDebugForm = new CustomizationDebugInfoDialog();

            Dictionary<string, object> values = Customization_GetFieldValues();
            // we should invoke AL value get events before displaying the form
            Dictionary<string, object> alFields = myCustomizationEvents.Customization_GetALObjectValues(myPageCustomizationInfo.PageID);
            foreach (KeyValuePair<string, object> alField in alFields)
                values.Add(alField.Key, alField.Value);
            // also add AL fields that are not on the screen (visible fields are read from the screen)
            // (debug form only)
            foreach (KeyValuePair<string, object> alField in myCustomizationEvents.ProtectedFields)
            {
                if (!values.ContainsKey(alField.Key))
                    values.Add(alField.Key, alField.Value);
            }
            if (IsWindowsDesktop)
                customizationDebugForm.Size = new Size(600, 800);
            customizationDebugForm.SetScreenID(myPageCustomizationInfo.PageID);
            customizationDebugForm.SetParameters(values);
            customizationDebugForm.SetEvents(myCustomEvents, myPageCustomizationInfo.Events);

            customizationDebugForm.ShowDialog();
        }

        #region distributed events

        internal void CustomEvent_Load()
        {
            if (myCustomizationEvents != null)
                myCustomizationEvents.Customization_Event(myPageCustomizationInfo.PageID, EVENT_LOAD, this);
        }

        internal void CustomEvent_ExtraScreen(IMScreenCustomizationServices extraScreenServices)
        {
            // this is different from the other functions because we send back the additional details screen services in the context
            if (myCustomizationEvents != null)
                myCustomizationEvents.Customization_Event(PageCustomizationInfo.PageID, EVENT_EXTERNALSCREENLOAD, extraScreenServices);
        }

        // this is called when the form is loaded, or when it is reactivated (for example after closing a popup screen on windows)
        internal void CustomEvent_Activate()
        {
            if (myCustomizationEvents != null)
                myCustomizationEvents.Customization_Event(myPageCustomizationInfo.PageID, EVENT_ACTIVATE, this);
        }

        // this is called when a field requests a dist event
        private bool CustomEvent(object sender, string controlAndEventName)
        {
            // Senders that are not controls are ignored and reported as true.
            if (!(sender is Control))
                return true;
            Control c = (Control)sender;

            try
            {
                // Any exception is shown when it has a message, and the call then still returns
                // true.
                return myCustomizationEvents.Customization_Event(myPageCustomizationInfo.PageID, controlAndEventName, this);
            }
            catch (Exception ae)
            {
                // exceptions are shown here so that the AL does not need to know about PDA-specific exceptions (e.g. when the user swipes back from a customized screen to a non-customized one)
                if (!String.IsNullOrEmpty(ae.Message))
                {
                    MessageBox.Show("CustomEvent error: " + ae.Message);
                }
                return true;
            }
        }
        
        #endregion


        /// <summary>
        /// Returns one entry per public static field of the argument's enum type, which are its
        /// named constants; the argument's own value only supplies the type.
        /// </summary>
        public Enum[] EnumToArray(Enum enumeration)
        {
            Type type = enumeration.GetType();
            FieldInfo[] fieldInfo = type.GetFields(BindingFlags.Public | BindingFlags.Static);
            Enum[] enums = new Enum[fieldInfo.Length];

            for (int i = 0; i < fieldInfo.Length; i++)
            {
                enums[i] = (Enum)fieldInfo[i].GetValue(enumeration);
            }

            return enums;
        }

        public bool HasExternalData
        {
            get
            {
                // True when some custom field lives on the external form and is not a repeater
                // field; it decides whether ButtonExtraData is shown.
                if (PageCustomizationInfo != null && PageCustomizationInfo.CustomFields != null)
                {
                    foreach (CustomScreenField @field in PageCustomizationInfo.CustomFields)
                    {
                        if (@field.IsOnExternalForm && string.IsNullOrEmpty(@field.DataRepeater))
                            return true;
                    }
                }
                return false;
            }
        }

        #region UI events

        private void ButtonCustomizationDebug_Click(object sender, EventArgs e)
        {
            Customization_OnDebugClicked();
        }

        private void ButtonExtraData_Click(object sender, EventArgs e)
        {
            // Passes null to the main form's registration of the external data screen.
            MainForm.RegisterCustomExternalDataScreen(null);
        }

        #endregion 

        #region events from mainform
        internal void OnMainFormInitializeEvent()
        {
            // Second customization pass, only on customized screens: shows the C button in debug
            // mode, then, if there are custom fields, positions them and moves the repeater,
            // applies custom visibility and shows the E button when external data exists.
            if (myPageCustomizationInfo != null)
            {
                ButtonCustomizationDebug.Visible = MainForm.CustomizationDebugMode;
                if (MainForm.CustomizationDebugMode)
                {
                    ButtonCustomizationDebug.TabStop = false;
                    ButtonCustomizationDebug.TranslateText = false;
                    ButtonCustomizationDebug.Text = "C";
                    ButtonCustomizationDebug.BringToFront();

                    ButtonExtraData.TranslateText = false;
                    ButtonExtraData.Text = "E";
                    ButtonExtraData.BringToFront();
                }

                if (myPageCustomizationInfo.CustomFields.Count > 0)
                {
                    SetupCustomFieldsOnScreen(myPageCustomizationInfo, false);

                    // Only top-level controls get SetCustomVisibility; fields nested in panels are
                    // not visited here.
                    foreach(Control c in Controls)
                    {
                        if (c is ICustomControlField)
                            ((ICustomControlField)c).SetCustomVisibility();
                    }

                    // Shown regardless of debug mode, since only external data is checked.
                    if(HasExternalData)
                        ButtonExtraData.Visible = true;
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Redone on every paint so the two corner buttons stay above controls added or brought
            // to front later, such as custom text boxes.
            ButtonCustomizationDebug.BringToFront();
            ButtonExtraData.BringToFront();
            base.OnPaint(e);
        }

        public void KeyPreviewEvent(object sender, KeyEventArgs e)
        {
            // Matches the KeyEventHandler signature; only Enter raises the KeyPreview event, and
            // only on customized screens.
            if (myCustomizationEvents != null)
            {
                if (e.KeyValue == (int)Keys.Enter) 
                    myCustomizationEvents.Customization_Event(myPageCustomizationInfo.PageID, EVENT_KEYPREVIEW, this);
            }
        }
        #endregion
        #endregion
        #endregion
        #endregion

        #region remote functions

        public void Customization_SetValidValues(string screenFieldname, List<KeyValuePair<string, string>> validValues)
        {
            // Matches CFL controls by NameOfControl rather than Control.Name or CustomFieldName;
            // only the first match is changed and an unknown name does nothing.
            foreach (Control c in GetControlsRecursive(this.Controls))
            {
                if (c is IChooseFromListControl)
                {
                    IChooseFromListControl cflControl = c as IChooseFromListControl;

                    if (cflControl.NameOfControl == screenFieldname)
                    {
                        cflControl.SelectableValues = validValues;
                        return;
                    }
                }
            }
        }

        public void Customization_SetDefaultValidValue(string screenFieldname, KeyValuePair<string, string> validValue)
        {
            // Same lookup as Customization_SetValidValues, but sets the default value instead of
            // the list.
            foreach (Control c in GetControlsRecursive(this.Controls))
            {
                if (c is IChooseFromListControl)
                {
                    IChooseFromListControl cflControl = c as IChooseFromListControl;

                    if (cflControl.NameOfControl == screenFieldname)
                    {
                        cflControl.SetCustomValidValue(validValue);
                        return;
                    }
                }
            }
        }
        #endregion
    }
}
