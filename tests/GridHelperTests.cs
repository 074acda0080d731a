/*
 * Checks that GridHelper's moves swap the current row's ViewOrder with its neighbour's, that the
 * grid's current row follows the moved row, and that a move at either end changes nothing.
 */
using System;
using System.Data;
using System.Windows.Forms;
using GenuineLogViewer.UserInterface.Grid;
using Xunit;

public class GridHelperTests
{
	static DataView CreateView()
	{
		DataTable table = new DataTable("Items");
		table.Columns.Add("Name", typeof(string));
		table.Columns.Add("ViewOrder", typeof(int));
		table.Rows.Add("a", 1);
		table.Rows.Add("b", 2);
		table.Rows.Add("c", 3);
		// Sorting by ViewOrder makes a row's grid index follow its order: a, b and c start at
		// indexes 0, 1 and 2.
		return new DataView(table, null, "ViewOrder", DataViewRowState.CurrentRows);
	}

	static int OrderOf(DataView view, string name)
	{
		return (int) view.Table.Select("Name = '" + name + "'")[0]["ViewOrder"];
	}

	[Fact]
	public void MovesSwapViewOrderWithTheNeighbourAndFollowTheRow()
	{
		DataView view = CreateView();
		using (Form form = new Form())
		{
			DataGrid grid = new DataGrid();
			form.Controls.Add(grid);
			// The grid is on a shown form before binding, so it has a binding context and
			// CurrentRowIndex can be set.
			form.Show();
			grid.SetDataBinding(view, null);

			// Row 1 is b (order 2); moving up swaps it with a, so b gets 1 and a gets 2, and the
			// current row follows b to index 0.
			grid.CurrentRowIndex = 1;
			GridHelper.MoveUpByViewOrder(grid, view, "ViewOrder");
			Assert.Equal(1, OrderOf(view, "b"));
			Assert.Equal(2, OrderOf(view, "a"));
			Assert.Equal(0, grid.CurrentRowIndex);

			GridHelper.MoveUpByViewOrder(grid, view, "ViewOrder");
			Assert.Equal(1, OrderOf(view, "b"));

			grid.CurrentRowIndex = 1;
			GridHelper.MoveDownByViewOrder(grid, view, "ViewOrder");
			Assert.Equal(3, OrderOf(view, "a"));
			Assert.Equal(2, OrderOf(view, "c"));
			Assert.Equal(2, grid.CurrentRowIndex);

			GridHelper.MoveDownByViewOrder(grid, view, "ViewOrder");
			Assert.Equal(3, OrderOf(view, "a"));
		}
	}
}
