using GenuineLogViewer.UserInterface.EntityForms;

namespace GenuineLogViewer.UserInterface.TreeNodes
{
	/// <summary>
	/// Contains information for the control in the tree view, that represents table
	/// with performed invocations.
	/// </summary>
	public class TreeNodePerformedInvocations : TreeNodeBase
	{
		/// <summary>
		/// The view is created with the node, so every call to ConstructFormNode returns this same
		/// instance and keeps its state between selections.
		/// </summary>
		private FormNodePerformedInvocations _formNodePerformedInvocations = new FormNodePerformedInvocations();

		/// <summary>
		/// Default constructor.
		/// </summary>
		public TreeNodePerformedInvocations()
		{
			this.Text = @"Performed Invocations";
			// Index into the tree view's ImageList; the same value is used when the node is
			// selected.
			this.ImageIndex = (int) ListOfAttachedImages.PerformedInvocation;
			this.SelectedImageIndex = (int) ListOfAttachedImages.PerformedInvocation;
		}

		/// <summary>
		/// Constructs the associated form node.
		/// </summary>
		/// <returns>Associated FormBaseNode descendant.</returns>
		override public FormBaseNode ConstructFormNode()
		{
			// Returns the shared instance rather than building a new view.
			return this.FormNodePerformedInvocations;
		}

		/// <summary>
		/// Associated FormNodePerformedInvocations instance.
		/// </summary>
		public FormNodePerformedInvocations FormNodePerformedInvocations
		{
			get
			{
				return _formNodePerformedInvocations;
			}
		}
	}
}
