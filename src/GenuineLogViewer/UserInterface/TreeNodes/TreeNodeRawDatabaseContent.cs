using GenuineLogViewer.UserInterface.EntityForms;

namespace GenuineLogViewer.UserInterface.TreeNodes
{
	/// <summary>
	/// Contains information for the control in the tree view, that represents
	/// raw database content.
	/// </summary>
	public class TreeNodeRawDatabaseContent : TreeNodeBase
	{
		/// <summary>
		/// The view is created with the node, so every call to ConstructFormNode returns this same
		/// instance and keeps its state.
		/// </summary>
		private FormNodeRawDatabaseContent _formNodeRawDatabaseContent = new FormNodeRawDatabaseContent();

		/// <summary>
		/// Default constructor.
		/// </summary>
		public TreeNodeRawDatabaseContent()
		{
			this.Text = @"ZZZ_Raw Database Content";
			// Indexes into the tree view's ImageList; the two values differ, so the icon changes
			// from 15 to 22 while the node is selected.
			this.ImageIndex = (int) ListOfAttachedImages.PerformedInvocation;
			this.SelectedImageIndex = (int) ListOfAttachedImages.WindowWithCircleAndLine;
		}

		/// <summary>
		/// Constructs the associated form node.
		/// </summary>
		/// <returns>Associated FormBaseNode descendant.</returns>
		override public FormBaseNode ConstructFormNode()
		{
			// Returns the shared instance rather than building a new view.
			return this.FormNodeRawDatabaseContent;
		}

		/// <summary>
		/// Associated FormNodeRawDatabaseContent instance.
		/// </summary>
		public FormNodeRawDatabaseContent FormNodeRawDatabaseContent
		{
			get
			{
				return _formNodeRawDatabaseContent;
			}
		}
	}
}
