using GenuineLogViewer.UserInterface.EntityForms;

namespace GenuineLogViewer.UserInterface.TreeNodes
{
	/// <summary>
	/// Contains information for the control in the tree view, that represents table
	/// with debug messages.
	/// </summary>
	public class TreeNodeDebugMessage : TreeNodeBase
	{
		/// <summary>
		/// The view is created with the node, so every call to ConstructFormNode returns this same
		/// instance and keeps its state.
		/// </summary>
		private FormNodeDebugMessage _formNodeDebugMessage = new FormNodeDebugMessage();

		/// <summary>
		/// Default constructor.
		/// </summary>
		public TreeNodeDebugMessage()
		{
			this.Text = @"Debug Messages";
			// Index into the tree view's ImageList; the same value is used when the node is
			// selected.
			this.ImageIndex = (int) ListOfAttachedImages.DebugRecords;
			this.SelectedImageIndex = (int) ListOfAttachedImages.DebugRecords;
		}

		/// <summary>
		/// Constructs the associated form node.
		/// </summary>
		/// <returns>Associated FormBaseNode descendant.</returns>
		override public FormBaseNode ConstructFormNode()
		{
			// Returns the shared instance rather than building a new view.
			return this.FormNodeDebugMessage;
		}

		/// <summary>
		/// Associated FormNodeDebugMessage instance.
		/// </summary>
		public FormNodeDebugMessage FormNodeDebugMessage
		{
			get
			{
				return _formNodeDebugMessage;
			}
		}
	}
}
