using GenuineLogViewer.UserInterface.EntityForms;

namespace GenuineLogViewer.UserInterface.TreeNodes
{
	/// <summary>
	/// Contains information for the control in the tree view, that represents table
	/// with messages.
	/// </summary>
	public class TreeNodeMessage : TreeNodeBase
	{
		/// <summary>
		/// The view is created with the node, so every call to ConstructFormNode returns this same
		/// instance and keeps its state.
		/// </summary>
		private FormNodeMessage _formNodeMessage = new FormNodeMessage();

		/// <summary>
		/// Default constructor.
		/// </summary>
		public TreeNodeMessage()
		{
			this.Text = @"Messages";
			// Index into the tree view's ImageList; the same value is used when selected.
			this.ImageIndex = (int) ListOfAttachedImages.Message;
			this.SelectedImageIndex = (int) ListOfAttachedImages.Message;
		}

		/// <summary>
		/// Constructs the associated form node.
		/// </summary>
		/// <returns>Associated FormBaseNode descendant.</returns>
		override public FormBaseNode ConstructFormNode()
		{
			// Returns the shared instance rather than building a new view.
			return this.FormNodeMessage;
		}

		/// <summary>
		/// Associated FormNodeMessage instance.
		/// </summary>
		public FormNodeMessage FormNodeMessage
		{
			get
			{
				return _formNodeMessage;
			}
		}
	}
}
