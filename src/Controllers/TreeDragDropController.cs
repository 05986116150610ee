using System;
using System.Windows.Forms;

using Zentevik.GALNENIA.SpeechExec.Common;
using Zentevik.GALNENIA.SpeechExec.Common.Dialogs;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.DictClient;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Dictation;
using Zentevik.GALNENIA.SpeechExec.DPM;
using Zentevik.GALNENIA.SpeechExec.UICommon.Dlg;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Treenodes;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers;
    

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers {
    internal class TreeDragDropController : DragDropController{
        static TreeDragDropController() {
            Trace.LogEnter("TreeDragDropController", "TreeDragDropController");
            Initialize();
        }
        ///<summary>
        /// This class encapsulates the one and only instance
        ///(see: http://www.microsoft.com/mspress/books/sampchap/1849.asp).
        /// Singleton class.
        /// </summary>
        protected TreeDragDropController() {
            Trace.LogEnter("TreeDragDropController", "TreeDragDropController");
        }

        private static TreeDragDropController m_instance;

        private void tree_ValidFilesDragDropped(WorklistTree tree, FolderNodeBase folder, string[] fileNames, bool deleteSourceFiles) {
            Trace.LogEnter("TreeDragDropController", "tree_ValidFilesDragDropped");

            // When the main window needs invoking, the call is re-sent through the tree's Invoke
            // with the same arguments and returns at once, so the copy runs only on the thread
            // that owns the controls.
            if (FormManager.I.WLMain.InvokeRequired) {
                tree.Invoke(new ValidFilesDragDroppedHandler(tree_ValidFilesDragDropped), tree, folder, fileNames, deleteSourceFiles);
                return;
            }

            fileNames = excludeSpecialInstructionFiles(fileNames);
            // If filtering leaves no names, nothing is copied.
            if (fileNames.Length > 0) {
                DictCopyHelper.copyDictations(((PhysFolderNode)folder).FolderPath, fileNames, deleteSourceFiles, true);
            }
        }

        internal void attachControl(WorklistTree tree) {
            Trace.LogEnter("TreeDragDropController", "attachControl");
            tree.AllowedDraggableExtensions = new string[] {".mp3", ".wav", ".dss", ".ds2", ".wma"};
            tree.DisabledDropFolderTypes = new Type[] {typeof(VirtualFolderNode), typeof(OutboxFolderNode), typeof(SentItemsFolderNode) };
            // Each call adds one more subscription, so attaching the same tree twice runs the
            // handler twice per drop.
            tree.ValidFilesDragDropped +=new ValidFilesDragDroppedHandler(tree_ValidFilesDragDropped);
        }

        private static void Initialize() {
            Trace.LogEnter("TreeDragDropController", "Initialize");
            if (m_instance == null) {
                m_instance = new TreeDragDropController();
            }
        }

        internal static TreeDragDropController I {
            get {
                return m_instance;
            }
        }
    }
}
