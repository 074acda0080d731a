using GenuineLogViewer.UserInterface.EntityForms;

namespace GenuineLogViewer.UserInterface.TreeNodes
{
	/// <summary>
	/// Contains information for the control in the tree view, that represents table
	/// with channel events.
	/// </summary>
	public class TreeNodeChannelEvents : TreeNodeBase
	{
		/// <summary>
		/// The view is created with the node, so every call to ConstructFormNode returns this same
		/// instance and keeps its state.
		/// </summary>
		private FormNodeChannelEvent _formNodeChannelEvent = new FormNodeChannelEvent();

		/// <summary>
		/// Default constructor.
		/// </summary>
		public TreeNodeChannelEvents()
		{
			this.Text = @"Channel Events";
			// Index into the tree view's ImageList; the same value is used when the node is
			// selected.
			this.ImageIndex = (int) ListOfAttachedImages.ChannelEvent;
			this.SelectedImageIndex = (int) ListOfAttachedImages.ChannelEvent;
		}

		/// <summary>
		/// Constructs the associated form node.
		/// </summary>
		/// <returns>Associated FormBaseNode descendant.</returns>
		override public FormBaseNode ConstructFormNode()
		{
			// Returns the shared instance rather than building a new view.
			return this.FormNodeChannelEvent;
		}

		/// <summary>
		/// Associated FormNodeChannelEvent instance.
		/// </summary>
		public FormNodeChannelEvent FormNodeChannelEvent
		{
			get
			{
				return _formNodeChannelEvent;
			}
		}
	}
}
