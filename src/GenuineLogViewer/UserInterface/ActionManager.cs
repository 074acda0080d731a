/*
 * Keeps a name-keyed table of actions and a table of named command groups, each group being a list
 * of action names, and switches the visibility or enabled state of actions group by group. Actions
 * come in through AddCommand or AddCommandClone, which refuse a name already present, and groups
 * come from CreateGroup or CloneGroupTo. SetTheOnlyGroupVisible and SetGroupEnabledState bracket
 * their changes with BeginUpdate and EndUpdate on every toolbar registered through
 * AddToolBarToSynchronizeUpdate. They begin the update only once an action actually changes, and
 * end it in a finally block.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Resources;
using UtilityLibrary.CommandBars;

namespace GenuineLogViewer.UserInterface
{
	/// <summary>
	/// Summary description for ActionManager.
	/// </summary>
	public class ActionManager : IEnumerable 
	{
		public ImageList ImageList;
		Hashtable actions = new Hashtable();
		ArrayList _toolBars = new ArrayList ();

		public ActionManager () { }

		/// <summary>
		/// The clone shares only the image list; its actions, groups and toolbars start empty.
		/// </summary>
		public ActionManager CreateEmptyClone () 
		{
			ActionManager result = new ActionManager ();
			result.ImageList = ImageList;
			return result;
		}

		public void AddCommand (string actionName, string text, int imageIndex, Shortcut shortcut, string tooltip, bool alwaysVisible, ActionEventHandler actionEventHandler) 
		{
			// Names are unique; a second registration under the same name throws instead of
			// replacing the first action.
			if (actions.ContainsKey (actionName)) throw new ApplicationException ("Action with such name is already in existence.");

			Action action = new Action (this, actionName, text, imageIndex, shortcut, tooltip, alwaysVisible);
			if (actionEventHandler != null) action.ClickEvent += actionEventHandler;
			actions [actionName] = action;
		}

		public void AddCommandClone (Action actionBeingCloned, ActionEventHandler actionEventHandler) 
		{
			if (actions.ContainsKey (actionBeingCloned.ActionName)) throw new ApplicationException ("Action with such name is already in existence.");

			Action action = actionBeingCloned.CreateEmptyClone (this);
			if (actionEventHandler != null) action.ClickEvent += actionEventHandler;
			actions [action.ActionName] = action;
		}

		/// <summary>
		/// Registered toolbars and the image list are kept.
		/// </summary>
		public void Clear ()
		{
			commandGroups.Clear ();
			actions.Clear ();
		}

		public Action this [string actionName] 
		{
			get 
			{
				// An unknown name yields null rather than throwing, which lets
				// SetGroupEnabledState skip group entries that have no registered action.
				if (!actions.ContainsKey (actionName)) return null;
				return (Action) actions [actionName];
			}
		}

		public IEnumerator GetEnumerator () 
		{
			// Items are DictionaryEntry pairs with the name as key and the Action as value, in no
			// guaranteed order.
			return actions.GetEnumerator ();
		}

		/// <summary>
		/// Tool bar causes this class to manage BeginUpdate/EndUpdate operations.
		/// </summary>
		/// <param name="toolBar"></param>
		public void AddToolBarToSynchronizeUpdate (ToolBarEx toolBar) 
		{
			_toolBars.Add (toolBar);
		}

		public void BeginUpdate () 
		{
			foreach (ToolBarEx toolBar in _toolBars) toolBar.BeginUpdate ();
		}

		public void EndUpdate () 
		{
			foreach (ToolBarEx toolBar in _toolBars) toolBar.EndUpdate ();
		}

		#region Command groups

		Hashtable commandGroups = new Hashtable (10);

		public void CreateGroup (string groupName, params string[] cmds) 
		{
			if (commandGroups.ContainsKey (groupName)) throw new ApplicationException ("Can't create the same group twice.");
			commandGroups [groupName] = new ArrayList (cmds);
		}

		/// <summary>
		/// The new commands come first, followed by the original group's commands. For example, an
		/// original group of A,B with new command C gives C,A,B. A missing or null original yields
		/// only the new commands. Unlike CreateGroup, an existing result group is overwritten, and
		/// duplicates are kept.
		/// </summary>
		public void CloneGroupTo (string originalGroup, string resultGroup, params string[] newCommands) 
		{
			ArrayList originalCommands = new ArrayList ();
			if (newCommands != null && newCommands.Length > 0) originalCommands.AddRange (newCommands);
			if (originalGroup != null && commandGroups.ContainsKey (originalGroup)) originalCommands.AddRange ((ArrayList) commandGroups [originalGroup]);
			commandGroups [resultGroup] = originalCommands;
		}

		// Events
		public	event EventHandler	VisibleGroupChanged;

		public void SetTheOnlyGroupVisible (string groupName) 
		{
			bool beginUpdateInvoked = false;
			try 
			{
				// An unknown group throws before any BeginUpdate, so the finally block has nothing
				// to end.
				if (!commandGroups.ContainsKey (groupName)) throw new ApplicationException ("Group was not found.");
				ArrayList visibleCommands = (ArrayList) commandGroups [groupName];
			
				foreach (DictionaryEntry de in actions) 
				{
					Action action = (Action) de.Value;
					// Only actions whose visibility differs from their membership in the group are
					// touched; AlwaysVisible actions are never hidden or shown here. Names in the
					// group with no registered action have no effect.
					if (action.Visible != visibleCommands.Contains (action.ActionName) && !action.AlwaysVisible) 
					{
						if (!beginUpdateInvoked) 
						{
							beginUpdateInvoked = true;
							BeginUpdate ();
						}

						action.Visible = visibleCommands.Contains (action.ActionName);
					}
				}

				if (beginUpdateInvoked) 
				{
					// Listeners are told only when at least one action changed, and this happens
					// while the toolbars are still inside the update.
					if (VisibleGroupChanged != null) VisibleGroupChanged (this, EventArgs.Empty);
				}
			}
			finally 
			{
				if (beginUpdateInvoked) EndUpdate ();
			}
		}

		public void SetGroupEnabledState (string groupName, bool enabled) 
		{
			bool beginUpdateInvoked = false;
			try 
			{
				if (!commandGroups.ContainsKey (groupName)) throw new ApplicationException ("Group was not found.");
			
				Action action;
				// Unlike SetTheOnlyGroupVisible, this walks the group's names and leaves actions
				// outside the group as they are.
				foreach (string cmd in (ArrayList) commandGroups [groupName]) 
				{
					action = this [cmd];
					if (action != null && action.Enabled != enabled)
					{
						if (!beginUpdateInvoked) 
						{
							foreach (ToolBarEx toolBar in _toolBars) toolBar.BeginUpdate ();
							beginUpdateInvoked = true;
						}
						action.Enabled = enabled;
					}
				}
			}
			finally 
			{
				if (beginUpdateInvoked) 
					foreach (ToolBarEx toolBar in _toolBars) toolBar.EndUpdate ();
			}
		}
		#endregion
	}
}
