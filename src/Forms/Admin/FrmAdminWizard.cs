/*
 * This part of the admin wizard form builds the form, declares its working fields and controls,
 * and unbinds them on disposal. The constructors chain: the two-argument one runs the one-argument
 * one, which first runs the parameterless one. The parameterless one creates the controls, sets up
 * the user grid and tab pages, and saves the caption. Only after that do the overloads set
 * WizardType and the system default settings file. The ButtonBrowseEvent lets a containing form
 * run the folder browser when this form asks for it.
 */
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.Common;
using System.Diagnostics;
using Zentevik.GALNENIA.SpeechExec.Common.Logging;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;
using Zentevik.GALNENIA.SpeechExec.Shared;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls.SettingsClasses;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
using Zentevik.GALNENIA.SpeechExec.Dictation;
using Zentevik.GALNENIA.SpeechExec.UICommon.Properties;
using Zentevik.GALNENIA.SpeechExec.UICommon;
using Zentevik.GALNENIA.SpeechExec.UICommon.Profiles;
using Zentevik.GALNENIA.SpeechExec.UICommon.WLProperties;
using Zentevik.GALNENIA.SpeechExec.UICommon.DictProperties;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Zentevik.GALNENIA.SpeechExec.UICommon.WLSettings;
using Zentevik.GALNENIA.SpeechExec.UICommon.Help;
using Zentevik.GALNENIA.SpeechExec.Common.HostAdapter;
using Zentevik.GALNENIA.SpeechExec.HostManager.Shared;
using Zentevik.GALNENIA.SpeechExec.DictationDataSet;
using Zentevik.GALNENIA.SpeechExec.HostManagerAdapter.Common;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms.Admin
{
    /// <summary>
    /// Summary description for frmAdminWizard
    /// </summary>
    public partial class FrmAdminWizard : FrmBase
    {
        #region Constructors
        public FrmAdminWizard()
        {
            Trace.LogEnter("FrmAdminWizard", "FrmAdminWizard");
            // The steps below need the controls that InitializeComponent creates, so it must run
            // first.
            InitializeComponent();

            // If this is a design mode don't run the other code - it will fail
            if (this.DesignMode)
            {
                return;
            };
            // The custom root folder controls start with false passed in, before any page is
            // shown.
            this.enableCustomRootFolderControls(false);

            //Setting the App Icon
            this.Icon = Zentevik.GALNENIA.SpeechExec.Worklist.Resources.AppIcons.ResManWLAppIcons.AppIcon;

            // The layout object is fetched once, and its Override settings apply to the whole
            // users grid.
            Infragistics.Win.UltraWinGrid.UltraGridLayout layout =
                this.griUsers.DisplayLayout;

            // Clicking any cell selects its whole row, so a selection always means whole users
            // rather than single cells.
            layout.Override.CellClickAction =
                Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;

            // The grid does not let the user delete rows.
            layout.Override.AllowDelete =
                Infragistics.Win.DefaultableBoolean.False;

            // The tab pages are hidden before the Infragistics tabs are built, and both calls run
            // after InitializeComponent has created the tab controls.
            hideAllTabs();
            createUltraTabsFromDummies();

            // Finish is moved onto Next's position, so the two buttons overlap in the same spot.
            this.btnFinish.Location = this.btnNext.Location;

            this.HelpWrapperObject = Help.I;
            // Text is read after InitializeComponent, so the stored caption is the one set at
            // design time and stays available if Text changes later.
            this.m_mainFormCaption = this.Text;
        } // FrmAdminWizard

        /// <summary>
        /// ": this()" runs the full parameterless setup first, so every control exists before
        /// WizardType is assigned. HelpWrapperObject gets the same Help.I again.
        /// </summary>
        public FrmAdminWizard(SettingsWorkingStyleEnum wizardType)
            : this()
        {
            Trace.LogEnter("FrmAdminWizard", "FrmAdminWizard");
            this.WizardType = wizardType;
            this.HelpWrapperObject = Help.I;
        } // FrmAdminWizard

        /// <summary>
        /// The chain runs the parameterless constructor and then the wizardType one, before the
        /// settings file is set.
        /// </summary>
        public FrmAdminWizard(SettingsWorkingStyleEnum wizardType, string systemDefaultSettingsFile)
            : this(wizardType)
        {
            Trace.LogEnter("FrmAdminWizard", "FrmAdminWizard");
            // The path goes to CommonRegistrySettings.CommonInstance, not to the public
            // SystemsDefaultSettingsFileName field, which this constructor leaves empty.
            CommonRegistrySettings.CommonInstance.SystemDefaultSettingsFile = systemDefaultSettingsFile;
        } // FrmAdminWizard

        #endregion Constructors

        #region Private members
        private const string USR_NAME_AUTHOR = "USR_NAME_AUTHOR";
        private const string USR_NAME_TRANSCRIPTIONIST = "USR_NAME_TRANSCRIPTIONIST";
        private const string USR_FILENAME = "USR_FILENAME";

        /// <summary>
        /// This holds the design-time caption captured in the parameterless constructor.
        /// </summary>
        private string m_mainFormCaption;
        private bool firstWidthSaved;
        private int authorColumnMinWidth;
        private int transcriptionistColumnMinWidth;

        // internal class member variables
        string m_sMessageBoxCaption = "";
        /// <summary>
        /// A containing form subscribes here to handle browse requests that this form cannot handle
        /// itself.
        /// </summary>
        internal event ButtonBrowseEventHandler ButtonBrowseEvent;
        /// <summary>
        /// Raises the event that allows the containing form to run folder browser.
        /// </summary>
        /// <param name="arg">Browse button event arguments.</param>
        private void onBrowseButtonClickEvent(ButtonBrowseEventArgs arg)
        {
            // With no subscriber the browse request is dropped without any error.
            if (ButtonBrowseEvent != null)
            {
                ButtonBrowseEvent(arg);
            }
        }

        // class member variables
        protected SettingsWorkingStyleEnum m_WizardType = SettingsWorkingStyleEnum.WS_USER_INI;
        /// <summary>
        /// The save dialog starts as null and exists only once code assigns one.
        /// </summary>
        private System.Windows.Forms.SaveFileDialog m_tmpSaveFileDlg = null;
        private string m_tmpSourceUserFile = "";
        private string m_sLastCreatedUserXML = ""; // this full path is used during copy_when_cancel
        private string m_newXmlFileName = ""; // this is the short file name (without full path or file extension), used for renaming
        private string m_editedXmlFilePath = "";
        /// <summary>
        /// This is a non-generic Hashtable, so keys and values are object-typed and must be cast
        /// when read.
        /// </summary>
        private Hashtable htUserNamesByUserConfigFiles = new Hashtable();
        /// <summary>
        /// This is public and starts empty. None of the constructors shown sets it.
        /// </summary>
        public string SystemsDefaultSettingsFileName = "";
        // end of class member variables

        private EditDictationPropertiesVisibilityAndOrderEventHandler m_EDLPVAO_Handler;
        private System.Windows.Forms.Button btnCopyUserFile;

        private System.Windows.Forms.Label lblCustomFolderPathExplanation;
        private Infragistics.Win.UltraWinTabControl.UltraTabControl tab;
        private System.Windows.Forms.Button btnBack;
        private System.Windows.Forms.Button btnNext;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl tpUserSel;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl tpSettings;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage tpSharedControls;
        private ExecUltraGrid griUsers;
        private System.Windows.Forms.Button btnBrowseUser;
        private DSUSERSFORADMIN m_dsUsers;
        private System.Windows.Forms.Label sharedlbStepName;
        private System.Windows.Forms.Panel panSharedTop;
        private System.Windows.Forms.Label sharedlbStepDesc;
        private System.Windows.Forms.ErrorProvider errDescription;
        private System.Windows.Forms.Label lblErrDesc;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl tpUserRole;
        private System.Windows.Forms.RadioButton radTransRole;
        private System.Windows.Forms.RadioButton radAuthorRole;
        private System.Windows.Forms.Label lblRoles;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl tpCompletion;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Label lblSelGlobalSettFile;
        private System.Windows.Forms.Button btnBrowseSystemFile;
        private System.Windows.Forms.TextBox txtSelGlobalSettFile;
        private System.Windows.Forms.Label lblCompletionText;
        private System.Windows.Forms.Button btnFinish;
        private System.Windows.Forms.GroupBox grpUserSelection;
        private System.Windows.Forms.Button btnNewUser;
        private System.Windows.Forms.Panel panRoleRadioButtons;
        private SettingsPanel sett;
        private System.Windows.Forms.Label lblSelectFromDefaultLocation;
        private System.Windows.Forms.Label lblBrowseUserSettings;
        private System.Windows.Forms.TextBox txtSelectedUserSettingsFile;
        private System.Windows.Forms.Label lblSelectedUserSettingsFile;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl tpSysSettFileSel;
        /// <summary>
        /// These are plain WinForms tab pages and panels, declared next to the Infragistics tab
        /// pages that share their names without the Dummy suffix.
        /// </summary>
        private System.Windows.Forms.TabControl tabDummy;
        private System.Windows.Forms.TabPage tpSettingsDummy;
        private System.Windows.Forms.TabPage tpSysSettFileSelDummy;
        private System.Windows.Forms.TabPage tpUserRoleDummy;
        private System.Windows.Forms.TabPage tpUserSelDummy;
        private System.Windows.Forms.TabPage tpCompletionDummy;
        private System.Windows.Forms.Panel panDummy01;
        private System.Windows.Forms.Panel panDummy02;
        private System.Windows.Forms.Panel panDummy03;
        private System.Windows.Forms.Panel panDummy04;
        private System.Windows.Forms.Panel panDummy05;
        private LabeledLine llTop;
        private LabeledLine llBottom;
        private System.Windows.Forms.CheckBox chkIsCustomFolderPathUsed;
        private System.Windows.Forms.TextBox txtCustomRootFolderPath;

        /// <summary>
        /// This is the designer's component container. It stays null unless InitializeComponent
        /// assigns it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion Private members

        /// <summary>
        /// Managed cleanup runs only when disposing is true. A finalizer call passes false and goes
        /// straight to base.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            Trace.LogEnter("FrmAdminWizard", "Dispose", "{0}", disposing);
            // Bindings are cleared while the child controls are still alive, because base.Dispose
            // then disposes those controls.
            if (disposing)
            {
                // Unbind the form
                clearChildBindings(this);
            }
            base.Dispose(disposing);
        }
    }
} // namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms.Admin
