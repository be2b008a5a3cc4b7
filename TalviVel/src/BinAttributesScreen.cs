/*
 * Turns user actions on a bin-attributes screen into calls on its BinAttributesEvents handler: OK
 * sends an update request, the single Back option sends a back request, and validating the bin
 * location box passes its text along. The screen keeps no data of its own. ScreenEvents casts the
 * shared AppLogicEventHandler on every access, so that handler must be a BinAttributesEvents or
 * the cast throws.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using AppLogicBaseCustomization;
using BXMobileClientFrameworkWM6.UI;
using MelneTor.Events;
using MelneTor.Screens;
using VelmeDor;

namespace TalviVel.Screens
{
    /// <summary>
    /// BinAttributesScreen
    /// </summary>
    public partial class BinAttributesScreen : LMSScreenBase, IBinAttributesScreen
    {
        private const int OPTION_BACK = 2;

        /// <summary>
        /// ScreenEvents
        /// </summary>
        public BinAttributesEvents ScreenEvents { get { return (BinAttributesEvents)AppLogicEventHandler; } }

        /// <summary>
        /// OKCaption
        /// </summary>
        public override string OKCaption
        {
            get
            {
                return L.Update;
            }
        }

        /// <summary>
        /// Options
        /// </summary>
        public override IEnumerable<OptionItem> Options
        {
            get
            {
                // A new one-item array is built on each read; its ID must match the case handled
                // in OnOptionClicked.
                return new[] 
                        { 
                            new OptionItem()
                            {
                                Caption = L.Back,
                                ID      = OPTION_BACK
                            }
                       };
            }
        }

        #region ctor
        /// <summary>
        /// BinAttributesScreen
        /// </summary>
        public BinAttributesScreen()
        {
            InitializeComponent();
        }
        #endregion

        /// <summary>
        /// OnOKClicked
        /// </summary>
        public override void OnOKClicked()
        {
            base.OnOKClicked();
            // True only when more than three child controls exist at click time, counting every
            // entry in Controls, not just TextBinLocation.
            bool resolveSerials = this.Controls.Count > 3;
            ScreenEvents.OnUpdate_Clicked(resolveSerials);
        }
        
        /// <summary>
        /// OnOptionClicked
        /// </summary>
        /// <param name="id"></param>
        public override void OnOptionClicked(int id)
        {
            base.OnOptionClicked(id);
            switch (id)
            {
                // Any other id gets only the base class handling.
                case OPTION_BACK:
                    ScreenEvents.OnBack_Clicked();
                    break;
            }
        }

        private void TextBinLocation_Validating(object sender, CancelEventArgs e)
        {
            // Only the text is passed on and e.Cancel is never set here, so this handler never
            // stops focus leaving the box.
            ScreenEvents.OnBinLocation_Validating(TextBinLocation.Text);  
        }
    }
}
