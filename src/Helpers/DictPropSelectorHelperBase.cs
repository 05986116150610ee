using System;
using System.Collections;
using System.Collections.Specialized;

using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls.SettingsClasses;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
using Zentevik.GALNENIA.SpeechExec.UICommon.Help;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;


namespace Zentevik.GALNENIA.SpeechExec.Worklist.Helpers
{
	/// <summary>
	/// This class helps to display the Select dictation properties dialog and returns
	/// the selected dictation properties.
	/// </summary>
	internal abstract class DictPropSelectorHelperBase
	{
		#region Protected members

        /// <summary>
        /// This stringcollection contains the dictation-property ids the user can select for
        /// email subject, email message body or dictation entry display.
        /// </summary>
        protected StringCollection AllowedDictPropIDs = new StringCollection();

        /// <summary>
        /// Some special dialogs dont need up and down selection buttons.
        /// </summary>
        protected bool m_bShowUpDownButtonsInDialog = true;

		/// <summary>
		/// Standard constructor.
		/// </summary>
		protected DictPropSelectorHelperBase()
		{
		}
		/// <summary>
		/// This method displays the dictation property selector dialog and returns the selected dictation properties.
		/// </summary>
		/// <param name="sFormTitle"></param>
		/// <param name="e"></param>
		protected void showSelectDictationProperties(string sFormTitle, RequestDictationPropertiesEventArgs e)
		{
			// The first two overloads pass -1 for the maximum number of checkable items and hide
			// the select-all buttons; every overload ends up opening the dialog as editable.
			showSelectDictationProperties(sFormTitle, e, -1, false, false);
		}
		/// <summary>
		/// This method displays the dictation property selector dialog and returns the selected dictation properties.
		/// </summary>
		/// <param name="sFormTitle"></param>
		/// <param name="e"></param>
		/// <param name="bShowDPMFileNameProperty"></param>
		protected void showSelectDictationProperties(string sFormTitle, RequestDictationPropertiesEventArgs e, bool bShowDPMFileNameProperty)
		{
			showSelectDictationProperties(sFormTitle, e, -1, false, bShowDPMFileNameProperty);
		}
		/// <summary>
		/// This method displays the dictation property selector dialog and returns the selected dictation properties.
		/// </summary>
		/// <param name="sFormTitle"></param>
		/// <param name="e"></param>
		/// <param name="iNumOfMaxCheckableItems"></param>
		/// <param name="bShowSelectAllButtons"></param>
		/// <param name="bShowDPMFileNameProperty"></param>
		protected void showSelectDictationProperties(string sFormTitle, RequestDictationPropertiesEventArgs e, int iNumOfMaxCheckableItems, bool bShowSelectAllButtons, bool bShowDPMFileNameProperty)
		{
			showSelectDictationProperties(sFormTitle, e, iNumOfMaxCheckableItems, bShowSelectAllButtons, bShowDPMFileNameProperty, true);
		}
		/// <summary>
		/// This method displays the dictation property selector dialog and returns the selected dictation properties.
		/// </summary>
		/// <param name="sFormTitle"></param>
		/// <param name="e"></param>
		/// <param name="iNumOfMaxCheckableItems"></param>
		/// <param name="bShowSelectAllButtons"></param>
		/// <param name="bShowDPMFileNameProperty"></param>
		/// <param name="bEditable"></param>
		protected void showSelectDictationProperties(string sFormTitle, RequestDictationPropertiesEventArgs e, int iNumOfMaxCheckableItems, bool bShowSelectAllButtons, bool bShowDPMFileNameProperty, bool bEditable)
		{
			using(FrmCheckBoxListWithSeparator checkboxselectDialog = new FrmCheckBoxListWithSeparator())
			{
                // This list decides both which entries appear and which can come back checked, so
                // an ID that is not in AllowedDictPropIDs is dropped from the result when the
                // dialog closes with OK.
                VisPropCheckItem[] arrPropEntries = getAllAllowedPropEntries(bShowDPMFileNameProperty);

				checkboxselectDialog.NumOfMaxCheckableItems = iNumOfMaxCheckableItems;
				// Items are set before CheckedItems, and both use the same entry objects, so the
				// checked entries are the same instances as the listed ones.
				checkboxselectDialog.Items = createOrderedEntryArray(arrPropEntries, e.DictPropIDs);
				checkboxselectDialog.CheckedItems = getCheckedPropEntries(e.DictPropIDs, arrPropEntries);

				EditRenameByDictationPropertiesEventArgs editRenameByDictationPropertiesEventArgs = e as EditRenameByDictationPropertiesEventArgs;
				// The separator controls are hidden by default and shown only when the event args
				// are rename args asking for a separator; plain
				// RequestDictationPropertiesEventArgs never show them.
				checkboxselectDialog.SeparatorControlsVisible = false;
				if (editRenameByDictationPropertiesEventArgs != null && editRenameByDictationPropertiesEventArgs.NeedSeparator)
				{
					checkboxselectDialog.SeparatorControlsVisible = editRenameByDictationPropertiesEventArgs.NeedSeparator;
				}

				checkboxselectDialog.NavigationButtonsVisible = m_bShowUpDownButtonsInDialog;
				checkboxselectDialog.Text = sFormTitle;
				checkboxselectDialog.HelpWrapperObject = Help.I; 
				checkboxselectDialog.CheckOnClick = false;
				checkboxselectDialog.SelectAllButtonsVisible = bShowSelectAllButtons;
				checkboxselectDialog.Editable = bEditable;
				if (editRenameByDictationPropertiesEventArgs != null && editRenameByDictationPropertiesEventArgs.NeedSeparator)
				{
					checkboxselectDialog.Separator = editRenameByDictationPropertiesEventArgs.Separator;
				}
				// Only DialogResult.Cancel counts as cancelling; any other result is taken as
				// confirmation and overwrites e.DictPropIDs.
				e.Cancel = (checkboxselectDialog.ShowDialog(FormManager.I.TopMostForm) == System.Windows.Forms.DialogResult.Cancel);

				if (!e.Cancel)
				{
					// The result follows the order of CheckedItems, so the order the user set in
					// the dialog becomes the new comma-separated ID order.
					e.DictPropIDs = getPropIDsFromCheckedItems(checkboxselectDialog.CheckedItems);
					if (editRenameByDictationPropertiesEventArgs != null && editRenameByDictationPropertiesEventArgs.NeedSeparator)
					{
						// The separator is written back only after OK and only when one was asked
						// for, so on cancel the caller's separator is left as it was.
						editRenameByDictationPropertiesEventArgs.Separator = checkboxselectDialog.Separator;
					}
				}
			}
		}
        /// <summary>
        /// This method builds an Hashtable and adds the visPropCheckItems of the array as entries.
        /// The VisPropCheckItems UniqueID members will be used as lookup key.
        /// If you pass null as array you will get null back from this method.
        /// </summary>
        /// <param name="arrEntries"></param>
        /// <returns></returns>
        protected Hashtable createEntryHashtable(VisPropCheckItem[] arrEntries)
        {
            if (arrEntries == null)
            {
                return null;
            }

            Hashtable entryTable = new Hashtable();

            foreach (VisPropCheckItem entry in arrEntries)
            {
                // Hashtable.Add throws ArgumentException on a duplicate key, so two entries with
                // the same UniqueID make this method fail.
                entryTable.Add(entry.UniqueID, entry);
            }

            return entryTable;
        }
        /// <summary>
        /// This method creates an array of visPropCheckItems and sorts it according to the 
        /// IDs as defined in the sOrderedIDs string.
        /// </summary>
        /// <param name="arrItems">This array of VisPropCheckItems is the one used for the sort reference.</param>
        /// <param name="sOrderedIDs">The IDs in this string will be used as the new order.</param>
        /// <returns>A copy of the arrItems ordered as defined in the sOrderedIDs string.</returns>
        protected object[] createOrderedEntryArray(VisPropCheckItem[] arrItems, string sOrderedIDs)
        {
            // If there are no items to be ordered return the unchanged array.
            if (sOrderedIDs == null || sOrderedIDs == "")
            {
                // With no ordering string the same array instance is returned, not a copy.
                return arrItems;
            }

            // Split the ordered string.
            string[] arrSplittedOrderedIDs = sOrderedIDs.Split(',');

            // If the split produced no IDs return the unchanged array.
            if (arrSplittedOrderedIDs.Length == 0)
            {
                // String.Split always returns at least one element, so this branch is not reached
                // once the string is non-empty.
                return arrItems;
            }

            // Create a stringCollection for easy access
            StringCollection scSplittedOrderedIDs = new StringCollection();

            ArrayList itemArrayList = new ArrayList(arrItems.Length);

            Hashtable entryTable = createEntryHashtable(arrItems);

            VisPropCheckItem tempItem = null;

            // IDs are matched exactly with no trimming, so "A, B" does not match "B". Unknown IDs
            // are skipped. Example: items A,B,C with "C,X,A" gives C,A,B.
            foreach (string orderedID in arrSplittedOrderedIDs)
            {
                // If the arrays contains the wanted ID remember the id and copy the item to the new array.
                if (entryTable.ContainsKey(orderedID))
                {
                    tempItem = entryTable[orderedID] as VisPropCheckItem;

                    // If an ID appears twice in the string, its item is added twice, because
                    // duplicates are not checked here.
                    scSplittedOrderedIDs.Add(tempItem.UniqueID);
                    itemArrayList.Add(tempItem);
                }
            }
            // Entries not named in the string keep their original relative order and go after the
            // ordered ones.
            foreach (VisPropCheckItem entry in arrItems)
            {
                if (!scSplittedOrderedIDs.Contains(entry.UniqueID))
                {
                    itemArrayList.Add(entry);
                }
            }

            return itemArrayList.ToArray();
        }
        /// <summary>
        /// This method returns an array of VisPropCheckItems contained in the arrAllPropEntries array.
        /// All VisPropCheckItems are returned which have their id contained by the sDictPropIDs.
        /// </summary>
        /// <param name="sDictPropIDs">This comma separated string specifies the property ids which must be selected in the return array.</param>
        /// <param name="arrAllPropEntries">From this array of VisPropCheckItems those will be selected which have the id contained in the comma separated string sDictPropIDs.</param>
        /// <returns>Copy of VisPropCheckItems specified by the sDictPropIDs passed in.</returns>
        protected object[] getCheckedPropEntries(string sDictPropIDs, VisPropCheckItem[] arrAllPropEntries)
        {
            string sTempDictPropIDs = sDictPropIDs;
            // sDictPropIDs must not be null, or Split throws. An empty string gives one empty ID,
            // which matches nothing.
            string[] arrSelectedDictPropIDs = sTempDictPropIDs.Split(',');
            StringCollection allAllowedIDs = new StringCollection();
            allAllowedIDs.AddRange(arrSelectedDictPropIDs);
            ArrayList itemsToReturn = new ArrayList(arrSelectedDictPropIDs.Length);

            foreach (VisPropCheckItem entry in arrAllPropEntries)
            {
                // The result follows the order of arrAllPropEntries, not the order of
                // sDictPropIDs.
                if (allAllowedIDs.Contains(entry.UniqueID))
                {
                    // WL_FILENAME is not in AllowedDictPropIDs, so it is let through by name here,
                    // matching the extra entry getAllAllowedPropEntries can add.
                    if (AllowedDictPropIDs.Contains(entry.UniqueID) || entry.UniqueID == "WL_FILENAME")
                    {
                        itemsToReturn.Add(entry);
                    }
                }
            }// foreach (VisPropCheckItem entry in arrAllPropEntries)

            return itemsToReturn.ToArray();
        }
        /// <summary>
        /// This method returns all possible property entries allowed by the actual string collection of allowed props.
        /// </summary>
        /// <returns>All possible property entries allowed by the actual string collection of allowed props.</returns>
        protected VisPropCheckItem[] getAllAllowedPropEntries(bool bShowDPMFileNameProperty)
        {
            // The capacity leaves room for the optional file-name entry added after the loop.
            ArrayList al = new ArrayList(AllowedDictPropIDs.Count + 1);

            // Entries come in the order of DictContWrapper.AllDictPropInfos, not the order of
            // AllowedDictPropIDs.
            foreach (IDictationPropertyInformation prop in DictContWrapper.AllDictPropInfos)
            {
                if (AllowedDictPropIDs.Contains(prop.PropertyIdentifier))
                {
                    al.Add(new VisPropCheckItem(prop.PropertyIdentifier, prop.DisplayName));
                }
            }

            if (bShowDPMFileNameProperty)
            {
                al.Add(new VisPropCheckItem("WL_FILENAME", ResManWLStrings.GetString(WLResIDs.DPM_ORIGINAL_FILE_NAME)));
            }

            return al.ToArray(typeof(VisPropCheckItem)) as VisPropCheckItem[];
        }

        /// <summary>
        /// This method returns the string containing the selected PropIDs from the given checkItems array.
        /// </summary>
        /// <param name="checkItems"></param>
        /// <returns></returns>
        protected string getPropIDsFromCheckedItems(object[] checkItems)
        {
            string resultString = "";

            VisPropCheckItem visPropCheckItemTemp = null;

            for(int i = 0;i < checkItems.Length;i++)
            {
                // Entries that are not VisPropCheckItem are skipped, and so is their separator
                // comma.
                visPropCheckItemTemp = checkItems[i] as VisPropCheckItem;
                if(visPropCheckItemTemp != null)
                {
                    // This adds a comma only when the result already has text, so an input of A,B
                    // gives "A,B" with no leading comma.
                    StringHelper.addPostfixIfNotEmpty(ref resultString, ",");
                    resultString += visPropCheckItemTemp.UniqueID;
                }
            }

            return resultString;
        }
		#endregion

	}
}
