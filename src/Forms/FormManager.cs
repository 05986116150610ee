using System;
using System.Threading;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
using Zentevik.GALNENIA.SpeechExec.UICommon.Help;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms
{
    /// <summary>
    /// This class globally manages all forms that are currently opened.
    /// It provides means to obtain references to modal dialogs that are currently opened and
    /// also the top most of them.
    /// </summary>
    internal sealed class FormManager : CollectionBase
    {
        private static FormManager m_Inst;
        private object m_lockObject = new object();
        private bool bTrace = true;
        private ArrayList m_displayedModalForms = new ArrayList(10);
        FrmWorkListMain m_wlMain = null;

        // private constructor in order to create a class implementing the singleton pattern
        private FormManager()
        {
            Trace.LogEnter("FormManager", "FormManager");
            // Every FrmBase that loads reports here, which is how the list of open forms is
            // filled.
            FrmBase.FormInstanceLoaded += new FormInstanceLoadedEventHandler(onFormInstanceLoaded);
        }

        internal static void initialize()
        {
            Trace.LogEnter("FormManager", "initialize");
            m_Inst = new FormManager();
        }

        internal static void deinitialize()
        {
            Trace.LogEnter("FormManager", "deinitialize");
 
            if (m_Inst != null)
            {
                // The main form reference is cleared here, because the WLMain setter accepts only
                // one assignment.
                m_Inst.m_wlMain = null;
            }
            m_Inst = null;
        }

        internal static FormManager I
        {
            get
            {
                return m_Inst;
            }
        }


        /// <summary>
        /// This overloaded version of the function opens an error message box that displays the
        /// message passed in.
        /// </summary>
        /// <param name="errorMessage">message to be displayed</param>
        /// <returns>result of the message box</returns>
        internal static DialogResult MsgBoxError(string errorMessage)
        {
            Trace.LogEnter("FormManager", "MsgBoxError");
            return MsgBox(errorMessage, ResManWLStrings.GetString(WLResIDs.FORM_TITLE_APP_ROLE_SPECIFIC), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }


        /// <summary>
        /// This overloaded version of the function opens an information message box in which the
        /// message and title passed in are displayed.
        /// </summary>
        /// <param name="messageResId">resource id of string to be displayed in message box</param>
        /// <param name="titleResId">resource id of title to be displayed in message box</param>
        /// <returns>result of the message box</returns>
        internal static DialogResult MsgBox(WLResId messageResId, WLResId titleResId)
        {
            Trace.LogEnter("FormManager", "MsgBox");
            return MsgBox(messageResId, ResManWLStrings.GetString(titleResId), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }


        /// <summary>
        /// This overloaded version of the function opens an information message box in which the
        /// message and title passed in are displayed.
        /// </summary>
        /// <param name="messageResId">resource id of string to be displayed in message box</param>
        /// <param name="sTitle">title of message box</param>
        /// <returns>result of the message box</returns>
        internal static DialogResult MsgBox(WLResId messageResId, string sTitle)
        {
            Trace.LogEnter("FormManager", "MsgBox", "{0}", sTitle);
            return MsgBox(ResManWLStrings.GetString(messageResId), sTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }


        /// <summary>
        /// This overloaded version of the function opens a message box in which the
        /// message and title passed in are displayed.
        /// </summary>
        /// <param name="messageResId">resource id of string to be displayed in message box</param>
        /// <param name="titleResId">resource id of title to be displayed in message box</param>
        /// <param name="buttons">buttons that need to be displayed in window</param>
        /// <param name="icon">icon that needs to be displayed in window</param>
        /// <returns></returns>
        internal static DialogResult MsgBox(WLResId messageResId, WLResId titleResId,
            MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            Trace.LogEnter("FormManager", "MsgBox");
            return MsgBox(messageResId, ResManWLStrings.GetString(titleResId), buttons, icon);
        }


        /// <summary>
        /// This overloaded version of the function opens a message box in which the
        /// message and title passed in are displayed.
        /// </summary>
        /// <param name="messageResId">resource id of string to be displayed in message box</param>
        /// <param name="sTitle">title of message box</param>
        /// <param name="buttons">buttons that need to be displayed in window</param>
        /// <param name="icon">icon that needs to be displayed in window</param>
        /// <returns>result of the message box</returns>
        internal static DialogResult MsgBox(WLResId messageResId, string sTitle,
            MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            Trace.LogEnter("FormManager", "MsgBox", "{0}", sTitle);
            return MsgBox(ResManWLStrings.GetString(messageResId), sTitle, buttons, icon);
        }


        /// <summary>
        /// This overloaded version of the function opens a message box in which the
        /// message and title passed in are displayed.
        /// </summary>
        /// <param name="sMessage">string to be displayed in message box</param>
        /// <param name="sTitle">title of message box</param>
        /// <param name="buttons">buttons that need to be displayed in window</param>
        /// <param name="icon">icon that needs to be displayed in window</param>
        /// <returns></returns>
        internal static DialogResult MsgBox(string sMessage, string sTitle,
            MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            Trace.LogEnter("FormManager", "MsgBox", "{0}, {1}", sMessage, sTitle);
			
			// If the main worklist form is registered, the box is shown through it on its thread.
			// Otherwise the active form, possibly null, becomes the owner.
			if (I != null && I.WLMain != null)
			{
				return I.WLMain.showMsgBoxInWLThread(sMessage, sTitle, buttons, icon);
			}
			else
			{
				// we had no movable message box - hence we rely on the default msgbox
				// behavior
				return MessageBox.Show(Form.ActiveForm, sMessage, sTitle, buttons, icon);
			}
        }

        /// <summary>
        /// Add an entry for a new Form
        /// </summary>
        /// <param name="form">Form to add</param>
        internal void Add(FrmBase form)
        {
            Trace.LogEnter("FormManager", "Add");
            lock (m_lockObject)
            {
                List.Add(form);
                writeInfoToConsole("added " + form.Name + ":" + form.Text);

            }
        }

        /// <summary>
        /// Remove an entry for a Form
        /// </summary>
        /// <param name="form">Form to remove</param>
        internal void Remove(FrmBase form)
        {
            Trace.LogEnter("FormManager", "Remove");
            
            lock (m_lockObject)
            {
                // CollectionBase throws ArgumentException if the form is not in the list, so each
                // form must be removed at most once.
                List.Remove(form);

                writeInfoToConsole("removed " + form.Name + ":" + form.Text);

                // remove the last occurrence of the form from the displayed modal forms
                int w = m_displayedModalForms.LastIndexOf(form);

                if (w != -1)
                    m_displayedModalForms.RemoveAt(w);

            }
        }

        /// <summary>
        /// Used before the new form is added, so the last list entry is the previously loaded form.
        /// Help.I is the fallback when the list is empty.
        /// </summary>
        private HelpWrapper GetMostRelatedHelpObject(FrmBase form)
        {
            if (form.HelpWrapperObject == null)
            {
                FrmBase parentForm = null;
                if (Count > 0)
                {
                    // take the last form loaded
                    parentForm = List[Count-1] as FrmBase;

                }

                if (parentForm != null)
                    return GetMostRelatedHelpObject(parentForm);
                else
                    return Help.I;
            }
            else
            {
                return form.HelpWrapperObject;
            }
        }
        
        void onFormInstanceLoaded(FrmBase newForm)
        {
            if (newForm != null)
            {
                newForm.Closed += new EventHandler(onFormInstanceClosed);
                newForm.AfterShowDialogAsync += new EventHandler(onFormInstanceClosed);
                if (newForm.HelpWrapperObject == null)
                {
                    // This must run before Add, or the new form would find itself as the last
                    // loaded form.
                    newForm.HelpWrapperObject = GetMostRelatedHelpObject(newForm);
                }
                Add(newForm);
                // Splash screens also count as modal for LastOpenedModalDialog. The exact type
                // test leaves out subclasses of FrmSplashScreenBase.
                if (newForm.Modal ||
                    typeof(FrmSplashScreenBase) == newForm.GetType())
                    m_displayedModalForms.Add(newForm);
            }
        }

        
        /// <summary>
        /// Handles both Closed and AfterShowDialogAsync, whichever comes first.
        /// </summary>
        void onFormInstanceClosed(object sender, EventArgs e)
        {
            FrmBase fcOpenedForm = sender as FrmBase;
            if (fcOpenedForm != null)
            {
                // Both handlers are detached before Remove, so the later of the two events no
                // longer reaches Remove for a form already gone.
                try
                {
                    fcOpenedForm.Closed -= new EventHandler(onFormInstanceClosed);
                }
                catch
                {
                }

                try
                {
                    fcOpenedForm.AfterShowDialogAsync -= new EventHandler(onFormInstanceClosed);
                }
                catch
                {
                }
                Remove(fcOpenedForm);
            }
        }

        private void writeInfoToConsole(string s)
        {
            if (bTrace)
            {
                // An unnamed thread adds an empty name. Times show five fractional digits of a
                // second, e.g. 14:03:07.12345.
                Console.WriteLine("" + Thread.CurrentThread.Name + " " + DateTime.Now.ToString("HH:mm:ss.fffff") + " FormManager: " + s);
            }
        }

        /// <summary>
        /// Get the Form at Index
        /// </summary>
        internal FrmBase this[int i]
        {
            get
            {
                FrmBase frm = List[i] as FrmBase;
                return frm;
            }
        }

        #region further implementation
        
        /// <summary>
        /// This property indicates whether there is a modal dialog open in the application at the moment.
        /// This is done by attaching to the FormInstanceLoaded event and determine whether any form is opened
        /// and modal.
        /// </summary>
        internal bool IsAModalDialogOpen
        {
            get
            {
                lock (m_lockObject)
                {
                    for (int i = 0;
                        i < List.Count; i++)
                    {
                        FrmBase frm = this[i];
                        // Only forms that are both modal and visible count. Splash screens tracked
                        // in m_displayedModalForms do not.
                        if (frm != null && frm.Modal && frm.Visible)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }


        /// <summary>
        /// This property returns the last top most modal dialog that was opened in this
        /// application
        /// </summary>
        internal Form LastOpenedModalDialog
        {
            get
            {
                if (m_displayedModalForms.Count <= 0)
                    return null;
                return (m_displayedModalForms[m_displayedModalForms.Count - 1]) as Form;
            }
        }

        internal Form TopMostForm
        {
            get
            {
                // Falls back to the main form when no modal form is tracked.
                Form retVal = LastOpenedModalDialog;
                if (retVal != null)
                    return retVal;
                else
                    return WorklistMainClass.I.MainForm;
            }
            
        }
        #endregion

        internal FrmWorkListMain WLMain
        {
            get
            {
                return m_wlMain;
            }
            set
            {
                // Can be assigned once per instance. Only deinitialize clears it, and assigning
                // while it is still null always succeeds.
                if (m_wlMain != null)
                    throw new ArgumentException("The main form reference has already been set!");

                m_wlMain = value;
            }
        }
    }
}
