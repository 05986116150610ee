using System;
using System.Collections;
using Zentevik.GALNENIA.SpeechExec.Common;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Treenodes;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
	/// <summary> Comparer for tree nodes (ultratree control).
	/// </summary>
	public class TreeNodeComparer : IComparer
	{
        
        /// <summary> Function to compare 2 ultratreenodes (null and case sensitive)</summary>
        /// <param name = "x">tree 1</param>
        /// <param name = "y">tree 2</param>
        /// <returns> Compare result (-1, 0, 1)</returns>
        public int Compare(System.Object x, System.Object y)
        {
            // Anything that is not a FolderNodeBase, including null, becomes null here and sorts
            // after every folder node.
            FolderNodeBase folderNode1 = x as FolderNodeBase;
            FolderNodeBase folderNode2 = y as FolderNodeBase;

            // Null means big, so null is bigger than not null.
            if (folderNode1 == null)
            {
                return 1;
            }
            if (folderNode2 == null)
            {
                return -1;
            }

            // I don't have to check the rest, if object are the same:
            if (folderNode1 == folderNode2)
            {
                return 0;
            }

            // Two distinct nodes with equal Text plus Key still compare as 0, so their relative
            // order is not fixed.
            int result = compareByTextAndKey(folderNode1, folderNode2);
            return result;
        }


        private int compareByTextAndKey(FolderNodeBase x, FolderNodeBase y)
        {
            // Null means big, so null is bigger than not null.
            if (x == null)
            {
                return 1;
            }
            if (y == null)
            {
                return -1;
            }
            
            // I don't have to check the rest, if object are the same:
            if (x == y)
            {
                return 0;
            }
            // Text and Key are joined with no separator, so "ab"+"c" and "a"+"bc" compare equal.
            // The comparison is culture-sensitive and case-sensitive.
            return string.Compare(x.Text+x.Key, y.Text+y.Key);
        }
    }
}
