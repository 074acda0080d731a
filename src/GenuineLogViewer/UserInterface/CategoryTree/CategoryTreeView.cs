using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;

namespace GenuineLogViewer.UserInterface.CategoryTree {
	/// <summary>
	/// Verwendet statt <see cref="TreeView"/>, um die Tooltips steuern zu können.
	/// </summary>
	public class CategoryTreeView : TreeView {
		#region Win32 API
		private const int TVS_NOTOOLTIPS = 0x0080;
		private const int GWL_STYLE = -16;

		/// <summary>
		/// Ermittelt ein Fenster-Attribut.
		/// </summary>
		/// <param name="hWnd">Handle auf Fenster.</param>
		/// <param name="nIndex">Nummer des Attributs.</param>
		/// <returns>Attribut-Wert.</returns>
		[DllImport("User32.dll", CharSet=CharSet.Auto)]
		public static extern int GetWindowLong(
			IntPtr hWnd, // handle to window
			
			int nIndex	// index of value to retrieve
			);

		/// <summary>
		/// Setzt ein Fenster-Attribut.
		/// </summary>
		/// <param name="hWnd">Handle auf Fenster.</param>
		/// <param name="nIndex">Nummer des Attributs.</param>
		/// <param name="dwNewLong">Attribut-Wert.</param>
		/// <returns>Attribut im früheren Zustand.</returns>
		[DllImport("User32.dll", CharSet=CharSet.Auto)]
		public static extern int SetWindowLong(
			IntPtr hWnd,	// handle to window
			
			int nIndex,		// index of value to set
			
			int dwNewLong	// new value
			);
		#endregion



		/// <summary>
		/// Konstruktor.
		/// </summary>
		public CategoryTreeView() {
		}


		/// <summary>
		/// Schaltet die normalen Tooltips im Control kurz aus und wieder ein,
		/// um sie zurückzusetzen.
		/// </summary>
		public void EnableToolTips() {
			// Reading Handle creates the window handle if it does not exist yet.
			int style = GetWindowLong(Handle, GWL_STYLE);

			// Sets the no-tooltips bit and then clears it, which switches the tooltips off and on
			// again. Both values come from one read, so the control always ends with tooltips
			// enabled, even if the bit was set before.
			SetWindowLong(Handle, GWL_STYLE, style | TVS_NOTOOLTIPS);
			SetWindowLong(Handle, GWL_STYLE, style & ~TVS_NOTOOLTIPS);
		}

		/// <summary>
		/// Event wird beim Aktivieren des Kontextmenüs ausgelöst.
		/// </summary>
		public event ContextMenuActivatingDelegate ContextMenuActivatingEvent;
		
		private TreeNode _lastRightClickSelectedNode=null;

		/// <summary>
		/// Beim Rechtsklick gewählter Knoten
		/// </summary>
		public System.Windows.Forms.TreeNode LastRightClickSelectedNode {
			get {
				return _lastRightClickSelectedNode;
			}
		}

		/// <summary>
		/// Behandelt das Maus-Drücken-Ereignis für die rechte Maustaste.
		/// </summary>
		/// <param name="e">Ereignis-Parameter.</param>
		protected override void OnMouseDown(MouseEventArgs e) {
			base.OnMouseDown (e);
			
			// Null when the press hits no node, which later suppresses the event.
			if ((e.Button & MouseButtons.Right)!=0)
				_lastRightClickSelectedNode=GetNodeAt( e.X , e.Y );
		}

		/// <summary>
		/// Behandelt das Maus-Loslassen-Ereignis für die rechte Maustaste.
		/// </summary>
		/// <param name="e">Ereignis-Parameter.</param>
		protected override void OnMouseUp(MouseEventArgs e) {
			base.OnMouseUp (e);

			try {
				// The node must still belong to this tree. A node removed between press and
				// release has no TreeView.
				if (((e.Button & MouseButtons.Right)!=0)
					&&(ContextMenuActivatingEvent!=null)
					&&(LastRightClickSelectedNode!=null)
					&&(LastRightClickSelectedNode.TreeView==this)
					) {

					// TreeNode selektieren, der beim Drücken der Maustaste getroffen wurde
					SelectedNode=LastRightClickSelectedNode;
					// Selection can be refused, for example by a BeforeSelect handler that cancels
					// it. In that case no event is raised.
					if (SelectedNode!=LastRightClickSelectedNode)
						return;
					
					
					Point screenCoordinates=new Point( e.X , e.Y );
					// Handlers receive screen coordinates, ready for placing a menu.
					screenCoordinates=PointToScreen( screenCoordinates );

					ContextMenuActivatingEvent( this , new ContextMenuActivatingArgs( screenCoordinates , LastRightClickSelectedNode ) );
				}
			} finally {
				// Runs on every release, including the early return and exceptions, so a stored
				// node serves only one press-release pair.
				_lastRightClickSelectedNode=null;
			}
		}
	
	}


	/// <summary>
	/// Übergabe-Parameter-Struktur für <see cref="CategoryTreeView"/>.
	/// </summary>
	public class ContextMenuActivatingArgs : EventArgs	{
		/// <summary>
		/// Bildschirm-Koordinaten
		/// </summary>
		public Point ScreenCoordinates;
		
		/// <summary>
		/// Item
		/// </summary>
		public object Item;
		
		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="screenCoordinates">Bildschirm-Koordinaten</param>
		/// <param name="Item">Objekt</param>
		public ContextMenuActivatingArgs(Point screenCoordinates , object Item) {
			ScreenCoordinates=screenCoordinates;
			this.Item=Item;
		}
	}
}
