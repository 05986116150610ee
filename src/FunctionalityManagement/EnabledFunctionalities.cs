/*
 * Keeps a registry of functionalities arranged as levels, where each level holds its own Hashtable
 * keyed by FunctionalityID.ID and may point to a parent level. Each entry carries an enabled flag,
 * a can-enable limit, a single-execute flag, a running flag and an untyped handler. Lookups and
 * the controlled check ask the parent chain first and fall back to this level, so an ancestor's
 * entry hides a child's. Adding is refused when any level in the chain already holds the ID.
 * AllFunctionalty lists ancestors' entries before this level's, and child levels are made only by
 * createNextLevelFunctionalitiesObject.
 */
#region Using directives

using System;
using System.Collections;

#endregion
namespace Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement
{
	internal delegate void DelFunctionalityAdded(FunctionalityID funcID);
    internal delegate void DelFunctionalityRemoved(FunctionalityID funcID);
	internal class EnabledFunctionalities
	{
		/// <summary>
		/// Null for the top level; set only by createNextLevelFunctionalitiesObject on the new
		/// child.
		/// </summary>
		private EnabledFunctionalities m_Parent;
		/// <summary>
		/// Entries of this level alone, keyed by FunctionalityID.ID with Functionality values;
		/// ancestors keep their own tables.
		/// </summary>
		private Hashtable              m_hshFunctionality = new Hashtable();
		
		/// <summary>
		/// Raised only for entries added at this level through the handler-taking overloads, never
		/// for an ancestor's additions or the private two-argument overload.
		/// </summary>
		internal event DelFunctionalityAdded   FunctionalityAdded;
		internal event DelFunctionalityRemoved FunctionalityRemoved;

		internal EnabledFunctionalities()
		{
		}
		
		/// <summary>
		/// True when this level or any ancestor holds the ID; the recursion up m_Parent ends at the
		/// top level, whose parent is null.
		/// </summary>
		internal Boolean isFunctionalityControlled(FunctionalityID funcID)
		{
			Boolean bRet = isFunctionalityControlledByParent(funcID);
			if (!bRet)
			{
				bRet = (isFunctionalityInHsh(funcID));
			}
			return bRet;
		}
		
		internal Boolean isFunctionalityControlledByParent(FunctionalityID funcID)
		{
			if (m_Parent == null)
			{
				return false;
			}
			else
			{
				return m_Parent.isFunctionalityControlled(funcID);
			}
		}

		/// <summary>
		/// Unknown IDs are ignored, and a known node refuses changes when its CanEnable is false,
		/// so callers that need the outcome must read it back.
		/// </summary>
		internal void setFunctionalityEnabledState(FunctionalityID funcID, 
			                                       Boolean         bNewEnabledState)
		{
			Functionality funcNode = getFunctionality(funcID);
			if (funcNode != null)
			{
                funcNode.Enabled = bNewEnabledState;
			}
		}
		
		internal Boolean isFunctionalityEnabled(FunctionalityID funcID)
		{
			Functionality funcNode = getFunctionality(funcID);
			return (funcNode != null && funcNode.Enabled);
		}
		
		/// <summary>
		/// Searches ancestors before this level, so in a three-level chain a lookup from the bottom
		/// checks top, middle, then bottom; returns null when no level holds the ID.
		/// </summary>
		internal Functionality getFunctionality(FunctionalityID funcID)
		{
			Functionality funcRet = null;
			if (m_Parent != null)
			{
				funcRet = m_Parent.getFunctionality(funcID);
			}
			if (funcRet == null && isFunctionalityInHsh(funcID))
			{
				funcRet = getFunctionalityFromHsh(funcID);
			}
			return funcRet;
		}

		internal void addFunctionality(FunctionalityID    funcID,
			Boolean            bEnabled,
			DelAudioFunctionality funcHandler)
		{
            addFunctionality(funcID, bEnabled, true, funcHandler);
		}

		internal void addFunctionality(FunctionalityID    funcID,
									   Boolean            bEnabled,
									   DelAdaptivePBFunctionality funcHandler)
		{
            addFunctionality(funcID, bEnabled, true, funcHandler);
		}

		internal void addFunctionality(FunctionalityID    funcID,
									   Boolean            bEnabled,
									   DelVoidFunctionality funcHandler)
		{
            addFunctionality(funcID, bEnabled, true, funcHandler);		
		}

        internal void addFunctionality(FunctionalityID    funcID,
                                       Boolean            bEnabled,
                                       Boolean            bCanEnable,
                                       DelVoidFunctionality funcHandler)
        {
            addFunctionality(funcID, bEnabled, bCanEnable, (Object)funcHandler);
        }

        /// <summary>
        /// Does nothing, and raises no event, when the ID is already held here or above, which also
        /// keeps Hashtable.Add from throwing on a duplicate key. The node gets SingleExecute true,
        /// and Enabled is set after construction, so a false bCanEnable leaves it false whatever
        /// bEnabled says.
        /// </summary>
        internal void addFunctionality(FunctionalityID funcID,
                               Boolean         bEnabled,
                               Boolean         bCanEnable,
                               Object          funcHandler)
		{
			if (!isFunctionalityControlled(funcID))
			{
                Functionality funcNew = new Functionality(funcID, bCanEnable);
                funcNew.FunctionalityExecutorHandler = funcHandler;
                funcNew.Enabled = bEnabled;
				
				addFunctionalityToHsh(funcNew);
				OnFunctionalityAdded(funcID);
			}
		}
		
		/// <summary>
		/// Adds an entry with CanEnable true and no handler, and raises no FunctionalityAdded
		/// event.
		/// </summary>
		private void addFunctionality(FunctionalityID funcID,
									  Boolean         bEnabled)
		{

			if (!isFunctionalityControlled(funcID))
			{
				Functionality funcNew = new Functionality(funcID, true);
				funcNew.Enabled = bEnabled;

				addFunctionalityToHsh(funcNew);
			}
		}
		
		
		/// <summary>
		/// Removes only from this level, so an ID held by an ancestor stays; the event is raised
		/// even when nothing was removed, since Hashtable.Remove ignores a missing key.
		/// </summary>
		internal void removeFunctionality(FunctionalityID funcID)
		{
			removeFunctionalityFromHsh(funcID);
			OnFunctionalityRemoved(funcID);
		}
		
		/// <summary>
		/// The child starts empty and with no event subscribers; callers attach handlers to each
		/// level themselves.
		/// </summary>
		internal EnabledFunctionalities createNextLevelFunctionalitiesObject()
		{
			EnabledFunctionalities efsRet = new EnabledFunctionalities();
			efsRet.m_Parent = this;
			
			return efsRet;
		}

		// Property
        internal Functionality[] AllFunctionalty
		{
			get
			{
				// Recursive, so the result runs from the top level down to this one; order within
				// a level follows the Hashtable's enumeration.
				ArrayList arrRet = new ArrayList();
				if (m_Parent != null)
				{
					arrRet.AddRange(m_Parent.AllFunctionalty);
				}
				arrRet.AddRange(getAllFunctionalityInThisLevel());
				return arrRet.ToArray(typeof(Functionality)) as Functionality[];
			}
		}


		#region Event invocation funcions

		protected virtual void OnFunctionalityAdded(FunctionalityID funcID)
		{
			if (FunctionalityAdded != null)
			{
				FunctionalityAdded(funcID);
			}
		}
		
		protected virtual void OnFunctionalityRemoved(FunctionalityID funcID)
		{
			if (FunctionalityRemoved != null)
			{
				FunctionalityRemoved(funcID);
			}
		}

		#endregion
		
		#region Finctionality store in Hastable functions


        private ArrayList getAllFunctionalityInThisLevel()
		{
			return new ArrayList(m_hshFunctionality.Values);
		}
		
        private void addFunctionalityToHsh(Functionality func)
		{
			m_hshFunctionality.Add(func.FuncID.ID, func);
		}
		
        private Functionality getFunctionalityFromHsh(FunctionalityID funcID)
		{
            return m_hshFunctionality[funcID.ID] as Functionality;
		}
		
		private Boolean isFunctionalityInHsh(FunctionalityID funcID)
		{
			return m_hshFunctionality.ContainsKey(funcID.ID);
		}
		private void removeFunctionalityFromHsh(FunctionalityID funcID)
		{
			m_hshFunctionality.Remove(funcID.ID);
		}
		#endregion
	}

    internal class Functionality
	{
		private FunctionalityID m_ID;

        /// <summary>
        /// Entries made through this constructor are single-execute.
        /// </summary>
        internal Functionality(FunctionalityID funcID, Boolean bCanEnable) :
            this(funcID, bCanEnable, true)
		{
		}

        private Boolean m_bEnabled = false;
        private Boolean m_bSingleExecute = true;
        private Boolean m_bCanEnable = true;
        private Boolean m_bBeingExecuted = false;
        private Object m_delFuncHandler = null;
        private Object m_lockObj = new Object();

        internal Functionality(FunctionalityID funcID, Boolean bCanEnable, Boolean bSingleExecute)
		{
			m_ID = funcID;
            m_bCanEnable = bCanEnable;
            m_bSingleExecute = bSingleExecute;
		}

        internal FunctionalityID FuncID
		{
			get
			{
				return m_ID;
			}
		}

        /// <summary>
        /// Writes are dropped when CanEnable is false; because m_bEnabled starts false, such an
        /// entry never reports enabled.
        /// </summary>
        internal Boolean Enabled
        {
            get
            {
                return m_bEnabled;
            }
            set
            {
                if (CanEnable)
                {
                    m_bEnabled = value;
                }
            }
        }

        internal Boolean CanEnable
        {
            get
            {
                return m_bCanEnable;
            }
        }

        internal Boolean SingleExecute
        {
            get
            {
                return m_bSingleExecute;
            }
        }

        /// <summary>
        /// Read and written under m_lockObj so a change made on one thread is seen by another.
        /// </summary>
        internal Boolean BeingExecuted
        {
            get
            {
                Boolean bRet = false;
                lock (m_lockObj)
                {
                    bRet = m_bBeingExecuted;
                }
                return bRet;
            }
            set
            {
                lock (m_lockObj)
                {
                    m_bBeingExecuted = value;
                }
            }
        }

        /// <summary>
        /// Untyped so one slot can hold any of the delegate kinds the add overloads accept; the
        /// executor recovers the type by casting.
        /// </summary>
        internal Object FunctionalityExecutorHandler
        {
            get
            {
                return m_delFuncHandler;
            }
            set
            {
                m_delFuncHandler = value;
            }
        }
	}
}
