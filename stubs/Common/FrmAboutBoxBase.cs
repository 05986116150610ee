// Stand-in for the maker's Common.Forms library (the About box), written from this program's
// calls: a WinForms dialog with picture, product name, version, recorder and licence texts.
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Zentevik.GALNENIA.SpeechExec.Common.Forms
{
    /// <summary>The About box.</summary>
    public class FrmAboutBoxBase : Form
    {
        private readonly PictureBox m_picture = new PictureBox();
        private readonly Label m_lblProduct = new Label();
        private readonly Label m_lblVersion = new Label();
        private readonly Label m_lblDPM = new Label();
        private readonly Label m_lblLicense = new Label();
        private readonly Button m_btnOK = new Button();

        public FrmAboutBoxBase()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(440, 318);

            m_picture.SetBounds(12, 12, 416, 110);
            m_picture.SizeMode = PictureBoxSizeMode.Zoom;
            m_lblProduct.SetBounds(12, 130, 416, 22);
            m_lblProduct.Font = new Font(Font, FontStyle.Bold);
            m_lblVersion.SetBounds(12, 154, 416, 20);
            m_lblDPM.SetBounds(12, 176, 416, 54);
            m_lblLicense.SetBounds(12, 232, 416, 44);
            m_btnOK.Text = "OK";
            m_btnOK.DialogResult = DialogResult.OK;
            m_btnOK.SetBounds(353, 283, 75, 25);
            AcceptButton = m_btnOK;
            CancelButton = m_btnOK;

            Assembly asm = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
            m_lblVersion.Text = string.Format(Resources.ResManCommon.GetString("ABOUT_VERSION"), asm.GetName().Version);

            Controls.AddRange(new Control[] { m_picture, m_lblProduct, m_lblVersion, m_lblDPM, m_lblLicense, m_btnOK });
        }

        /// <summary>Product name shown in bold.</summary>
        public string GALNENIAProdName
        {
            get { return m_lblProduct.Text; }
            set { m_lblProduct.Text = value ?? ""; }
        }

        /// <summary>Information about the connected recorder.</summary>
        public string DPMInfo
        {
            get { return m_lblDPM.Text; }
            set { m_lblDPM.Text = value ?? ""; }
        }

        /// <summary>The picture at the top.</summary>
        public Image Picture
        {
            get { return m_picture.Image; }
            set { m_picture.Image = value; }
        }

        /// <summary>Shows the site licence text and the remaining offline days (empty texts hide it).</summary>
        public void SetSiteLicenseInfo(string sSiteLicenseInfo, string sRemainingOfflineDays)
        {
            string s = sSiteLicenseInfo ?? "";
            if (!string.IsNullOrEmpty(sRemainingOfflineDays))
            {
                s += (s == "" ? "" : Environment.NewLine) + sRemainingOfflineDays;
            }
            m_lblLicense.Text = s;
        }
    }
}
