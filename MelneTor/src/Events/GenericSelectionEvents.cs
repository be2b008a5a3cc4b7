/*
 * Runs a pick-one-from-a-list screen over fixed key/value pairs given to the constructor.
 * OnReload_Clicked filters them by case-insensitive text match and preselects the first hit. Focus
 * changes update mySelectedItem, and OnChoose_Clicked publishes it to AppLogic.GenericSelectedItem
 * and raises IsItemSelectionDone before closing. Cancel closes without touching either.
 */
#region Usings

using MelneTor.Screens;
using BXMobileLMSData;
using System;
using System.Collections.Generic;
using System.Linq;

#endregion

namespace MelneTor.Events
{
    public class GenericSelectionEvents : EventsBase
    {
        /// <summary>
        /// Copies each pair into a GenericKeyValueData once; every later search filters this copy.
        /// </summary>
        public GenericSelectionEvents(List<KeyValuePair<string, string>> selectableValues)
        {
            mySelectableValues = new List<GenericKeyValueData>();
            foreach (KeyValuePair<string, string> item in selectableValues)
            {
                mySelectableValues.Add(new GenericKeyValueData
                    { Key = item.Key, Value = item.Value }
                    );
            }
        }

        #region Properties

        protected IGenericSelectionScreen Screen
        {
            get => (IGenericSelectionScreen)base.Screen;
            set => base.Screen = value;
        }

        #endregion

        public override void OnActivate()
        {
            base.OnActivate();
            Screen.FillItems(mySelectableValues);
        }

        public void OnReload_Clicked(string search, bool isReloadClicked)
        {
            try
            {
                Screen.SetCursorToWait();

                mySelectedItem = null;
                
                int dummyPageNum;
                if (!isReloadClicked)
                {
                    dummyPageNum = Screen.CurrentPageNum;
                }

                // A null search throws here, and the catch below passes that to HandleException.
                string searchValue = search.ToLower();
                // An item matches when the search text occurs anywhere in its UIKey or UIValue,
                // ignoring case; an empty search matches every item.
                List<GenericKeyValueData> itemsToDisplay = mySelectableValues.Where(x =>
                    x.UIKey.ToLower().Contains(searchValue) || x.UIValue.ToLower().Contains(searchValue)).ToList();
                GenericKeyValueData firstItem = itemsToDisplay.FirstOrDefault();

                mySelectedItem = firstItem;
                Screen.FillItems(itemsToDisplay);
                Screen.TryFocusOnItem(firstItem);
                // The page count uses the full list, not the filtered one: 45 values with a
                // maximum of 20 per page gives Ceiling(2.25) = 3 pages.
                Screen.SetDataRepeaterTotalPages((int)Math.Ceiling(
                    (double)mySelectableValues.Count / AppLogic.Configuration.MaxNumberOfDocumentsToDisplay),
                    mySelectableValues.Count);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
            finally
            {
                TrySetCursorToDefault();
            }
        }

        public void OnChoose_Clicked()
        {
            if (mySelectedItem == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectAValidItemFirst"));
                return;
            }

            // The chosen item and the done flag are both set before closing, so code that opened
            // this screen can check the flag and read the item.
            AppLogic.GenericSelectedItem = mySelectedItem;
            AppLogic.Me.IsItemSelectionDone = true;
            Screen.CloseScreen();
        }

        public void OnCancel_Clicked()
        {
            Screen.CloseScreen();
        }

        public void OnFocused_Changed(GenericKeyValueData item)
        {
            mySelectedItem = item;
        }

        #region Fields

        private GenericKeyValueData mySelectedItem;
        private List<GenericKeyValueData> mySelectableValues;

        #endregion
    }
}
