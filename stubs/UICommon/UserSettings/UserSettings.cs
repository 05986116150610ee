// Stand-in for the UICommon user-settings library (UICommon.UserSettings.UserSettings), written from
// this program's calls: the user's settings file (values, folders, hot keys) on top of the Common
// settings store.
using System;
using System.Collections.Generic;
using System.IO;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems;
using Zentevik.GALNENIA.SpeechExec.Shared;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.UserSettings
{
	/// <summary>
	/// The settings of one user, for one role. A file holds the folders of both roles; an object
	/// reads those of its role (and the shared ones) and keeps those of the other role when it
	/// writes the file back. An object made without defaults and never read from a file only
	/// changes the values set on it when it is saved into an existing file.
	/// </summary>
	public class UserSettings : SettingsBase
	{
		#region members

		private enWorklistUserRoleEnum m_role;
		private bool m_bContentLoaded;
		private List<SettingItemBase> m_explicitItems = new List<SettingItemBase>();

		#endregion

		#region construction

		public UserSettings(bool bInitWithDefaults, enWorklistUserRoleEnum role, bool bSADDefaults)
			: base(SettingsType.UserSettings)
		{
			m_role = role;
			if (bInitWithDefaults)
			{
				initWithSystemDefaults(RoleNormalized);
				m_bContentLoaded = true;
			}
		}

		public UserSettings(bool bInitWithDefaults, enWorklistUserRoleEnum role, bool bSADDefaults, bool bIsInTranscribe)
			: this(bInitWithDefaults, role, bSADDefaults)
		{
		}

		private enWorklistUserRoleEnum RoleNormalized
		{
			get { return m_role == enWorklistUserRoleEnum.Transcriptionist ? enWorklistUserRoleEnum.Transcriptionist : enWorklistUserRoleEnum.Author; }
		}

		/// <summary>File name of the settings of the user logged on: "&lt;user name&gt;.xml".</summary>
		public static string CurrentUserFileName
		{
			get { return Environment.UserName.ToLowerInvariant() + ".xml"; }
		}

		/// <summary>Writes a new settings file with the system defaults and the folders of both roles.</summary>
		public static void createNewWithSystemDefaults(string sFile, bool bSADDefaults)
		{
			UserSettings sett = new UserSettings(true, enWorklistUserRoleEnum.Author, bSADDefaults);
			SysSettings trans = SysSettings.loadSystemDefaults(enWorklistUserRoleEnum.Transcriptionist);
			foreach (FolderItem fi in trans.getFolderItems())
				if (sett.getFolderItem(fi.ID) == null)
					sett.setFolderItem(fi);
			sett.writeFile(sFile);
		}

		#endregion

		#region file

		/// <summary>Reads the settings of this object's role from the file.</summary>
		public override void initFromFile(string sFile)
		{
			initFromFile(sFile, true);
		}

		/// <summary>Reads the settings of this object's role from the file.</summary>
		public void initFromFile(string sFile, bool bValidate)
		{
			if (bValidate && !SettingsValidator.validateFile(sFile))
				throw new InvalidDataException("The settings file '" + sFile + "' is not valid.");
			base.initFromFile(sFile, (int)RoleNormalized);
			m_bContentLoaded = true;
			m_explicitItems.Clear();
			// a file without folders for this role gets the default ones
			if (getFolderItems().Length == 0)
			{
				SysSettings sys = SysSettings.loadSystemDefaults(RoleNormalized);
				foreach (FolderItem fi in sys.getFolderItems())
					setFolderItem(fi);
			}
		}

		/// <summary>Writes the settings into the file they were read from.</summary>
		public override void saveToFile()
		{
			saveToFile(FileName);
		}

		/// <summary>Writes the settings into the given file (see the class remarks).</summary>
		public override void saveToFile(string sFile)
		{
			if (!m_bContentLoaded && File.Exists(sFile))
			{
				// only the values set on this object change in the existing file
				UserSettings existing = new UserSettings(false, m_role, false);
				existing.loadAllRoles(sFile);
				foreach (SettingItemBase item in m_explicitItems)
					existing.setItemBase(item);
				existing.writeFile(sFile);
				FileName = sFile;
				return;
			}
			// the folders of the other role in the file are kept
			List<string> addedIDs = new List<string>();
			if (File.Exists(sFile) && SettingsValidator.validateFile(sFile))
			{
				UserSettings existing = new UserSettings(false, m_role, false);
				existing.loadAllRoles(sFile);
				foreach (FolderItem fi in existing.getFolderItems())
				{
					if (fi.Role >= 0 && fi.Role != (int)RoleNormalized && getFolderItem(fi.ID) == null)
					{
						setFolderItem(fi);
						addedIDs.Add(fi.ID);
					}
				}
			}
			try
			{
				writeFile(sFile);
			}
			finally
			{
				foreach (string sID in addedIDs)
					removeFolderItem(sID);
			}
		}

		private void loadAllRoles(string sFile)
		{
			base.initFromFile(sFile, -1);
			m_bContentLoaded = true;
		}

		private void writeFile(string sFile)
		{
			base.saveToFile(sFile);
		}

		#endregion

		#region values

		/// <summary>Sets a value (remembered for a merge into an existing file).</summary>
		public new void setItem(SettingItemBase item)
		{
			setItemBase(item);
			if (item != null)
				m_explicitItems.Add((SettingItemBase)item.Clone());
		}

		/// <summary>Sets a value given as text for the given role.</summary>
		public new void setItem(SettingID id, string sValue, int iRole)
		{
			SettingItemBase item = getItem(id);
			item.Value = sValue;
			setItem(item);
		}

		private void setItemBase(SettingItemBase item)
		{
			base.setItem(item);
		}

		#endregion
	}
}
