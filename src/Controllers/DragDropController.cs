/*
 * Accepts files dropped on attached controls or pasted with Ctrl+V on attached forms. It reduces
 * the requested effect to Move, Copy or None and passes that effect and the file paths to doDrop,
 * which writes them to the console. On drag-over the effect comes from the Ctrl key, on a drop it
 * comes from the event, and on a paste it comes from the clipboard's Preferred DropEffect data.
 * The static constructor creates one shared instance, reached through I. Handlers run only on
 * controls and forms passed to attachControl or attachForm.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Collections;
using Zentevik.GALNENIA.SpeechExec.DictController;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
	internal class DragDropController
	{
		/// <summary>
		/// Clipboard format name whose data holds the effect the source application prefers, read
		/// by getSourceClipboardOperation.
		/// </summary>
		const string CFSTR_PREFERREDDROPEFFECT		= "Preferred DropEffect";

		private static DragDropController m_Instance;

		static DragDropController()
		{
			initialize();
		}

		internal DragDropController()
		{
		}

		internal static DragDropController I
		{
			get
			{
				return m_Instance;
			}
		}

		private static void initialize()
		{
			if (m_Instance == null)
			{
				m_Instance = new DragDropController();
			}
		}

		internal void attachControl(Control c)
		{
			Trace.LogEnter("DragDropController","attachControl");
			// Without AllowDrop the control raises no DragOver or DragDrop events.
			c.AllowDrop = true;
			c.DragDrop += new DragEventHandler(onControlDragDrop);
			c.DragOver += new DragEventHandler(onControlDragOver);
		}

		internal void attachForm(Form f)
		{
			Trace.LogEnter("DragDropController","attachForm");
			f.KeyDown += new KeyEventHandler(onFormKeyDown);
		}

		private void onControlDragDrop(Object sender, DragEventArgs e)
		{
			Trace.LogEnter("DragDropController","onControlDragDrop");
			doDrop(getSimpleDragOperation(e.Effect), getDroppedFileNames(e.Data as DataObject));
		}

		private void onControlDragOver(Object sender, DragEventArgs e)
		{
			Trace.LogEnter("DragDropController","onControlDragOver");
			Object data = e.Data;
			System.Console.WriteLine(e.AllowedEffect);
			// Move is chosen only when Ctrl is the sole modifier held, so Ctrl+Shift gives Copy;
			// AllowedEffect is not consulted.
			e.Effect = (Control.ModifierKeys == Keys.Control) ? DragDropEffects.Move : DragDropEffects.Copy;
		}

		private void onFormKeyDown(Object sender, KeyEventArgs e)
		{
			Trace.LogEnter("DragDropController","onFormKeyDown");
			// e.Control is true whenever Ctrl is down, so Ctrl+Shift+V also pastes.
			if (e.KeyCode == Keys.V && e.Control)
			{
				performPaste(sender as Form);
			}
		}

		/// <summary>
		/// Move wins over Copy when both bits are set: Copy|Move (3) gives Move, and Link (4) alone
		/// gives None.
		/// </summary>
		private DragDropEffects getSimpleDragOperation(DragDropEffects origOperation)
		{
			Trace.LogEnter("DragDropController","getSimpleDragOperation");
			DragDropEffects retVal = DragDropEffects.None;
			if ((origOperation & DragDropEffects.Move) != 0)
			{
				return DragDropEffects.Move;
			}
			if ((origOperation & DragDropEffects.Copy) != 0)
			{
				return DragDropEffects.Copy;
			}
			return retVal;
		}

		protected string[] getDroppedFileNames(DataObject dataObj)
		{
			Trace.LogEnter("DragDropController","getDroppedFileNames");
			// Returns null when the data carries no file list, and doDrop then stops after writing
			// the effect.
			if (!dataObj.GetDataPresent(DataFormats.FileDrop))
			{
				return null;
			}
			return dataObj.GetData(DataFormats.FileDrop) as string[];
		}

		private void doDrop(DragDropEffects dataOperation, string[] files)
		{
			Trace.LogEnter("DragDropController","doDrop");
			System.Console.WriteLine(dataOperation.ToString());
			if (files == null)
			{
				return;
			}
			foreach(string file in files)
			{
				System.Console.WriteLine(file);
			}
		}

		/// <summary>
		/// Gets the original move/copy operation from the clipboard
		/// Note that all Windows Explorer entries don't return you records with user-friendly dropeffects, i.e. if you open a text file in Notepad you will get a DragDropEffects.Link... 
		/// we therefore assume the only CFSTR_PREFERREDDROPEFFECT of interest are actually hte colected windows explorer/dsktop ones
		/// </summary>
		internal DragDropEffects getSourceClipboardOperation(DataObject dataObj)
		{
			Trace.LogEnter("DragDropController","getSourceClipboardOperation");
			DragDropEffects retVal = DragDropEffects.None;
			if (dataObj != null)
			{
				if (dataObj.GetDataPresent(CFSTR_PREFERREDDROPEFFECT))
				{
					object oMem = dataObj.GetData(CFSTR_PREFERREDDROPEFFECT);
					MemoryStream origMemory = oMem as MemoryStream;
					if (origMemory != null)
					{
						// Only the first byte is read and cast. For example, byte 2 gives Move,
						// byte 5 (Copy|Link) gives Copy, and an empty stream gives None.
						int iFirstByte = origMemory.ReadByte();
						if (iFirstByte != -1)
						{
							DragDropEffects ddeFromClipboard = (DragDropEffects) iFirstByte;
							return getSimpleDragOperation(ddeFromClipboard);
						}
					}
				}
			}
			return retVal;
		}

		internal void performPaste(Form f)
		{
			Trace.LogEnter("DragDropController","performPaste");
			DataObject dataObject = Clipboard.GetDataObject() as DataObject;
			if (dataObject == null)
			{
				return;
			}
			doDrop(getSourceClipboardOperation(dataObject), getDroppedFileNames(dataObject));
		}

		/// <summary>
		/// Paths are sorted, then walked in order. A path is skipped when an earlier kept path
		/// named it as its special instruction file, so that file is excluded only when it sorts
		/// after the dictation naming it. Paths for which no dictation property object is returned
		/// are dropped. Matching is exact and case-sensitive.
		/// </summary>
		protected string[] excludeSpecialInstructionFiles(string[] filePaths)
		{
			ArrayList allFilePaths = new ArrayList();
			// AddRange throws ArgumentNullException if filePaths is null.
			allFilePaths.AddRange(filePaths);
			allFilePaths.Sort();			
			ArrayList retVal = new ArrayList();
			ArrayList siFiles = new ArrayList();
			foreach(string filePath in allFilePaths)
			{
				if (!siFiles.Contains(filePath))
				{
					IDictationProperty dictProp = DictContWrapper.getDictationPropertyObject(filePath);
					if (dictProp != null)
					{
						if ((dictProp.SpecialInstructionFileName != null) && (dictProp.SpecialInstructionFileName != ""))
						{
							siFiles.Add(dictProp.SpecialInstructionFileName);
						}
						retVal.Add(filePath);
					}
				}
			}
			
			return (string[])retVal.ToArray(typeof(string));
		}
	}
}
