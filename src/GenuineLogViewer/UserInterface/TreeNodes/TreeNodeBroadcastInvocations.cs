using GenuineLogViewer.UserInterface.EntityForms;

namespace GenuineLogViewer.UserInterface.TreeNodes
{
	/// <summary>
	/// Contains information for the control in the tree view, that represents table
	/// with broadcast invocations.
	/// </summary>
	public class TreeNodeBroadcastInvocations : TreeNodeBase
	{
		/// <summary>
		/// The view is created with the node, so every call to ConstructFormNode returns this same
		/// instance and keeps its state between selections.
		/// </summary>
		private FormNodeBroadcastInvocation _formNodeBroadcastInvocation = new FormNodeBroadcastInvocation();

		/// <summary>
		/// Default constructor.
		/// </summary>
		public TreeNodeBroadcastInvocations()
		{
			this.Text = @"Broadcast Invocations";
			// Index into the tree view's ImageList; the selected index matches so the icon stays
			// the same when the node is selected.
			this.ImageIndex = (int) ListOfAttachedImages.BroadcastEngineInvocation;
			this.SelectedImageIndex = (int) ListOfAttachedImages.BroadcastEngineInvocation;
		}

		/// <summary>
		/// Constructs the associated form node.
		/// </summary>
		/// <returns>Associated FormBaseNode descendant.</returns>
		override public FormBaseNode ConstructFormNode()
		{
			// Returns the shared instance rather than building a new view each time.
			return this.FormNodeBroadcastInvocation;
		}

		/// <summary>
		/// Associated FormNodeBroadcastInvocation instance.
		/// </summary>
		public FormNodeBroadcastInvocation FormNodeBroadcastInvocation
		{
			get
			{
				return _formNodeBroadcastInvocation;
			}
		}
	}
}
