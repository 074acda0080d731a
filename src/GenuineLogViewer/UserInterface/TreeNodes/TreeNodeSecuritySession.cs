using GenuineLogViewer.UserInterface.EntityForms;

namespace GenuineLogViewer.UserInterface.TreeNodes
{
	/// <summary>
	/// Contains information for the control in the tree view, that represents table
	/// with security sessions.
	/// </summary>
	public class TreeNodeSecuritySession : TreeNodeBase
	{
		/// <summary>
		/// The view is created with the node, so every call to ConstructFormNode returns this same
		/// instance and keeps its state between selections.
		/// </summary>
		private FormNodeSecuritySession _formNodeSecuritySession = new FormNodeSecuritySession();

		/// <summary>
		/// Default constructor.
		/// </summary>
		public TreeNodeSecuritySession()
		{
			this.Text = @"Security Sessions";
			// Index into the tree view's ImageList; the same value is used when selected.
			this.ImageIndex = (int) ListOfAttachedImages.SecuritySession;
			this.SelectedImageIndex = (int) ListOfAttachedImages.SecuritySession;
		}

		/// <summary>
		/// Constructs the associated form node.
		/// </summary>
		/// <returns>Associated FormBaseNode descendant.</returns>
		override public FormBaseNode ConstructFormNode()
		{
			// Returns the shared instance rather than building a new view.
			return this.FormNodeSecuritySession;
		}

		/// <summary>
		/// Associated FormNodeSecuritySession instance.
		/// </summary>
		public FormNodeSecuritySession FormNodeSecuritySession
		{
			get
			{
				return _formNodeSecuritySession;
			}
		}
	}
}
