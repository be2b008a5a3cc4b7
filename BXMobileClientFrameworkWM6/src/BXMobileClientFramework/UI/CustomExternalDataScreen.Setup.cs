using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BXMobileClientFrameworkWM6.Controls;
using BXMobileClientFrameworkWM6.UI;
using BxServiceCommon.Data;
using System.Linq;
using AppLogicBaseCustomization;
using BXMobileClientFramework.Utilities;

namespace BXMobileClientFramework.UI
{
	/// <summary>
	/// UI screen which is used for displaying additional
	/// custom fields.
	/// </summary>
	public partial class CustomExternalDataScreen : ScreenBase
	{
		private Dictionary<string, TabPage> myTabPages;

		/// <summary>
		/// Parent customizable form
		/// </summary>
		private ScreenBase ParentScreen { get; set; }

		/// <summary>
		/// If the dynamic form is invoked from the custom control
		/// then is the control. Otherwise null.
		/// </summary>
		private BXDataRepeater DataRepeater { get; set; }

		private int rightBound;

		/// <summary>
		/// Constructor
		/// </summary>
		public CustomExternalDataScreen()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Initializes the screen from the given <see cref="ScreenBase"/>.
		/// </summary>
		/// <param name="parentScreen">The parent screen from which are the custom fields
		/// extracted. If the screen is created from the custom control then the
		/// custom control's parent screen is always the control's parent control.</param>
		/// <param name="dataRepeater">In case the custom field data are from the custom control
		/// obraining the collection of extra fields then the custom control is sent here.
		/// Otherwise, when the fields are from the standard form (non repeatable) then
		/// this paramete should be <c>null</c></param>
		public void InitializeScreenFromParent(ScreenBase parentScreen, BXDataRepeater dataRepeater)
		{
			this.ParentScreen = parentScreen;
			this.DataRepeater = dataRepeater;
			CustomFields = new Dictionary<Control, CustomScreenField>();
			myTabPages = new Dictionary<string, TabPage>();

			myCurrentControlVerticalCoordinate = new Dictionary<string, int>();

			// Fields are laid out against a bound 300/240 of the parent width, e.g. a
			// 240-pixel-wide parent gives a right bound of 300.
			rightBound = parentScreen.Width * 300 / 240;
			this.Width = parentScreen.Width;
			this.Height = parentScreen.Height;

			foreach (CustomScreenField fi in ParentScreen.PageCustomizationInfo.CustomFields)
			{
				if (fi.IsOnExternalForm && fi.Visible)
				{
					// A field belongs here only if both sides agree: no repeater and no repeater
					// name on the field, or a repeater whose name matches the field's.
					if (((DataRepeater == null && string.IsNullOrEmpty(fi.DataRepeater) )
						|| (DataRepeater != null && fi.DataRepeater == DataRepeater.Name)))
					{
						AddCustomField(fi);
					}
				}
			}
			// Passing false copies the parent's current values into the new controls before the
			// customization hooks run, so the hooks see filled-in values.
			UpdateFields(false);
			if (DataRepeater == null)
				ParentScreen.CustomEvent_ExtraScreen(this);
			else
				DataRepeater.CustomEvent_ExternalScreenLoad(this);
			// Runs after the hooks, so controls added by them are also found and rebound.
			SetupCustomEvents();

		}

		/// <summary>
		/// Gets all <see cref="ICustomControlEvent"/> from the current screen and
		/// and rebinds the <see cref="CustomEventHandlerDelegate"/> delegate from the parent screen
		/// to the current screen.
		/// </summary>
		public void SetupCustomEvents()
		{
			myCustomEvents = new List<string>();
			// Event names are prefixed with program ID and page ID, e.g. program "P1" and page "7"
			// turn event "Click" into "P1_7_Click".
			string eventPrefix = ParentScreen.PageCustomizationInfo.MobileProgramID + "_" + ParentScreen.PageCustomizationInfo.PageID;

			foreach (Control control in GetControlsRecursive(Controls))
				if (control is ICustomControlEvent)
				{
					ICustomControlEvent evControl = (ICustomControlEvent)control;
					evControl.CustomEventHandler = CustomEvent;
					foreach (string ev in evControl.ListCustomEvents())
						myCustomEvents.Add(eventPrefix + "_" + ev);
				}
		}

		/// <summary>
		/// Custom control 'custom event' handler.
		/// Calls the screen's CustomizationEvents 'Customization_Event' method
		/// </summary>
		/// <remarks>The delegate is <see cref="CustomEventHandlerDelegate"/>
		/// for details.</remarks>
		private bool CustomEvent(object sender, string controlAndEventName)
		{
			// Only controls are passed on; any other sender is reported as handled.
			if (!(sender is Control))
				return true;

			Control control = (Control)sender;

			try
			{
				return ParentScreen.CustomizationEvents.Customization_Event(ParentScreen.PageCustomizationInfo.PageID, controlAndEventName, this);
			}
			catch (Exception ex)
			{
				// An exception with an empty message is swallowed silently; either way the event
				// counts as handled.
				if (!String.IsNullOrEmpty(ex.Message))
				{
					MessageBox.Show("External CustomEvent error: " + ex.Message);
				}
				return true;
			}
		}

		private Dictionary<string, int> myCurrentControlVerticalCoordinate;

		/// <summary>
		/// Adds the custom field and based on its restrictions
		/// it will set the appropriate control's look and feel.
		/// </summary>
		/// <param name="fi">The field to be added.</param>
		private void AddCustomField(CustomScreenField fi)
		{
			// Fields with no folder name go to a "General" tab, created the first time it is
			// needed.
			string folder = fi.FolderName ?? "General";
			if (!myTabPages.ContainsKey(folder))
				InitializeNewTabPage(folder);
			
			// Each tab keeps its own next free vertical position, which the added field moves
			// down.
			myCurrentControlVerticalCoordinate[folder] = AddCustomField(myTabPages[folder], myCurrentControlVerticalCoordinate[folder], fi, CustomLayoutData.importer.Translate(fi.PositionData));

		}


		private void InitializeNewTabPage(string tabPageName)
		{
			TabPage newTabPage = new TabPage();
			newTabPage.BackColor = Color.FromArgb(0xe9, 0xf0, 0xf6);
			newTabPage.Name = tabPageName;
			newTabPage.Text = tabPageName;
			newTabPage.TabIndex = TabPages.TabPages.Count;
			newTabPage.Size = new Size(TabPages.Size.Width, (int)(TabPages.Size.Height * 0.9));
			TabPages.TabPages.Add(newTabPage);
			myTabPages.Add(tabPageName, newTabPage);
			// The first field on every new tab starts 16 pixels from the top.
			myCurrentControlVerticalCoordinate.Add(tabPageName, 16);
		}

		/// <summary>
		/// Standard <see cref="ScreenBase"/> functionality.
		/// </summary>
		public override void OnScreenLoad()
		{
		}
		/// <summary>
		/// Standard <see cref="ScreenBase"/> functionality.
		/// </summary>
		public override void OnScreenUnload()
		{
		}

		/// <summary>
		/// OK button pressed
		/// </summary>
		public override void OnOKClicked()
		{
			UpdateFields(true);
			Close();
		}
	}
}
