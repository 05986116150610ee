/*
 * Holds the default dictation property values of the active author profile and applies them to
 * dictations. A single instance, created by initialize and reached through I, keeps a table of
 * defaults keyed by property ID, limited to a fixed list of allowed IDs plus the custom property
 * IDs. The table is cached per active author profile name and reloaded from that profile's
 * Base64-encoded dictation XML when the name changes. Every read or edit goes through a temporary
 * XML file: the Base64 text is decoded into it, dictation property objects read or change it, and
 * the file is encoded back to Base64.
 */
using System;
using System.Text;
using System.IO;
using System.Collections;
using System.Collections.Specialized;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Shared;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls.SettingsClasses;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Helpers
{
  internal sealed class UserDefaultPropertiesHelper
  {
    string m_currentAuthorName = "";
    /// <summary>
    /// IDs that are loaded, applied and offered in the edit dialog; their order is the order in
    /// which defaults are applied.
    /// </summary>
    StringCollection m_collAllowedDictPropIDs = new StringCollection();
    /// <summary>
    /// Property ID to default value; only allowed IDs with a non-null value are stored.
    /// </summary>
    Hashtable m_hshDefaultValues = new Hashtable(15);
    bool m_bApplyBuiltInDefaults = false;
    
    private UserDefaultPropertiesHelper()
    {
      m_collAllowedDictPropIDs.Add("Priority");
      m_collAllowedDictPropIDs.Add("Author");
      m_collAllowedDictPropIDs.Add("Transcriptionist");
      m_collAllowedDictPropIDs.Add("Worktype");
      m_collAllowedDictPropIDs.Add("Title");
      m_collAllowedDictPropIDs.Add("Keyword");
      m_collAllowedDictPropIDs.Add("Comments");
      m_collAllowedDictPropIDs.Add("DPMKeywordContent5");
      m_collAllowedDictPropIDs.Add("DPMBarcode");
      m_collAllowedDictPropIDs.Add("DPMLabel1");
      m_collAllowedDictPropIDs.Add("DPMLabel2");
      m_collAllowedDictPropIDs.Add("NotificationAskForAttachments");
      m_collAllowedDictPropIDs.Add("NotificationReplyToAddresses");
      m_collAllowedDictPropIDs.Add("SendNotifications");
      // Custom property IDs come after the fixed ones.
      m_collAllowedDictPropIDs.AddRange(DictContWrapper.CustomPropertyIdentifiers);
      loadDefaultPropertiesIfNeeded();
    }

    /// <summary>
    /// Replaces any previous instance. With built-in defaults on and the user in the author role, a
    /// missing or blank Author default is then filled in.
    /// </summary>
    internal static void initialize(bool bApplyBuiltInDefaults)
    {
      deinitialize();
      m_I = new UserDefaultPropertiesHelper();
      m_I.m_bApplyBuiltInDefaults = bApplyBuiltInDefaults;
      if (bApplyBuiltInDefaults && RoleInfo.IsAuthor)
      {
        m_I.applyDefaultDictPropertiesForAuthorInHashTable();
      }
    }

    internal static void deinitialize()
    {
      m_I = null;
    }

    internal static UserDefaultPropertiesHelper I { get { return m_I; } }

    /// <summary>
    /// Reads the whole file as text and encodes it as UTF-16 (Encoding.Unicode) bytes in Base64;
    /// createTempFileForDefaultProperties decodes with the same encoding, so the two must change
    /// together.
    /// </summary>
    internal static string getBase64StringOfDictationXML(string sFileName)
    {
      StreamReader SR = new StreamReader(sFileName);
      string sContents = "";

      try
      {
        sContents = SR.ReadToEnd();
      }
      finally
      {
        try
        {
          SR.Close();
        }
        catch
        {}
      }

      return Convert.ToBase64String(Encoding.Unicode.GetBytes(sContents));
    }

    internal string createTempFileForDefaultProperties(string sBase64XML)
    {
      return createTempFileForDefaultProperties(sBase64XML, "");
    }

    /// <summary>
    /// Returns the path of a new temporary .xml file that the caller must delete. Empty Base64
    /// gives a fresh dictation XML file; otherwise the decoded text is written to it.
    /// </summary>
    internal string createTempFileForDefaultProperties(string sBase64XML, string authorProfileName)
    {
      string sFileName = Common.Utility.DirectoryHelper.getTemporaryFileNameWithPath() + ".xml";

      if (sBase64XML == "")
      {
        DictContWrapper.DictFileMan.CreateXMLFile(sFileName);
        IDictationProperty dp = DictContWrapper.getDictationPropertyObject(sFileName);
        // Applies only with built-in defaults on, a profile name given and the author role; an
        // Author already present in the new file is kept.
        if (m_bApplyBuiltInDefaults && authorProfileName != "" && RoleInfo.IsAuthor && dp != null)
        {
          string sAuthorID = dp.Author;
          if (sAuthorID == null || sAuthorID.Trim() == "")
          {
            dp.Author = authorProfileName;
          }
        }
        dp.SaveDictationProperties(enPropertySaveMode.dpsmAllPropertiesAlways);
      }
      else
      {
        StreamWriter SW = new StreamWriter(sFileName);
        try
        {
          SW.Write(Encoding.Unicode.GetString(Convert.FromBase64String(sBase64XML)));
          SW.Flush();
        }
        finally
        {
          try
          {
            SW.Close();
          }
          catch
          {
          }
        }
      }
      
      return sFileName;
    }

    /// <summary>
    /// Decodes the profile's defaults into a temp file and opens the shared dictation property
    /// dialog limited to dictation properties and the allowed IDs. On OK the saved file is encoded
    /// back into e.Base64String; on cancel e.Cancel is true and e.Base64String is left as it was.
    /// </summary>
    internal void OnEditUserDefaultDictationProperties(EditUserDefaultDictationPropertiesEventArgs e)
    {
      string sTempFileName = "";
      try
      {
        sTempFileName = createTempFileForDefaultProperties(e.Base64String, e.AuthorProfileName);

        DictContWrapper.DictPropUI.Role = RoleInfo.UserRole;
        DictContWrapper.DictPropUI.DisplayDictPropsOnly = true;
        DictContWrapper.DictPropUI.AllowedDictPropIDs = m_collAllowedDictPropIDs;
        DictContWrapper.DictPropUI.PrepareDialogBox(sTempFileName, true);
        DictContWrapper.DictPropUI.DisplayFileNameInTitle = false;
        DictContWrapper.DictPropUI.EnableCopyToClipboard = false;
        DictContWrapper.DictPropUI.EnableEditVisibility = false;
        DictContWrapper.DictPropUI.ShowDialogBox(FormManager.I.TopMostForm);
        e.Cancel = DictContWrapper.DictPropUI.DialogCanceled;
        if (!e.Cancel)
        {
          DictContWrapper.DictPropUI.SaveDictationProperties(enPropertySaveMode.dpsmAllPropertiesAlways);
          e.Base64String = getBase64StringOfDictationXML(sTempFileName);

          // After saving, the in-memory defaults are reloaded from the edited file when it belongs
          // to the current author, so new recordings get the changes straight away.
          if (Common.Utility.StringHelper.compare(e.AuthorProfileName, m_currentAuthorName, true))
          {
            fillDefaultPropertiesFromFile(sTempFileName);
          }
        }
      }
      finally
      {
        // The dialog object is shared through DictContWrapper, so these restrictions are lifted
        // even after an exception, keeping them out of its other uses; the temp file is removed as
        // well.
        DictContWrapper.DictPropUI.AllowedDictPropIDs = null;
        DictContWrapper.DictPropUI.DisplayDictPropsOnly = false;

        Common.Utility.DirectoryHelper.deleteFileSafe(sTempFileName);
      }
    }

    internal void applyDefaultsToDictation(IDictationProperty dict)
    {
      applyDefaultsToDictation(dict, false);
    }

    /// <summary>
    /// Reloads the table first if the active author profile changed; with no defaults nothing is
    /// touched.
    /// </summary>
    internal void applyDefaultsToDictation(IDictationProperty dict, bool bForceOverwrite)
    {
      loadDefaultPropertiesIfNeeded();
      if (m_hshDefaultValues == null || m_hshDefaultValues.Count == 0)
      {
        return;
      }

      object sDefaultValue = null, sDictValue = null;

      foreach (string sID in m_collAllowedDictPropIDs)
      {
        sDefaultValue = m_hshDefaultValues[sID];
        if (sDefaultValue != null)
        {
          sDictValue = null;
          try
          {
            // A failed read leaves the current value null, so the default counts as missing and is
            // applied.
            dict.GetCustomProperty(sID, out sDictValue);
          }
          catch
          {
          }

          try
          {
            // get dictaion property info object to be able to check if property must be updated
            bool bUpdateProperty = false;
            IDictationPropertyInformation dpinfo = DictContWrapper.getDictationPropertyInfoObject(sID);
            if (dpinfo == null)
            {
              // IDs without property info are skipped.
              continue;
            }
            
            // Strings are overwritten only when empty or null, or when forced.
            if (dpinfo.Type == enBasicTypes.biString)
            {
              if (bForceOverwrite || sDictValue == null || ((sDictValue as string) == ""))
              {
                bUpdateProperty = true;
              }
            }
            else
            {
              object objDictValue = null;
              if (dpinfo.Type == enBasicTypes.biInteger)
              {
                try
                {
                  // Unboxing succeeds only for a boxed int; any other value leaves objDictValue
                  // null, so the minimum test below cannot match.
                  objDictValue = (int)sDictValue;
                }
                catch
                {
                  objDictValue = null;
                }
              }

              // Example: an integer property with Min 0, current value 0 and default 3 is set to
              // 3; a current 2 is kept unless forced, since "2" differs from "3". Date properties
              // always take the default.
              if (sDictValue == null || ((sDictValue as string) == "") ||  // invalid dict value
                  (objDictValue != null && Convert.ToDouble(objDictValue) == ((double)dpinfo.Min)) ||  // currently set to minumum (factory value)
                  (bForceOverwrite && sDictValue.ToString().ToLower()!=sDefaultValue.ToString().ToLower()) ||  // force overwrite even if set to supervisor defaults
                  (dpinfo.Type == enBasicTypes.biDate))  // always apply defaults to dates
              {
                bUpdateProperty = true;
              }
            }

            // update value if necessary
            if (bUpdateProperty)
            {
              dict.SetCustomProperty(sID, sDefaultValue);
            }
          }
          catch
          {
            // An error for one ID is logged with its default value and the loop goes on with the
            // next ID.
            Trace.LogError("UserDefaultPropertiesHelper.applyDefaultsToDictation: " + sID + "[" + sDefaultValue + "]");
          }
        }    // if (sDefaultValue != null)
      }    // foreach()
    }

    /// <summary>
    /// Fills a missing or blank Author default with the active author profile name, or with the
    /// Windows user name when no quick-access settings exist.
    /// </summary>
    private void applyDefaultDictPropertiesForAuthorInHashTable()
    {
      string sAuthor = null;
      if (m_hshDefaultValues.ContainsKey("Author"))
      {
        sAuthor = m_hshDefaultValues["Author"] as string;
      }
      if (sAuthor == null || sAuthor.Trim()=="")
      {
        if (UserSettController.QuickAccess != null)
        {
          m_hshDefaultValues["Author"] = UserSettController.QuickAccess.Rules_ActiveAuthorProfileName;
        }
        else
        {
          m_hshDefaultValues["Author"] = Environment.UserName;
        }
      }

    }

    /// <summary>
    /// The temp file is deleted in finally, even if loading from it throws.
    /// </summary>
    private void fillDefaultPropertiesFromBase64String(string sBase64Value)
    {
      string sXMLFileName = createTempFileForDefaultProperties(sBase64Value);

      try
      {
        if (sXMLFileName != "")
        {
          fillDefaultPropertiesFromFile(sXMLFileName);
        }
      }
      finally
      {
        Common.Utility.DirectoryHelper.deleteFileSafe(sXMLFileName);
      }
    }

    /// <summary>
    /// Replaces the whole table with the values read for each allowed ID, leaving out null ones; it
    /// is also used after an edit so the current author's cache matches the saved file.
    /// </summary>
    private void fillDefaultPropertiesFromFile(string sFileName)
    {
      IDictationProperty dp = null;
      DictContWrapper.DictPropController.GetDictationProperty(sFileName, out dp);

      m_hshDefaultValues.Clear();

      object sValue = null;
      foreach (string sID in m_collAllowedDictPropIDs)
      {
        dp.GetCustomProperty(sID, true, out sValue);
        if (sValue != null)
        {
          m_hshDefaultValues[sID] = sValue;
        }
        sValue = null;
      }
    }

    /// <summary>
    /// Reloads only when user settings exist and the active profile name differs from the cached
    /// one. The cached name starts empty, so the first call with a named profile loads. An empty
    /// profile value just clears the table. An empty table then gets an Author entry, whatever
    /// m_bApplyBuiltInDefaults is.
    /// </summary>
    private void loadDefaultPropertiesIfNeeded()
    {
      if (UserSettController.QuickAccess != null  &&  
          !Common.Utility.StringHelper.compare(m_currentAuthorName, UserSettController.QuickAccess.Rules_ActiveAuthorProfileName, true) &&
          UserSettController.I != null)
      {
        string base64Dict = UserSettController.I.getDefaultDictPropsFromActiveAuthorProfile();

        // fill/clear hash table
        m_hshDefaultValues.Clear();
        if (base64Dict != "")
        {
          fillDefaultPropertiesFromBase64String(base64Dict);
        }
        m_currentAuthorName = UserSettController.QuickAccess.Rules_ActiveAuthorProfileName;
      }

      if (m_hshDefaultValues.Count == 0)
      {
        applyDefaultDictPropertiesForAuthorInHashTable();
      }
    }

    /// <summary>
    /// Decodes the profile's defaults into a temp file without Author autofill, since no profile
    /// name is passed, then sets and saves the value. It is mirrored into the cache when the
    /// profile is the current author's, and the re-encoded file is written back into the profile.
    /// </summary>
    internal void setProperty(UICommon.Delivery.AuthorProfile authorProfile, string sPropID, string sNewValue)
    {
      string sTempFileName = createTempFileForDefaultProperties(authorProfile.DefaultDictationProperties);

      IDictationProperty dtp = DictContWrapper.getDictationPropertyObject(sTempFileName);
      dtp.SetCustomProperty(sPropID, sNewValue);
      dtp.SaveDictationProperties();

      if (Common.Utility.StringHelper.compare(authorProfile.AuthorName, m_currentAuthorName, true))
      {
        m_hshDefaultValues[sPropID] = sNewValue;
      }

      authorProfile.DefaultDictationProperties = UserDefaultPropertiesHelper.getBase64StringOfDictationXML(sTempFileName);
    }

    private static UserDefaultPropertiesHelper m_I = null;
  }
}
