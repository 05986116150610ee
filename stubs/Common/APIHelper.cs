// Stand-in for the maker's Common.API library (Win32 wrappers), written from this program's
// calls. There is no user32.dll here: each call is done in managed WinForms code on the windows
// of this process (Application.OpenForms); sounds go through System.Media when ALSA has a
// playback device (without one Mono's player loops on a silent device and never ends).
using System;
using System.Media;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace Zentevik.GALNENIA.SpeechExec.Common.API
{
    /// <summary>Window messages the main window handles.</summary>
    public enum ActiveWindowMessages
    {
        WM_CLOSE = 0x0010,
        WM_QUERYENDSESSION = 0x0011,
        WM_NCACTIVATE = 0x0086,
        WM_SYSCOMMAND = 0x0112,
    }

    /// <summary>Show commands of ShowWindow.</summary>
    public enum ShowWindowCodes
    {
        SW_HIDE = 0,
        SW_SHOWNORMAL = 1,
        SW_SHOWMINIMIZED = 2,
        SW_SHOWMAXIMIZED = 3,
        SW_SHOW = 5,
        SW_MINIMIZE = 6,
        SW_RESTORE = 9,
    }

    /// <summary>Flags of sndPlaySound.</summary>
    [Flags]
    public enum sndPlaySoundFlags
    {
        SND_SYNC = 0x0000,
        SND_ASYNC = 0x0001,
        SND_NODEFAULT = 0x0002,
    }

    /// <summary>
    /// The window and sound calls of the program, done on the forms of this process.
    /// </summary>
    public static class APIHelper
    {
        /// <summary>Callback of EnumWindows; returning false stops the enumeration.</summary>
        public delegate bool EnumWindowsProcType(IntPtr hWnd, ref IntPtr lParam);

        /// <summary>Calls the callback for every open top-level form of this process.</summary>
        public static void EnumWindows(EnumWindowsProcType callback, ref IntPtr lParam)
        {
            System.Collections.Generic.List<Form> forms = new System.Collections.Generic.List<Form>();
            foreach (Form f in Application.OpenForms)
            {
                forms.Add(f);
            }
            foreach (Form f in forms)
            {
                if (f == null || f.IsDisposed || !f.IsHandleCreated || f.Owner != null)
                {
                    continue;
                }
                if (!callback(f.Handle, ref lParam))
                {
                    return;
                }
            }
        }

        /// <summary>Copies the caption of a window (at most nMaxCount - 1 characters).</summary>
        public static int GetWindowText(IntPtr hWnd, StringBuilder sb, int nMaxCount)
        {
            Control c = hWnd == IntPtr.Zero ? null : Control.FromHandle(hWnd);
            string s = c == null ? "" : c.Text ?? "";
            if (nMaxCount > 0 && s.Length > nMaxCount - 1)
            {
                s = s.Substring(0, nMaxCount - 1);
            }
            sb.Length = 0;
            sb.Append(s);
            return s.Length;
        }

        /// <summary>Whether the window is minimized.</summary>
        public static bool IsIconic(IntPtr hWnd)
        {
            Form f = formOf(hWnd);
            return f != null && f.WindowState == FormWindowState.Minimized;
        }

        /// <summary>Restores a minimized window and activates it.</summary>
        public static bool OpenIcon(IntPtr hWnd)
        {
            Form f = formOf(hWnd);
            if (f == null)
            {
                return false;
            }
            f.WindowState = FormWindowState.Normal;
            f.Activate();
            return true;
        }

        /// <summary>Brings the window to the front and activates it.</summary>
        public static bool SetForegroundWindow(IntPtr hWnd)
        {
            Form f = formOf(hWnd);
            if (f == null)
            {
                return false;
            }
            f.BringToFront();
            f.Activate();
            return true;
        }

        /// <summary>Shows, hides, minimizes or restores a window (ShowWindowCodes).</summary>
        public static bool ShowWindow(IntPtr hWnd, int nCmdShow)
        {
            Form f = formOf(hWnd);
            if (f == null)
            {
                return false;
            }
            switch ((ShowWindowCodes)nCmdShow)
            {
                case ShowWindowCodes.SW_HIDE:
                    f.Hide();
                    break;
                case ShowWindowCodes.SW_SHOWMINIMIZED:
                case ShowWindowCodes.SW_MINIMIZE:
                    f.WindowState = FormWindowState.Minimized;
                    break;
                case ShowWindowCodes.SW_SHOWMAXIMIZED:
                    f.Show();
                    f.WindowState = FormWindowState.Maximized;
                    break;
                case ShowWindowCodes.SW_RESTORE:
                case ShowWindowCodes.SW_SHOWNORMAL:
                    f.Show();
                    f.WindowState = FormWindowState.Normal;
                    break;
                default:
                    f.Show();
                    break;
            }
            return true;
        }

        /// <summary>
        /// Draws attention to a window that is not active. Without a taskbar API the window is
        /// brought to the front when it is visible and not minimized; otherwise nothing happens.
        /// </summary>
        public static void FlashWindow(IntPtr hWnd)
        {
            Form f = formOf(hWnd);
            if (f != null && f.Visible && f.WindowState != FormWindowState.Minimized)
            {
                f.BringToFront();
            }
        }

        /// <summary>The low word of the WParam of a WM_NCACTIVATE message (non-zero = active).</summary>
        public static uint getWM_NCACTIVATEWParamLoWord(Message m)
        {
            return (uint)(m.WParam.ToInt64() & 0xFFFF);
        }

        /// <summary>The full (long) form of a path.</summary>
        public static string GetLongPathName(string sPath)
        {
            if (string.IsNullOrEmpty(sPath))
            {
                return sPath ?? "";
            }
            try
            {
                return System.IO.Path.GetFullPath(sPath);
            }
            catch (ArgumentException)
            {
                return sPath;
            }
            catch (NotSupportedException)
            {
                return sPath;
            }
        }

        /// <summary>Whether the program runs in a terminal-services session.</summary>
        public static bool IsRunningInTerminalServices
        {
            get
            {
                try
                {
                    return SystemInformation.TerminalServerSession;
                }
                catch (NotImplementedException)
                {
                    return false;
                }
            }
        }

        /// <summary>The default beep.</summary>
        public static void Beep()
        {
            try
            {
                if (!hasAudioDevice())
                {
                    return;
                }
                SystemSounds.Beep.Play();
            }
            catch (Exception ex)
            {
                Internal.Logging.Logger.GetLogger("APIHelper").Warn("Beep failed: " + ex.Message);
            }
        }

        /// <summary>Plays a .wav file, in the background with SND_ASYNC.</summary>
        public static bool sndPlaySound(string sFileName, sndPlaySoundFlags flags)
        {
            try
            {
                if (!hasAudioDevice())
                {
                    return false;
                }
                if (string.IsNullOrEmpty(sFileName) || !System.IO.File.Exists(Utility.DirectoryHelper.normalize(sFileName)))
                {
                    if ((flags & sndPlaySoundFlags.SND_NODEFAULT) == 0)
                    {
                        SystemSounds.Beep.Play();
                    }
                    return false;
                }
                SoundPlayer player = new SoundPlayer(Utility.DirectoryHelper.normalize(sFileName));
                if ((flags & sndPlaySoundFlags.SND_ASYNC) != 0)
                {
                    player.Play();
                }
                else
                {
                    player.PlaySync();
                }
                return true;
            }
            catch (Exception ex)
            {
                Internal.Logging.Logger.GetLogger("APIHelper").Warn("Playing '" + sFileName + "' failed: " + ex.Message);
                return false;
            }
        }

        /// <summary>Whether a sound can be played: off Windows, whether ALSA opens its default playback device.</summary>
        private static bool hasAudioDevice()
        {
            if (Environment.OSVersion.Platform != PlatformID.Unix)
            {
                return true;
            }
            try
            {
                IntPtr pcm;
                if (snd_pcm_open(out pcm, "default", 0, 1) < 0)   // playback, not waiting for a busy device
                {
                    return false;
                }
                snd_pcm_close(pcm);
                return true;
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                return false;
            }
        }

        [DllImport("libasound.so.2")]
        private static extern int snd_pcm_open(out IntPtr pcm, string sName, int iStream, int iMode);

        [DllImport("libasound.so.2")]
        private static extern int snd_pcm_close(IntPtr pcm);

        private static Form formOf(IntPtr hWnd)
        {
            if (hWnd == IntPtr.Zero)
            {
                return null;
            }
            return Control.FromHandle(hWnd) as Form;
        }
    }
}
