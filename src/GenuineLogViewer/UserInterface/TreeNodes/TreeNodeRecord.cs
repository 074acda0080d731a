using GenuineLogViewer.UserInterface.EntityForms;

namespace GenuineLogViewer.UserInterface.TreeNodes
{
	/// <summary>
	/// Contains information for the control in the tree view, that represents table
	/// with log records.
	/// </summary>
	public class TreeNodeRecord : TreeNodeBase
	{
		/// <summary>
		/// The view is created with the node, so every call to ConstructFormNode returns this same
		/// instance and keeps its state.
		/// </summary>
		private FormNodeRecord _formNodeRecord = new FormNodeRecord();

		/// <summary>
		/// Default constructor.
		/// </summary>
		public TreeNodeRecord()
		{
			this.Text = @"Log Records";
			// Index into the tree view's ImageList; the same value is used when selected.
			this.ImageIndex = (int) ListOfAttachedImages.Records;
			this.SelectedImageIndex = (int) ListOfAttachedImages.Records;
		}

		/// <summary>
		/// Constructs the associated form node.
		/// </summary>
		/// <returns>Associated FormBaseNode descendant.</returns>
		override public FormBaseNode ConstructFormNode()
		{
			// Returns the shared instance rather than building a new view.
			return this.FormNodeRecord;
		}

		/// <summary>
		/// Associated FormNodeRecord instance.
		/// </summary>
		public FormNodeRecord FormNodeRecord
		{
			get
			{
				return _formNodeRecord;
			}
		}
	}
}
