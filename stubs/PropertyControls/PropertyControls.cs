// Stand-in for the PropertyControls library, written from this program's calls: the event of the
// property list dialog and the checks of edited properties.
using System;
using System.ComponentModel;
using System.IO;
using Zentevik.GALNENIA.SpeechExec.Common.Property;
using Zentevik.GALNENIA.SpeechExec.Shared;

namespace Zentevik.GALNENIA.SpeechExec.PropertyControls
{
	/// <summary>Layout of a property list.</summary>
	public enum AdvPropCtlViewStyleEnum
	{
		PropertyGrid,
		advpropctlvsCategorizedAlphabetical
	}

	/// <summary>OK of a property list: the edited properties; Cancel keeps the dialog open.</summary>
	public class PropertyListCancelEventArgs : CancelEventArgs
	{
		private PropertyColl m_props;

		public PropertyListCancelEventArgs(PropertyColl props)
		{
			m_props = props;
		}

		public PropertyColl Properties { get { return m_props; } }
	}

	/// <summary>Delegate of the property list's OK event.</summary>
	public delegate void PropertyListCancelEventHandler(PropertyListCancelEventArgs e);
}

namespace Zentevik.GALNENIA.SpeechExec.PropertyControls.Classes
{
	/// <summary>Checks of edited properties.</summary>
	public static class PropertyControlHelperFunctions
	{
		/// <summary>True when every required property has a value.</summary>
		public static bool validateAllRequiredAttributes(PropertyColl props)
		{
			if (props == null)
				return true;
			foreach (Property p in props)
				if (p.Required && (p.Value == null || p.Value.Trim() == ""))
					return false;
			return true;
		}

		/// <summary>
		/// True when every editable folder property names a folder that exists or can be created
		/// (created when bCreateMissing is set). Folder properties are those of type STRINGDIR and
		/// those whose ID names a path.
		/// </summary>
		public static bool validateDirectoryAndFileAttributes(PropertyColl props, bool bCreateMissing)
		{
			if (props == null)
				return true;
			foreach (Property p in props)
			{
				bool bDir = p.Type == enBasicTypes.STRINGDIR || p.UniqueID.IndexOf("PATH", StringComparison.OrdinalIgnoreCase) >= 0;
				if (!bDir || !p.Editable)
					continue;
				string sPath = p.Value == null ? "" : p.Value.Trim();
				if (sPath == "")
					continue;
				try
				{
					if (sPath.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
						return false;
					string sFull = Path.GetFullPath(sPath);
					if (File.Exists(sFull))
						return false;
					if (!Directory.Exists(sFull) && bCreateMissing)
						Directory.CreateDirectory(sFull);
				}
				catch
				{
					return false;
				}
			}
			return true;
		}
	}
}
