namespace GenuineLogViewer.UserInterface.Grid
{
	using System;
	using System.Windows.Forms;
	using System.Drawing;

	/// <summary>
	/// DataGrid that shows the hovered cell's text as a tooltip.
	/// </summary>
	public class FixedDataGrid : DataGrid
	{
		private int hitRow;
		private int hitCol;
		private System.Windows.Forms.ToolTip toolTip;

		public FixedDataGrid()
		{
			hitRow = -1;
			hitCol = -1;
			toolTip = new System.Windows.Forms.ToolTip();
			// Short delays plus a very long AutoPopDelay keep the tooltip up for as long as the
			// pointer stays on the cell.
			toolTip.InitialDelay = 10;
			toolTip.AutoPopDelay = 5000000;
			toolTip.ReshowDelay = 10;
			toolTip.ShowAlways = true;
			//
			// We add a mouse move event handler which activates the tool tip
			//
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(HandleMouseMove);
		}


		protected override void Dispose(bool disposing)
		{
			if (disposing)
				toolTip.Dispose();
			base.Dispose(disposing);
		}

		private void HandleMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{

			// Which hit are we on?
			DataGrid.HitTestInfo hitTestInfo = HitTest(new Point(e.X, e.Y));

			//
			// If we hit a cell, we update the tool tip
			//
			if (hitTestInfo.Type == DataGrid.HitTestType.Cell) 
			{
				// If new position is different from old position
				if (hitTestInfo.Row != hitRow || hitTestInfo.Column != hitCol) 
				{
					//
					// We remember the new position.
					//
					hitRow = hitTestInfo.Row;
					hitCol = hitTestInfo.Column;

					//
					// We clear the old tool tip.
					//
					if (this.toolTip != null)
						if (toolTip.Active == true)
							toolTip.Active = false;

					// We set the new tool tip
					toolTip.SetToolTip(this, this[hitRow, hitCol].ToString());
					// Deactivating first and then reactivating makes the new text show at once
					// rather than keeping the old popup.
					toolTip.Active = true;
				}
			}
		}

		protected override void OnLeave(EventArgs e)
		{
			// Mono's grid ends the edit of its list on leaving, and throws when it has no list
			// yet, as the raw content view has until a table is chosen.
			if (ListManager != null)
				base.OnLeave(e);
		}
	}
}
