using GenuineLogViewer.UserInterface.EntityForms;

namespace GenuineLogViewer.UserInterface.TreeNodes
{
	/// <summary>
	/// Contains information for the control in the tree view, that represents table
	/// with remote hosts.
	/// </summary>
	public class TreeNodeRemoteHost : TreeNodeBase
	{
		/// <summary>
		/// The view is created with the node, so every call to ConstructFormNode returns this same
		/// instance and keeps its state.
		/// </summary>
		private FormNodeRemoteHost _formNodeRemoteHost = new FormNodeRemoteHost();

		/// <summary>
		/// Default constructor.
		/// </summary>
		public TreeNodeRemoteHost()
		{
			this.Text = @"Remote Hosts";
			// Index into the tree view's ImageList; the same value is used when selected.
			this.ImageIndex = (int) ListOfAttachedImages.RemoteHost;
			this.SelectedImageIndex = (int) ListOfAttachedImages.RemoteHost;
		}

		/// <summary>
		/// Constructs the associated form node.
		/// </summary>
		/// <returns>Associated FormBaseNode descendant.</returns>
		override public FormBaseNode ConstructFormNode()
		{
			// Returns the shared instance rather than building a new view.
			return this.FormNodeRemoteHost;
		}

		/// <summary>
		/// Associated FormNodeRemoteHost instance.
		/// </summary>
		public FormNodeRemoteHost FormNodeRemoteHost
		{
			get
			{
				return _formNodeRemoteHost;
			}
		}
	}
}
