using GenuineLogViewer.UserInterface.EntityForms;

namespace GenuineLogViewer.UserInterface.TreeNodes
{
	/// <summary>
	/// Contains information for the control in the tree view, that represents table
	/// with made invocations.
	/// </summary>
	public class TreeNodeMadeInvocations : TreeNodeBase
	{
		/// <summary>
		/// The view is created with the node, so every call to ConstructFormNode returns this same
		/// instance and keeps its state between selections.
		/// </summary>
		private FormNodeMadeInvocations _formNodeMadeInvocations = new FormNodeMadeInvocations();

		/// <summary>
		/// Default constructor.
		/// </summary>
		public TreeNodeMadeInvocations()
		{
			this.Text = @"Made Invocations";
			// Index into the tree view's ImageList; the same value is used when selected.
			this.ImageIndex = (int) ListOfAttachedImages.MadeInvocation;
			this.SelectedImageIndex = (int) ListOfAttachedImages.MadeInvocation;
		}

		/// <summary>
		/// Constructs the associated form node.
		/// </summary>
		/// <returns>Associated FormBaseNode descendant.</returns>
		override public FormBaseNode ConstructFormNode()
		{
			// Returns the shared instance rather than building a new view.
			return this.FormNodeMadeInvocations;
		}

		/// <summary>
		/// Associated FormNodeMadeInvocations instance.
		/// </summary>
		public FormNodeMadeInvocations FormNodeMadeInvocations
		{
			get
			{
				return _formNodeMadeInvocations;
			}
		}
	}
}
