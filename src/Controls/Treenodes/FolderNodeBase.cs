using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTree;

using Zentevik.GALNENIA.SpeechExec;
using Zentevik.GALNENIA.SpeechExec.Common;
using Zentevik.GALNENIA.SpeechExec.Common.DataCaching.WorklistDS;
using Zentevik.GALNENIA.SpeechExec.Common.Exceptions;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Common.Security;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.UICommon;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls.Treenodes;
using Zentevik.GALNENIA.SpeechExec.UICommon.Resources;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers.InitHelpers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Treenodes
{
	/// <summary>
	/// Node base type used within the worklist folder trees
	/// </summary>
	internal abstract class FolderNodeBase : TreeNodeBase
	{
		#region MEMBER VARIABLES

		// Folder type which determines images
		private FolderType m_folderType;
		// Various images
		protected Image m_imgAvailable = FolderTreeInitHelper.getNodeImage(Resources.FolderIcons.FolderIconsEnum.folder);
		/// <summary>
		/// Both images start as the plain folder icon until determineImages picks type specific
		/// ones.
		/// </summary>
		protected Image m_imgUnAvailable = FolderTreeInitHelper.getNodeImage(Resources.FolderIcons.FolderIconsEnum.folder);

		// Set to TRUE to make the node removable
		protected bool m_bRemovable = false;
		// Set to TRUE to make the displayed folder name editable on mouse click
		protected bool m_bRenamable = false;
		// Set to TRUE to make the folder deletable
		protected bool m_bDeletable = false;
		// Set to TRUE to allow switching to display contents of sub folders
		protected bool m_bCanShowSubfolderContentsInFileList = false;
		// Set to TRUE to show the contents of sub folders
		protected bool m_bShowSubfolderContentsInFileList = false;
		// Set to TRUE to show sub folders at all
		protected bool m_bShowSubfoldersInTree = true;

		//Set to TRUE to display the number of available items in the folder text 
        protected bool m_bShowItemsCountInText = false;

        //Locked folder changes
        protected bool m_bLockedByAdminForNewUser = false;
        protected bool m_bLockedByAdminForExistingUser = false;
        protected bool m_bLockedForCurrentUser = false;
		#endregion

		#region CONSTRUCTORS / INITIALIZATION

		/// <summary>Constructor</summary>
		/// <param name="sKey">The node context key</param>
		protected FolderNodeBase(string sKey) : base(sKey)
		{
			// The base constructor calls the virtual determineImages before any derived
			// constructor body has run, so overrides see unset derived fields and a default folder
			// type.
			Trace.LogEnter("FolderNodeBase", "FolderNodeBase", "{0}", sKey);
			determineImages();
			Image = m_imgAvailable;
		}

		/// <summary>Constructor</summary>
		/// <param name="sKey">The node context key</param>
		/// <param name="folderType">Type of this folder node</param>
		public FolderNodeBase(string sKey, FolderType folderType) : this(sKey)
		{
			// The chained constructor already ran determineImages with no folder type; it is run
			// again here so overrides can pick images for the type just set.
			Trace.LogEnter("FolderNodeBase", "FolderNodeBase", "{0}", sKey);
			setFolderType(folderType);
			determineImages();
		}

		#endregion
		
		#region PROPERTIES

		/// <summary>Returns folder content dictation data</summary>
		internal virtual DataView DictationList { get {return null;} }

		/// <summary>Determines if folder contents are available; set to TRUE by default</summary>
		internal virtual bool FolderContentsAvailable { get {return true;} }

		/// <summary>Informs whether folder can be removed</summary>
		internal virtual bool Removable
		{
			get {return m_bRemovable;}
		}

		/// <summary>Informs whether folder can be renamed</summary>
		internal virtual bool Renamable
		{
			get {return m_bRenamable;}
		}

		/// <summary>Informs whether folder can be deleted</summary>
		internal virtual bool Deletable
		{
			get {return m_bDeletable;}
			set {m_bDeletable = value;}
		}

		/// <summary>Informs whether subfolders within this folder should be visible</summary>
		internal virtual bool ShowSubfoldersInTree
		{
			get {return m_bShowSubfoldersInTree;}
			set {m_bShowSubfoldersInTree = value;}
		}

		/// <summary>Determines if subfolder contents are visible in the file list
		/// Additional check for CanShowSubfolderContentsInFileList since setting
		/// should be false as long as functionality isn't available!</summary>
		internal virtual bool ShowSubfolderContentsInFileList
		{
			// Both flags must be true; switching availability off hides the contents again without
			// clearing the stored wish.
			get {return CanShowSubfolderContentsInFileList && m_bShowSubfolderContentsInFileList;}
			// Storing false when the feature is unavailable keeps the getter and the stored flag
			// in agreement, even if availability is switched on later.
			set {m_bShowSubfolderContentsInFileList = CanShowSubfolderContentsInFileList ? value : false;}
		}

		/// <summary>Determines if switching subfolder contents to be visible in
		/// the file list is generally available for this folder type</summary>
		internal virtual bool CanShowSubfolderContentsInFileList
		{
			get {return m_bCanShowSubfolderContentsInFileList;}
		}

		/// <summary>Show the number of items in the folder text</summary>
        internal bool ShowItemsCountInText
		{
			get {return m_bShowItemsCountInText;}
		}

		protected void setCanShowSubfolderContentsInFileList(bool bShow)
		{
			Trace.LogEnter("FolderNodeBase", "setCanShowSubfolderContentsInFileList", "{0}", bShow);
			m_bCanShowSubfolderContentsInFileList = bShow;
		}

		/// <summary>The visible state of the given node</summary>
		public override bool Visible
		{
			get {return base.Visible;}
			set
			{
				base.Visible = value;
				if (!value)
				{
					// A hidden node must not stay selected, otherwise actions could run on a
					// folder the user cannot see.
					Selected = false;
				}
			}
		}

        public virtual bool LockedByAdminForNewUser
        {
            get { return m_bLockedByAdminForNewUser; }
            set { m_bLockedByAdminForNewUser = value; }
        }
        public virtual bool LockedByAdminForExistingUser
        {
            get { return m_bLockedByAdminForExistingUser; }
            set { m_bLockedByAdminForExistingUser = value; }
        }
        public virtual bool LockedForCurrentUser
        {
            get { return m_bLockedForCurrentUser; }
            set { m_bLockedForCurrentUser = value; }
        }
		internal virtual WorklistTree TreeControl
		{
			get {return Control as WorklistTree;}
		}

		/// <summary>Returns the related folder type</summary>
		internal virtual FolderType FolderType {get {return m_folderType;}}
		protected void setFolderType(FolderType folderType)
		{
			Trace.LogEnter("FolderNodeBase", "setFolderType");
			m_folderType = folderType;
		}

		#endregion
		
		#region METHODS

		/// <summary>Adds a sub folder node</summary>
		/// <param name="newFolderNode">Folder node to be added</param>
		internal virtual void addSubFolder(FolderNodeBase newFolderNode)
		{
			Trace.LogEnter("FolderNodeBase", "addSubFolder");
			Nodes.Add(newFolderNode);
		}

		/// <summary>Refreshes related information and contents</summary>
		/// <param name="bRefreshText">Flag showing whether folder name should be set</param>
		internal virtual bool refreshInfo(bool bRefreshText)
		{
			Trace.LogEnter("FolderNodeBase", "refreshInfo");

			if (bRefreshText)
			{
				setNodeText(m_sBaseText);
			}

			return true;
		}

		/// <summary>Refreshes related information</summary>
		internal virtual bool refreshInfo()
		{
			return refreshInfo(true);
		}

		/// <summary>Renames the displayed folder name</summary>
		/// <param name="sNewName">New folder name which should be displayed</param>
		internal virtual void rename(string sNewName)
		{
			Trace.LogEnter("FolderNodeBase", "rename", "{0}", sNewName);

			if (!Renamable)
			{
				return;
			}

			setNodeText(sNewName);
		}

		/// <summary>Initiates a data refresh for this folder</summary>
		internal virtual void reload()
		{
			Trace.LogEnter("FolderNodeBase", "reload");
		}

		/// <summary>Determines the images used within the node folder tree context</summary>
		protected virtual void determineImages()
		{
			Trace.LogEnter("FolderNodeBase", "determineImages");
		}

		/// <summary>Sets the base node's text</summary>
		/// <param name="sText">The text to be set</param>
		protected virtual void setNodeText(string sText)
		{
			Trace.LogEnter("FolderNodeBase", "setNodeText", "{0}", sText);
			// The raw name is kept apart from the displayed text so that refreshText can add item
			// counts without changing the name.
			m_sBaseText = sText;
			refreshText();
		}

		/// <summary>Refreshes the text display of this node</summary>
		internal virtual void refreshText()
		{
			// Rebuilt from BaseText on every call, so any count suffix from an earlier call is
			// dropped rather than appended twice.
			string sText = BaseText;

			if (m_bShowItemsCountInText)
			{
				DataView dv = DictationList;
				if (dv != null)
				{
					// The shown count is the filtered view and the total is the full table: 3 of
					// 10 rows visible gives " (3/10)", 10 of 10 gives " (10)", and an empty table
					// adds nothing.
					int iShownCount = dv.Count;
					int iTotalCount = ((dv.Table == null) ? 0 : dv.Table.Rows.Count);
					if (iTotalCount != 0)
					{
						if (iTotalCount == iShownCount)
						{
							sText += string.Format(" ({0})", iTotalCount);
						}
						else
						{
							sText += string.Format(" ({0}/{1})", iShownCount, iTotalCount);
						}
					}
				}
			}
			Text = sText;
		}
		#endregion

		/// <summary>Copies node specific members to cloned nodes</summary>
		/// <param name="clone">Ref. to cloned node</param>
		protected override void copyOwnMembers(ref object clone)
		{
			Trace.LogEnter("FolderNodeBase", "copyOwnMembers");

			// Call base class implementation!
			base.copyOwnMembers(ref clone);

			// Type conversion
			FolderNodeBase clonedNode = (FolderNodeBase)clone;

			// Perform node-specific copy operations here
			clonedNode.Image = Image;
			
			// The lock flags and the item count flag are not copied here, so a clone starts with
			// their default values.
			clonedNode.m_folderType					= m_folderType;
			clonedNode.m_imgAvailable				= m_imgAvailable;
			clonedNode.m_imgUnAvailable				= m_imgUnAvailable;
			clonedNode.m_bRemovable					= m_bRemovable;
			clonedNode.m_bRenamable					= m_bRenamable;
			clonedNode.m_bDeletable					= m_bDeletable;
			clonedNode.m_bCanShowSubfolderContentsInFileList = m_bCanShowSubfolderContentsInFileList;
			clonedNode.m_bShowSubfolderContentsInFileList   = m_bShowSubfolderContentsInFileList;
			clonedNode.m_bShowSubfoldersInTree      = m_bShowSubfoldersInTree;
		}

		/// <summary>Returns an icon for the user defined folder</summary>
		protected Image getNodeIconImage(Resources.FolderIcons.FolderIconsEnum iconID)
		{
			Trace.LogEnter("FolderNodeBase", "getNodeIconImage");
			return FolderTreeInitHelper.getNodeImage(iconID);
		}
	}
}
