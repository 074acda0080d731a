using System.Windows.Forms;
using GenuineLogViewer.UserInterface.EntityForms;

namespace GenuineLogViewer.UserInterface.TreeNodes
{
	/// <summary>
	/// Contains base information for the controls in the tree view.
	/// </summary>
	public abstract class TreeNodeBase : TreeNode
	{
		/// <summary>
		/// Constructs the associated form node.
		/// </summary>
		/// <returns>Associated FormBaseNode descendant.</returns>
		abstract public FormBaseNode ConstructFormNode();
	}
}
