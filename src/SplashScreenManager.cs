#region System

using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

#endregion

#region GALNENIA.SpeechExec

using Zentevik.GALNENIA.SpeechExec.Common.Resources;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;

#endregion

namespace Zentevik.GALNENIA.SpeechExec.Worklist
{
    /// <summary>
    ///   manager class that does the work in a thread to show and hide the splash screen
    /// </summary>
    internal sealed class SplashScreenManager
    {
        #region Fields

        private FrmSplashScreenBase m_frmSplashScreen;
        private Thread m_thrSplashScreenThread = null;
        private Boolean m_bCanStop = false;
        private ManualResetEvent m_evSplashScreenShown = new ManualResetEvent(false);
        private String m_sSplashScreenText;
        private Image m_imgSplashScreenImage;
        private Icon m_icoSplashScreenAppIcon;

        #endregion

        #region Methods

        /// <summary> 
        ///   The thread procedure for the thread that shows and hides the splashscreen
        /// </summary>
        private void threadProc()
        {
            m_frmSplashScreen = new FrmSplashScreenBase();
            m_frmSplashScreen.Text = m_sSplashScreenText;
            m_frmSplashScreen.SplashScreenImage = m_imgSplashScreenImage;
            m_frmSplashScreen.Icon = m_icoSplashScreenAppIcon;

            // strange, but icon is not taken from main window, so we have to set it again
            m_frmSplashScreen.ShowInTaskbar = true;

            Color foreGroundColor = Color.FromArgb(200, 219, 255);
            Color backgroundColor = Color.FromArgb(0, 90, 255);

            FrmSplashScreenBase.ProgressBarColors progressBarColor = new FrmSplashScreenBase.ProgressBarColors(
                foreGroundColor, backgroundColor);
            m_frmSplashScreen.ProgressBarColor = progressBarColor;
            m_frmSplashScreen.Show();
            m_frmSplashScreen.refresh();

            // Pumps messages once so the form is painted before the waiting caller is released.
            Application.DoEvents();

            m_evSplashScreenShown.Set();

            // The flag is polled every 100 ms, so hiding can lag by up to that long.
            while (!m_bCanStop)
            {
                Application.DoEvents();
                if (m_bCanStop)
                {
                    break;
                }
                Thread.Sleep(100);
            }
            // Close and dispose both run on this thread, which created the form.
            using (m_frmSplashScreen)
            {
                m_frmSplashScreen.Close();
            }

            m_frmSplashScreen = null;
        }

        #endregion

        #region Methods

        /// <summary>
        ///   Shows the splashscreen
        /// </summary>
        /// <param name = "sText">The text to show</param>
        /// <param name = "splashImage">The image to show with the text</param>
        /// <param name = "appIcon">the icon to use for the application</param>
        internal void showSplashScreen(String sText, Image splashImage, Icon appIcon)
        {
            m_sSplashScreenText = sText;
            m_imgSplashScreenImage = splashImage;
            m_icoSplashScreenAppIcon = appIcon;

            m_thrSplashScreenThread = new Thread(threadProc);

            m_thrSplashScreenThread.CurrentUICulture = CultureInfoManager.CurrentSpeechExecCultureInfo;
            m_thrSplashScreenThread.IsBackground = true;
            m_thrSplashScreenThread.Name = "SplashScreenThread";
            m_thrSplashScreenThread.Start();
            // Blocks until the form exists and is shown, so progress calls made right after this
            // return find a form.
            m_evSplashScreenShown.WaitOne();
        }

        /// <summary>
        ///   Sets the progressinfo for the splashscreen.
        /// </summary>
        /// <param name = "sText">The text for the current progress</param>
        /// <param name = "iPercentage">The progress percentage</param>
        internal void setProgressInfo(String sText, Int32 iPercentage)
        {
            // The form belongs to the splash thread and may already be cleared once hiding has
            // finished.
            if (m_frmSplashScreen != null)
            {
                m_frmSplashScreen.setProgressInfo(sText, iPercentage);
            }
        }

        /// <summary>
        ///   Sets the site licensing info shown on the splashscreen.
        /// </summary>
        /// <param name = "sSiteLicInfoText">The site licensing info text</param>
        internal void setSiteLicInfo(String sSiteLicInfoText)
        {
            if (m_frmSplashScreen != null)
            {
                m_frmSplashScreen.SiteLicensingInfo = sSiteLicInfoText;
            }
        }

        /// <summary>
        ///   Hides the splashscreen
        /// </summary>
        internal void hideSplashScreen()
        {
            // Only signals the splash thread; the form closes on its next poll, not before this
            // returns.
            m_bCanStop = true;
        }

        #endregion
    }
}
