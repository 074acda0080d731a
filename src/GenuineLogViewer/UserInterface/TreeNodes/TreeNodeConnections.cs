using GenuineLogViewer.UserInterface.EntityForms;

namespace GenuineLogViewer.UserInterface.TreeNodes
{
	/// <summary>
	/// Contains information for the control in the tree view, that represents table
	/// with connections.
	/// </summary>
	public class TreeNodeConnections : TreeNodeBase
	{
		/// <summary>
		/// The view is created with the node, so every call to ConstructFormNode returns this same
		/// instance and keeps its state.
		/// </summary>
		private FormNodeConnections _formNodeConnections = new FormNodeConnections();

		/// <summary>
		/// Default constructor.
		/// </summary>
		public TreeNodeConnections()
		{
			this.Text = @"Connections";
			// Index into the tree view's ImageList; the same value is used when the node is
			// selected.
			this.ImageIndex = (int) ListOfAttachedImages.Connections;
			this.SelectedImageIndex = (int) ListOfAttachedImages.Connections;
		}

		/// <summary>
		/// Constructs the associated form node.
		/// </summary>
		/// <returns>Associated FormBaseNode descendant.</returns>
		override public FormBaseNode ConstructFormNode()
		{
			// Returns the shared instance rather than building a new view.
			return this.FormNodeConnections;
		}

		/// <summary>
		/// Associated FormNodeConnections instance.
		/// </summary>
		public FormNodeConnections FormNodeConnections
		{
			get
			{
				return _formNodeConnections;
			}
		}
	}
}
