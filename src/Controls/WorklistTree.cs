/*
 * A Windows Forms tree of folder nodes that accepts files dragged in from outside and reports them
 * through ValidFilesDragDropped. DragEnter records the one directory that all dragged files share.
 * DragOver uses that directory, the disabled folder types and the hovered node's physical path to
 * choose the drop effect and underline the hovered node. DragDrop keeps only existing files with
 * allowed extensions and raises the event asynchronously, passing a delete-source flag taken from
 * the effect. Selection changes also move ActiveNode and record the selected key, and focus
 * changes switch the selected-node colours.
 */
namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controls
{
    #region Using directives

    #region Standard Namespace Using directives

    using System;
    using System.Windows.Forms;
    using System.Drawing;
    using System.Collections;

    #endregion

    #region Zentevik Namespace Using directives

    using Zentevik.GALNENIA.SpeechExec.UICommon.Controls;
    using Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Treenodes;
    using Zentevik.GALNENIA.SpeechExec.Common.Utility;
    using Zentevik.GALNENIA.SpeechExec.Common.IDs;
    using System.IO;

    #endregion

    #endregion Using directives

    #region WorklistTree

    /// <summary>
	/// Summary description for WorklistTree.
	/// </summary>
	public class WorklistTree:ExecUltraTree
    {
        #region Member variables

        /// <summary>
        /// The node last underlined as a drop target. ResetPreviousNode clears its underline but
        /// keeps the reference, so the field only changes when DragOver underlines another node.
        /// </summary>
        private FolderNodeBase m_previousNode;

        /// <summary>
        /// Lowercase extensions, including the leading dot, that IsDraggedFileValid accepts; an
        /// empty array accepts no file.
        /// </summary>
        private string[] m_allowedDraggableExtensions;
        /// <summary>
        /// Node types that refuse drops, matched by exact runtime type in IsDestFolderValid.
        /// </summary>
        private Type[] m_disabledFolderTypes;
        /// <summary>
        /// Directory shared by every file of the current drag, or null when the files span several
        /// directories or there is no file list; DragOver refuses drops onto a physical folder with
        /// this path.
        /// </summary>
        private string m_disabledFolderPath;
        /// <summary>
        /// Key of the first node of the latest selection, written in OnAfterSelect; it stays empty
        /// until something is selected.
        /// </summary>
        private string m_sLastSelectedNodeKey = "";

        #endregion

        #region Constructor

        public WorklistTree() : base()
        {
            Trace.LogEnter("WorklistTree", "WorklistTree");

            // In the designer Initialize is skipped, so the arrays stay null and no drag handlers
            // are attached.
            if( this.DesignMode )
                return;

            this.Initialize();
        }

        #endregion

        #region Properties and events

        internal string[] AllowedDraggableExtensions
        {
            get { return m_allowedDraggableExtensions; }
            set
            {
                // Null is stored as an empty array so the foreach loop in IsDraggedFileValid never
                // meets null.
                if( value != null )
                    m_allowedDraggableExtensions = value;
                else
                    m_allowedDraggableExtensions = new string[0];
            }
        }
        internal Type[] DisabledDropFolderTypes
        {
            get { return m_disabledFolderTypes; }
            set
            {
                // As with AllowedDraggableExtensions, null becomes an empty array, which lets
                // every folder type accept drops.
                if( value != null )
                    m_disabledFolderTypes = value;
                else
                    m_disabledFolderTypes = new Type[0];
            }
        }

        // Unlike the SelectedNode property the ActiveFolderNode is updated also when the tree has not focus.
        internal FolderNodeBase ActiveFolderNode
        {
            get
            {
                // Null when nothing is active or the active node is not a FolderNodeBase.
                return this.ActiveNode as FolderNodeBase;
            }
        }

        internal FolderNodeBase SelectedFolderNode
        {
            get
            {
                return this.SelectedNode as FolderNodeBase;
            }
        }

        /// <summary>
        /// Unlike SelectedFolderNode, this keeps the last key after the selection is cleared,
        /// because OnAfterSelect only writes it when there is a new selection.
        /// </summary>
        internal string LastSelectedNodeKey
        {
            get
            {
                return m_sLastSelectedNodeKey;
            }
        }

        /// <summary>
        /// Raised from DragDrop through OnValidFileDragDropped with the target folder, the existing
        /// files with allowed extensions, and whether the effect was Move.
        /// </summary>
        internal event ValidFilesDragDroppedHandler ValidFilesDragDropped;



        #endregion

        #region Events handling

        /// <summary>
        /// Handles the ValidFilesDragDropped event of the Worklist ("WorklistTree")
        /// </summary>
        /// <param name="folder"> the folder onto which the valid file  has been draggd and dropped</param>
        /// <param name="draggedFileName">the name of the file dragged and dropped</param>
        internal void OnValidFileDragDropped(FolderNodeBase folder, string[] draggedFileName, bool deleteSourceFiles)
        {
            if (this.ValidFilesDragDropped != null)
            {
                // BeginInvoke runs the handler on a thread pool thread and returns at once, so
                // DragDrop finishes and releases the drag data before the files are processed; a
                // handler that touches controls has to marshal back to the UI thread.
                this.ValidFilesDragDropped.BeginInvoke(this, folder, draggedFileName, deleteSourceFiles, null, null);
            }
        }

        internal void Initialize()
        {
            // clear member variables
            this.m_allowedDraggableExtensions = new string[0];
            // Both lists start empty, so until they are set no dragged file is accepted and no
            // folder type is refused.
            this.m_disabledFolderTypes = new Type[0];

            // set allow drop
            this.AllowDrop = true;

            // register for dragdrop events
            this.DragDrop += new DragEventHandler(this.WorklistTree_DragDrop);
            this.DragOver += new DragEventHandler(this.WorklistTree_DragOver);
            this.DragEnter += new DragEventHandler(this.WorklistTree_DragEnter);
            this.DragLeave += new EventHandler(this.WorklistTree_DragLeave);
        }

        /// <summary>
        /// The node is added to Nodes before refreshInfo, so it already belongs to the tree when
        /// its children are loaded.
        /// </summary>
        internal void addRootNode(FolderNodeBase newNode)
        {
            Trace.LogEnter("WorklistTree", "addRootNode");
            // add node to tree
            this.Nodes.Add(newNode);

            // refresh node info to load children
            newNode.refreshInfo();
        }

        /// <summary>
        /// returns a node with a specific key
        /// </summary>
        /// <param name="sKey"></param>
        /// <returns></returns>
        internal virtual FolderNodeBase GetNodeByKey(string sKey)
        {
            Trace.LogEnter("WorklistTree", "GetNodeByKey", "{0}", sKey);

            // Null both when no node has the key and when the node found is not a FolderNodeBase.
            return base.GetNodeByKey(sKey) as FolderNodeBase;
        }

        /// <summary>
        /// returns all the toplevel folders of a specific type
        /// </summary>
        /// <param name="folderType"></param>
        /// <returns></returns>
        internal virtual FolderNodeBase[] GetRootNodesByFolderType(FolderType folderType)
        {
            Trace.LogEnter("WorklistTree", "GetRootNodesByFolderType");
            // Hidden nodes are included.
            return GetRootNodesByFolderType(folderType, false);
        }

        internal virtual FolderNodeBase[] GetRootNodesByFolderType(FolderType folderType,
            bool bVisibleOnly)
        {
            FolderNodeBase node = null;
            System.Collections.ArrayList nodes = new System.Collections.ArrayList();

            // Only top-level Nodes are scanned, so child folders of the same type are not
            // returned; nodes that are not FolderNodeBase are skipped.
            for (int i = 0; i < this.Nodes.Count; i++)
            {
                node = this.Nodes[i] as FolderNodeBase;
                if (node != null && node.FolderType == folderType)
                {
                    if (!bVisibleOnly || (bVisibleOnly && node.Visible))
                        nodes.Add(node);
                }
            }

            // An empty array, not null, when nothing matches.
            return nodes.ToArray(typeof(FolderNodeBase)) as FolderNodeBase[];
        }
        #endregion

        #region Dragging behaviour

        private bool IsDestFolderValid(FolderNodeBase destFolder)
        {
            // Only the exact runtime type matches, so a subclass of a listed type still accepts
            // drops.
            foreach (Type xType in this.m_disabledFolderTypes)
            {
                if (destFolder.GetType().Equals(xType))
                    return false;
            }
            return true;
        }

        internal bool IsDraggedFileValid(string draggedFileName)
        {
            // Path.GetExtension keeps the dot, so "C:\x\Note.WAV" gives ".wav", which matches only
            // an entry written as ".wav".
            string sExtension = Path.GetExtension(draggedFileName).ToLower();
            // A path that is not an existing file is rejected before the extension list is
            // checked.
            if (DirectoryHelper.CommonFastFileExists(draggedFileName))                
            {
                foreach (string sAllowedExtension in this.m_allowedDraggableExtensions)
                {
                    if (sExtension == sAllowedExtension)
                        return true;
                }
            }

            return false;
        }

        private string[] getDroppedFileNames(DataObject dataObj)
        {
            // Null for drags that carry no file list, such as plain text.
            if (!dataObj.GetDataPresent(DataFormats.FileDrop)) return null;
            return dataObj.GetData(DataFormats.FileDrop) as string[];
        }

        private void WorklistTree_DragDrop(object sender, DragEventArgs e)
        {
            // e.X and e.Y are screen coordinates, so they are converted to client coordinates
            // before the hit test.
            Point ptDrop = this.PointToClient(new Point(e.X, e.Y));
            FolderNodeBase folder = (FolderNodeBase)this.GetNodeFromPoint(ptDrop);
            // The hover underline is removed on every drop, including drops that end up raising
            // nothing.
            this.ResetPreviousNode();

            if (folder != null)
            {
                string[] fileNames = this.getDroppedFileNames(e.Data as DataObject);
                if (fileNames != null)
                {
                    System.Collections.ArrayList validFileNames = new System.Collections.ArrayList();
                    foreach (string draggedFileName in fileNames)
                    {
                        // Files that no longer exist or have an unlisted extension are dropped
                        // silently; the event fires only if at least one file remains.
                        if (this.IsDraggedFileValid(draggedFileName))
                            validFileNames.Add(draggedFileName);
                    }
                    if (validFileNames.Count > 0)
                    {
                        string[] draggedFileNamesArray = (string[])validFileNames.ToArray(typeof(string));
                        // OnValidFilesDragDropped asynchronously, so we can free the clipboard
                        // before processing.
                        bool deleteSourceFiles = false;
                        // DragOver sets Move unless Ctrl alone is held, so a plain drag asks the
                        // handler to delete the source files and a Ctrl drag copies them.
                        if (e.Effect == DragDropEffects.Move)
                        {
                            deleteSourceFiles = true;
                        }
                        this.OnValidFileDragDropped(folder, draggedFileNamesArray, 
                                    deleteSourceFiles);
                    }
                }
            }
        }

        /// <summary>
        /// revert the appearance of the previous node
        /// </summary>
        private void ResetPreviousNode()
        {
            if (m_previousNode != null)
                m_previousNode.Override.NodeAppearance.FontData.Underline = Infragistics.Win.DefaultableBoolean.False;
        }

        private void WorklistTree_DragLeave(object sender, EventArgs e)
        {
            this.ResetPreviousNode();
        }

        private void WorklistTree_DragEnter(object sender, DragEventArgs e)
        {
            string[] fileNames = this.getDroppedFileNames(e.Data as DataObject);

            // The path is cleared first so that a value from an earlier drag cannot block this
            // one.
            m_disabledFolderPath = null;
            string curDir = null;
            bool validDir = true;
            if (fileNames != null)
            {
                foreach (string fileName in fileNames)
                {
                    // The first file sets the reference directory and each later file is compared
                    // case-insensitively. For C:\A\x.wav and c:\a\y.wav the reference stays;
                    // adding C:\B\z.wav sets validDir false and leaves the path null.
                    if (curDir == null)
                        curDir = DirectoryHelper.getDirectory(fileName);
                    else if (curDir.ToLower() != DirectoryHelper.getDirectory(fileName).ToLower())
                    {
                        validDir = false;
                        break;
                    }
                }
            }
            // With no file list curDir is still null, so the path stays null either way.
            if (validDir)
                m_disabledFolderPath = curDir;
        }

        private void WorklistTree_DragOver(object sender, DragEventArgs e)
        {
            // don't trace this event !! it's called very often!

            Point ptDrop = this.PointToClient(new Point(e.X, e.Y));
            FolderNodeBase folder = (FolderNodeBase)this.GetNodeFromPoint(ptDrop);

            // Hovering empty space refuses the drop; the earlier underline stays until DragLeave,
            // DragDrop or another node resets it.
            if (folder == null)
            {
                // nothing to drop on, so it's invalid
                e.Effect = DragDropEffects.None;
                return;
            }
            else
            {
                if (!this.IsDestFolderValid(folder))
                {
                    e.Effect = DragDropEffects.None;
                    return;
                }
                // Only physical folders whose directory exists accept drops; any other node
                // refuses them and clears the previous underline.
                if (folder as PhysFolderNode != null && Directory.Exists(((PhysFolderNode)folder).FolderPath))
                {
                    if (m_disabledFolderPath != null)
                    {
                        DirectoryInfo disabledFolder = new DirectoryInfo(m_disabledFolderPath);
                        DirectoryInfo destFolder
                            = new DirectoryInfo(((PhysFolderNode)folder).FolderPath);
                        // Both paths are compared as lowercase full names with a trailing
                        // backslash, so dropping files back into the directory they came from is
                        // refused.
                        if (DirectoryHelper.addMissingBackslash(disabledFolder.FullName).ToLower()
                            == DirectoryHelper.addMissingBackslash(destFolder.FullName).ToLower())
                        {
                            e.Effect = DragDropEffects.None;
                            ResetPreviousNode();
                            return;
                        }
                    }
                    // update the underline attribute of both the revious node and the current node
                    this.ResetPreviousNode();
                    m_previousNode = folder;
                    m_previousNode.Override.NodeAppearance.FontData.Underline = Infragistics.Win.DefaultableBoolean.True;
                    // Ctrl alone gives Copy; Ctrl with Shift, or any other combination, gives
                    // Move, which DragDrop turns into deleteSourceFiles = true.
                    e.Effect = Control.ModifierKeys == Keys.Control ? DragDropEffects.Copy : DragDropEffects.Move;
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                    this.ResetPreviousNode();
                }
            }
        }

        #endregion

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            // The selected node uses the system highlight colours only while the tree has focus;
            // OnLeave switches to a muted pair so the selection stays visible.
            this.Override.SelectedNodeAppearance.BackColor = SystemColors.Highlight;
            this.Override.SelectedNodeAppearance.ForeColor = SystemColors.HighlightText;
        }
        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            this.Override.SelectedNodeAppearance.BackColor = SystemColors.ControlLight;
            this.Override.SelectedNodeAppearance.ForeColor = SystemColors.ControlText;
        }

        protected override void OnAfterSelect(Infragistics.Win.UltraWinTree.SelectEventArgs e)
        {
            Trace.LogEnter("WorklistTree", "OnAfterSelect");

            // Pro-actively update ActiveNode if there is a selected node.
            // This fixes issue where ActiveNode is updated only when content from 
            // list view is displayed (when ActiveNode is set somewhere in DictateMain).
            if (e.NewSelections.Count > 0)
            {
                // Only the first of the new selections becomes ActiveNode and supplies
                // LastSelectedNodeKey; an empty selection leaves both unchanged. Both are set
                // before the base call runs.
                this.ActiveNode = e.NewSelections[0];
                m_sLastSelectedNodeKey = e.NewSelections[0].Key;
            }

            base.OnAfterSelect(e);
        }

        /// This code addresses the NullReferenceException caused by the assignment
        /// of the Nodes collection of the Treeview (for SpeechMike stand-alone case).
        /// this.Nodes[i] was null.
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            // Any exception from the base paint is logged and swallowed, so it does not propagate
            // out of the paint handler.
            try
            {
                base.OnPaint(e);
            }
            catch (System.Exception ex)
            {
                Trace.LogError("WorklistTree.OnPaint: " + ex.ToString());
            }
        }
    }
    #endregion

}
