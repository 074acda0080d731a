using System;
using System.Windows.Forms;
using System.Resources;

namespace GenuineLogViewer.UserInterface
{
	/// <summary>
	/// Summary description for argument of action event.
	/// </summary>
	public class ActionEventArgs : System.EventArgs 
	{
		/// <summary>
		/// Set by the constructor; IsAction compares its ActionName, so a null action makes
		/// IsAction throw.
		/// </summary>
		public Action Action;
		public bool Processed = false;

		public ActionEventArgs (Action action) 
		{
			Action = action;
		}

		public bool IsAction (string actionName) 
		{
			return Action.ActionName == actionName;
		}
	}
}
