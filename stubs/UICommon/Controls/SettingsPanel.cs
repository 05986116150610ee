// Stand-in for the UICommon settings library (UICommon.Controls.SettingsPanel), written from this
// program's calls: the settings editor shared by the preferences dialog and the admin wizard. Every
// setting of the settings object is shown on a page of its group; folders, author and delivery
// profiles, master password and the recorder/SpeechMike/update actions have their own pages.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.Common.Constants;
using Zentevik.GALNENIA.SpeechExec.Common.Enums;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems;
using Zentevik.GALNENIA.SpeechExec.Shared;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls.SettingsClasses;
using Zentevik.GALNENIA.SpeechExec.UICommon.Delivery;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Controls
{
	/// <summary>The settings editor: a tree of pages and the page shown.</summary>
	public class SettingsPanel : UserControl
	{
		/// <summary>Keys of the special pages.</summary>
		public enum TreeNodeKeysEnum
		{
			FOLDER_ROOT,
			DPM_ROOT,
			SPEECHMIKE_ROOT,
			PROFILES_ROOT,
			DELIVERY_ROOT,
			SECURITY_ROOT,
			UPDATE_ROOT
		}

		#region events

		public event EditProfileEventHandler EditDeliveryProfile;
		public event EditEmailContentsEventHandler EditEmailContents;
		public event PurgeEventHandler PurgeNowButtonClicked;
		public event EditUserDefaultDictationPropertiesEventHandler EditUserDefaultDictationProperties;
		public event RequestDictationPropertiesEventHandler EditPlayRecUserLabels;
		public event EditRenameByDictationPropertiesEventHandler EditRenameByDictationProperties;
		public event RequestDictationPropertiesEventHandler EditCreateFinishedSubfolderPropertiesIDs;
		public event RequestDictationPropertiesEventHandler EditBarcodeTargetPropertiesIDs;
		public event EditDictationPropertiesVisibilityAndOrderEventHandler EditDictationPropertiesVisibilityAndOrder;
		public event DPMRelatedConfigurationEventHandler DPMRelatedConfiguration;
		public event MasterPassword2AuthorProfileEventHandler MasterPasswordChanged;
		public event SpeechMikeRelatedConfigurationEventHandler SpeechMikeRelatedConfiguration;
		public event EventHandler CheckDPMUpdateNowButtonClicked;
		public event EventHandler CheckSpeechExecUpdateNowButtonClicked;
		public event EventHandler ConfigureDPMPinCodeButtonClicked;
		public event EventHandler ConfigureDPMPukCodeButtonClicked;
		/// <summary>Raised when the value of an editor on any page changes.</summary>
		public event EventHandler SettingsChanged;

		#endregion

		#region members

		private static readonly string[] SPECIAL_IDS = { "Rules_AuthorProfiles", "WL_EMailProfiles", "WL_FTPProfiles",
			"List_DictationPriorityList", "Dict_CustomStringPropValues", "Encr_MasterPassword" };

		private SettingsBase m_sett;
		private TreeView m_tree;
		private Panel m_panPage;
		private Dictionary<string, Control> m_pages = new Dictionary<string, Control>();
		private Dictionary<string, Control> m_valueEditors = new Dictionary<string, Control>();
		private Dictionary<string, string> m_pending = new Dictionary<string, string>();
		private List<FolderRow> m_folderRows = new List<FolderRow>();
		private ProfileCollection m_authorProfiles;
		private ProfileCollection m_mailProfiles;
		private ProfileCollection m_ftpProfiles;
		private string m_sSelectedKey;

		private WorklistAppType m_appType = WorklistAppType.Dictate;
		private enWorklistUserRoleEnum m_role = enWorklistUserRoleEnum.Author;
		private SettingsWorkingStyleEnum m_workingStyle = SettingsWorkingStyleEnum.UserSettings;
		private string[] m_dialupProfiles = new string[0];
		private bool m_bPurgeNowVisible;
		private bool m_bDPMConfigLocked;
		private bool m_bFolderConfigLocked;
		private string m_sActiveAuthorProfileText = "Active author profile";

		#endregion

		public SettingsPanel()
		{
			Size = new Size(700, 460);
			m_tree = new TreeView();
			m_tree.Dock = DockStyle.Left;
			m_tree.Width = 190;
			m_tree.HideSelection = false;
			m_tree.AfterSelect += delegate(object s, TreeViewEventArgs e) { showPage(e.Node == null ? null : (string)e.Node.Tag); };
			m_panPage = new Panel();
			m_panPage.Dock = DockStyle.Fill;
			m_panPage.AutoScroll = true;
			m_panPage.Padding = new Padding(8);
			Controls.Add(m_panPage);
			Controls.Add(m_tree);
		}

		#region properties

		/// <summary>The settings edited (a UserSettings or SysSettings).</summary>
		public SettingsBase SettingsObject
		{
			get { return m_sett; }
			set { m_sett = value; transferSettingsToControls(); }
		}

		public WorklistAppType AppType { get { return m_appType; } set { m_appType = value; } }
		public enWorklistUserRoleEnum UserRole { get { return m_role; } set { m_role = value; } }
		public SettingsWorkingStyleEnum WorkingStyle { get { return m_workingStyle; } set { m_workingStyle = value; } }
		public string[] DialupProfiles { get { return m_dialupProfiles; } set { m_dialupProfiles = value == null ? new string[0] : value; } }
		public bool PurgeNowVisible { get { return m_bPurgeNowVisible; } set { m_bPurgeNowVisible = value; } }
		public bool DPMConfigLocked { get { return m_bDPMConfigLocked; } set { m_bDPMConfigLocked = value; } }
		public bool FolderConfigLocked { get { return m_bFolderConfigLocked; } set { m_bFolderConfigLocked = value; } }
		public string ActiveAuthorProfileText { get { return m_sActiveAuthorProfileText; } set { m_sActiveAuthorProfileText = value; } }

		/// <summary>Page shown first.</summary>
		public string SelectedTreeNodeKey
		{
			get { return m_sSelectedKey; }
			set { m_sSelectedKey = value; selectKey(value); }
		}

		#endregion

		#region tree

		public void selectFirstTreeNode()
		{
			if (m_tree.Nodes.Count > 0)
				m_tree.SelectedNode = m_tree.Nodes[0];
		}

		public void selectTreeNode(TreeNodeKeysEnum key)
		{
			SelectedTreeNodeKey = key.ToString();
		}

		private void selectKey(string sKey)
		{
			foreach (TreeNode n in m_tree.Nodes)
				if ((string)n.Tag == sKey)
				{
					m_tree.SelectedNode = n;
					return;
				}
		}

		private void showPage(string sKey)
		{
			m_panPage.Controls.Clear();
			Control page;
			if (sKey != null && m_pages.TryGetValue(sKey, out page))
				m_panPage.Controls.Add(page);
			m_sSelectedKey = sKey;
		}

		#endregion

		#region settings access

		private SettingItemBase item(SettingID id)
		{
			return m_sett.getItem(id);
		}

		private string currentValue(SettingID id)
		{
			string s;
			if (m_pending.TryGetValue(id.Name, out s))
				return s;
			return item(id).Value;
		}

		private void setValue(SettingItemBase it)
		{
			UserSettings.UserSettings us = m_sett as UserSettings.UserSettings;
			if (us != null)
				us.setItem(it);
			else
				m_sett.setItem(it);
		}

		#endregion

		#region transfer

		/// <summary>Builds the pages from the settings object.</summary>
		public void transferSettingsToControls()
		{
			string sShown = m_sSelectedKey;	// rebuilding the tree selects another node
			m_tree.Nodes.Clear();
			foreach (Control c in m_pages.Values)
				c.Dispose();
			m_pages.Clear();
			m_valueEditors.Clear();
			m_pending.Clear();
			m_folderRows.Clear();
			m_panPage.Controls.Clear();
			if (m_sett == null)
				return;

			m_authorProfiles = XMLProfileListHelper.fromBase64(item(SettingIDs.Rules_AuthorProfiles).Value);
			m_mailProfiles = XMLProfileListHelper.fromBase64(item(SettingIDs.WL_EMailProfiles).Value);
			m_ftpProfiles = XMLProfileListHelper.fromBase64(item(SettingIDs.WL_FTPProfiles).Value);

			addPage(TreeNodeKeysEnum.FOLDER_ROOT.ToString(), "Folders", buildFolderPage());
			addPage(TreeNodeKeysEnum.PROFILES_ROOT.ToString(), "Author profiles", buildProfilePage());
			addPage(TreeNodeKeysEnum.DELIVERY_ROOT.ToString(), "Delivery", buildDeliveryPage());
			addPage(TreeNodeKeysEnum.DPM_ROOT.ToString(), "Recorder", buildDPMPage());
			addPage(TreeNodeKeysEnum.SPEECHMIKE_ROOT.ToString(), "SpeechMike", buildSpeechMikePage());
			addPage(TreeNodeKeysEnum.SECURITY_ROOT.ToString(), "Security", buildSecurityPage());
			addPage(TreeNodeKeysEnum.UPDATE_ROOT.ToString(), "Updates", buildUpdatePage());

			// one page per group of settings (the part of the name before '_')
			SortedDictionary<string, List<SettingID>> groups = new SortedDictionary<string, List<SettingID>>(StringComparer.Ordinal);
			foreach (SettingID id in SettingIDs.All)
			{
				if (Array.IndexOf(SPECIAL_IDS, id.Name) >= 0 || id.ValueType == SettingValueType.Audio)
					continue;
				int i = id.Name.IndexOf('_');
				string sGroup = i > 0 ? id.Name.Substring(0, i) : id.Name;
				if (!groups.ContainsKey(sGroup))
					groups[sGroup] = new List<SettingID>();
				groups[sGroup].Add(id);
			}
			foreach (KeyValuePair<string, List<SettingID>> kv in groups)
				addPage("GROUP_" + kv.Key, groupCaption(kv.Key), buildValuePage(kv.Key, kv.Value));

			if (sShown != null && m_pages.ContainsKey(sShown))
				selectKey(sShown);
			else
				selectFirstTreeNode();
		}

		/// <summary>Writes the edited values into the settings object.</summary>
		public void transferSettingsFromControls()
		{
			if (m_sett == null)
				return;
			foreach (KeyValuePair<string, Control> kv in m_valueEditors)
			{
				SettingID id = SettingIDs.getByName(kv.Key);
				if (id == null)
					continue;
				SettingItemBase it = item(id);
				if (it.Locked)
					continue;
				string sNew;
				if (kv.Value is CheckBox)
					sNew = ((CheckBox)kv.Value).Checked ? "True" : "False";
				else if (kv.Value is NumericUpDown)
					sNew = ((int)((NumericUpDown)kv.Value).Value).ToString(CultureInfo.InvariantCulture);
				else
					sNew = kv.Value.Text;
				if (sNew != it.Value)
				{
					it.Value = sNew;
					setValue(it);
				}
			}
			setPending(SettingIDs.Rules_AuthorProfiles, XMLProfileListHelper.toBase64(m_authorProfiles));
			setPending(SettingIDs.WL_EMailProfiles, XMLProfileListHelper.toBase64(m_mailProfiles));
			setPending(SettingIDs.WL_FTPProfiles, XMLProfileListHelper.toBase64(m_ftpProfiles));
			foreach (KeyValuePair<string, string> kv in m_pending)
			{
				SettingID id = SettingIDs.getByName(kv.Key);
				if (id == null)
					continue;
				SettingItemBase it = item(id);
				if (it.Value != kv.Value)
				{
					it.Value = kv.Value;
					setValue(it);
				}
			}
			if (!m_bFolderConfigLocked)
				foreach (FolderRow row in m_folderRows)
					row.transferFromControls(m_sett);
		}

		/// <summary>True when every folder entered has a usable path.</summary>
		public bool ValidateNotTransferredFolderSettings()
		{
			foreach (FolderRow row in m_folderRows)
				if (!row.isValid())
				{
					MessageBox.Show(this, "The folder '" + row.Caption + "' has no valid path.", "Settings", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}
			return true;
		}

		private void setPending(SettingID id, string sValue)
		{
			m_pending[id.Name] = sValue == null ? "" : sValue;
		}

		#endregion

		#region page building

		private void addPage(string sKey, string sCaption, Control page)
		{
			page.Dock = DockStyle.Top;
			hookChanges(page);
			m_pages[sKey] = page;
			TreeNode n = new TreeNode(sCaption);
			n.Tag = sKey;
			m_tree.Nodes.Add(n);
		}

		/// <summary>Makes the editors of a built page raise SettingsChanged when their value changes.</summary>
		private void hookChanges(Control parent)
		{
			foreach (Control c in parent.Controls)
			{
				if (c is TextBox) c.TextChanged += onEditorChanged;
				else if (c is CheckBox) ((CheckBox)c).CheckedChanged += onEditorChanged;
				else if (c is ComboBox) ((ComboBox)c).SelectedIndexChanged += onEditorChanged;
				else if (c is NumericUpDown) ((NumericUpDown)c).ValueChanged += onEditorChanged;
				else hookChanges(c);
			}
		}

		private void onEditorChanged(object sender, EventArgs e)
		{
			if (SettingsChanged != null)
				SettingsChanged(this, EventArgs.Empty);
		}

		private static string groupCaption(string sGroup)
		{
			switch (sGroup)
			{
				case "WL": return "General";
				case "Dict": return "Dictation";
				case "DPM": return "Recorder download";
				case "PR": return "Player";
				case "ManDel": return "Manual delivery";
				case "Del": return "Delivery options";
				case "Notif": return "Notification";
				case "UPD": return "Update options";
				case "AutoConv": return "Conversion";
				case "Encr": return "Encryption";
				case "FootC": return "Foot control";
				case "SpeechM": return "SpeechMike options";
				case "NewDict": return "New dictation";
				case "List": return "Dictation list";
				case "Rules": return "Rules";
				default: return sGroup;
			}
		}

		/// <summary>A page stacking rows from top to bottom.</summary>
		private class PageBuilder
		{
			internal Panel Page = new Panel();
			private int m_y = 4;

			internal PageBuilder(string sTitle)
			{
				Page.Width = 480;
				Label lbl = new Label();
				lbl.Text = sTitle;
				lbl.Font = new Font(lbl.Font, FontStyle.Bold);
				lbl.Location = new Point(0, m_y);
				lbl.Size = new Size(460, 20);
				Page.Controls.Add(lbl);
				m_y += 28;
			}

			internal void add(Control c, int iHeight)
			{
				c.Location = new Point(c.Location.X, m_y);
				Page.Controls.Add(c);
				m_y += iHeight;
				Page.Height = m_y + 8;
			}

			internal void addLabeled(string sCaption, Control c)
			{
				Label lbl = new Label();
				lbl.Text = sCaption;
				lbl.Location = new Point(0, m_y + 3);
				lbl.Size = new Size(230, 20);
				Page.Controls.Add(lbl);
				c.Location = new Point(235, m_y);
				add(c, 28);
			}

			internal Button addButton(string sText, EventHandler onClick)
			{
				Button b = new Button();
				b.Text = sText;
				b.Size = new Size(260, 26);
				b.Click += onClick;
				add(b, 32);
				return b;
			}
		}

		private Control buildValuePage(string sGroup, List<SettingID> ids)
		{
			PageBuilder pb = new PageBuilder(groupCaption(sGroup));
			foreach (SettingID id in ids)
			{
				SettingItemBase it = item(id);
				Control editor;
				switch (id.ValueType)
				{
					case SettingValueType.Bool:
						CheckBox cb = new CheckBox();
						cb.Text = id.Name;
						cb.Size = new Size(460, 22);
						cb.Checked = ((BoolSettingItem)SettingItemBase.create(id, it.Value, false)).BoolValue;
						cb.Enabled = !it.Locked;
						pb.add(cb, 26);
						editor = cb;
						break;
					case SettingValueType.Int:
						NumericUpDown nud = new NumericUpDown();
						nud.Minimum = int.MinValue;
						nud.Maximum = int.MaxValue;
						nud.Width = 120;
						nud.Value = ((IntSettingItem)SettingItemBase.create(id, it.Value, false)).IntValue;
						nud.Enabled = !it.Locked;
						pb.addLabeled(id.Name, nud);
						editor = nud;
						break;
					default:
						TextBox tb = new TextBox();
						tb.Width = 230;
						tb.Text = it.Value;
						tb.ReadOnly = it.Locked;
						pb.addLabeled(id.Name, tb);
						editor = tb;
						break;
				}
				m_valueEditors[id.Name] = editor;
			}

			if (sGroup == "Dict")
			{
				pb.addButton("File name from dictation properties...", delegate
				{
					EditRenameByDictationPropertiesEventArgs e = new EditRenameByDictationPropertiesEventArgs(
						editorText(SettingIDs.Dict_RenameNewDictFilenameDictPropIDs), true, editorText(SettingIDs.Dict_RenameNewDictFilenameSeparator));
					if (EditRenameByDictationProperties != null)
						EditRenameByDictationProperties(e);
					if (!e.Cancel)
					{
						setEditorText(SettingIDs.Dict_RenameNewDictFilenameDictPropIDs, e.DictPropIDs);
						setEditorText(SettingIDs.Dict_RenameNewDictFilenameSeparator, e.Separator);
					}
				});
				pb.addButton("Visible dictation properties...", delegate
				{
					if (EditDictationPropertiesVisibilityAndOrder != null)
						EditDictationPropertiesVisibilityAndOrder(new EditDictationPropertiesVisibilityAndOrderEventArgs());
				});
			}
			else if (sGroup == "PR")
				addRequestButton(pb, "User labels...", SettingIDs.PR_UserLabelIDs, delegate(RequestDictationPropertiesEventArgs e) { if (EditPlayRecUserLabels != null) EditPlayRecUserLabels(e); });
			else if (sGroup == "Rules")
				addRequestButton(pb, "Subfolders of finished dictations...", SettingIDs.Rules_CreateFinishSubfolderByDictPropertyIDs, delegate(RequestDictationPropertiesEventArgs e) { if (EditCreateFinishedSubfolderPropertiesIDs != null) EditCreateFinishedSubfolderPropertiesIDs(e); });
			else if (sGroup == "BarCode")
				addRequestButton(pb, "Barcode target properties...", SettingIDs.BarCode_ScanToPropertyIDs, delegate(RequestDictationPropertiesEventArgs e) { if (EditBarcodeTargetPropertiesIDs != null) EditBarcodeTargetPropertiesIDs(e); });
			else if (sGroup == "WL" && m_bPurgeNowVisible)
				pb.addButton("Purge now", delegate
				{
					NumericUpDown nud = m_valueEditors[SettingIDs.WL_PurgingDays.Name] as NumericUpDown;
					if (PurgeNowButtonClicked != null)
						PurgeNowButtonClicked(nud == null ? 0 : (int)nud.Value);
				});
			else if (sGroup == "ManDel")
				pb.addButton("Mail contents...", delegate { editMailContents(SettingIDs.ManDel_ActiveMailProfileID, SettingIDs.ManDel_MailContentsXML, SettingIDs.ManDel_AlwaysDisplayMailDialog); });
			return pb.Page;
		}

		private delegate void RequestHandler(RequestDictationPropertiesEventArgs e);

		private void addRequestButton(PageBuilder pb, string sText, SettingID id, RequestHandler handler)
		{
			pb.addButton(sText, delegate
			{
				RequestDictationPropertiesEventArgs e = new RequestDictationPropertiesEventArgs(editorText(id));
				handler(e);
				if (!e.Cancel)
					setEditorText(id, e.DictPropIDs);
			});
		}

		private string editorText(SettingID id)
		{
			Control c;
			if (m_valueEditors.TryGetValue(id.Name, out c))
				return c.Text;
			return currentValue(id);
		}

		private void setEditorText(SettingID id, string sValue)
		{
			Control c;
			if (m_valueEditors.TryGetValue(id.Name, out c))
				c.Text = sValue;
			else
				setPending(id, sValue);
		}

		private void editMailContents(SettingID activeProfileID, SettingID contentsID, SettingID alwaysDisplayID)
		{
			string sProfile = editorText(activeProfileID);
			DeliveryProfileBase prof = m_mailProfiles[sProfile];
			CheckBox cbAlways = null;
			Control c;
			if (m_valueEditors.TryGetValue(alwaysDisplayID.Name, out c))
				cbAlways = c as CheckBox;
			EditEmailContentsEventArgs e = new EditEmailContentsEventArgs(prof, sProfile, false, editorText(contentsID), cbAlways != null && cbAlways.Checked);
			if (EditEmailContents != null)
				EditEmailContents(e);
			if (!e.Cancel)
			{
				setEditorText(contentsID, e.MailContentsXML);
				if (cbAlways != null)
					cbAlways.Checked = e.AlwaysDisplayMailDialog;
			}
		}

		#endregion

		#region folder page

		/// <summary>The editors of one folder.</summary>
		private class FolderRow
		{
			private FolderItem m_item;
			private TextBox m_txtName = new TextBox();
			private TextBox m_txtPath = new TextBox();
			private CheckBox m_cbVisible = new CheckBox();

			internal FolderRow(FolderItem fi, bool bLocked, PageBuilder pb)
			{
				m_item = fi;
				Panel p = new Panel();
				p.Size = new Size(470, 28);
				m_txtName.Text = fi.DisplayName;
				m_txtName.Location = new Point(0, 2);
				m_txtName.Width = 140;
				m_txtPath.Text = fi.Path;
				m_txtPath.Location = new Point(145, 2);
				m_txtPath.Width = 250;
				m_cbVisible.Text = "Visible";
				m_cbVisible.Checked = fi.Visible;
				m_cbVisible.Location = new Point(400, 2);
				m_cbVisible.Width = 70;
				bool bEnabled = !bLocked && !fi.LockedForCurrentUser;
				m_txtName.ReadOnly = m_txtPath.ReadOnly = !bEnabled;
				m_cbVisible.Enabled = bEnabled;
				if (fi.Type == FolderType.DPM_FOLDER)
					m_txtPath.ReadOnly = true;
				p.Controls.AddRange(new Control[] { m_txtName, m_txtPath, m_cbVisible });
				pb.add(p, 30);
			}

			internal string Caption { get { return m_txtName.Text; } }

			internal bool isValid()
			{
				if (m_item.Type == FolderType.DPM_FOLDER || m_item.Type == FolderType.VIRTUAL_FOLDER)
					return true;
				string s = m_txtPath.Text.Trim();
				return s != "" && s.IndexOfAny(System.IO.Path.GetInvalidPathChars()) < 0;
			}

			internal void transferFromControls(SettingsBase sett)
			{
				if (m_item.DisplayName == m_txtName.Text && m_item.Path == m_txtPath.Text && m_item.Visible == m_cbVisible.Checked)
					return;
				m_item.DisplayName = m_txtName.Text;
				m_item.Path = m_txtPath.Text;
				m_item.Visible = m_cbVisible.Checked;
				sett.setFolderItem(m_item);
			}
		}

		private Control buildFolderPage()
		{
			PageBuilder pb = new PageBuilder("Folders (name, path, visible)");
			foreach (FolderItem fi in m_sett.getFolderItems())
				m_folderRows.Add(new FolderRow(fi, m_bFolderConfigLocked, pb));
			return pb.Page;
		}

		#endregion

		#region profile pages

		private Control buildProfilePage()
		{
			PageBuilder pb = new PageBuilder(m_sActiveAuthorProfileText);
			ComboBox cboActive = new ComboBox();
			cboActive.DropDownStyle = ComboBoxStyle.DropDownList;
			cboActive.Width = 230;
			pb.addLabeled(m_sActiveAuthorProfileText, cboActive);
			ListBox lst = new ListBox();
			lst.Size = new Size(460, 120);
			pb.add(lst, 126);
			TextBox txtPrefix = new TextBox();
			txtPrefix.Width = 120;
			pb.addLabeled("File name prefix", txtPrefix);
			NumericUpDown nudWidth = new NumericUpDown();
			nudWidth.Minimum = 1;
			nudWidth.Maximum = 10;
			nudWidth.Width = 60;
			pb.addLabeled("Counter digits", nudWidth);

			MethodInvoker refill = delegate
			{
				string sActive = currentValue(SettingIDs.Rules_ActiveAuthorProfileName);
				lst.Items.Clear();
				cboActive.Items.Clear();
				foreach (AuthorProfile ap in m_authorProfiles)
				{
					lst.Items.Add(ap);
					cboActive.Items.Add(ap.AuthorName);
				}
				int i = cboActive.Items.IndexOf(sActive);
				if (i >= 0)
					cboActive.SelectedIndex = i;
			};
			refill();
			cboActive.SelectedIndexChanged += delegate
			{
				if (cboActive.SelectedItem != null)
					setPending(SettingIDs.Rules_ActiveAuthorProfileName, (string)cboActive.SelectedItem);
			};
			lst.SelectedIndexChanged += delegate
			{
				AuthorProfile ap = lst.SelectedItem as AuthorProfile;
				txtPrefix.Enabled = nudWidth.Enabled = ap != null;
				if (ap == null)
					return;
				txtPrefix.Text = ap.FileNamePrefix;
				nudWidth.Value = Math.Max(1, Math.Min(10, ap.FileCounterWidth));
			};
			txtPrefix.TextChanged += delegate { AuthorProfile ap = lst.SelectedItem as AuthorProfile; if (ap != null) ap.FileNamePrefix = txtPrefix.Text; };
			nudWidth.ValueChanged += delegate { AuthorProfile ap = lst.SelectedItem as AuthorProfile; if (ap != null) ap.FileCounterWidth = (int)nudWidth.Value; };

			pb.addButton("Add author...", delegate
			{
				using (FrmTextInput dlg = new FrmTextInput())
				{
					dlg.Text = "New author profile";
					dlg.Prompt = "Author name:";
					if (dlg.ShowDialog(FindForm()) != DialogResult.OK || dlg.TextInput.Trim() == "")
						return;
					if (m_authorProfiles.Exists(dlg.TextInput.Trim()))
						return;
					m_authorProfiles.Add(new AuthorProfile(dlg.TextInput.Trim()));
					refill();
				}
			});
			pb.addButton("Remove author", delegate
			{
				AuthorProfile ap = lst.SelectedItem as AuthorProfile;
				if (ap == null)
					return;
				m_authorProfiles.Remove(ap);
				refill();
			});
			pb.addButton("Default dictation properties...", delegate
			{
				AuthorProfile ap = lst.SelectedItem as AuthorProfile;
				if (ap == null)
					return;
				EditUserDefaultDictationPropertiesEventArgs e = new EditUserDefaultDictationPropertiesEventArgs(ap.AuthorName, ap.DefaultDictationProperties);
				if (EditUserDefaultDictationProperties != null)
					EditUserDefaultDictationProperties(e);
				if (!e.Cancel)
					ap.DefaultDictationProperties = e.Base64String;
			});
			pb.addButton("Author password...", delegate
			{
				AuthorProfile ap = lst.SelectedItem as AuthorProfile;
				if (ap == null)
					return;
				using (FrmPwdDlg dlg = new FrmPwdDlg())
				{
					dlg.Text = "Password of " + ap.AuthorName;
					if (dlg.ShowDialog(FindForm()) == DialogResult.OK)
						ap.Password = FrmPwdDlg.EncryptionObject.EncryptString(dlg.NewPassword1Plain);
				}
			});
			return pb.Page;
		}

		private Control buildDeliveryPage()
		{
			PageBuilder pb = new PageBuilder("Delivery profiles");
			ListBox lst = new ListBox();
			lst.Size = new Size(460, 140);
			pb.add(lst, 146);
			MethodInvoker refill = delegate
			{
				lst.Items.Clear();
				foreach (DeliveryProfileBase p in m_mailProfiles)
					lst.Items.Add(new ProfileEntry(p, "Mail"));
				foreach (DeliveryProfileBase p in m_ftpProfiles)
					lst.Items.Add(new ProfileEntry(p, "FTP"));
			};
			refill();
			string[] kinds = { "SMTP", "MAPI", "FTP" };
			foreach (string sKind in kinds)
			{
				string sThisKind = sKind;
				pb.addButton("Add " + sKind + " profile...", delegate
				{
					using (FrmTextInput dlg = new FrmTextInput())
					{
						dlg.Text = "New " + sThisKind + " profile";
						dlg.Prompt = "Profile name:";
						if (dlg.ShowDialog(FindForm()) != DialogResult.OK || dlg.TextInput.Trim() == "")
							return;
						ProfileCollection coll = sThisKind == "FTP" ? m_ftpProfiles : m_mailProfiles;
						if (coll.Exists(dlg.TextInput.Trim()))
							return;
						DeliveryProfileBase prof = XMLProfileListHelper.createProfile(sThisKind, dlg.TextInput.Trim());
						EditProfileEventArgs e = new EditProfileEventArgs(prof);
						if (EditDeliveryProfile != null)
							EditDeliveryProfile(e);
						if (e.Cancel)
							return;
						coll.Add(prof);
						refill();
						onEditorChanged(this, EventArgs.Empty);
					}
				});
			}
			pb.addButton("Edit profile...", delegate
			{
				ProfileEntry pe = lst.SelectedItem as ProfileEntry;
				if (pe == null)
					return;
				EditProfileEventArgs e = new EditProfileEventArgs(pe.Profile);
				if (EditDeliveryProfile != null)
					EditDeliveryProfile(e);
				if (!e.Cancel)
					onEditorChanged(this, EventArgs.Empty);
			});
			pb.addButton("Remove profile", delegate
			{
				ProfileEntry pe = lst.SelectedItem as ProfileEntry;
				if (pe == null)
					return;
				m_mailProfiles.Remove(pe.Profile);
				m_ftpProfiles.Remove(pe.Profile);
				refill();
				onEditorChanged(this, EventArgs.Empty);
			});
			pb.addButton("Mail contents of finished dictations...", delegate
			{
				editMailContents(SettingIDs.Dict_ActiveMailProfileIDWhenDictFinished, SettingIDs.Dict_MailContentsXMLWhenDictFinished, SettingIDs.Dict_AlwaysDisplayMailDialogWhenDictFinished);
			});
			return pb.Page;
		}

		private class ProfileEntry
		{
			internal DeliveryProfileBase Profile;
			private string m_sKind;
			internal ProfileEntry(DeliveryProfileBase p, string sKind) { Profile = p; m_sKind = sKind; }
			public override string ToString() { return Profile.Name + " (" + m_sKind + ")"; }
		}

		#endregion

		#region action pages

		private void raiseDPM(DPMRelatedConfigurationTypeEnum type, DPMAdvancedSettingsPage page, bool bNeedDevice)
		{
			if (DPMRelatedConfiguration != null)
				DPMRelatedConfiguration(new DPMRelatedConfigurationEventArgs(type, page, bNeedDevice));
		}

		private Control buildDPMPage()
		{
			PageBuilder pb = new PageBuilder("Recorder (DPM)");
			List<Button> buttons = new List<Button>();
			buttons.Add(pb.addButton("Configuration wizard...", delegate { raiseDPM(DPMRelatedConfigurationTypeEnum.ConfigWizardRequest, DPMAdvancedSettingsPage.None, false); }));
			buttons.Add(pb.addButton("Advanced settings...", delegate { raiseDPM(DPMRelatedConfigurationTypeEnum.AdvancedSettingsRequest, DPMAdvancedSettingsPage.Common, false); }));
			buttons.Add(pb.addButton("Download configuration...", delegate { raiseDPM(DPMRelatedConfigurationTypeEnum.AdvancedSettingsRequest, DPMAdvancedSettingsPage.DownloadConfiguration, true); }));
			buttons.Add(pb.addButton("Read settings from recorder", delegate { raiseDPM(DPMRelatedConfigurationTypeEnum.DownloadSettingsFromDevice, DPMAdvancedSettingsPage.None, true); }));
			buttons.Add(pb.addButton("Write settings to recorder", delegate { raiseDPM(DPMRelatedConfigurationTypeEnum.UploadSettingsToDevice, DPMAdvancedSettingsPage.None, true); }));
			buttons.Add(pb.addButton("Import settings...", delegate { raiseDPM(DPMRelatedConfigurationTypeEnum.ImportDPMConfig, DPMAdvancedSettingsPage.None, false); }));
			buttons.Add(pb.addButton("Export settings...", delegate { raiseDPM(DPMRelatedConfigurationTypeEnum.ExportDPMConfig, DPMAdvancedSettingsPage.None, false); }));
			buttons.Add(pb.addButton("Change PIN code...", delegate { if (ConfigureDPMPinCodeButtonClicked != null) ConfigureDPMPinCodeButtonClicked(this, EventArgs.Empty); }));
			buttons.Add(pb.addButton("Set PUK code...", delegate { if (ConfigureDPMPukCodeButtonClicked != null) ConfigureDPMPukCodeButtonClicked(this, EventArgs.Empty); }));
			foreach (Button b in buttons)
				b.Enabled = !m_bDPMConfigLocked;
			return pb.Page;
		}

		private Control buildSpeechMikePage()
		{
			PageBuilder pb = new PageBuilder("SpeechMike");
			pb.addButton("Configuration wizard...", delegate
			{
				if (SpeechMikeRelatedConfiguration != null)
					SpeechMikeRelatedConfiguration(new SpeechMikeRelatedConfigurationEventArgs(SpeechMikeRelatedConfigurationTypeEnum.ShowConfigWizard));
			});
			pb.addButton("Reset device", delegate
			{
				if (SpeechMikeRelatedConfiguration != null)
					SpeechMikeRelatedConfiguration(new SpeechMikeRelatedConfigurationEventArgs(SpeechMikeRelatedConfigurationTypeEnum.ResetDevice));
			});
			return pb.Page;
		}

		private Control buildSecurityPage()
		{
			PageBuilder pb = new PageBuilder("Security");
			pb.addButton("Master password...", delegate
			{
				using (FrmPwdDlg dlg = new FrmPwdDlg())
				{
					dlg.Text = "Master password";
					if (dlg.ShowDialog(FindForm()) != DialogResult.OK)
						return;
					string sPlain = dlg.NewPassword1Plain;
					string sEncrypted = FrmPwdDlg.EncryptionObject.EncryptString(sPlain);
					setPending(SettingIDs.Encr_MasterPassword, sEncrypted);
					AuthorProfile active = m_authorProfiles[currentValue(SettingIDs.Rules_ActiveAuthorProfileName)] as AuthorProfile;
					if (MasterPasswordChanged != null)
						MasterPasswordChanged(active, sEncrypted);
				}
			});
			return pb.Page;
		}

		private Control buildUpdatePage()
		{
			PageBuilder pb = new PageBuilder("Software updates");
			pb.addButton("Check for program update now", delegate { if (CheckSpeechExecUpdateNowButtonClicked != null) CheckSpeechExecUpdateNowButtonClicked(this, EventArgs.Empty); });
			pb.addButton("Check for recorder firmware now", delegate { if (CheckDPMUpdateNowButtonClicked != null) CheckDPMUpdateNowButtonClicked(this, EventArgs.Empty); });
			return pb.Page;
		}

		#endregion
	}
}
