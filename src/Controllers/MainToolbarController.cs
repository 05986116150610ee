/*
 * Keeps one static toolbars manager at a time and connects its events to handlers that run
 * application functionalities, toggle or clear grid column visibility and sorting, and refresh
 * menu contents just before a menu drops down. attach has to come first: it drops any previously
 * attached manager, stores the new one and subscribes to both the toolbar events and the
 * FunctionalityController events, while detach undoes this. Several helpers read the stored
 * manager without checking for null, so they rely on attach having run. When the code sets a state
 * button's Checked value itself, it detaches the ToolClick handler for the duration, so that
 * change does not run the tool's action. The three argument classes at the end carry data between
 * this controller and the subscribers of its two static events.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.Common;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems;
using Zentevik.GALNENIA.SpeechExec.Common.Constants;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.UICommon;
using Zentevik.GALNENIA.SpeechExec.UICommon.Delivery;
using Zentevik.GALNENIA.SpeechExec.UICommon.UIHelper;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers.InitHelpers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls.ToolbarTools;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    #region Class: MainToolbarController

    /// <summary>
    /// Class for controlling the main toolbar of the application main window or of any other form which may need it
    /// </summary>
    internal sealed class MainToolbarController
    {
        #region Class members

        #region Class data

        // class name used for tracing
        private const string m_sClassName = "MainToolbarController";

        // toolbars manager in use
        static private UltraToolbarsManager TM = null;

        #endregion Class data

        #endregion Class members

        #region Construction

        /// <summary>
        /// All members are static and the constructor is private, so the class is used only through
        /// its static members.
        /// </summary>
        private MainToolbarController()
        {
            
        }

        #endregion Construction

        #region Events

        /// <summary>
        /// Raised by OnRequestStateButtonCheckedState for each state button in a menu that is
        /// dropping down, so a subscriber can supply the checked state; that value is applied
        /// without running onToolClick.
        /// </summary>
        internal static event DelRequestStateButtonCheckedState RequestStateButtonCheckedState;
        /// <summary>
        /// Raised when the menu keyed "MNU_VIEW_TOP" drops down; subscribers fill the arguments
        /// with the sort tools to show and where their group ends.
        /// </summary>
        internal static event DelRequestSortMenuItems RequestSortMenuItems;

        #endregion Events

        #region Class properties

        /// <summary>
        /// Looks up the toolbar by key on every access and needs a manager stored by attach.
        /// </summary>
        internal static UltraToolbar MainToolbar
        {
            get
            {
                return TM.Toolbars["TB_BASE"];
            }
        }

        internal static UltraToolbar MainMenu
        {
            get
            {
                return TM.Toolbars["TB_MNU"];
            }
        }

        #endregion Class properties

        #region Class methods

        #region General functionality

        /// <summary>
        /// false calls BeginUpdate and true calls EndUpdate, so each false call needs a later true
        /// call before the toolbars paint again.
        /// </summary>
        internal static void enableToolbarRepaint(bool bEnable)
        {
            if (bEnable == false)
            {
                TM.BeginUpdate();
            }
            else
            {
                TM.EndUpdate();
            }
        }

        internal static void attach(UltraToolbarsManager tm)
        {
            Trace.LogEnter(m_sClassName, "attach");

            // Unsubscribing from the previous manager first keeps the static
            // FunctionalityController events from getting a second subscription when attach is
            // called again.
            detach();
            TM = tm;

            // TM has to be assigned before this call, because registerEventHandlers does nothing
            // while TM is null.
            registerEventHandlers();
        }

        internal static void detach()
        {
            Trace.LogEnter(m_sClassName, "detach");

            if(MainToolbarController.TM != null)
            {
                // Handlers are removed while TM is still set, because unregisterEventHandlers does
                // nothing once TM is null.
                unregisterEventHandlers();
                MainToolbarController.TM = null;
            }
        }

        internal static void reset()
        {
            Trace.LogEnter(m_sClassName, "reset");

            if (MainToolbarController.TM != null)
            {
                // Removes every tool but keeps the manager and its event subscriptions; with no
                // manager attached the call has no effect.
                MainToolbarController.TM.Tools.Clear();
            }
        }

        internal static void refreshAuthorProfileComboBoxTool(String key)
        {
            Trace.LogEnter(m_sClassName, "refreshAuthorProfileComboBoxTool", "{0}", key);

            if (MainToolbarController.TM != null)
            {
                // If the key names a tool that is not a combo box, the as-cast yields null and the
                // combo is left unchanged.
                ComboBoxTool cbt = MainToolbarController.TM.Tools[key] as ComboBoxTool;
                if (cbt != null)
                {
                    ValueList vl = new ValueList();



                    // If UserSettController.I is null, the combo keeps its previous list and text.
                    if (UserSettController.I != null)
                    {
                        ProfileCollection apc = UserSettController.I.getAllAuthorProfiles();

                        foreach (AuthorProfile ap in apc)
                        {
                            // When StringHelper.compare matches a profile name with the active
                            // profile name, the active name is added in its own spelling, so the
                            // list entry matches the Text assigned below.
                            if (Common.Utility.StringHelper.compare(ap.AuthorName, UserSettController.QuickAccess.Rules_ActiveAuthorProfileName, true))
                                vl.ValueListItems.Add(UserSettController.QuickAccess.Rules_ActiveAuthorProfileName);
                            else
                                vl.ValueListItems.Add(ap.AuthorName);
                        }

                        cbt.ValueList = vl;
                        cbt.Text = UserSettController.QuickAccess.Rules_ActiveAuthorProfileName;
                        // With 0 or 1 profiles, Count > 1 is false and the combo is disabled; with
                        // 2 or more profiles the user can switch.
                        cbt.SharedProps.Enabled = apc.Count > 1;
                    }
                }
            }
        }

        internal static void setStateToolCheckedState(String sKey, bool bChecked)
        {
            Trace.LogEnter(m_sClassName, "setStateToolCheckedState", "{0}, {1}", sKey, bChecked);

            // Suppresses the event: onToolClick is detached while Checked changes, so the tool's
            // functionality does not run.
            setStateToolCheckedState(sKey, bChecked, false);
        }

        internal static bool getStateToolCheckedState(String sKey)
        {
            Trace.LogEnter(m_sClassName, "getStateToolCheckedState", "{0}", sKey);

            // The key must name a StateButtonTool; for any other tool the as-cast yields null
            // before Checked is read.
            StateButtonTool sbt = MainToolbarController.TM.Tools[sKey] as StateButtonTool;

            return (sbt.Checked);
        }


        internal static void setStateToolCheckedState(String sKey, bool bChecked, bool bWithEvent)
        {
            Trace.LogEnter(m_sClassName, "setStateToolCheckedState", "{0}, {1}, {2}", sKey, bChecked, bWithEvent);

            // When bWithEvent is false, onToolClick is detached around the assignment, so a
            // ToolClick raised by the Checked change does not reach it; with true, the change is
            // handled like a user click.
            if (bWithEvent == false)
            {
                disableToolClickHandler();
            }
            StateButtonTool sbt = MainToolbarController.TM.Tools[sKey] as StateButtonTool;
            sbt.Checked = bChecked;

            if (bWithEvent == false)
            {
                enableToolClickHandler();
            }
        }

        internal static void showPopupMenu(Control control, Point controlRelativeClientCoordinates, String popupToolKey)
        {
            Trace.LogEnter(m_sClassName, "showPopupMenu", "{0}", popupToolKey);

            // An unknown key returns without showing anything.
            if (MainToolbarController.TM.Tools.Exists(popupToolKey) == false)
            {
                return;
            }

            PopupMenuTool popup = MainToolbarController.TM.Tools[popupToolKey] as PopupMenuTool;
            // A popup is shown only if at least one item is both enabled and visible, so the user
            // never gets a menu with nothing to pick.
            if (popup != null && hasEnabledItems(popup))
            {
                // The point is given in the control's client coordinates and converted to screen
                // coordinates, which ShowPopup expects.
                popup.ShowPopup(control.PointToScreen(controlRelativeClientCoordinates), control);
            }
        }
        #endregion General functionality

        #region Event handling

        #region Own event handlers

        /// <summary>
        /// Checks only the popup's direct tools and returns true at the first one that is enabled
        /// and visible by its resolved values; a null or empty popup gives false.
        /// </summary>
        private static bool hasEnabledItems( PopupMenuTool popup )
        {
            Trace.LogEnter( m_sClassName, "hasEnabledItems" );
            if ( null != popup )
            {
                foreach ( ToolBase item in popup.Tools )
                {
                    if ( item.EnabledResolved && item.VisibleResolved )
                        return true;
                }
            }
            return false;
        }

        private static void onBeforeToolbarListDropdown(object sender, BeforeToolbarListDropdownEventArgs e)
        {
            Trace.LogEnter(m_sClassName, "onBeforeToolbarListDropdown");

            //cancel the drop down event in order to disable customization.
            e.Cancel = true;
        }

        private static void onBeforeDisplayCustomizeDialog(object sender, BeforeDisplayCustomizeDialogEventArgs e)
        {
            Trace.LogEnter(m_sClassName, "onBeforeDisplayCustomizeDialog");

            //cancel the display customize dialog event in order to disable customization.
            e.Cancel = true;
        }

        // this is a preparation function for this popup needs to be changed dynamically (due to state button checked info resp. column info ...)
        private static void onBeforeToolDropdown(object sender, BeforeToolDropdownEventArgs e)
        {
            Trace.LogEnter(m_sClassName, "onBeforeToolDropdown");

            // Only popup menus are processed; other drop-down tools open unchanged.
            PopupMenuTool tool = e.Tool as PopupMenuTool;
            if (tool != null) // show dropdown for all but the sort menu, as it is constantly created dynamically
            {
                // The sort submenu is skipped here; OnRequestSortMenuItems rebuilds its items when
                // the menu keyed MNU_VIEW_TOP drops down.
                if (tool.Key == FunctionalityID.MNU_VIEW_SORT_TOP.ID)
                {
                    return;
                }

                // Painting is suspended while items are refreshed, and the finally block resumes
                // it even if a subscriber or a helper throws.
                try
                {
                    MainToolbarController.TM.BeginUpdate();

                    if (tool.Key == "MNU_VIEW_TOP")
                    {
                        // The sort items are rebuilt before the loop below updates the items of
                        // this menu.
                        OnRequestSortMenuItems(e);
                    }

                    if (tool.Key == "MNU_EDIT_TOP")
                    {
                        CopyPasteController.I.UpdateTreeRelatedOperations();
                    }

                    foreach (ToolBase item in tool.Tools)
                    {
                        // If the menu contains the create-top-folder item and the folder override
                        // setting is locked, the whole drop-down is cancelled and the remaining
                        // items are not refreshed.
                        if ((item.Key == FunctionalityID.MNU_TREE_CREATE_TOP_FOLDER.ID) &&
                            (UserSettController.I.getBoolItem(SettingIDs.Folder_OverrideSettingsItem).Locked))
                        {
                            e.Cancel = true;
                            break;
                        }

                        reAssignToolShortCut(item);

                        StateButtonTool sbt = item as StateButtonTool;
                        if (sbt != null)
                        {
                            // The checked state is fetched from subscribers just before the menu
                            // shows, so it reflects the current state rather than the last click.
                            OnRequestStateButtonCheckedState(sbt);
                        }
                    }
                }
                finally
                {
                    MainToolbarController.TM.EndUpdate();
                }
            }
        }

        private static void onToolClick(object sender, ToolClickEventArgs e)
        {
            Trace.LogEnter(m_sClassName, "onToolClick");

            // if the tool is a state button we have to toggle the state internally;
            // because of the fact that the event handling was set up due to "QuickMenu handling",
            // which is currently implemented as PopupMenu; in the popups the state buttons
            // are not toggled by the event handling of the UltraWinToolbars (an ugly detail of this framework)

            StateButtonTool stateButtonTool = e.Tool as StateButtonTool;
            if (stateButtonTool != null)
            {
                // Detaching around the toggle keeps the Checked change from raising ToolClick into
                // this same handler again.
                disableToolClickHandler();
                stateButtonTool.Checked = !stateButtonTool.Checked;
                enableToolClickHandler();
            }

            // The key prefix decides the action, and the order of checks matters: a key matching
            // the visible-column prefix is never tested against the sort prefix. A key starting
            // with "LABEL" does nothing, and any other key, such as "MNU_EDIT_TOP", is passed to
            // executeFunctionality.
            String sToolKey = e.Tool.Key;
            if (sToolKey.StartsWith(VisibleColumnStateButtonTool.KeyPrefixString))
            {
                onVisibleColumnStateButtonToolClick(e);
            }
            else if (sToolKey.StartsWith(SortedColumnStateButtonTool.KeyPrefixString))
            {
                onSortedColumnStateButtonToolClick(e);
            }
            else if (sToolKey.StartsWith("LABEL"))
            {
                // do nothing
            }
            else
            {
                // execute the dedicated action for the tool
                FunctionalityController.executeFunctionality(sToolKey);
            }
        }

        private static void onAfterToolCloseup(object sender, ToolDropdownEventArgs e)
        {
            Trace.LogEnter(m_sClassName, "onToolClick");

            // if the tool is a author combo
            // check the value here

            ComboBoxTool cbt = e.Tool as ComboBoxTool;
            if (cbt != null)
            {
                String sAuthorProfile = cbt.Text;
            }

            String sKey = e.Tool.Key;
        }

        private static void onVisibleColumnStateButtonToolClick(ToolClickEventArgs e)
        {
            Trace.LogEnter(m_sClassName, "onVisibleColumnStateButtonToolClick");

            // ToolbarHelper.getRootTool maps the clicked tool to the VisibleColumnStateButtonTool
            // that holds the grid column key.
            VisibleColumnStateButtonTool cst = ToolbarHelper.getRootTool(e.Tool) as VisibleColumnStateButtonTool;
            // With no active grid controller, the click only toggles the button's checked state.
            if (MainGridController.ActiveController != null)
            {
                MainGridController.ActiveController.toggleColumnVisibility(cst.ColumnKey);
            }
        }

        private static void onSortedColumnStateButtonToolClick(ToolClickEventArgs e)
        {
            Trace.LogEnter(m_sClassName, "onSortedColumnStateButtonToolClick");

            SortedColumnStateButtonTool cst = ToolbarHelper.getRootTool(e.Tool) as SortedColumnStateButtonTool;
            if (MainGridController.ActiveController != null)
            {
                // Equals(Keys.Control) holds only when Ctrl alone is pressed; Ctrl+Shift, for
                // example, toggles the sorting instead of clearing it.
                if (Control.ModifierKeys.Equals(Keys.Control))
                {
                    MainGridController.ActiveController.clearColumnSorting(cst.ColumnKey);
                }
                else
                {
                    MainGridController.ActiveController.toggleColumnSorting(cst.ColumnKey);
                }
            }
        }

        private static void OnRequestStateButtonCheckedState(StateButtonTool stateButtonTool)
        {
            Trace.LogEnter(m_sClassName, "OnRequestStateButtonCheckedState");

            // Without subscribers the button keeps its current checked state.
            if (RequestStateButtonCheckedState == null)
            {
                return;
            }

            RequestStateButtonCheckedStateEventArgs e = new RequestStateButtonCheckedStateEventArgs(stateButtonTool.Key, stateButtonTool.Checked);
            // Subscribers may overwrite NewChecked; the args start with the button's current
            // state, so leaving it untouched changes nothing.
            RequestStateButtonCheckedState(e);

            // Applied through the overload that suppresses onToolClick, so refreshing a menu does
            // not run the tool's functionality.
            setStateToolCheckedState(e.ToolKey, e.NewChecked);
        }

        private static void OnRequestSortMenuItems( BeforeToolDropdownEventArgs e )
        {
            Trace.LogEnter( m_sClassName, "OnRequestSortMenuItems" );

            // clear current items
            PopupMenuTool popUpTool = TM.Tools[FunctionalityID.MNU_VIEW_SORT_TOP.ID] as PopupMenuTool;

            // Without subscribers the existing sort items are kept, and only the enabled state
            // below is updated.
            if ( RequestSortMenuItems != null )
            {
                RequestSortMenuItemsEventArgs reSortMenuItemsArgs = new RequestSortMenuItemsEventArgs();
                RequestSortMenuItems( reSortMenuItemsArgs );

                if ( reSortMenuItemsArgs.ClearOldItems )
                {
                    // The keys are captured before the popup is cleared, so the same tools can
                    // also be removed from the manager's own collection and not just from the
                    // popup.
                    String[] aToolKeys = ToolbarHelper.getToolKeysArray( popUpTool.Tools );
                    popUpTool.Tools.Clear();
                    ToolbarHelper.removeTools( TM, aToolKeys );
                }

                // A null or empty item list returns here and skips the enabled-state update at the
                // end, so the sort menu keeps its previous enabled state.
                if ( null == reSortMenuItemsArgs.Items || reSortMenuItemsArgs.Items.Length == 0 )
                {
                    return;
                }

                // The tools are registered in the manager first, and then added to the popup by
                // key.
                TM.Tools.AddRange( reSortMenuItemsArgs.Items );
                popUpTool.Tools.AddToolRange( ToolbarHelper.getToolKeysArray( reSortMenuItemsArgs.Items ) );

                // Starts a new group after the last sorted tool only if another tool follows it.
                // With 5 tools and LastSortedToolPos 2, 2 < 4, so the tool at index 3 becomes
                // first in its group. With LastSortedToolPos 4, no tool follows, so no group
                // starts. The value -1 means no grouping.
                if ( reSortMenuItemsArgs.LastSortedToolPos != -1 &&
                    reSortMenuItemsArgs.LastSortedToolPos < popUpTool.Tools.Count - 1 )
                {
                    popUpTool.Tools[( reSortMenuItemsArgs.LastSortedToolPos + 1 )].InstanceProps.IsFirstInGroup = true;
                }
            }

            // The sort menu is enabled only while its popup holds at least one tool.
            FunctionalityController.setFunctionalityEnabledState( FunctionalityID.MNU_VIEW_SORT_TOP, popUpTool.Tools.Count != 0, true );
        }

        private static void onFunctionalityEnabledChanged(FunctionalityID funcID, bool bNewEnabledState)
        {
            // Functionalities that have no tool in this manager are ignored.
            if (MainToolbarController.TM.Tools.Exists(funcID.ID))
            {
                ToolBase tool = MainToolbarController.TM.Tools[funcID.ID];
                // SharedProps applies to every instance of the tool, so a toolbar button and a
                // menu item with the same key change together.
                tool.SharedProps.Enabled = bNewEnabledState;
            }
        }

        private static void onFunctionalityAdded(FunctionalityID funcID)
        {
            Trace.LogEnter(m_sClassName, "onFunctionalityAdded");

            // Tool creation is left to MainToolbarInitHelper, which gets the currently attached
            // manager.
            MainToolbarInitHelper.addToolForFunctionality(MainToolbarController.TM, funcID);
        }

        private static void onFunctionalityRemoved(FunctionalityID funcID)
        {
            Trace.LogEnter(m_sClassName, "onFunctionalityRemoved");

            // Tool removal is likewise left to MainToolbarInitHelper, for the current manager.
            MainToolbarInitHelper.removeToolForFunctionality(MainToolbarController.TM, funcID);
        }
        #endregion Own event handlers

        #region Basics

        private static void registerEventHandlers()
        {
            Trace.LogEnter(m_sClassName, "registerEventHandlers");
            
            // With no manager attached, nothing is subscribed.
            if (MainToolbarController.TM != null)
            {
                // The click and close-up handlers are added through their own methods, because the
                // click handler is detached and reattached repeatedly elsewhere.
                enableToolClickHandler();
                enableToolCloseupHandler();
                MainToolbarController.TM.BeforeToolDropdown += new BeforeToolDropdownEventHandler(onBeforeToolDropdown);
                MainToolbarController.TM.BeforeDisplayCustomizeDialog += new BeforeDisplayCustomizeDialogEventHandler(onBeforeDisplayCustomizeDialog);
                MainToolbarController.TM.BeforeToolbarListDropdown += new BeforeToolbarListDropdownEventHandler(onBeforeToolbarListDropdown);
                FunctionalityController.FunctionalityEnabledChanged += new DelFunctionalityEnabledChanged(onFunctionalityEnabledChanged);
                FunctionalityController.FunctionalityAdded +=new DelFunctionalityAdded(onFunctionalityAdded);
                FunctionalityController.FunctionalityRemoved += new DelFunctionalityRemoved(onFunctionalityRemoved);
            }
        }

        private static void unregisterEventHandlers()
        {
            Trace.LogEnter(m_sClassName, "unregisterEventHandlers");
            
            if(MainToolbarController.TM != null)
            {
                disableToolClickHandler();
                disableToolCloseupHandler();

                // Each removal has its own try block, so a failure on one does not stop the others
                // from being removed.
                try
                {
                    MainToolbarController.TM.BeforeToolDropdown -= new BeforeToolDropdownEventHandler(onBeforeToolDropdown);
                }
                catch{}
                try
                {
                    MainToolbarController.TM.BeforeDisplayCustomizeDialog -= new BeforeDisplayCustomizeDialogEventHandler(onBeforeDisplayCustomizeDialog);
                }
                catch{}
                
                try
                {
                    FunctionalityController.FunctionalityEnabledChanged -= new DelFunctionalityEnabledChanged(onFunctionalityEnabledChanged);
                }
                catch{}
                try
                {
                    FunctionalityController.FunctionalityAdded -= new DelFunctionalityAdded(onFunctionalityAdded);
                }
                catch { }
                try
                {
                    FunctionalityController.FunctionalityRemoved -= new DelFunctionalityRemoved(onFunctionalityRemoved);
                }
                catch { }
            }
        }

        private static void enableToolClickHandler()
        {
            Trace.LogEnter(m_sClassName, "enableToolClickHandler");

            if (MainToolbarController.TM != null)
            {
                // Each call adds one more subscription, so every enable has to follow a matching
                // disable; two enables in a row would run onToolClick twice for each click.
                MainToolbarController.TM.ToolClick += new ToolClickEventHandler(onToolClick);
            }
        }

        private static void disableToolClickHandler()
        {
            Trace.LogEnter(m_sClassName, "disableToolClickHandler");

            if (MainToolbarController.TM != null)
            {
                // Removing a handler that is not subscribed has no effect, so an extra disable
                // does no harm.
                MainToolbarController.TM.ToolClick -= new ToolClickEventHandler(onToolClick);
            }
        }
        
        private static void enableToolCloseupHandler()
        {
            Trace.LogEnter(m_sClassName, "enableToolDropDownHandler");

            if (MainToolbarController.TM != null)
            {
                MainToolbarController.TM.AfterToolCloseup += new ToolDropdownEventHandler(onAfterToolCloseup);
            }
        }

        private static void disableToolCloseupHandler()
        {
            Trace.LogEnter(m_sClassName, "disableToolCloseupHandler");

            if (MainToolbarController.TM != null)
            {
                MainToolbarController.TM.AfterToolCloseup -= new ToolDropdownEventHandler(onAfterToolCloseup);
            }
        }

        private static void reAssignToolShortCut(ToolBase tool)
        {
            Trace.LogEnter(m_sClassName, "reAssignToolShortCut");

            // Writing None and then the saved value makes the manager process the shortcut
            // assignment again, while the final shortcut stays the same; this runs for each item
            // before its menu drops down.
            Shortcut oldShortCut = tool.SharedProps.Shortcut;
            tool.SharedProps.Shortcut = Shortcut.None;
            tool.SharedProps.Shortcut = oldShortCut;
        }
        #endregion Basics

        #endregion Event handling

        #endregion Class methods
    }
    #endregion Class: MainToolbarController

    #region Class: RequestColumnMenuItemsEventArgs

    internal class RequestColumnMenuItemsEventArgs
    {
        #region Class variables

        protected VisibleColumnStateButtonTool[] m_items = null;
        /// <summary>
        /// ClearOldItems has no setter, so outside a subclass this stays at its initial value of
        /// true.
        /// </summary>
        protected bool m_bClearOldItems = true;

        #endregion Class variables

        #region Class properties

        internal VisibleColumnStateButtonTool[] Items
        {
            get
            {
                return m_items;
            }
            set
            {
                m_items = value;
            }
        }

        internal bool ClearOldItems
        {
            get
            {
                return m_bClearOldItems;
            }
        }

        #endregion Class properties
    }

    #endregion Class: RequestColumnMenuItemsEventArgs

    #region Class: RequestSortMenuItemsEventArgs

    internal class RequestSortMenuItemsEventArgs
    {
        #region Class variables

        protected SortedColumnStateButtonTool[] m_items = null;
        /// <summary>
        /// With no setter, this stays true outside a subclass, so OnRequestSortMenuItems clears the
        /// old sort tools whenever a subscriber is present.
        /// </summary>
        protected bool m_bClearOldItems = true;
        /// <summary>
        /// -1 means no group boundary; otherwise it is the index of the last sorted tool in the
        /// popup, and a group starts after it.
        /// </summary>
        protected int m_iLastSortedToolPos = -1;

        #endregion Class variables

        #region Class properties

        /// <summary>
        /// Null or an empty array makes OnRequestSortMenuItems return before it updates the sort
        /// menu's enabled state.
        /// </summary>
        internal SortedColumnStateButtonTool[] Items
        {
            get
            {
                return m_items;
            }
            set
            {
                m_items = value;
            }
        }

        internal bool ClearOldItems
        {
            get
            {
                return m_bClearOldItems;
            }
        }

        internal int LastSortedToolPos
        {
            get
            {
                return m_iLastSortedToolPos;
            }
            set
            {
                m_iLastSortedToolPos = value;
            }
        }

        #endregion Class properties
    }

    #endregion Class: RequestSortMenuItemsEventArgs

    #region Class: RequestStateButtonCheckedStateEventArgs

    /// <summary>
    /// Information for the event triggered if there is a request for
    /// dynamically changing the state of a state button
    /// </summary>
    internal class RequestStateButtonCheckedStateEventArgs
    {
        #region Class variables

        private String m_sToolKey;
        private bool m_bChecked;

        #endregion Class variables

        #region Construction

        /// <summary>
        /// Starts with the button's current checked state, so a subscriber that changes nothing
        /// leaves the state unchanged.
        /// </summary>
        internal RequestStateButtonCheckedStateEventArgs(String sToolKey, bool bChecked)
        {
            Trace.LogEnter("RequestStateButtonCheckedStateEventArgs", "RequestStateButtonCheckedStateEventArgs", "{0}, {1}", sToolKey, bChecked);

            m_sToolKey = sToolKey;
            m_bChecked = bChecked;
        }

        #endregion Construction

        #region Class properties

        /// <summary>
        /// The key is read-only, so the result is always applied to the button that raised the
        /// request.
        /// </summary>
        internal String ToolKey
        {
            get
            {
                return m_sToolKey;
            }
        }

        /// <summary>
        /// Subscribers write the desired state here, and OnRequestStateButtonCheckedState applies
        /// it after the event returns.
        /// </summary>
        internal bool NewChecked
        {
            get
            {
                return m_bChecked;
            }
            set
            {
                m_bChecked = value;
            }
        }

        #endregion Class properties
    }

    #endregion Class: RequestStateButtonCheckedStateEventArgs
}
