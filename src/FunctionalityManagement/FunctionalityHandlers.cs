/*
 * Maps menu, toolbar and hotkey commands of the worklist window to actions on the main form,
 * toolbar, folder tree, dictation grid, player, device and delivery controllers. Each handler is
 * static and reaches shared state through singletons: the active grid controller supplies the
 * selected dictations, the shared DictPropUI object carries one properties-dialog session, and
 * Prefs stores per-role view choices. Most handlers log entry, run their work inside try/catch and
 * report failures through ErrorHelper rather than passing them on. Grid-based handlers first cast
 * the active controller to FileListController and stop if it is some other list. Handlers that
 * change files afterwards refresh the grid rows or the enabled state of the commands.
 */
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Shared;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls.SettingsClasses;
using Zentevik.GALNENIA.SpeechExec.UICommon.Filtering;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms.Classes;
using Zentevik.GALNENIA.SpeechExec.UICommon.UIHelper;
using Zentevik.GALNENIA.SpeechExec.UICommon.UserSettings;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Treenodes;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.FolderManagement;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Workflow;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
using System.Collections;
using System.Collections.Specialized;
using System.Data;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using Prefs = Zentevik.GALNENIA.SpeechExec.UICommon.UserSettings.LocalPreferencesManager;
using UCStr = Zentevik.GALNENIA.SpeechExec.UICommon.Resources.ResIdsUICommon;
using WLIDs = Zentevik.GALNENIA.SpeechExec.Worklist.Resources.WLResIDs;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement
{
	/// <summary>
	/// Contains handler functions for the different available functionalities.
	/// </summary>
	internal sealed class FunctionalityHandlers
	{
		#region Construction/Destruction (Singleton) - Constructor(s)
		/// <summary>
		/// The private constructor keeps the class from being instantiated, so every member is used
		/// statically.
		/// </summary>
		private FunctionalityHandlers()
		{
		}
		#endregion Construction/Destruction (Singleton) - Constructor(s)

		#region Application state handlers
		internal static void activateApplication()
		{
			Trace.LogEnter("FunctionalityHandlers", "activateApplication");
			WLMainForm.activateWindow();
		}

		internal static void hideApplication()
		{
			Trace.LogEnter("FunctionalityHandlers", "hideApplication");

			WLMainForm.minimizeApplicationToTray();
		}
		
		internal static void minimizeApplication()
		{
			Trace.LogEnter("FunctionalityHandlers", "minimizeApplication");
			WLMainForm.minimizeApplication(false);
		}

		/// <summary>
		/// Closes the form returned by MainForm, which can differ from WLMainForm, the normal
		/// worklist window.
		/// </summary>
		internal static void exitApplication()
		{
			Trace.LogEnter("FunctionalityHandlers", "exitApplication");

			MainForm.Close();
		}
		#endregion Application state handlers

		#region Main related handlers
		/// <summary>
		/// The form WorklistMainClass reports as its main form, or null before that singleton
		/// exists; exit, dialog ownership and the external-program error dialog all use it.
		/// </summary>
		private static System.Windows.Forms.Form MainForm
		{
			get 
			{
				return WorklistMainClass.I != null ? WorklistMainClass.I.MainForm : null;
			}
		}

		/// <summary>
		/// The normal worklist main window, or null while WorklistMainClass.I is unset; most view
		/// toggles, cursors and message boxes go through it.
		/// </summary>
		internal static Zentevik.GALNENIA.SpeechExec.Worklist.Forms.FrmWorkListMain WLMainForm
		{
			get 
			{
				return WorklistMainClass.I != null ? WorklistMainClass.I.NormalMainForm : null;
			}
		}
		#endregion Main related handlers

		#region View menu related handlers
		internal static void toggleShowToolbar()
		{
			Trace.LogEnter("FunctionalityHandlers", "toggleShowToolbar");

			//toggle current state
			setShowToolbar(!MainToolbarController.MainToolbar.Visible);
			// Stores the toolbar's actual Visible value after the change, per user role, under the
			// key "TB"; the status bar, folder tree and grid lines use "SB", "FT" and "GLS".
			Prefs.I.storeUIItemInfo(RoleInfo.UserRoleAsInt, "TB", MainToolbarController.MainToolbar.Visible);
		}
		
		/// <summary>
		/// Sets toolbar visibility and keeps the check mark of the View menu item in step with it,
		/// without storing anything in the preferences.
		/// </summary>
		internal static void setShowToolbar(bool bVisible)
		{
			Trace.LogEnter("FunctionalityHandlers", "setShowToolbar", "{0}", bVisible);

			//toggle current state
			MainToolbarController.MainToolbar.Visible = bVisible;
			MainToolbarController.setStateToolCheckedState(FunctionalityID.MNU_VIEW_TOOLBAR.ID, bVisible);
		}
		
		internal static void toggleShowStatusbar()
		{
			Trace.LogEnter("FunctionalityHandlers", "toggleShowStatusbar");

			//toggle current state
			bool bVisible = WLMainForm.toggleShowStatusbar();
		
			MainToolbarController.setStateToolCheckedState(FunctionalityID.MNU_VIEW_STATUSBAR.ID, bVisible);
			Prefs.I.storeUIItemInfo(RoleInfo.UserRoleAsInt, "SB", bVisible);
		}
		
		internal static void toggleShowFolderTree()
		{
			Trace.LogEnter("FunctionalityHandlers", "toggleShowFolderTree");

			// The current width is saved while the tree is still visible, because it can no longer
			// be read once the tree is hidden.
			if (FolderTreeController.IsFolderTreeVisible)
				FolderTreeController.storeTreeWidthSettings();

			bool bVisible = WLMainForm.toggleShowFolderTree();

			MainToolbarController.setStateToolCheckedState(FunctionalityID.MNU_VIEW_TREE.ID, bVisible);
			Prefs.I.storeUIItemInfo(RoleInfo.UserRoleAsInt, "FT", bVisible);
			// Restores the saved width only when the toggle has just shown the tree.
			if (bVisible)
				FolderTreeController.loadStoredTreeWidthSettings();
		}
		
		internal static void toggleShowGridLines()
		{
			Trace.LogEnter("FunctionalityHandlers", "toggleShowGridLines");

			//toggle current state
			bool bVisible = WLMainForm.toggleShowGridLines();

			MainToolbarController.setStateToolCheckedState(FunctionalityID.MNU_VIEW_GRIDLINES.ID, bVisible);
			Prefs.I.storeUIItemInfo(RoleInfo.UserRoleAsInt, "GLS", bVisible);
		}
		#endregion View menu related handlers

		#region Tools menu related handlers
		/// <summary>
		/// Any exception from the settings dialog is shown to the user instead of being passed to
		/// the menu code.
		/// </summary>
		internal static void showGeneralSettingsDialog()
		{
			Trace.LogEnter("FunctionalityHandlers", "showGeneralSettingsDialog");

			try
			{
				UserSettController.I.showGeneralSettingsDialog();
			}
			catch (System.Exception e)
			{
				ErrorHelper.ShowErrorMessage(e);
			}
		}

		internal static void showOSAudioPropertiesDialog()
		{
			Trace.LogEnter("FunctionalityHandlers", "showOSAudioPropertiesDialog");

			try
			{
				// Starts the Windows Sound control panel applet; if this fails, the error is only
				// logged and the user sees nothing.
				System.Diagnostics.Process.Start("control.exe", "mmsys.cpl"); //start the audio properties
			}
			catch (System.Exception e)
			{
				Trace.LogError(e);
			}
		}

		/// <summary>
		/// Result of the read-only check before editing or opening a dictation. Both fields start
		/// as false, so a read-only volume or an exception leaves neither set.
		/// </summary>
		internal struct RemoveReadOnlyResult
		{
			internal bool UserCanceled;
			internal bool ReadOnlyRemoved;
		}
		/// <summary>
		/// Decides whether the dictation may be written. On a read-only volume nothing is set. A
		/// writable dictation gives ReadOnlyRemoved at once. A read-only one asks the user with
		/// confirmMessageId: OK clears the flag and sets ReadOnlyRemoved, Cancel sets UserCanceled.
		/// An exception shows an error box and returns whatever was set before the failure.
		/// </summary>
		internal static RemoveReadOnlyResult showRemoveReadOnlyFlagOfDictation(string sDictFile, Zentevik.GALNENIA.SpeechExec.Common.IDs.ResId confirmMessageId)
		{
			Trace.LogEnter("FunctionalityHandlers", "showRemoveReadOnlyFlagOfDictation", "{0}", sDictFile);

			RemoveReadOnlyResult res = new RemoveReadOnlyResult();

			try
			{
				Zentevik.GALNENIA.SpeechExec.Common.Utility.VolumeInfo vol = new VolumeInfo(DirectoryHelper.getDirectory(sDictFile, true));
				// The volume is checked before the file, because a read-only medium cannot have
				// its file flag cleared.
				if (!vol.ReadOnly)
				{
					if (!WorkflowManager.isDictationReadOnly(sDictFile)) 
						res.ReadOnlyRemoved = true;
					else
					{
						// The question goes through showMsgBoxInWLThread so it runs on the
						// worklist window's thread.
						if (System.Windows.Forms.DialogResult.OK != WLMainForm.showMsgBoxInWLThread(ResManWLStrings.GetString(confirmMessageId),
																										ResManWLStrings.GetString(WLIDs.MESSAGE_TITLE_READONLY_DICT),
																										System.Windows.Forms.MessageBoxButtons.OKCancel, 
																										System.Windows.Forms.MessageBoxIcon.Question))
						{
							//no, cancel whole operation..
							res.UserCanceled = true;
						}
						else
						{
							// Clears the file's read-only flag; if this throws, ReadOnlyRemoved
							// stays false and the catch below reports the failure.
							DictContWrapper.DictFileMan.HandleReadOnlyFlag(sDictFile, false);
							res.ReadOnlyRemoved = true;
						}
					}
				}
			}
			catch (System.Exception e)
			{
				System.Windows.Forms.MessageBox.Show(FunctionalityHandlers.WLMainForm, ResManWLStrings.GetString(WLIDs.MESSAGE_ERROR_CANT_REMOVE_READ_ONLY_FLAG) +
															System.Environment.NewLine + ErrorHelper.ErrorString(e),
													UCStr.RESSTR_ERROR_GENERIC_TITLE,
													System.Windows.Forms.MessageBoxButtons.OK, 
													System.Windows.Forms.MessageBoxIcon.Error);
			}

			return res;
		}
		#endregion Tools menu related handlers

		#region Edit menu related handlers
		/// <summary>
		/// Opens the delivery properties of the selected dictation, and only when that row is
		/// marked as a delivery item.
		/// </summary>
		internal static void showDeliveryInfoDialog()
		{
			Trace.LogEnter("FunctionalityHandlers", "showDeliveryInfoDialog");

			FileListController gcFile = MainGridController.ActiveController as FileListController;
			if (gcFile == null)
			{
			    MessageBox.Show("FrmWorkListMain.showDeliveryInfoDialog() problem");
				return;
			}
			DSFILELIST.DICTATIONRow selDict = gcFile.Grid.SelectedDataRow as DSFILELIST.DICTATIONRow;
			
            //no selected data row? try selected cell as is (Navigation Panel has no data-row, always cell)
            if (selDict == null)
                selDict = gcFile.Grid.SelectedCellsDataRow as DSFILELIST.DICTATIONRow;
			
			if (selDict != null)
			{
				// refreshRow re-reads the row and can set selDict to null when the dictation is
				// gone, hence the second null check.
				gcFile.refreshRow(ref selDict, null);
				if (selDict != null)
				{
                    if (selDict.INNER_ISDELIVERY)
                    {
                        try
                        {
                            // Passes the row's "Delivery" column as a string, or null if it holds
                            // something else.
                            DeliveryController.I.showDictationDeliveryPropDialog(selDict.FILESPEC, selDict["Delivery"] as string);
                        }
                        catch (System.Exception ex)
                        {
                            ErrorHelper.ShowErrorMessage(ex);
                        }
                    }
				}
			}
		}

		/// <summary>
		/// Shows UI dependent Dictation properties dialog
		/// Hotkey trigger: StartDictationProperties and EditDictationProperties
		/// </summary>
		internal static void ShowUiDependentDictationPropertiesDialog()
		{
            Trace.LogEnter("FunctionalityHandlers", "ShowUiDependentDictationPropertiesDialog");

		    //Show dictation properties dialog in case of StartDictationProperties
            if (!PlayRecController.I.IsFileOpen)
            {
                if (FunctionalityController.isFunctionalityEnabled(FunctionalityID.MNU_EDIT_DICT_PROPERTIES))
                    showDictationPropertiesDialog();
            }
            //Show dictation properties dialog in case of EditDictationProperties
            else
            {
                PlayRecController.I.ShowDictationPropertyDialog();
            }
		}

		/// <summary>
		/// Runs one edit session on the shared DictPropUI. Steps: resolve the selected row, refresh
		/// it, clear or refuse the read-only flag, configure the dialog, restore hidden and ordered
		/// property lists, attach validation, show the dialog, detach handlers, save the lists
		/// back, and save the properties unless the dialog was cancelled.
		/// </summary>
		internal static void showDictationPropertiesDialog()
		{
			Trace.LogEnter("FunctionalityHandlers", "showDictationPropertiesDialog");

			try 
			{
				FileListController gcFile = MainGridController.ActiveController as FileListController;
				if (gcFile == null)
				{
					MessageBox.Show("FrmWorkListMain.showDictationPropertiesDialog() problem");
					return;
				}
				
				// Stays null when a whole row is selected; it gets a column key only when a single
				// cell was used, so the dialog can focus that property.
				string sSelectedPropertyID = null;
				DSFILELIST.DICTATIONRow selDict = gcFile.Grid.SelectedDataRow as DSFILELIST.DICTATIONRow;
				
				//no selected data row? try selected cell as is (Navigation Panel has no data-row, always cell)
				if (selDict == null)
				{
					selDict = gcFile.Grid.SelectedCellsDataRow as DSFILELIST.DICTATIONRow;
					if (selDict == null)
					{
						// With nothing usable selected the command is disabled, so the menu no
						// longer offers it for this selection.
						FunctionalityController.disableFunctionality(FunctionalityID.MNU_EDIT_DICT_PROPERTIES);
						return;
					}

					//if a cell -> remember column ID
					sSelectedPropertyID = gcFile.Grid.SelectedCell.Column.Key;
				}

				gcFile.refreshRow(ref selDict, null);
				// The dictation vanished between selection and refresh, for example after it was
				// deleted or moved; the command is disabled and the user is warned.
				if (selDict == null)
				{
					FunctionalityController.disableFunctionality(FunctionalityID.MNU_EDIT_DICT_PROPERTIES);
					MessageBox.Show(FunctionalityHandlers.WLMainForm, ResManWLStrings.GetString(WLIDs.MESSAGE_SELECTED_DICTATION_HAS_BECOME_UNACCESSIBLE),
						UCStr.RESSTR_ERROR_GENERIC_TITLE,
						System.Windows.Forms.MessageBoxButtons.OK, 
						System.Windows.Forms.MessageBoxIcon.Warning);
					return;
				}

				RemoveReadOnlyResult res = showRemoveReadOnlyFlagOfDictation(selDict.FILESPEC, WLIDs.MESSAGE_CONFIRM_REMOVE_READONLY_FLAG_OF_DICT_BEFORE_PROP_EDIT);
				if (res.UserCanceled)
					return;

				//last settings in edit mode
				DictContWrapper.DictPropUI.AllowedDictPropIDs = null;
				DictContWrapper.DictPropUI.Role = RoleInfo.UserRole;
				// The dialog is read-only if the read-only flag could not be cleared (read-only
				// volume or failure), if the row is locked, if a mail folder is selected, or if
				// the file is on a device (isDPMFile).
				DictContWrapper.DictPropUI.ShowAsLocked =
					!res.ReadOnlyRemoved ||
					selDict.LOCKED ||
					FolderTreeController.IsMailFolderSelected ||
					DictContWrapper.isDPMFile(selDict.FILESPEC);
				
				DictContWrapper.DictPropUI.PrepareDialogBox(selDict.FILESPEC);
				DictContWrapper.DictPropUI.EditedPropertyID = sSelectedPropertyID;
				
				//restore the hidden dictation list
				HiddenDictPropertiesInfo hiddenPropInfo = new HiddenDictPropertiesInfo(UserSettController.QuickAccess.Dict_HiddenDictPropIDs);
				
				// Hidden property IDs come from the quick-access setting first; only when that
				// yields no list does the per-role local preference supply them.
				if (hiddenPropInfo.HiddenPropertyIDs == null)
					hiddenPropInfo = Prefs.I.loadHiddenDictationPropertiesInfo(RoleInfo.UserRoleAsInt);
				if (hiddenPropInfo != null)
					DictContWrapper.DictPropUI.HiddenPropertyIDs = hiddenPropInfo.HiddenPropertyIDs;
				
				//restore the dictation properties order
				hiddenPropInfo = new HiddenDictPropertiesInfo(UserSettController.QuickAccess.Dict_DictPropsOrder);
				// The order list reuses HiddenDictPropertiesInfo only to parse the comma-separated
				// setting; an unparsed value leaves the dialog's default order.
				if (hiddenPropInfo != null)
					if (hiddenPropInfo.HiddenPropertyIDs != null)
						DictContWrapper.DictPropUI.PropertiesOrder = hiddenPropInfo.HiddenPropertyIDs;
				
				// Required-property validation is attached only for editable dialogs; a locked
				// dialog cannot save, so there is nothing to check.
				if (!DictContWrapper.DictPropUI.ShowAsLocked)
					DictContWrapper.DictPropUI.CloseDialogBox += new DictPropUI.DictPropDialogButtonPressedEventHandler(onShowDictPropsDialog_CloseDialogBox);

				DictContWrapper.DictPropUI.EditDictationPropertiesVisibilityAndOrder += new EditDictationPropertiesVisibilityAndOrderEventHandler(ChangeDictPropsVisibilityAndOrderHelper.I.OnEditDictationPropertiesVisibilityAndOrder);

				// Both handlers are removed in finally so they do not pile up on the shared
				// DictPropUI across sessions. A new delegate to the same static method compares
				// equal, so the -= finds the earlier subscription.
				try
				{
					//Display the dictation properties dialog
					DictContWrapper.DictPropUI.ShowDialogBox(WLMainForm);
				}
				finally
				{
					try
					{
						DictContWrapper.DictPropUI.CloseDialogBox -= new DictPropUI.DictPropDialogButtonPressedEventHandler(onShowDictPropsDialog_CloseDialogBox);
					}
					catch {}
					try
					{
						DictContWrapper.DictPropUI.EditDictationPropertiesVisibilityAndOrder -= new EditDictationPropertiesVisibilityAndOrderEventHandler(ChangeDictPropsVisibilityAndOrderHelper.I.OnEditDictationPropertiesVisibilityAndOrder);

					}
					catch {}
				}

				//store the new hidden dictation list
				hiddenPropInfo = new HiddenDictPropertiesInfo(DictContWrapper.DictPropUI.HiddenPropertyIDs);
				// The hidden list is written even if the dialog was cancelled, because the user
				// may have changed visibility through the dialog without editing any values.
				UserSettController.QuickAccess.Dict_HiddenDictPropIDs = hiddenPropInfo.HiddenPropertyIDsAsCommaSeparatedString; //globally and locally
				Prefs.I.storeHiddenDictationPropertiesInfo(RoleInfo.UserRoleAsInt, hiddenPropInfo.HiddenPropertyIDs);

				//store new dictation properties order
				hiddenPropInfo = new HiddenDictPropertiesInfo(DictContWrapper.DictPropUI.PropertiesOrder);
				//store the dictation properties order
				UserSettController.QuickAccess.Dict_DictPropsOrder = hiddenPropInfo.HiddenPropertyIDsAsCommaSeparatedString; //globally and locally

				//save & update display
				if (!DictContWrapper.DictPropUI.DialogCanceled)
				{
					// After saving, row-related commands are re-evaluated, since the new
					// properties can change what is allowed for the selection.
					DictContWrapper.DictPropUI.SaveDictationProperties();
					gcFile.updateRowRelatedFunctionality();
				}
			}
			catch (System.Exception ex)
			{
				ErrorHelper.ShowErrorMessage(ex);
			}
		}

		/// <summary>
		/// Adapter with the signature of the CloseDialogBox event; every button press goes through
		/// the shared validation.
		/// </summary>
		private static void onShowDictPropsDialog_CloseDialogBox(DictPropUI.DictPropDialogButtonPressedEventArgs e)
		{
			validateRequiredDictPropsInDialog(e);
		}

		/// <summary>
		/// Checks, whether all required properties are filled and valid.
		/// </summary>
		/// <param name="e"></param>
		internal static void validateRequiredDictPropsInDialog(DictPropUI.DictPropDialogButtonPressedEventArgs e)
		{
            // A null argument or a missing property set is treated as nothing to check, and
            // closing goes ahead.
            if (e == null || e.Properties == null)
                return;

			// Required values are checked first. Only when all are present are the directory and
			// file attributes checked, and a failure there blocks OK alone, never Cancel.
			if (GALNENIA.SpeechExec.PropertyControls.Classes.PropertyControlHelperFunctions.validateAllRequiredAttributes(e.Properties))
			{
				if (!GALNENIA.SpeechExec.PropertyControls.Classes.PropertyControlHelperFunctions.validateDirectoryAndFileAttributes(e.Properties, false))
				{
					if (e.PressedButton == DictPropUI.enDictPropDialogPressedButtonEnum.enOkButton)
					{
						e.Cancel = true;
						Zentevik.GALNENIA.SpeechExec.UICommon.UIHelper.PropertyHelper.showProblematicDirectoryAndFilePropertiesDialog(FormManager.I.TopMostForm);
					}
				}
			}
			else
			{
				//an empty required attribute exists, user wants to close dlg with OK?
				if (e.PressedButton == DictPropUI.enDictPropDialogPressedButtonEnum.enOkButton)
				{
					// Setting Cancel keeps the properties dialog open so the user can fill the
					// missing values.
					e.Cancel = true;
					GALNENIA.SpeechExec.UICommon.UIHelper.PropertyHelper.showMissingRequiredPropertiesDialog(FormManager.I.TopMostForm);
				}
				else
					if (
						e.PressedButton == DictPropUI.enDictPropDialogPressedButtonEnum.enCancelButton &&
						!e.AllRequiredPropertiesFilledBeforeShow && 
						System.Windows.Forms.DialogResult.Cancel == FormManager.MsgBox(WLIDs.MESSAGE_CONFIRM_EMPTY_REQ_DICT_PROP_REALLY_CANCEL, 
																WLIDs.FORM_TITLE_APP_ROLE_SPECIFIC, 
																MessageBoxButtons.OKCancel,
																MessageBoxIcon.Warning))
					e.Cancel = true;
			}
		}

		/// <summary>
		/// Edits the grid filter in a modal designer; on OK, the new filter and its precomputed
		/// filter string go to the data-set manager, filtering is switched on or off, the filter is
		/// stored per role, and the status bar is rebuilt.
		/// </summary>
		internal static void showFilterDesignerDialog()
		{
			Trace.LogEnter("FunctionalityHandlers", "showFilterDesignerDialog");

			try 
			{
				using (FrmFilterDesigner frm = new FrmFilterDesigner())
				{
					//first: paint applied
					frm.SelectableColumns = FileListController.Instance.FilterableGridColumns;
					frm.Filter = FolderDSManager.I.FileListFilter;

					DialogResult dlgres = frm.ShowDialog(MainForm);

					if (dlgres == DialogResult.OK)
					{
						//now: grab graphically set filter
						GridFilter newFilter = frm.Filter;

						//eventually create cached grid filter string
						StringCollection collFilteredUnitnumbers = new StringCollection();

						string sFilterStr = GridFilterStringFactory.createGridFilterString(newFilter, frm.SelectableColumns, ref collFilteredUnitnumbers);

						FolderDSManager.I.setFileListFilter(newFilter, sFilterStr); 

						// An empty filter string means the designer produced no conditions, so
						// filtering is turned off rather than left on with an empty filter.
						bool bFilteringActive = sFilterStr != "";
						changeFilteringOfDictationList(bFilteringActive);

						//store the filter 
						Prefs.I.storeFilteringInfo(RoleInfo.UserRoleAsInt, bFilteringActive, newFilter);
					
						//update status bar
						WLMainForm.resetStatusBarPanels();
					}
				}
			}
			catch (System.Exception ex)
			{
				ErrorHelper.ShowErrorMessage(ex);
			}
		}

		#region Speech Recognition related
		/// <summary>
		/// Sends the selected dictations to speech recognition. The menu command is disabled during
		/// the run and a wait cursor shown; finally recomputes row-related commands (only when a
		/// file list was found) and restores the cursor.
		/// </summary>
		internal static void sendSelectedDictationsToSR()
		{
			Trace.LogEnter("FunctionalityHandlers", "sendSelectedDictationsToSR");

			FileListController gcFile = null;

			try
			{
				FunctionalityController.disableFunctionality(FunctionalityID.MNU_FILE_SPEECH_RECOGNITION);
				FormManager.I.WLMain.Cursor = System.Windows.Forms.Cursors.WaitCursor;

				gcFile = MainGridController.ActiveController as FileListController;
				if (gcFile == null)
				{
					MessageBox.Show("FunctionalityHandlers.sendSelectedDictationsToSR() problem");
					return;
				}
				string[] arrSelected = gcFile.SelectedDictationFileSpecs;
				// An empty selection returns at once; finally still runs.
				if (arrSelected.Length == 0)
					return;

				Controllers.SRController.I.doSR(arrSelected);

				// Realizing a simple busy loop (loop 10 x with sleep 50ms and Application.DoEvents())
				// with the sole purpose of lessening the screen problems after closing the
				// (alleged) SR messages window
				for (int i = 0; i < 10; ++i)
				{
					Application.DoEvents();
					System.Threading.Thread.Sleep(50);
				}
			}
			catch (System.Exception ex)
			{
				ErrorHelper.ShowErrorMessage(ex);
			}
			finally
			{
				if (gcFile != null)
				{
					gcFile.updateRowRelatedFunctionality();
				}

				FormManager.I.WLMain.Cursor = System.Windows.Forms.Cursors.Default;
			}
		}
		#endregion Speech Recognition related

		#region Dictation related related
		/// <summary>
		/// Imports dictations chosen in a modal dialog into a worklist folder, copying or moving
		/// them depending on the dialog's DeleteSourceFiles choice.
		/// </summary>
		internal static void showImportDictationDialog()
		{
			Trace.LogEnter("FunctionalityHandlers", "showImportDictationDialog");
			
			try
			{
				using (FrmImportDict frm = new FrmImportDict())
				{
					// The dialog raises this event when the user browses for a destination; the
					// handler answers with a folder picked from the folder tree.
					frm.RequestDestinationFolder += new Zentevik.GALNENIA.SpeechExec.UICommon.Controls.SettingsClasses.BrowseForFolderEventHandler(onImportRequestDestinationFolder);

					DialogResult dlgres = frm.ShowDialog(MainForm);

					if (dlgres == DialogResult.Cancel)
						return;

					// Stops quietly if the dialog closed without Cancel but with no destination.
					if (frm.DestinationPhysPath == "") return;

					DictCopyHelper.copyDictations(frm.DestinationPhysPath, frm.SelectedFiles,
						frm.DeleteSourceFiles, true);
				}

			}
			catch (System.Exception ex)
			{
				ErrorHelper.ShowErrorMessage(ex);
			}
		}

		private static void onImportRequestDestinationFolder(Zentevik.GALNENIA.SpeechExec.UICommon.Controls.SettingsClasses.BrowseForFolderEventArgs e)
		{
			Trace.LogEnter("FunctionalityHandlers", "onImportRequestDestinationFolder");

			try 
			{
                // The folder picker lists the worklist's root tree nodes; an empty result is taken
                // as the user backing out.
                string sNewPath = FolderInputHelper.I.showDialog(FolderTreeController.RootTreeNodes,
                        ResManWLStrings.GetString(WLIDs.FORM_TITLE_IMPORT_TO_FOLDER));
                if (sNewPath != "")
                {
                    // The same path is used both as the value and as the text shown in the import
                    // dialog.
                    e.NewFolderPath = e.NewFolderDisplayedText = sNewPath;
                }
                else
                {
                    e.Cancel = true;
                }
			}
			catch (System.Exception ex)
			{
				ErrorHelper.ShowErrorMessage(ex);
			}
		}
		#endregion Dictation related related
		#endregion Edit menu related handlers

		#region Help menu related handlers
		internal static void showHelpContents()
		{
			Trace.LogEnter("FunctionalityHandlers", "showHelpContents");

			try 
			{
				Help.I.Show(UICommon.Help.WLHelpIDs.IDH_SPEECHEXEC_MAIN_WINDOW);
			}
			catch (System.Exception ex)
			{
				ErrorHelper.ShowErrorMessage(ex);
			}
		}

		/// <summary>
		/// F1 goes to the topmost form's own help when it derives from FrmBase and enables F1 help;
		/// otherwise, including when a non-FrmBase form is on top, the main window's help page
		/// opens.
		/// </summary>
		internal static void showF1HelpForActiveWindow()
		{
            FrmBase helpCapableForm = FormManager.I.TopMostForm as FrmBase;
			if (helpCapableForm != null && helpCapableForm.UseF1Help)
				helpCapableForm.ShowHelp();
			else
				showHelpContents();
		}
		#endregion Help menu related handlers

		#region Additional global methods
		/// <summary>
		/// Enables or disables filtering depending on the old values
		/// </summary>
		internal static void toggleFilteringOfDictationList()
		{
			Trace.LogEnter("FunctionalityHandlers", "toggleFilteringOfDictationList");

			try 
			{
				bool bFilteringActive = !FolderDSManager.I.UseFilters;
				//toggle filtering in ini file
				Prefs.I.storeFilteringInfo(RoleInfo.UserRoleAsInt, bFilteringActive);

				changeFilteringOfDictationList(bFilteringActive);
			}
			catch (System.Exception ex)
			{
				ErrorHelper.ShowErrorMessage(ex);
			}
		}

		/// <summary>
		/// Sets the check state of the filtered-view toolbar tool and the manager's UseFilters
		/// flag. The folder tree texts are refreshed in finally even if that fails, since the node
		/// texts can show filter-dependent content.
		/// </summary>
		internal static void changeFilteringOfDictationList(bool bFilteringActive)
		{
			Trace.LogEnter("FunctionalityHandlers", "changeFilteringOfDictationList", "{0}", bFilteringActive);

			try 
			{ 
				//set check-state
				MainToolbarController.setStateToolCheckedState(FunctionalityID.MNU_VIEW_FILTERED_VIEW.ID, bFilteringActive, false);

				//set internal variable to be considered on selection
				FolderDSManager.I.UseFilters = bFilteringActive;
			}
			catch (System.Exception ex)
			{
				ErrorHelper.ShowErrorMessage(ex);
			}
			finally 
			{
				FolderTreeController.refreshAllNodeTexts();
			}
		}
		/// <summary>
		/// Shows the active grid's columns in a check-box list and applies the result: first each
		/// column's visibility, then visible positions numbered in list order over the checked
		/// items only.
		/// </summary>
		internal static void showColumnSettingsDialog()
		{
			Trace.LogEnter("FunctionalityHandlers", "showColumnSettingsDialog");

			GridControllerBase gc = MainGridController.ActiveController;
			if (gc == null) return;

			using (FrmCheckBoxList frm = new FrmCheckBoxList())
			{
				frm.Text = ResManWLStrings.GetString(WLIDs.FORM_TITLE_COLUMN_SETTINGS);
				frm.NavigationButtonsVisible = true;
				// With CheckOnClick off, a click only selects a row and the check box has to be
				// toggled separately.
				frm.CheckOnClick = false; //no immediate effect of checks
				frm.SelectAllButtonsVisible = true;
			
				Controls.ToolbarTools.VisibleColumnStateButtonTool[] cmbInCols = gc.ColumnMenuItems;
				frm.Items = cmbInCols;
				Controls.ToolbarTools.VisibleColumnStateButtonTool cmbItem = null;

				// Check boxes start from each column tool's current Checked state, matched by
				// index.
				for (int i = 0; i < cmbInCols.Length; i++)
				{
					cmbItem = (Controls.ToolbarTools.VisibleColumnStateButtonTool)cmbInCols[i];
					
					if (cmbItem.Checked) //initial check state
						frm.SetItemChecked(i, true);
				}

				//show the dialog
				DialogResult dlgres = frm.ShowDialog(FormManager.I.TopMostForm);

				// Any result other than Cancel is applied.
				if (dlgres != DialogResult.Cancel)
				{ 
					//apply changed visibilities
					Controls.ToolbarTools.VisibleColumnStateButtonTool cmbItem2 = null;
					for (int i = 0; i < frm.Items.Length; i++)
					{
						cmbItem2 = (Controls.ToolbarTools.VisibleColumnStateButtonTool)frm.Items[i];
						gc.setColumnVisibility(cmbItem2.ColumnKey, frm.GetItemChecked(i));
					}

					//apply visible positions
					int iIdx = 0;
					bool bVisible = false;
					// Worked example: the list A (checked), B (unchecked), C (checked) gives A
					// position 0 and C position 1; B gets no position because it is hidden.
					for (int i = 0; i < frm.Items.Length; i++)
					{
						cmbItem2 = (Controls.ToolbarTools.VisibleColumnStateButtonTool)frm.Items[i];
						bVisible = frm.GetItemChecked(i);
						if (bVisible)
						{
							gc.setColumnVisiblePosition(cmbItem2.ColumnKey, iIdx);
							iIdx++;
						}
					}
				}
			}
		}
		#endregion Additional global methods

		#region Additional public methods
		/// <summary>
		/// Returns the lowest row index among the selected rows, or -1 if no row is selected.
		/// </summary>
		/// <param name="rows"></param>
		/// <returns></returns>
		private static int GetFirstSelectionIndex(SelectedRowsCollection rows)
		{
			int iFirst = -1;
			int iCount = 0;
			foreach (UltraGridRow ugr in rows)
			{
				if (iCount == 0)
				{
					iFirst = ugr.Index;
					iCount++;
				}
				else
				{
					if (ugr.Index < iFirst)
						iFirst = ugr.Index; 
				}
			}
			return iFirst;
		}

		/// <summary>
		/// Reloads the active list and updates all status related things
		/// </summary>
		private static void refreshList(bool bWithDSReload)
		{
			FolderNodeBase tvn = FolderTreeController.SelectedFolderNode;

			// With no folder selected in the tree there is nothing to refresh.
			if (tvn != null)
			{
				Control activeControl = null;
				try 
				{
					// Reading ActiveControl may throw; in that case focus is simply not restored
					// afterwards.
					activeControl = WLMainForm.ActiveControl;
				}
				catch {}

				StringCollection stringsSelectedDictationFileSpecs = null;
				WLMainForm.Cursor = System.Windows.Forms.Cursors.WaitCursor;
				try 
				{
					//get current grid settings
					MainGridController.storeGridSettings();

					//remember selection index
					int iSelRowBeforeRefresh = -1;
					if (MainGridController.ActiveController != null)
					{
						stringsSelectedDictationFileSpecs = MainGridController.ActiveController.SelectedDictationFileSpecsAsColl;
						try
						{
							// A failure while reading the selection index leaves -1, and the
							// refresh goes on without a row hint.
							iSelRowBeforeRefresh = GetFirstSelectionIndex(MainGridController.ActiveController.Grid.SelectedRows);
						}
						catch (System.Exception ) 
						{
						}
					}
				
						
					if (bWithDSReload)
						tvn.reload();

					WLMainForm.refreshTreeNodeRelatedElements();
					// The index hint is passed on so the main form can position the grid; the
					// selection is then rebuilt from the remembered file specs.
					WLMainForm.refreshTreeNodeRelatedDictationElements(false, iSelRowBeforeRefresh);

					//reselect previously selected dictations
					if (MainGridController.ActiveController != null)
					{
						MainGridController.ActiveController.reselectSelectedDictations(stringsSelectedDictationFileSpecs);
					}
				}
				finally
				{
					if (activeControl != null)
						try 
						{
							WLMainForm.ActiveControl = activeControl;
						}
						catch {}

					WLMainForm.Cursor = System.Windows.Forms.Cursors.Default;
				}
			}
		}

		/// <summary>
		/// Reloads from disk only when the main window itself is topmost.
		/// </summary>
		internal static void refreshByHotkey()
		{
			// prevent refresh if focus is on navigation/list panel and our dialogs are open
			if (FormManager.I.TopMostForm == FormManager.I.WLMain)
				refreshWithDSReload();
		}

		internal static void refreshWithDSReload()
		{
			Trace.LogEnter("FunctionalityHandlers", "refreshWithDSReload");
			refreshList(true);
		}

		internal static void refreshWithoutDSReload()
		{
			Trace.LogEnter("FunctionalityHandlers", "refreshWithoutDSReload");
			refreshList(false);
		}

		/// <summary>
		/// Runs the local-work synchronisation and then reloads the list so synchronised files
		/// appear; performLocalWorkSynchronize does the same without the reload.
		/// </summary>
		internal static void synchronize()
		{
			Trace.LogEnter("FunctionalityHandlers", "synchronize");
            LocalWorkSyncHelper.Synchronize(false);
            refreshList(true);
		}

		internal static void clipboardCopySelectedDictationByHotkey()
		{
			// only act if none of our dialogs is open above the main window
			if (FormManager.I.TopMostForm == FormManager.I.WLMain)
				clipboardCopySelectedDictation();
		}

		internal static void clipboardCutSelectedDictationByHotkey()
		{
			// only act if none of our dialogs is open above the main window
			if (FormManager.I.TopMostForm == FormManager.I.WLMain)
				clipboardCutSelectedDictation();
		}

		internal static void clipboardPasteSelectedDictationByHotkey()
		{
			// only act if none of our dialogs is open above the main window
			if (FormManager.I.TopMostForm == FormManager.I.WLMain)
				clipboardPasteSelectedDictation();
		}

		//folder tree related handlers

		internal static void createNewFolderNode()
		{
			Trace.LogEnter("FunctionalityHandlers", "createNewFolderNode");

			try 
			{
				FolderTreeController.showNewFolderContextMenu();
			}
			catch (System.Exception ex)
			{
				ErrorHelper.ShowErrorMessage(ex);
			}
		}

		internal static void renameActiveFolderNode()
		{
			Trace.LogEnter("FunctionalityHandlers", "renameActiveFolderNode");

			try
			{
				FolderTreeController.renameActiveFolderNode();
			}
			catch (System.Exception ex)
			{
				ErrorHelper.ShowErrorMessage(ex);
			}
		}

		internal static void removeActiveFolderNodeFromList()
		{
			Trace.LogEnter("FunctionalityHandlers", "removeActiveFolderNodeFromList");

			try
			{
				FolderTreeController.removeActiveFolderNodeFromTree();
			}
			catch (System.Exception ex)
			{
				ErrorHelper.ShowErrorMessage(ex);
			}
		}

		internal static void showActiveFolderNodeProperties()
		{
			Trace.LogEnter("FunctionalityHandlers", "showActiveFolderNodeProperties");

			try
			{
				FolderTreeController.showActiveFolderNodeProperties(null);
			}
			catch (System.Exception ex)
			{
				ErrorHelper.ShowErrorMessage(ex);
			}
		}
		internal static void deleteActiveFolderNodeFromDisk()
		{
			Trace.LogEnter("FunctionalityHandlers", "deleteActiveFolderNodeFromDisk");

			try
			{
				FolderTreeController.deleteActiveFolderNodeFromDisk();
			}
			catch (System.Exception ex)
			{
				ErrorHelper.ShowErrorMessage(ex);
			}
		}

		internal static void createSubFolderUnderActiveFolderNode()
		{
			Trace.LogEnter("FunctionalityHandlers", "createSubFolderUnderActiveFolderNode");
			try
			{
				FolderTreeController.createSubFolderUnderActiveFolderNode();
			}
			catch (System.Exception ex)
			{
				ErrorHelper.ShowErrorMessage(ex);
			}
		}

		//dictation handling related handlers
		internal static void hiddenPlaySelectedDictationSpecialInstruction() 
		{
			Trace.LogEnter("FunctionalityHandlers", "playSelectedDictationSpecialInstruction");
			try 
			{
				Helpers.PlayStopToggleHelper.playSelectedDictation(true); //with spec instr
			}
			catch (System.Exception ex)
			{
				ErrorHelper.ShowErrorMessage(ex);
			}
		}
		internal static void hiddenPlaySelectedDictation()
		{
			Trace.LogEnter("FunctionalityHandlers", "playSelectedDictation");
			try 
			{
				Helpers.PlayStopToggleHelper.playSelectedDictation(false);
			}
			catch (System.Exception ex)
			{
				ErrorHelper.ShowErrorMessage(ex);
			}
		}

		/// <summary>
		/// Opens the single selected dictation of the active file list in the simple player; an
		/// empty or null selection does nothing.
		/// </summary>
		internal static void openSimplePlayer()
		{
			Trace.LogEnter("FunctionalityHandlers", "openExistingDictation");
			try
			{
				FileListController gcFile = MainGridController.ActiveController as FileListController;
				if (gcFile == null)
				{
					MessageBox.Show("FunctionalityHandlers.openSimplePlayer() problem");
					return;
				}
				string sDictFileSpec = gcFile.SelectedDictationFileSpec;

				if (sDictFileSpec == null || sDictFileSpec == "")
					return;

				openSimplePlayer(sDictFileSpec);
			}
			catch (System.Exception ex)
			{
				ErrorHelper.ShowErrorMessage(ex);
			}
		}

		/// <summary>
		/// Opens a dictation in the stand-alone player. The steps are: refuse while a modal dialog
		/// is open, refuse encrypted files, stop list playback, clear or keep the read-only flag,
		/// optionally auto-convert, then open the player with a temporary property-click handler.
		/// </summary>
		internal static void openSimplePlayer(string sDictFileSpec)
		{
			Trace.LogEnter("FunctionalityHandlers", "openSimplePlayer", "{0}", sDictFileSpec);

			if (FormManager.I.IsAModalDialogOpen)
				return;

			if (DictContWrapper.DictFileMan.IsFileEncrypted(sDictFileSpec))
			{
				FormManager.MsgBoxError(ResManWLStrings.GetString(WLIDs.MESSAGE_ERROR_ENCRYPTED_DICTATION_CANNOT_BE_OPENED));
				return;
			}

			Helpers.PlayStopToggleHelper.stop();

			// Cancel stops the open; a read-only volume still lets it go ahead with the file as it
			// is.
			RemoveReadOnlyResult res = showRemoveReadOnlyFlagOfDictation(sDictFileSpec, WLIDs.MESSAGE_CONFIRM_REMOVE_READONLY_FLAG_OF_DICT_BEFORE_PROCESSING);
			if (res.UserCanceled)
				return;

			try
			{
                // A second encryption check through WorkflowManager; this time it returns without
                // a message.
                if (WorkflowManager.isDictationEncrypted(sDictFileSpec))
                    return;

			    WorkflowManager.DictFiles dictFiles = new WorkflowManager.DictFiles(sDictFileSpec);

				//conditional auto conversion in case of automatic conversion
				if (UserSettController.QuickAccess.AutoConv_AtOpenAutoConvEnabled)
				{
                    // Conversion may replace the file set through ref; a false result ends the
                    // open with nothing shown.
                    if (!WorkflowManager.convertExistingDictation(UserSettController.QuickAccess.AutoConv_AtOpenWAVAudioFormatBinary, ref dictFiles))
						return;
				}

				PlayRecStartingInfo startingInfo = new PlayRecStartingInfo();
				startingInfo.DictationFileSpec = dictFiles.OrigDictFileSpec;

				PlayRecController.I.UIMode = enUIMode.StandAlone;

				try
				{
					// The handler is attached only for the lifetime of this player session and
					// removed in finally so later sessions do not call it twice.
					PlayRecController.I.DictPropertyClicked += new System.EventHandler(onOpenExistingDict_DictPropertyClicked);
					PlayRecController.I.openSimplePlayer(startingInfo);
				}
				finally
				{
					try
					{
						PlayRecController.I.DictPropertyClicked -= new System.EventHandler(onOpenExistingDict_DictPropertyClicked);
					}
					catch {}
				}
			}
			catch (System.Exception e)
			{
				ErrorHelper.ShowErrorMessage(e);
			}
			finally
			{
				// Forces a collection after each player session, whether it succeeded or failed.
				System.GC.Collect();
			}
		}

        /// <summary>
        /// Shows the properties dialog for the file the player has open, with OK-only validation,
        /// and saves the properties unless the dialog was cancelled.
        /// </summary>
        private static void onOpenExistingDict_DictPropertyClicked(object sender, System.EventArgs e)
        {
            if (PlayRecController.I.IsFileOpen)
            {
                WorkflowManager.displayDictPropDlg(PlayRecController.I.OpenedFileName,
                                                   new DictPropUI.DictPropDialogButtonPressedEventHandler(onOpenExistingDict_PropDlgButtonClick),
                                                   true);

                if (!DictContWrapper.DictPropUI.DialogCanceled)
                    DictContWrapper.DictPropUI.SaveDictationProperties();
            }
        }

		/// <summary>
		/// Unlike onShowDictPropsDialog_CloseDialogBox, only OK is validated here, so Cancel in the
		/// player's dialog never triggers the empty-required-property prompt.
		/// </summary>
		private static void onOpenExistingDict_PropDlgButtonClick(DictPropUI.DictPropDialogButtonPressedEventArgs e)
		{
			if (e.PressedButton == DictPropUI.enDictPropDialogPressedButtonEnum.enOkButton)
				validateRequiredDictPropsInDialog(e);
		}

		/// <summary>
		/// Copies (false) or moves (true) the selected dictations to a folder chosen from the tree;
		/// the dialog title and the deletion of sources follow the flag.
		/// </summary>
		internal static void copySelectedDictations(bool bDeleteSourceFiles)
		{
			Trace.LogEnter("FunctionalityHandlers", "copySelectedDictations", "{0}", bDeleteSourceFiles);
			try
			{
				FileListController gcFile = MainGridController.ActiveController as FileListController;
				if (gcFile == null)
				{
					MessageBox.Show("FunctionalityHandlers.copySelectedDictations() problem");
					return;
				}

				string[] arrFileSpecs = gcFile.SelectedDictationFileSpecs;
				if (arrFileSpecs.Length == 0)
					return;

                string sFolder = FolderInputHelper.I.showDialog(FolderTreeController.RootTreeNodes,
                        ResManWLStrings.GetString(bDeleteSourceFiles ? WLIDs.FORM_TITLE_MOVE_TO_FOLDER : WLIDs.FORM_TITLE_COPY_TO_FOLDER)
                    , UICommon.Help.WLHelpIDs.IDH_SPEECHEXEC_WORKSET_FOLDERS);
				
                if (sFolder != "") 
				{
					try 
					{
                        // no auto resolve filename conflicts reason: auto resolved filenames will not be deleted although a file has been copied to an end folder
                        // e.g filename "Hello world" copied to folder "X" gets "Hello world(1)" so original file is not found and server will not consider whole move op successful
                        UserSettController.QuickAccess.ForceNonAutoResolveFilenameConflicts = true;

                        DictCopyHelper.copyDictations(sFolder, arrFileSpecs, bDeleteSourceFiles, true);
					}
					finally
					{
                        // Always reset in finally so the forced setting cannot leak into later
                        // copy operations, including after an exception.
                        UserSettController.QuickAccess.ForceNonAutoResolveFilenameConflicts = false;
					}
				}
			}
			catch (System.Exception ex)
			{
				ErrorHelper.ShowErrorMessage(ex);
			}
		}

		/// <summary>
		/// Required because of version change for manual change state operation
		/// </summary>
		internal static void convertSelectedDictations()
		{
			Trace.LogEnter("FunctionalityHandlers", "convertSelectedDictations");

			try
			{
				FileListController gcFile = MainGridController.ActiveController as FileListController;
				if (gcFile == null)
				{
					MessageBox.Show("FunctionalityHandlers.convertSelectedDictations() problem");
					return;
				}

				string[] arrSelected = gcFile.SelectedDictationFileSpecs;
				if (arrSelected.Length == 0)
					return;

				//check, whether the user has not selected only encrypted dictations - in this case, display the message and exit here
				bool allEncrypted = true, someEncrypted = false;

				// Worked example: three selected, one encrypted, gives allEncrypted false and
				// someEncrypted true, so the skip warning appears; three encrypted gives the error
				// and stops.
				foreach (string sFile in arrSelected)
				{
					IDictationProperty propObj = DictContWrapper.getDictationPropertyObject(sFile);
					allEncrypted = allEncrypted && propObj.Encrypted;
					someEncrypted = someEncrypted || propObj.Encrypted;
				}

				if (allEncrypted)
				{
					FormManager.MsgBoxError(ResManWLStrings.GetString(WLIDs.MESSAGE_ERROR_ENCRYPTED_DICTATION_CANNOT_BE_CONVERTED));
					return;
				}

				if (someEncrypted && 
					System.Windows.Forms.DialogResult.Cancel == FormManager.MsgBox(WLIDs.MESSAGE_ERROR_ENCRYPTED_DICTATION_WILL_BE_SKIPPED_AT_CONVERSION,
																				WLIDs.FORM_TITLE_APP_ROLE_SPECIFIC,
																				System.Windows.Forms.MessageBoxButtons.OKCancel,
																				System.Windows.Forms.MessageBoxIcon.Warning))
				{
					return;
				}

				// Conversion runs only after the user confirms a target format.
				if (System.Windows.Forms.DialogResult.OK == Helpers.ConvertHelper.showChooseTargetConvertFormatDialog())
					Helpers.ConvertHelper.convertDictations(arrSelected, true);
			}
			catch (System.Exception ex)
			{
				ErrorHelper.ShowErrorMessage(ex);
			}
		}
		/// <summary>
		/// Parameterless forms for menu binding: copy passes false, move passes true.
		/// </summary>
		internal static void copySelectedDictations()
		{
			Trace.LogEnter("FunctionalityHandlers", "copySelectedDictations");

			try
			{
				copySelectedDictations(false);
			}
			catch (System.Exception ex)
			{
				ErrorHelper.ShowErrorMessage(ex);
			}
		}
		internal static void moveSelectedDictations()
		{
			Trace.LogEnter("FunctionalityHandlers", "moveSelectedDictations");
			try
			{
				copySelectedDictations(true);
			}
			catch (System.Exception ex)
			{
				ErrorHelper.ShowErrorMessage(ex);
			}
		}

		/// <summary>
		/// The overloads meet in the string[] version with three parameters. This one locks the
		/// grid and deletes permanently; the StringCollection overloads convert to an array and
		/// default to locking the grid with no recycle bin.
		/// </summary>
		internal static void deleteDictations(string[] arrFileSpecs)
		{
			Trace.LogEnter("FunctionalityHandlers", "deleteDictations");

			try
			{
				deleteDictations(arrFileSpecs, false);
			}
			catch (System.Exception ex)
			{
				ErrorHelper.ShowErrorMessage(ex);
			}
		}
		internal static void deleteDictations(string[] arrFileSpecs, bool bDeleteToRecycleBin)
		{
			Trace.LogEnter("FunctionalityHandlers", "deleteDictations", "{0}", bDeleteToRecycleBin);

			try
			{
				deleteDictations(arrFileSpecs, true, bDeleteToRecycleBin);
			}
			catch (System.Exception ex)
			{
				ErrorHelper.ShowErrorMessage(ex);
			}
		}
		internal static void deleteDictations(StringCollection collFileSpecs, bool bLockActiveGrid, bool bDeleteToRecycleBin)
		{
			Trace.LogEnter("FunctionalityHandlers", "deleteDictations", "{0}, {1}", bLockActiveGrid, bDeleteToRecycleBin);

			try
			{
				string[] arrFileSpecs = new string[collFileSpecs.Count];
				collFileSpecs.CopyTo(arrFileSpecs, 0);
				
				deleteDictations(arrFileSpecs, bLockActiveGrid, bDeleteToRecycleBin);
			}
			catch (System.Exception ex)
			{
				ErrorHelper.ShowErrorMessage(ex);
			}
		}
		internal static void deleteDictations(StringCollection collFileSpecs)
		{
			Trace.LogEnter("FunctionalityHandlers", "deleteDictations");

			try
			{
				//compatibility - not for external use
				deleteDictations(collFileSpecs, true, false);
			}
			catch (System.Exception ex)
			{
				ErrorHelper.ShowErrorMessage(ex);
			}
		}
		internal static void deleteDictations(StringCollection collFileSpecs, bool bLockActiveGrid)
		{
			Trace.LogEnter("FunctionalityHandlers", "deleteDictations", "{0}", bLockActiveGrid);

			try
			{
				//compatibility - not for external use
				deleteDictations(collFileSpecs, bLockActiveGrid, false);
			}
			catch (System.Exception ex)
			{
				ErrorHelper.ShowErrorMessage(ex);
			}
		}

		/// <summary>
		/// Implementation; less compatibility with bLockActiveGrid, not intended for external use.
		/// </summary>
		/// <param name="arrFileSpecs"></param>
		/// <param name="bLockActiveGrid"></param>
		internal static void deleteDictations(string[] arrFileSpecs, bool bLockActiveGrid, bool bDeleteToRecycleBin)
		{
			Trace.LogEnter("FunctionalityHandlers", "deleteDictations", "{0}, {1}", bLockActiveGrid, bDeleteToRecycleBin);

			FilesByFolderCollection filesByFolder = null;

			try
			{
				//add to the "delete dictation (files only)" a wait cursor setting
				FormManager.I.TopMostForm.Cursor = System.Windows.Forms.Cursors.WaitCursor;

                filesByFolder = DeleteHelper.deleteDictations(arrFileSpecs, bDeleteToRecycleBin, true);

				//actually delete the dictation entries
				if (bLockActiveGrid && MainGridController.ActiveGrid != null)
					MainGridController.ActiveGrid.BeginUpdate();
				
                Trace.Log("deleteDictations - delete entries START:" + System.DateTime.Now.ToString("HH:mm:ss.fffff"));
				// Clearing the selection before removing rows avoids the grid handling selection
				// changes row by row.
				GridHelper.clearSelectionRowsFast(MainGridController.ActiveGrid); //performance
				FolderDSManager.I.deleteDictationEntries(filesByFolder);
                Trace.Log("deleteDictations - delete entries END:" + System.DateTime.Now.ToString("HH:mm:ss.fffff"));
			}
			catch (System.Exception ex)
			{
				ErrorHelper.ShowErrorMessage(ex);
			}
			finally
			{
				// The same condition as for BeginUpdate, so EndUpdate pairs with it; the grid is
				// read again here.
				if (bLockActiveGrid && MainGridController.ActiveGrid != null)
					MainGridController.ActiveGrid.EndUpdate();

				FormManager.I.TopMostForm.Cursor = System.Windows.Forms.Cursors.Default;
			}
		}

		/// <summary>
		/// Deletes the selected dictations after checks and a Yes/No confirmation. Typists may
		/// delete only if the setting allows it. Mail folders are refused while a delivery is
		/// running. Mail folder items go through the mail-folder path, all others honour the
		/// recycle-bin setting.
		/// </summary>
		internal static void deleteSelectedDictations()
		{
			Trace.LogEnter("FunctionalityHandlers", "deleteSelectedDictations");

            try
            {
                if (RoleInfo.UserRole == Zentevik.GALNENIA.SpeechExec.Shared.enWorklistUserRoleEnum.enTypist &&
                    !UserSettController.QuickAccess.WL_AllowTypistToDeleteDictManually)
                {
                    return;
                }

                FileListController gcFile = MainGridController.ActiveController as FileListController;
                if (gcFile == null)
                {
                    MessageBox.Show("FunctionalityHandlers.deleteSelectedDictations() problem");
                    return;
                }

                //get selected dictations in telephone dictation and mail dictation folders
                string[] arrSelected = gcFile.SelectedDictationFileSpecs;
                if (arrSelected.Length == 0)
                    return;

                //disable this feature in mail folder when delivery is running
                if (FolderTreeController.IsMailFolderSelected && DeliveryController.I != null &&
                    DeliveryController.I.IsDeliveryRunning)
                {
                    MessageBox.Show(ResManWLStrings.GetString(WLIDs.MESSAGE_ERROR_CANT_DELETE_MAIL_ITEM_WHILE_DELIVERY_RUNNING),
                    WLIDs.FORM_TITLE_APP_ROLE_SPECIFIC,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                    return;
                }

                
                if (DialogResult.Yes !=
                    MessageBox.Show(ResManWLStrings.GetString(WLIDs.MESSAGE_CONFIRM_DELETE_DICT),
                    ResManWLStrings.GetString(WLIDs.MESSAGE_TITLE_DELETE_DICT_GENERIC),
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question))
                {
                    return;
                }

                // remember selected row and select after deletion
                int selectedRowIndex = gcFile.Grid.FirstSelectedRowIndex;

                try
                {
                    //depending on selection, call a special technique for deletion
                    if (FolderTreeController.IsMailFolderSelected)
                    {
                        //parts mix. Target: we have to delete whole subfolders!
                        deleteMailFolderDictations(arrSelected);
                    }
                    else //from the dictation folder list
                    {
                        deleteDictations(arrSelected, UserSettController.QuickAccess.WL_DeleteToRecycleBin);
                    }
                }
                finally
                {
                    GridHelper.setRowSelectedByIndexOrLastRow(gcFile.Grid, selectedRowIndex);
                }
            }
			catch (System.Exception ex)
			{
				ErrorHelper.ShowErrorMessage(ex);
			}
		}

		private static void deleteMailFolderDictations(string[] arrFileSpecs)
		{
			Trace.LogEnter("FunctionalityHandlers", "deleteMailFolderDictations");
			try 
			{ 
				// Only works when the selected tree node is a mail folder with a non-empty path;
				// otherwise nothing is deleted.
				MailFolderNode mfn = FolderTreeController.SelectedFolderNode as MailFolderNode;
				if (mfn == null)
					return;
				
                string sMailFolderRootDirectory = mfn.FolderPath;
				
                if (sMailFolderRootDirectory == null || sMailFolderRootDirectory == "")
					return;

				deleteMailFolderDictations(sMailFolderRootDirectory, arrFileSpecs);
			}
			catch (System.Exception ex)
			{
				ErrorHelper.ShowErrorMessage(ex);
			}
		}

		/// <summary>
		/// For each file, a file in a subdirectory of the mail folder root has its whole directory
		/// deleted and is collected for grid removal. A file directly in the root is deleted as a
		/// normal dictation. Grid entries of the collected files are removed in finally, even after
		/// an error.
		/// </summary>
		private static void deleteMailFolderDictations(string sMailFolderRootDirectory, string[] arrFileSpecs)
		{
			Trace.LogEnter("FunctionalityHandlers", "deleteMailFolderDictations", "{0}", sMailFolderRootDirectory);

			// Both sides of the comparison below are lower-cased and the root gets a trailing
			// backslash, so paths that differ only in case or in the final separator match.
			sMailFolderRootDirectory = Zentevik.GALNENIA.SpeechExec.Common.Utility.DirectoryHelper.addMissingBackslash(sMailFolderRootDirectory).ToLower();
			WLMainForm.Cursor = System.Windows.Forms.Cursors.WaitCursor;

			FilesByFolderCollection filesByFolder = new FilesByFolderCollection();

			//  For each file do
			try
			{
				string sFileDir;
				foreach (string sFileSpec in arrFileSpecs)
				{
					sFileDir = Zentevik.GALNENIA.SpeechExec.Common.Utility.DirectoryHelper.getDirectory(sFileSpec, true).ToLower();

					//not the root dir directly?
					if (sFileDir != sMailFolderRootDirectory)
					{
						//also delete the request directory
						DirectoryHelper.deleteDirectorySafe(sFileDir, true);
						filesByFolder.Add(sFileSpec);
					}
					else //delete directly
					{
						deleteDictations(new string[]{sFileSpec}, UserSettController.QuickAccess.WL_DeleteToRecycleBin);
					}
				}
			}
			catch (System.Exception ex)
			{
				ErrorHelper.ShowErrorMessage(ex);
			}
			finally
			{
				FolderDSManager.I.deleteDictationEntries(filesByFolder);

				WLMainForm.Cursor = System.Windows.Forms.Cursors.Default;
			}
		}

		/// <summary>
		/// Asks for a new state for the selected dictations, applies it, and re-evaluates
		/// row-related commands; the wait cursor is reset in finally.
		/// </summary>
		internal static void changeSelectedDictationState()
		{
			Trace.LogEnter("FunctionalityHandlers", "changeSelectedDictationState");

			try
			{
				FormManager.I.WLMain.Cursor = System.Windows.Forms.Cursors.WaitCursor;
				FileListController gcFile = MainGridController.ActiveController as FileListController;
				if (gcFile == null)
				{
					MessageBox.Show("FunctionalityHandlers.convertSelectedDictations() problem");
					return;
				}

				string[] arrSelected = gcFile.SelectedDictationFileSpecs;
				if (arrSelected.Length == 0)
					return;

				changeDictationState(arrSelected);
                gcFile.updateRowRelatedFunctionality();
			}
			catch(System.Exception ex)
			{
				ErrorHelper.ShowErrorMessage(ex);
			}
			finally
			{
				FormManager.I.WLMain.Cursor = System.Windows.Forms.Cursors.Default;
			}
		}

		private static void changeDictationState(string[] arrDictFiles)
		{
            // -1 marks "no state chosen"; the dialog's SelectedDictationState overwrites it.
            enDictationState newState = (enDictationState)(-1);
            //user may receive messages for initiaisation ("default-ness")
            bool bResetDictationPosition = true;

			DialogResult dlgres = DialogResult.Cancel;

			using (FrmDictationStates frm = new FrmDictationStates())
			{
				frm.UserRole = RoleInfo.UserRole;
				dlgres = WLMainForm.showModalFormInWLThread(frm);
				newState = frm.SelectedDictationState;
				bResetDictationPosition = frm.ResetDictationPosition;
			}

			// Both Cancel and a still-unset state end without any change.
			if (dlgres == DialogResult.Cancel || (int)newState == -1)
				return;
            
            DictStateHelper.ChangeDictationState(arrDictFiles, newState, bResetDictationPosition);
		}

		//clipboard/drag and drop related related		
		internal static void clipboardCutSelectedDictation()
		{
			FileListController gcFile = MainGridController.ActiveController as FileListController;
			
            try
			{
				if (gcFile == null)
				{
					MessageBox.Show("FunctionalityHandlers.clipboardCutSelectedDictation() problem");
					return;
				}

				string[] arrSelected = gcFile.SelectedDictationFileSpecs;
				if (arrSelected.Length < 1)
                    return;

                ArrayList cutFiles = new ArrayList();
                foreach (string sFileSpec in arrSelected)
                {
                    IDictationProperty propObj = DictContWrapper.getDictationPropertyObject(sFileSpec);
                    if (propObj != null)
                    {
                        cutFiles.Add(sFileSpec);

                        string sSpecInstr = propObj.SpecialInstructionFileName;
                        if (sSpecInstr != null && sSpecInstr != "")
                            cutFiles.Add(sSpecInstr);

                        string sXMLFileSpec = propObj.XMLFileName;
                        if (sXMLFileSpec != null && sXMLFileSpec != "")
                            cutFiles.Add(sXMLFileSpec);
                    }
                }

				CopyPasteController.I.CutFilesToClipboard((string[]) cutFiles.ToArray(typeof(string)));
			}
			catch(System.Exception ex)
			{
				ErrorHelper.ShowErrorMessage(ex);
			}
			finally
			{
			}
		}
		/// <summary>
		/// Like the cut handler, except that XML files are added only when the
		/// drag-drop-with-metadata setting is on.
		/// </summary>
		internal static void clipboardCopySelectedDictation()
		{
			FileListController gcFile = MainGridController.ActiveController as FileListController;
			
            try
			{
				if (gcFile == null)
				{
					MessageBox.Show("FunctionalityHandlers.clipboardCopySelectedDictation() problem");
					return;
				}

				string[] arrSelected = gcFile.SelectedDictationFileSpecs;
				if (arrSelected.Length < 1)
                    return;

                ArrayList copyFiles = new ArrayList();

                foreach (string sFileSpec in arrSelected)
                {
                    IDictationProperty propObj = DictContWrapper.getDictationPropertyObject(sFileSpec);
                    if (propObj != null)
                    {
                        copyFiles.Add(sFileSpec);

                        string sSpecInstr = propObj.SpecialInstructionFileName;
                        if (sSpecInstr != null && sSpecInstr != "")
                            copyFiles.Add(sSpecInstr);

                        if (UserSettController.QuickAccess.WL_DragDropDictOutsideWithMetadata)
                        {
                            string sXMLFileSpec = propObj.XMLFileName;
                            if (sXMLFileSpec != null && sXMLFileSpec != "")
                                copyFiles.Add(sXMLFileSpec);
                        }
                    }
                }

				CopyPasteController.I.CopyFilesToClipboard((string[]) copyFiles.ToArray(typeof(string)));
			}
			catch(System.Exception ex)
			{
				ErrorHelper.ShowErrorMessage(ex);
			}
			finally
			{
			}
		}
		internal static void clipboardPasteSelectedDictation()
		{
			CopyPasteController.I.PasteFilesFromClipboard();
		}

		internal static void selectAllDictation()
		{
			FileListController gcFile = MainGridController.ActiveController as FileListController;

			try
			{
				if (gcFile != null)
				{
					//first: the grid must be focused
					if (!gcFile.Grid.Focused)
						gcFile.Grid.Focus();
					
					// The grid is focused first so that the selection of all rows is shown as
					// active.
					gcFile.Grid.SelectedRows.All = gcFile.Grid.Rows.All;
				}
			}
			catch(System.Exception ex)
			{
				ErrorHelper.ShowErrorMessage(ex);
			}
		}

		//dictation related renaming handlers
		internal static void renameSelectedDictation()
		{
			Trace.LogEnter("FunctionalityHandlers", "renameSelectedDictation");
			FileListController gcFile = MainGridController.ActiveController as FileListController;
			try
			{
				// possible to be controlled by a feature setting; default is disabled
                if (RoleInfo.UserRole == Zentevik.GALNENIA.SpeechExec.Shared.enWorklistUserRoleEnum.enTypist &&
                    !UserSettController.QuickAccess.WL_AllowTypistToRenameDictManually)
					return;

				if (gcFile == null)
				{
					MessageBox.Show("FunctionalityHandlers.renameSelectedDictation() problem");
					return;
				}

				string[] arrSelected = gcFile.SelectedDictationFileSpecs;

				if (arrSelected.Length != 1)
					return;

				string sDictFileSpec = arrSelected[0];

				string sNewFileSpec = Helpers.DictRenameHelper.renameDictation(sDictFileSpec);
				// An empty result means no rename took place, so the list entry is left as it is.
				if (sNewFileSpec != "")
				{
					//do not call changeDictationStates! Internally it does reload the DS and produce a reset of the scroll position!
					FolderDSManager.I.deleteDictationEntry(sDictFileSpec);
				}
			}
			catch (System.Exception ex)
			{
				ErrorHelper.ShowErrorMessage(ex);
			}
			finally
			{
			}
		}
		#endregion Additional public methods

		#region Additional internal methods

		#region About showing
		/// <summary>
		/// Failures while reading device or site licence info are only logged, so the about box
		/// still opens without them.
		/// </summary>
		internal static void showAboutBox()
		{
			Trace.LogEnter("FunctionalityHandlers", "showAboutBox");

			using (Common.Forms.FrmAboutBoxBase frmAboutBox = new Common.Forms.FrmAboutBoxBase())
			{
				try
				{
					frmAboutBox.DPMInfo = DPMController.I.DPMInfoForAboutBox;
				}
				catch (System.Exception ex)
				{
					Trace.LogError(ex);
				}
				try
				{
					frmAboutBox.SetSiteLicenseInfo(SiteLicHelper.I.SiteLicInfo, SiteLicHelper.I.RemainingOfflineDayText);
				}
				catch (System.Exception ex)
				{
					Trace.LogError(ex);
				}
				frmAboutBox.Picture = Zentevik.GALNENIA.SpeechExec.Worklist.Resources.AboutBoxImage.ResManWLAboutBoxImage.AboutBoxImage;
				frmAboutBox.Text = frmAboutBox.GALNENIAProdName = WorklistMainClass.I.NormalMainForm.Text;
				frmAboutBox.Icon = FormManager.I.TopMostForm.Icon;
				frmAboutBox.ShowDialog(FormManager.I.TopMostForm);
			}
		}
		#endregion About showing

		#region System Info
		/// <summary>
		/// Collects plugin test results as log items from the delivery controller and lists them in
		/// a summary window.
		/// </summary>
		internal static void showSystemInfoDialog()
		{
			ArrayList alMessages = new ArrayList();

			//get available plugins
			DeliveryController.I.TestPlugins(alMessages);

            using (FrmSummary frmSummary = new FrmSummary())
            {
                foreach (LogItem li in alMessages)
                    frmSummary.AddLogItem(li);
			
                frmSummary.Text = ResManWLStrings.GetString(WLIDs.FORM_TITLE_SYSTEM_INFO);
                frmSummary.ShowDialog(WorklistMainClass.I.MainForm);
            }   
		}
		#endregion System Info

		#region DPM-related
		/// <summary>
		/// Without an explicit page, the advanced settings open on the unattended delivery page.
		/// </summary>
		private static void showDPMSettDlg(bool bShowWizard)
		{
			showDPMSettDlg(bShowWizard, DPMAdvancedSettingsPage.UnattendedDeliverySettings);
		}

		private static void showDPMSettDlg(bool bShowWizard, DPMAdvancedSettingsPage advSettPage)
		{
			try
			{
				WLMainForm.Cursor = System.Windows.Forms.Cursors.WaitCursor;

				DPMController.I.showSettingsDialog(bShowWizard, advSettPage);
			}
			catch (System.Exception ex)
			{
				ErrorHelper.ShowErrorMessage(ex);
			}
			finally 
			{
				// Runs in finally, so memory is reclaimed after the dialog even if it failed.
				WorklistMainClass.forceGC();

				WLMainForm.Cursor = System.Windows.Forms.Cursors.Default;
			}
		}
		
		internal static void showDPMAdvSettingsDownloadSettingsPage()
		{
			showDPMSettDlg(false, DPMAdvancedSettingsPage.DownloadingSettings);
		}

		internal static void showDPMAdvSettings()
		{
			showDPMSettDlg(false);
		}
		
		internal static void showDPMWizard()
		{
			showDPMSettDlg(true);
		}
		
		internal static void performDPMManualDownload()
		{
			performDPMDownload(true);
		}

		internal static void performDPMAutoDownload()
		{
			performDPMDownload(false);
		}
		
		/// <summary>
		/// true runs the manual download, false the automatic one; the wait cursor is on the
		/// topmost form and is reset in finally.
		/// </summary>
		private static void performDPMDownload(bool bForcedDownload)
		{
			Trace.LogEnter("FunctionalityHandlers", "performDPMAutoDownload");

			try
			{
				FormManager.I.TopMostForm.Cursor = System.Windows.Forms.Cursors.WaitCursor;
				
				if (bForcedDownload)
					DPMAutoDownloadHelper.I.performDPMManualDownload();
				else
					DPMAutoDownloadHelper.I.performDPMAutoDownload();
			}
			catch (System.Exception ex)
			{
				ErrorHelper.ShowErrorMessage(ex);
			}
			finally 
			{
				FormManager.I.TopMostForm.Cursor = System.Windows.Forms.Cursors.Default;
			}
		}

		/// <summary>
		/// Starts a configured external program only if its enabling setting is on and its path,
		/// trimmed, is not empty; the arguments are passed untrimmed.
		/// </summary>
		internal static void startExternalApplication(Zentevik.GALNENIA.SpeechExec.Common.IDs.SettingID enablingSettID, 
			Zentevik.GALNENIA.SpeechExec.Common.IDs.SettingID appPathSettID, Zentevik.GALNENIA.SpeechExec.Common.IDs.SettingID appCmdLineSettID)
		{
			//start the task
			if (UserSettController.I.getBoolItem(enablingSettID).BoolValue)
			{
				string sPsportProgram = UserSettController.I.getStringItem(appPathSettID).Value.Trim();
				string sPsportCmdArgs = UserSettController.I.getStringItem(appCmdLineSettID).Value;

				if (sPsportProgram != "")
				{
					Trace.Log(string.Format("startExternalApplication: {0} [{1}]", sPsportProgram, sPsportCmdArgs));

					System.Diagnostics.Process p = new System.Diagnostics.Process();
					p.StartInfo.FileName = sPsportProgram;
					p.StartInfo.Arguments = sPsportCmdArgs;
					// With shell execution and ErrorDialog set, Windows shows its own error box,
					// owned by the main form, when the program cannot be started; exceptions from
					// Start are then ignored here.
					p.StartInfo.UseShellExecute = true;
					p.StartInfo.ErrorDialog = true;
					p.StartInfo.ErrorDialogParentHandle = MainForm.Handle;
					try
					{
						p.Start();
					}
					catch {}
				}
			}
		}
		
		internal static void transferSettingsToDPM()
		{
			Trace.LogEnter("FunctionalityHandlers", "transferSettingsToDPM");
			
			try 
			{ 
				DPMController.I.transferSettingsToDPM();
			}
			catch (System.Exception ex)
			{
				ErrorHelper.ShowErrorMessage(ex);
			}
		}
		
		internal static void transferSettingsFromDPM()
		{
			Trace.LogEnter("FunctionalityHandlers", "transferSettingsFromDPM");
			
			try 
			{ 
				DPMController.I.transferSettingsFromDPM();
			}
			catch (System.Exception ex)
			{
				ErrorHelper.ShowErrorMessage(ex);
			}
		}
		
		internal static void importDPMSettings()
		{
            Trace.LogEnter("FunctionalityHandlers", "importDPMSettings");
            // Import and export need exactly one connected device; the two resource IDs are the
            // messages for none and for too many.
            if (DPMController.I == null || !DPMController.I.isOnlyOneDPMConnected(WLIDs.MESSAGE_ERROR_DPM_NO_CONNECTED_DEVICE, WLIDs.MESSAGE_ERROR_TOO_MUCH_DEVICES))
                return;

			DPMController.I.importDPMSettingsFromFile();
		}

        internal static void exportDPMSettings()
		{
			Trace.LogEnter("FunctionalityHandlers", "exportDPMSettings");

            if (DPMController.I == null || !DPMController.I.isOnlyOneDPMConnected(WLIDs.MESSAGE_ERROR_DPM_NO_CONNECTED_DEVICE, WLIDs.MESSAGE_ERROR_TOO_MUCH_DEVICES))
                return;

			DPMController.I.exportDPMSettingsToFile();
		}
		#endregion DPM-related

		#region Purge-related
		internal static void performAutoPurge()
		{
			Trace.LogEnter("FunctionalityHandlers", "performAutoPurge");

			try 
			{
                // Purging runs only when enabled, using the configured number of days.
                if (UserSettController.QuickAccess.WL_PurgingEnabled)
					PurgeHelper.startPurge(UserSettController.QuickAccess.WL_PurgingDays);
			}
			catch (System.Exception ex)
			{
				ErrorHelper.ShowErrorMessage(ex);
			}
		}
		#endregion Purge-related

		#region Offline (synchronisation)
        internal static void performLocalWorkSynchronize()
        {
            Trace.LogEnter("FunctionalityHandlers", "performLocalWorkSynchronize");

            try
            {
                LocalWorkSyncHelper.Synchronize(false);
            }
            catch (System.Exception ex)
            {
                ErrorHelper.ShowErrorMessage(ex);
            }
        }

		internal static void sendNow()
		{
			Trace.LogEnter("FunctionalityHandlers", "sendNow");

			try
			{
				// Delivery starts only when the controller reports a transfer as possible;
				// otherwise the command does nothing.
				if (DeliveryController.IsDeliveryTransferPossible)
					DeliveryController.I.start();
			}
			catch (System.Exception ex)
			{
				ErrorHelper.ShowErrorMessage(ex);
			}
		}

		/// <summary>
		/// Delivers the selected dictations by e-mail or FTP, with e-mail taking precedence if both
		/// flags are set. It optionally warns about unencrypted files, decides whether to remove
		/// the originals, sends them either at once through quick send or one by one, and deletes
		/// only files that were sent.
		/// </summary>
		private static void manualDeliverSelectedDictation(bool bEmail, bool bFTP)
		{
			Trace.LogEnter("FunctionalityHandlers", "manualDeliverSelectedDictation", "{0}, {1}", bEmail, bFTP);

			try 
			{
				FormManager.I.WLMain.Cursor = System.Windows.Forms.Cursors.WaitCursor;

				// Without the delivery subsystem the command is only logged and ends silently.
				if (!DeliveryController.IsDeliverySubsystemAvailable)
				{
                    Trace.Log("FunctionalityHandlers.manualDeliverSelectedDictation: delivery subsystem is not available!");
					return;
				}

				FileListController gcFile = MainGridController.ActiveController as FileListController;
				if (gcFile == null)
				{
					MessageBox.Show("FunctionalityHandlers.manualDeliverSelectedDictation() problem");
					return;
				}

				string[] arrSelected = gcFile.SelectedDictationFileSpecs;
				if (arrSelected.Length == 0)
					return;

				//check encryption - prompt only for emailing and only if not disabled
				if (bEmail || bFTP)
				{
					if (UserSettController.QuickAccess.Encr_EncryptSentByMailFtpAuth)
					{
						IDictationProperty propObj = null;
						ArrayList arrayListUnencryptedDicts = new ArrayList();

						// The warning is shown at most once, at the first unencrypted dictation:
						// OK leaves the loop and sends everything, Cancel ends the whole
						// operation.
						foreach (string sFileSpec in arrSelected) 
						{
							propObj = DictContWrapper.getDictationPropertyObject(sFileSpec);
							if (propObj != null && !propObj.Encrypted)
							{
								if (System.Windows.Forms.DialogResult.Cancel != FormManager.MsgBox(WLIDs.MESSAGE_CONFIRM_SENDING_DICTATIONS_MANUALLY_UNENCRYPTED,
                                    WLIDs.FORM_TITLE_APP_ROLE_SPECIFIC, 
									MessageBoxButtons.OKCancel, MessageBoxIcon.Warning))
								{
									break;
								}

								return;
							}
						}
						if (arrayListUnencryptedDicts.Count == arrSelected.Length)
						{
							//all selected are unencrypted...
							arrSelected = (string[])arrayListUnencryptedDicts.ToArray(typeof(string));
						}
					}
				}

				//perform the real send operation now
				bool sent = false;
				ArrayList sentFiles = new ArrayList();
				bool bRemoveOriginals = UserSettController.QuickAccess.ManDel_RemoveOriginalDict;
				// The removal question, when configured, is asked before sending and overrides the
				// ManDel_RemoveOriginalDict setting.
				if (UserSettController.QuickAccess.ManDel_AskToRemoveOriginalDict)
				{
					bRemoveOriginals =
						DialogResult.Yes == WLMainForm.showMsgBoxInWLThread(ResManWLStrings.GetString(WLIDs.MANDEL_ASK_DELETE_ORIGINAL_DICTATIONS),
						ResManWLStrings.GetString(WLIDs.MESSAGE_TITLE_DELIVERY_GENERIC),
						MessageBoxButtons.YesNo, 
						MessageBoxIcon.Question);
				}

				if (bEmail && UserSettController.QuickAccess.Del_EmailUseQuickSend)
				{
					// Quick send hands all selected files to the default mail program in one call,
					// so they all count as sent or none do.
					sent = DeliveryController.I.quickSendDictationsWithDefaultProgram(arrSelected, UserSettController.QuickAccess.ManDel_MailContentsXML);
					if (sent)
						sentFiles.AddRange(arrSelected);
				}
				else
				{
					foreach (string sFileSpec in arrSelected) 
					{
						if (bEmail)
							sent = DeliveryController.I.manualEMailDeliverDictationIfConfigured(sFileSpec);
						else if (bFTP)
							sent = DeliveryController.I.manualFTPDeliverDictationIfConfigured(sFileSpec);
						if (sent)
							sentFiles.Add(sFileSpec);
					}

					//show a message
					if (sent)
					{
						WLMainForm.showMsgBoxInWLThread(
							ResManWLStrings.GetString(bEmail ? 
							WLIDs.MESSAGE_MANUAL_EMAIL_DELIVERY_DONE : WLIDs.MESSAGE_MANUAL_FTP_DELIVERY_DONE),
							WLIDs.FORM_TITLE_APP_ROLE_SPECIFIC, MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
				}

				//question for delete if at least one dictation was sent (although checksend prompt shown!)
				if (sent)
				{ 
					// With removal enabled, only the dictations that were sent are deleted.
					if (bRemoveOriginals)
					{
						// Only files recorded in sentFiles are deleted.
						foreach (string sFileSpec in sentFiles) 
						{
						    DictContWrapper.deleteDictation(sFileSpec);
						}
					}
				}
			}
			catch (System.Exception ex)
			{
				ErrorHelper.ShowErrorMessage(ex);
			}
			finally 
			{
				FormManager.I.WLMain.Cursor = System.Windows.Forms.Cursors.Default;
			}
		}
		
		internal static void manualEMailDictationIfPossible()
		{
			Trace.LogEnter("FunctionalityHandlers", "manualEMailDictationIfPossible");

			try 
			{
				manualDeliverSelectedDictation(true, false);
			}
			catch (System.Exception ex)
			{
				ErrorHelper.ShowErrorMessage(ex);
			}
		}

		internal static void manualFTPDictationIfPossible()
		{
			Trace.LogEnter("FunctionalityHandlers", "manualFTPDictationIfPossible");

			try 
			{
				manualDeliverSelectedDictation(false, true);
			}
			catch (System.Exception ex)
			{
				ErrorHelper.ShowErrorMessage(ex);
			}
		}
		#endregion Offline (synchronisation)

		#region Handlers for adaption through hotkeys
		#region Adaptive Playback
		/// <summary>
		/// Functionality handler and for hotkeys as a main entry point for a functionality
		/// called for AdaptivePlayback (Off, AsPercentageOfSpeechRate) type, depending on funcID.FunctionType,
		/// could also contain TPB_SpeechRate adjustments)
		/// </summary>
		/// <param name="funcID"></param>
		internal static void prAdaptivePB(FunctionalityID funcID)
		{
			Trace.LogEnter("FunctionalityHandlers", "prAdaptivePB");

			// Only adaptive-playback IDs carry a ChangeBy value; any other functionality ID is
			// ignored.
			AdaptivePlaybackHotkeyableFunctionalityID pfi = funcID as AdaptivePlaybackHotkeyableFunctionalityID;
			if (pfi != null)
				PlayRecController.I.doAdaptivePB(pfi.ChangeBy);
		}
		#endregion Adaptive Playback

		#region TransportCommands
		/// <summary>
		/// The transport, position and selection handlers below forward directly to the player
		/// controller singleton, without any error handling of their own.
		/// </summary>
		internal static void prRecStopDictToggle()
		{
			Trace.LogEnter("FunctionalityHandlers", "prRecStopDictToggle");
			PlayRecController.I.prRecStopDictToggle();
		}

		internal static void prRecStopSpecInstrToggle()
		{
			Trace.LogEnter("FunctionalityHandlers", "prRecStopSpecInstrToggle");
			PlayRecController.I.prRecStopSpecInstrToggle();
		}

		internal static void prRecStopSpokenInstrToggle()
		{
			Trace.LogEnter("FunctionalityHandlers", "prRecStopSpokenInstrToggle");
			PlayRecController.I.prRecStopSpokenInstrToggle();
		}

		internal static void prGoToPrevSpokenInstr()
		{
			Trace.LogEnter("FunctionalityHandlers", "prGoToPrevSpokenInstr");
			PlayRecController.I.prGoToPrevSpokenInstr();
		}

		internal static void prGoToNextSpokenInstr()
		{
			Trace.LogEnter("FunctionalityHandlers", "prGoToNextSpokenInstr");
			PlayRecController.I.prGoToNextSpokenInstr();
		}

		internal static void prStop()
		{
			Trace.LogEnter("FunctionalityHandlers", "prStop");
			PlayRecController.I.prStop();
		}

		internal static void prPlay()
		{
			Trace.LogEnter("FunctionalityHandlers", "prPlay");
			PlayRecController.I.prPlay();
		}

		internal static void prFFWD()
		{
			Trace.LogEnter("FunctionalityHandlers", "prFFWD");
			PlayRecController.I.prFFWD();
		}

		internal static void prRew()
		{
			Trace.LogEnter("FunctionalityHandlers", "prRew");
			PlayRecController.I.prRew();
		}

		internal static void prInsOverwriteToggle()
		{
			Trace.LogEnter("FunctionalityHandlers", "prInsOverwriteToggle");
			PlayRecController.I.prInsOverwriteToggle();
		}

		internal static void prFinish()
		{
			Trace.LogEnter("FunctionalityHandlers", "prFinish");
			PlayRecController.I.prFinish();
		}

		internal static void prSuspend()
		{
			Trace.LogEnter("FunctionalityHandlers", "prSuspend");
			PlayRecController.I.prSuspend();
		}

		internal static void prCancel()
		{
			Trace.LogEnter("FunctionalityHandlers", "prCancel");
			PlayRecController.I.prCancel();
		}
		#endregion TransportCommands

		#region Position Commands
		internal static void prGoToBeginningOfDict()
		{
			PlayRecController.I.prGoToBeginningOfDict();
		}
		internal static void prGoToEndOfDict()
		{
			PlayRecController.I.prGoToEndOfDict();
		}
		#endregion Position Commands

		#region Selection Commands and Handlers
		internal static void prMarkBeginningOfSelection()
		{
			PlayRecController.I.prMarkBeginningOfSelection();
		}
		internal static void prMarkEndOfSelection()
		{
			PlayRecController.I.prMarkEndOfSelection();
		}
		internal static void prDeleteMarkedSelection()
		{
			PlayRecController.I.prDeleteMarkedSelection();
		}
		internal static void prUndoDeleteSelection()
		{
			PlayRecController.I.prUndoDeleteSelection();
		}
		#endregion Selection Commands and Handlers

		#region Audio Feature Adaptation Commands
		/// <summary>
		/// Functionality handler for hotkeys as a main entry point for a functionality
		/// called for audio related adjustments (volume, speed, tone)
		/// </summary>
		/// <param name="funcID"></param>
		internal static void adjustAudioFeature(FunctionalityID funcID)
		{
			Trace.LogEnter("FunctionalityHandlers", "adjustAudioFeature");
			AudioFeatureHotkeyableFunctionalityID af = funcID as AudioFeatureHotkeyableFunctionalityID;
			if (af != null)
			{
				// Only Speed, Tone and Volume are handled, each applying ChangeBy as the step;
				// other function types, and IDs that are not audio-feature IDs, do nothing.
				switch (af.FunctionType)
				{
					case enFunctionalityType.Speed:
						PlayRecController.I.adjustSpeed(af.ChangeBy);
						break;
					case enFunctionalityType.Tone:
						PlayRecController.I.adjustTone(af.ChangeBy);
						break;
					case enFunctionalityType.Volume:
						PlayRecController.I.adjustVolume(af.ChangeBy);
						break;
				}
			}
		}
		#endregion Audio Feature Adaptation Commands
		#endregion Handlers for adaption through hotkeys

		#endregion Additional internal methods
	}
}
