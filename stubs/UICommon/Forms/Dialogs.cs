// Stand-in for the UICommon forms library (UICommon.Forms), written from this program's calls: the
// small dialogs the program opens (question, check lists, list choice, PIN/PUK and password entry,
// text input, warning details), built in code.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Forms
{
	#region FrmAskQuestion

	/// <summary>Yes/No question box.</summary>
	public class FrmAskQuestion
	{
		/// <summary>Asks the question of the resource ID; returns Yes or No.</summary>
		public static DialogResult showDialog(ResId msg)
		{
			string sText = ResIdText.getString(msg);
			return MessageBox.Show(Form.ActiveForm, sText, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
		}
	}

	/// <summary>Text of a resource ID: looked up in the string tables of the program, then of Common.</summary>
	internal static class ResIdText
	{
		private static ResourceManager[] m_managers;

		internal static string getString(ResId id)
		{
			if (id == null)
				return "";
			string sKey = id.ResourceID;
			if (m_managers == null)
			{
				ArrayList list = new ArrayList();
				Assembly asm = Assembly.GetEntryAssembly();
				if (asm != null)
				{
					foreach (string sName in asm.GetManifestResourceNames())
					{
						if (sName.EndsWith("Strings.resources", StringComparison.OrdinalIgnoreCase))
							list.Add(new ResourceManager(sName.Substring(0, sName.Length - ".resources".Length), asm));
					}
				}
				m_managers = (ResourceManager[])list.ToArray(typeof(ResourceManager));
			}
			foreach (ResourceManager rm in m_managers)
			{
				try
				{
					string s = rm.GetString(sKey);
					if (s != null)
						return s;
				}
				catch
				{
				}
			}
			try
			{
				string s = Common.Resources.ResManCommon.GetString(id);
				if (s != null && s != "")
					return s;
			}
			catch
			{
			}
			return sKey;
		}
	}

	#endregion

	#region FrmCheckBoxList

	/// <summary>Check list of items (e.g. the visible grid columns).</summary>
	public class FrmCheckBoxList : FrmDialogBase
	{
		private CheckedListBox m_list;
		private Button m_btnUp;
		private Button m_btnDown;
		private Button m_btnAll;
		private Button m_btnNone;

		public FrmCheckBoxList()
		{
			ClientSize = new Size(380, 380);
			m_list = new CheckedListBox();
			m_list.Location = new Point(10, 10);
			m_list.Size = new Size(260, 310);
			m_list.IntegralHeight = false;
			ContentPanel.Controls.Add(m_list);
			m_btnUp = makeSideButton("Up", 10);
			m_btnUp.Click += delegate { moveSelected(-1); };
			m_btnDown = makeSideButton("Down", 42);
			m_btnDown.Click += delegate { moveSelected(1); };
			m_btnAll = makeSideButton("Select all", 90);
			m_btnAll.Click += delegate { setAll(true); };
			m_btnNone = makeSideButton("Select none", 122);
			m_btnNone.Click += delegate { setAll(false); };
			m_btnUp.Visible = m_btnDown.Visible = false;
			m_btnAll.Visible = m_btnNone.Visible = false;
		}

		private Button makeSideButton(string sText, int y)
		{
			Button b = new Button();
			b.Text = sText;
			b.Location = new Point(280, y + 10);
			b.Size = new Size(90, 26);
			ContentPanel.Controls.Add(b);
			return b;
		}

		protected CheckedListBox List { get { return m_list; } }

		/// <summary>The listed items, in their displayed order.</summary>
		public object[] Items
		{
			get
			{
				object[] arr = new object[m_list.Items.Count];
				m_list.Items.CopyTo(arr, 0);
				return arr;
			}
			set
			{
				m_list.Items.Clear();
				if (value != null)
					foreach (object o in value)
						m_list.Items.Add(o);
			}
		}

		public void SetItemChecked(int i, bool bChecked) { m_list.SetItemChecked(i, bChecked); }
		public bool GetItemChecked(int i) { return m_list.GetItemChecked(i); }
		public bool CheckOnClick { get { return m_list.CheckOnClick; } set { m_list.CheckOnClick = value; } }
		public bool NavigationButtonsVisible { set { m_btnUp.Visible = m_btnDown.Visible = value; } }
		public bool SelectAllButtonsVisible { set { m_btnAll.Visible = m_btnNone.Visible = value; } }

		/// <summary>Moves the selected item up (-1) or down (+1), keeping its check state.</summary>
		protected void moveSelected(int iDelta)
		{
			int i = m_list.SelectedIndex;
			int j = i + iDelta;
			if (i < 0 || j < 0 || j >= m_list.Items.Count)
				return;
			object o = m_list.Items[i];
			bool b = m_list.GetItemChecked(i);
			m_list.Items.RemoveAt(i);
			m_list.Items.Insert(j, o);
			m_list.SetItemChecked(j, b);
			m_list.SelectedIndex = j;
		}

		protected virtual void setAll(bool bChecked)
		{
			for (int i = 0; i < m_list.Items.Count; i++)
				m_list.SetItemChecked(i, bChecked);
		}
	}

	/// <summary>
	/// Ordered check list of dictation properties with an optional separator text (used to build
	/// file names from properties). The order of CheckedItems is the result order.
	/// </summary>
	public class FrmCheckBoxListWithSeparator : FrmCheckBoxList
	{
		private Label m_lblSeparator;
		private TextBox m_txtSeparator;
		private int m_iNumOfMaxCheckableItems;
		private bool m_bEditable = true;

		public FrmCheckBoxListWithSeparator()
		{
			ClientSize = new Size(380, 420);
			m_lblSeparator = addLabel("Separator:", 10, 330, 80, 20);
			m_txtSeparator = addTextBox(95, 328, 60, false);
			m_lblSeparator.Visible = m_txtSeparator.Visible = false;
			List.ItemCheck += new ItemCheckEventHandler(onItemCheck);
		}

		public int NumOfMaxCheckableItems { get { return m_iNumOfMaxCheckableItems; } set { m_iNumOfMaxCheckableItems = value; } }
		public bool SeparatorControlsVisible { set { m_lblSeparator.Visible = m_txtSeparator.Visible = value; } }
		public string Separator { get { return m_txtSeparator.Text; } set { m_txtSeparator.Text = value == null ? "" : value; } }
		public bool Editable { get { return m_bEditable; } set { m_bEditable = value; List.Enabled = value; m_txtSeparator.ReadOnly = !value; } }

		/// <summary>The checked items in their displayed order.</summary>
		public object[] CheckedItems
		{
			get
			{
				ArrayList al = new ArrayList();
				for (int i = 0; i < List.Items.Count; i++)
					if (List.GetItemChecked(i))
						al.Add(List.Items[i]);
				return al.ToArray();
			}
			set
			{
				for (int i = 0; i < List.Items.Count; i++)
					List.SetItemChecked(i, false);
				if (value == null)
					return;
				// the checked items come first, in the given order
				int iPos = 0;
				foreach (object o in value)
				{
					int i = List.Items.IndexOf(o);
					if (i < 0)
						continue;
					List.Items.RemoveAt(i);
					List.Items.Insert(iPos, o);
					List.SetItemChecked(iPos, true);
					iPos++;
				}
			}
		}

		private void onItemCheck(object sender, ItemCheckEventArgs e)
		{
			if (e.NewValue == CheckState.Checked && m_iNumOfMaxCheckableItems > 0 && List.CheckedIndices.Count >= m_iNumOfMaxCheckableItems)
				e.NewValue = CheckState.Unchecked;
		}

		protected override void setAll(bool bChecked)
		{
			for (int i = 0; i < List.Items.Count; i++)
			{
				if (bChecked && m_iNumOfMaxCheckableItems > 0 && List.CheckedIndices.Count >= m_iNumOfMaxCheckableItems)
					break;
				List.SetItemChecked(i, bChecked);
			}
		}
	}

	#endregion

	#region FrmList

	/// <summary>Single choice from a list (e.g. the recorder's device type).</summary>
	public class FrmList : FrmDialogBase
	{
		private Label m_lblDescription;
		private ListBox m_list;
		private object m_dataSource;

		public FrmList()
		{
			ClientSize = new Size(380, 320);
			m_lblDescription = addLabel("", 10, 10, 360, 40);
			m_list = new ListBox();
			m_list.Location = new Point(10, 55);
			m_list.Size = new Size(360, 210);
			m_list.IntegralHeight = false;
			m_list.DoubleClick += delegate { if (m_list.SelectedItem != null) performOK(); };
			ContentPanel.Controls.Add(m_list);
		}

		public string Description { get { return m_lblDescription.Text; } set { m_lblDescription.Text = value; } }

		/// <summary>The items to choose from (an array or any enumerable).</summary>
		public object DataSource
		{
			get { return m_dataSource; }
			set
			{
				m_dataSource = value;
				m_list.Items.Clear();
				IEnumerable en = value as IEnumerable;
				if (en != null)
					foreach (object o in en)
						m_list.Items.Add(o);
				if (m_list.Items.Count > 0)
					m_list.SelectedIndex = 0;
			}
		}

		/// <summary>The listed items as object[].</summary>
		public object Items
		{
			get
			{
				object[] arr = new object[m_list.Items.Count];
				m_list.Items.CopyTo(arr, 0);
				return arr;
			}
		}

		public object SelectedItem { get { return m_list.SelectedItem; } set { m_list.SelectedItem = value; } }
		public object SelectedValue { get { return m_list.SelectedItem; } }

		protected override bool onOKClicking()
		{
			return m_list.SelectedItem != null;
		}
	}

	#endregion

	#region PIN / PUK

	/// <summary>Sets a new PIN on the recorder; sPUK is "" when no PUK is needed. Returns success.</summary>
	public delegate bool SetPINEventHandler(string sPUK, string sNewPIN);

	/// <summary>Entry of a new recorder PIN (with the PUK when one is set) or of a new PUK.</summary>
	public class FrmCodeDlg : FrmDialogBase
	{
		/// <summary>Raised on OK; cancel to keep the dialog open.</summary>
		public event CancelEventHandler OKButtonClick;
		/// <summary>Raised on OK in PIN mode, after OKButtonClick, to set the PIN.</summary>
		public event SetPINEventHandler SetPINEvent;

		private Label m_lblPUK;
		private TextBox m_txtPUK;
		private Label m_lblCode1;
		private TextBox m_txtCode1;
		private TextBox m_txtCode2;
		private bool m_bSetPINCode = true;
		private bool m_bHasPUKCode;
		private int m_iPINChangeAttemptNumber = DPM.DpmHandler.PIN_ATTEMPTS;

		public FrmCodeDlg()
		{
			ClientSize = new Size(380, 190);
			m_lblPUK = addLabel("PUK code:", 10, 12, 150, 20);
			m_txtPUK = addTextBox(170, 10, 190, true);
			m_lblCode1 = addLabel("New code:", 10, 47, 150, 20);
			m_txtCode1 = addTextBox(170, 45, 190, true);
			addLabel("Confirm new code:", 10, 82, 150, 20);
			m_txtCode2 = addTextBox(170, 80, 190, true);
			updateControls();
		}

		/// <summary>True: a PIN is set; false: a PUK is set.</summary>
		public bool SetPINCode { get { return m_bSetPINCode; } set { m_bSetPINCode = value; updateControls(); } }
		/// <summary>True when the device has a PUK, which must be given to change the PIN.</summary>
		public bool HasPUKCode { get { return m_bHasPUKCode; } set { m_bHasPUKCode = value; updateControls(); } }
		/// <summary>Remaining attempts to give the right PUK.</summary>
		public int PINChangeAttemptNumber { get { return m_iPINChangeAttemptNumber; } set { m_iPINChangeAttemptNumber = value; } }
		/// <summary>The new code as typed.</summary>
		public string NewCode1Plain { get { return m_txtCode1.Text; } }
		/// <summary>The confirmation of the new code.</summary>
		public string NewCode2Plain { get { return m_txtCode2.Text; } }

		private void updateControls()
		{
			bool bPUK = m_bSetPINCode && m_bHasPUKCode;
			m_lblPUK.Visible = m_txtPUK.Visible = bPUK;
			m_lblCode1.Text = m_bSetPINCode ? "New PIN code:" : "New PUK code:";
		}

		protected override bool onOKClicking()
		{
			CancelEventArgs ce = new CancelEventArgs(false);
			if (OKButtonClick != null)
				OKButtonClick(this, ce);
			if (ce.Cancel)
				return false;
			if (m_bSetPINCode && SetPINEvent != null)
			{
				if (!SetPINEvent(m_bHasPUKCode ? m_txtPUK.Text : "", m_txtCode1.Text))
				{
					m_iPINChangeAttemptNumber--;
					MessageBox.Show(this, "The PIN code could not be set. Remaining attempts: " + m_iPINChangeAttemptNumber, Text,
						MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return m_iPINChangeAttemptNumber <= 0;
				}
				m_iPINChangeAttemptNumber = DPM.DpmHandler.PIN_ATTEMPTS;	// the PIN is set: all attempts again, as the device counts them
			}
			return true;
		}
	}

	/// <summary>Checks the codes typed into a FrmCodeDlg.</summary>
	public static class PINPUKCodeHelper
	{
		/// <summary>OK handler of FrmCodeDlg: both entries must match and be 4 to 8 digits.</summary>
		public static void commonOnEncryCodeOKButtonClick(object sender, CancelEventArgs e)
		{
			FrmCodeDlg dlg = sender as FrmCodeDlg;
			if (dlg == null)
				return;
			string s1 = dlg.NewCode1Plain;
			string sError = null;
			if (s1 != dlg.NewCode2Plain)
				sError = "The two codes entered differ.";
			else if (s1.Length < 4 || s1.Length > 8)
				sError = "The code must have 4 to 8 digits.";
			else
				foreach (char c in s1)
					if (!char.IsDigit(c))
						sError = "The code may contain digits only.";
			if (sError != null)
			{
				MessageBox.Show(dlg, sError, dlg.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				e.Cancel = true;
			}
		}
	}

	#endregion

	#region password

	/// <summary>
	/// Reversible encryption of stored passwords (master password, author profile passwords):
	/// AES with a key derived from a fixed phrase, written as base64. Text that was not written by
	/// EncryptString is returned unchanged by DecryptString.
	/// </summary>
	public class PasswordEncryption
	{
		private const string PREFIX = "enc:";
		private static readonly byte[] SALT = Encoding.ASCII.GetBytes("SpeechExecWorklist");

		private static SymmetricAlgorithm createAlgorithm()
		{
			Rijndael alg = Rijndael.Create();
			Rfc2898DeriveBytes kdf = new Rfc2898DeriveBytes("Worklist password store", SALT, 1000);
			alg.Key = kdf.GetBytes(32);
			alg.IV = kdf.GetBytes(16);
			return alg;
		}

		/// <summary>The encrypted form of a password; "" stays "".</summary>
		public string EncryptString(string sPlain)
		{
			if (sPlain == null || sPlain == "")
				return "";
			using (SymmetricAlgorithm alg = createAlgorithm())
			using (ICryptoTransform enc = alg.CreateEncryptor())
			{
				byte[] plain = Encoding.UTF8.GetBytes(sPlain);
				return PREFIX + Convert.ToBase64String(enc.TransformFinalBlock(plain, 0, plain.Length));
			}
		}

		/// <summary>The password of an encrypted form.</summary>
		public string DecryptString(string sEncrypted)
		{
			if (sEncrypted == null || !sEncrypted.StartsWith(PREFIX, StringComparison.Ordinal))
				return sEncrypted == null ? "" : sEncrypted;
			try
			{
				byte[] data = Convert.FromBase64String(sEncrypted.Substring(PREFIX.Length));
				using (SymmetricAlgorithm alg = createAlgorithm())
				using (ICryptoTransform dec = alg.CreateDecryptor())
					return Encoding.UTF8.GetString(dec.TransformFinalBlock(data, 0, data.Length));
			}
			catch (FormatException)
			{
				return sEncrypted;
			}
			catch (CryptographicException)
			{
				return sEncrypted;
			}
		}
	}

	/// <summary>Entry of a password or encryption key (with an optional confirmation).</summary>
	public class FrmPwdDlg : FrmDialogBase
	{
		private static readonly PasswordEncryption m_encryption = new PasswordEncryption();

		private Label m_lblPwd1;
		private TextBox m_txtPwd1;
		private Label m_lblPwd2;
		private TextBox m_txtPwd2;
		private Label m_lblExplanation;
		private bool m_bConfirmEditable = true;

		public FrmPwdDlg()
		{
			ClientSize = new Size(400, 200);
			m_lblPwd1 = addLabel("Password:", 10, 12, 160, 20);
			m_txtPwd1 = addTextBox(180, 10, 200, true);
			m_lblPwd2 = addLabel("Confirm password:", 10, 47, 160, 20);
			m_txtPwd2 = addTextBox(180, 45, 200, true);
			m_lblExplanation = addLabel("", 10, 80, 370, 60);
			m_lblExplanation.Visible = false;
		}

		/// <summary>The encryption of stored passwords.</summary>
		public static PasswordEncryption EncryptionObject { get { return m_encryption; } }

		public bool ConfirmPasswordEditable
		{
			get { return m_bConfirmEditable; }
			set { m_bConfirmEditable = value; m_lblPwd2.Visible = m_txtPwd2.Visible = value; }
		}

		public string NewPassword1Label { set { m_lblPwd1.Text = value; } }
		public bool AuthorProfileExplanationVisible { set { m_lblExplanation.Visible = value; } }
		public string AuthorProfileExplanationLabel { set { m_lblExplanation.Text = value; } }
		public string NewPassword1Plain { get { return m_txtPwd1.Text; } set { m_txtPwd1.Text = value; } }

		protected override bool onOKClicking()
		{
			if (m_bConfirmEditable && m_txtPwd1.Text != m_txtPwd2.Text)
			{
				MessageBox.Show(this, "The two passwords entered differ.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			return true;
		}
	}

	#endregion

	#region FrmTextInput

	/// <summary>Entry of one line of text (e.g. a new name).</summary>
	public class FrmTextInput : FrmDialogBase
	{
		/// <summary>Raised on OK (sender: the dialog); cancel to keep it open.</summary>
		public event CancelEventHandler OKButtonClick;

		private Label m_lblPrompt;
		private TextBox m_txtInput;

		public FrmTextInput()
		{
			ClientSize = new Size(400, 130);
			m_lblPrompt = addLabel("", 10, 10, 380, 20);
			m_txtInput = addTextBox(10, 35, 380, false);
		}

		public string Prompt { get { return m_lblPrompt.Text; } set { m_lblPrompt.Text = value; } }
		public string TextInput { get { return m_txtInput.Text; } set { m_txtInput.Text = value == null ? "" : value; } }

		protected override bool onOKClicking()
		{
			CancelEventArgs ce = new CancelEventArgs(false);
			if (OKButtonClick != null)
				OKButtonClick(this, ce);
			return !ce.Cancel;
		}
	}

	#endregion

	#region FrmWarningList

	/// <summary>Shows the full text of a summary / log item.</summary>
	public class FrmWarningList : FrmBase
	{
		/// <summary>The detail text.</summary>
		public TextBox textWarnings;
		private Label m_lblDescription;

		public FrmWarningList(string sDescription)
		{
			ClientSize = new Size(520, 360);
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = sDescription;

			m_lblDescription = new Label();
			m_lblDescription.Text = sDescription;
			m_lblDescription.Dock = DockStyle.Top;
			m_lblDescription.Height = 36;
			m_lblDescription.Padding = new Padding(6);

			textWarnings = new TextBox();
			textWarnings.Multiline = true;
			textWarnings.ScrollBars = ScrollBars.Both;
			textWarnings.Dock = DockStyle.Fill;

			Button btnClose = new Button();
			btnClose.Text = "Close";
			btnClose.DialogResult = DialogResult.OK;
			Panel pan = new Panel();
			pan.Dock = DockStyle.Bottom;
			pan.Height = 40;
			btnClose.Size = new Size(88, 26);
			btnClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			btnClose.Location = new Point(pan.Width - 98, 7);
			pan.Controls.Add(btnClose);

			Controls.Add(textWarnings);
			Controls.Add(m_lblDescription);
			Controls.Add(pan);
			AcceptButton = btnClose;
			CancelButton = btnClose;
		}
	}

	#endregion
}
