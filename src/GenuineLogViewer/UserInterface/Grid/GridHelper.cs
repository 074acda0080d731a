namespace GenuineLogViewer.UserInterface.Grid
{
	using System;
	using System.Windows.Forms;
	using GenuineLogViewer.Preferences;
	using System.Data;





	/// <summary>
	/// Static helpers that build grid column styles, balance and persist column widths, and swap
	/// view-order values between rows.
	/// </summary>
	public class GridHelper
	{





		/// <summary>
		/// Generates a datagridtablestyle object
		/// </summary>
		/// <param name="tableName">Name of the table.</param>
		/// <returns></returns>
		public static DataGridTableStyle GetTableStyle(string tableName)
		{
			// A null name maps to "Table", the default name DataSet gives a table.
			if (tableName == null)
				tableName = "Table";

			// We set the datagridtablestyle and mapping name
			DataGridTableStyle dataGridTableStyle = new DataGridTableStyle();
			dataGridTableStyle.MappingName = tableName;

			return dataGridTableStyle;
		}







		/// <summary>
		/// Adds the column.
		/// </summary>
		/// <param name="dataGridTableStyle">The data grid table style.</param>
		/// <param name="headerText">The header text.</param>
		/// <param name="mappingName">Name of the mapping.</param>
		/// <param name="readOnly">if set to <c>true</c> [read only].</param>
		/// <param name="dataGridWorkSet">The data grid work set.</param>
		public static void AddColumn(DataGridTableStyle dataGridTableStyle, string headerText, string mappingName, bool readOnly, DataGridWorkSet dataGridWorkSet)
		{
			// Every column starts 100 pixels wide with an empty format, so no date formatting
			// happens until Format is set to "d".
			DataGridTextBoxColumn column = new GenuineLogViewer.UserInterface.Grid.DataGridTextBoxColumn(string.Empty, headerText, mappingName, 100, dataGridWorkSet);
			column.ReadOnly = readOnly;
			dataGridTableStyle.GridColumnStyles.Add(column);
		}



		/// <summary>
		/// Adds the column.
		/// </summary>
		/// <param name="dataGridTableStyle">The data grid table style.</param>
		/// <param name="headerText">The header text.</param>
		/// <param name="mappingName">Name of the mapping.</param>
		/// <param name="dataGridWorkSet">The data grid work set.</param>
		public static void AddColumn(DataGridTableStyle dataGridTableStyle, string headerText, string mappingName, DataGridWorkSet dataGridWorkSet)
		{
			AddColumn(dataGridTableStyle, headerText, mappingName, false, dataGridWorkSet);
		}








		/// <summary>
		/// Adds a boolean column to grid using the databinding as int.
		/// </summary>
		/// <param name="dataGridTableStyle">The data grid table style.</param>
		/// <param name="headerText">The header text.</param>
		/// <param name="mappingName">Name of the mapping.</param>
		public static void AddBoolColumn(DataGridTableStyle dataGridTableStyle, string headerText, string mappingName)
		{
			// The short overload makes the column editable.
			AddBoolColumn(dataGridTableStyle, headerText, mappingName, false);
		}

		public static void AddBoolColumn(DataGridTableStyle dataGridTableStyle, string headerText, string mappingName, bool readOnly)
		{
			// We set the bool column with the right settings
			DataGridBoolColumn column = new DataGridBoolColumn();
			column.HeaderText = headerText;
			column.MappingName = mappingName;
			column.ReadOnly = readOnly;
			
			// Binds true and false to the ints 1 and 0, so the column must hold Int32 values for
			// the checkbox to match.
			column.FalseValue = 0;
			column.TrueValue = 1;
			column.NullValue = DBNull.Value;

			// AllowNull false stops clicks from cycling to a third, null state.
			column.AllowNull = false;

			dataGridTableStyle.GridColumnStyles.Add(column);
		}






		/// <summary>
		/// Adds a boolean column to grid using the databinding as byte.
		/// </summary>
		/// <param name="dataGridTableStyle">The data grid table style.</param>
		/// <param name="headerText">The header text.</param>
		/// <param name="mappingName">Name of the mapping.</param>
		public static void AddBoolTinyColumn(DataGridTableStyle dataGridTableStyle, string headerText, string mappingName)
		{
			AddBoolTinyColumn(dataGridTableStyle, headerText, mappingName, false);
		}

		public static void AddBoolTinyColumn(DataGridTableStyle dataGridTableStyle, string headerText, string mappingName, bool readOnly)
		{
			// We set the bool column with the right settings
			DataGridBoolColumn column = new DataGridBoolColumn();
			column.HeaderText = headerText;
			column.MappingName = mappingName;
			column.ReadOnly = readOnly;
			
			// Same as AddBoolColumn, but the values are boxed bytes for tinyint-style columns; an
			// int 1 would not equal a byte 1.
			column.FalseValue = (byte) 0;
			column.TrueValue = (byte) 1;
			column.NullValue = DBNull.Value;

			column.AllowNull = false;

			dataGridTableStyle.GridColumnStyles.Add(column);
		}




		/// <summary>
		/// Adds a boolean column to grid where a missing value means false.
		/// </summary>
		/// <param name="dataGridTableStyle">The data grid table style.</param>
		/// <param name="headerText">The header text.</param>
		/// <param name="mappingName">Name of the mapping.</param>
		public static void AddSoftBoolColumn(DataGridTableStyle dataGridTableStyle, string headerText, string mappingName)
		{
			AddSoftBoolColumn(dataGridTableStyle, headerText, mappingName, false);
		}

		public static void AddSoftBoolColumn(DataGridTableStyle dataGridTableStyle, string headerText, string mappingName, bool readOnly)
		{
			// We set the bool column with the right settings
			DataGridBoolColumn column = new DataGridBoolColumn();
			column.HeaderText = headerText;
			column.MappingName = mappingName;
			column.ReadOnly = readOnly;
			
			// DBNull is read as unchecked, and checking stores 1.
			column.FalseValue = DBNull.Value;
			column.TrueValue = 1;
			column.NullValue = null;

			column.AllowNull = false;

			dataGridTableStyle.GridColumnStyles.Add(column);
		}





		/// <summary>
		/// Balances the columns for the specified table.
		/// </summary>
		/// <param name="dataGrid">The data grid.</param>
		/// <param name="tableName">Name of the table.</param>
		public static void BalanceColumns(DataGrid dataGrid, string tableName)
		{
			//
			// We fetch the required objects
			//
			DataGridTableStyle gridTableStyle = dataGrid.TableStyles[tableName];
			// A table with no columns would divide by zero here.
			int numColumns = gridTableStyle.GridColumnStyles.Count;
			int width = dataGrid.Width - dataGrid.RowHeaderWidth;
			// Integer division drops the remainder; 700 pixels over 3 columns gives 233 each and
			// leaves 1 pixel.
			int columnWidth = width / numColumns;

			for (int i=0; i < numColumns; i++)
				gridTableStyle.GridColumnStyles[i].Width = columnWidth;
		}




		/// <summary>
		/// Saves the column widths for table.
		/// </summary>
		/// <param name="dataGrid">The data grid.</param>
		/// <param name="formType">Type of the form.</param>
		/// <param name="tableName">Name of the table.</param>
		public static void SaveColumnWidthsForTable(DataGrid dataGrid, Type formType, string tableName)
		{
			// Widths are keyed by the form's full type name plus each column's mapping name.
			SaveColumnWidthsForTable(dataGrid, tableName, formType.FullName);
		}




		/// <summary>
		/// Saves the column widths for table.
		/// </summary>
		/// <param name="dataGrid">The data grid.</param>
		/// <param name="tableName">Name of the table.</param>
		/// <param name="formLabel">The form label.</param>
		public static void SaveColumnWidthsForTable(DataGrid dataGrid, string tableName, string formLabel)
		{
			DataGridTableStyle dataGridTableStyle = dataGrid.TableStyles[tableName];
			if (dataGridTableStyle == null)
				return;

			foreach (DataGridColumnStyle dataGridColumnStyle in dataGridTableStyle.GridColumnStyles)
				ThePreferences.SetColumnWidth(formLabel, dataGridColumnStyle.MappingName, dataGridColumnStyle.Width);
		}




		/// <summary>
		/// Loads the column widths for table.
		/// </summary>
		/// <param name="dataGrid">The data grid.</param>
		/// <param name="formType">Type of the form.</param>
		/// <param name="tableName">Name of the table.</param>
		public static void LoadColumnWidthsForTable(DataGrid dataGrid, Type formType, string tableName)
		{
			LoadColumnWidthsForTable(dataGrid, tableName, formType.FullName);
		}





		/// <summary>
		/// Loads the column widths for table.
		/// </summary>
		/// <param name="dataGrid">The data grid.</param>
		/// <param name="tableName">Name of the table.</param>
		/// <param name="formLabel">The form label.</param>
		public static void LoadColumnWidthsForTable(DataGrid dataGrid, string tableName, string formLabel)
		{
			DataGridTableStyle dataGridTableStyle = dataGrid.TableStyles[tableName];
			if (dataGridTableStyle == null)
				return;

			int width;
			foreach (DataGridColumnStyle dataGridColumnStyle in dataGridTableStyle.GridColumnStyles)
			{
				width = ThePreferences.GetColumnWidth(formLabel, dataGridColumnStyle.MappingName);

				// A stored width of 0 means no saved value; that column keeps its default width.
				if (width == 0)
					continue;

				dataGridColumnStyle.Width = width;
			}
		}





		/// <summary>
		/// Fetches the current data row.
		/// </summary>
		/// <param name="dataGrid">The data grid.</param>
		/// <param name="dataView">The data view.</param>
		/// <returns></returns>
		public static DataRow FetchCurrentDataRow(DataGrid dataGrid, DataView dataView)
		{
			try
			{
				int currentRowIndex = dataGrid.CurrentRowIndex;

				// Returns null when nothing is selected or the index is outside the view, for
				// example after filtering.
				if(currentRowIndex < 0 || currentRowIndex >= dataView.Count)
				{
					return null;
				}
			
				return dataView[currentRowIndex].Row;
			}
			catch
			{
			}

			return null;
		}





		/// <summary>
		/// Moves up by view order.
		/// </summary>
		/// <param name="dataGrid">The data grid.</param>
		/// <param name="dataView">The data view.</param>
		/// <param name="viewOrderFieldName">Name of the view order field.</param>
		public static void MoveUpByViewOrder(DataGrid dataGrid, DataView dataView, string viewOrderFieldName)
		{
			try
			{
				if (dataView.Count <= 1)
					return;

				// Sort the data view
				dataView.Sort = "[" + viewOrderFieldName + "]";

				// The field must hold ints that are 1-based and unique; a cast failure or a
				// duplicate is swallowed and the move is skipped.
				DataRow dataRow = FetchCurrentDataRow(dataGrid, dataView);
				if (dataRow == null)
					return;

				// Get the current view order
				int currentViewOrder = (int) dataRow[viewOrderFieldName];

				// Is there a value above 1?
				if (currentViewOrder <= 1)
					return;

				// Calculate the new view order
				int newViewOrder = currentViewOrder - 1;

				// Get data row with this new value
				DataRow[] dataRowsWithNewViewOrder = dataView.Table.Select(viewOrderFieldName + " = " + newViewOrder.ToString());
				// A missing neighbour or a duplicate order value leaves everything unchanged.
				if (dataRowsWithNewViewOrder.Length != 1)
					return;

				// Get the found data row
				DataRow foundDataRow = dataRowsWithNewViewOrder[0];

				// The index is read before the swap because the sorted view reorders the rows as
				// soon as the values change.
				int currentRowIndex = dataGrid.CurrentRowIndex;

				// Update the view orders
				foundDataRow[viewOrderFieldName] = currentViewOrder;
				// After the swap the row sits one place higher, so the selection follows it.
				dataRow[viewOrderFieldName] = newViewOrder;

				// Set selection in the data grid
				dataGrid.CurrentRowIndex = currentRowIndex - 1;
			}
			catch
			{
			}
		}




		/// <summary>
		/// Moves the down by view order.
		/// </summary>
		/// <param name="dataGrid">The data grid.</param>
		/// <param name="dataView">The data view.</param>
		/// <param name="viewOrderFieldName">Name of the view order field.</param>
		public static void MoveDownByViewOrder(DataGrid dataGrid, DataView dataView, string viewOrderFieldName)
		{
			try
			{
				if (dataView.Count <= 1)
					return;

				// Sort the data view
				dataView.Sort = "[" + viewOrderFieldName + "]";

				DataRow dataRow = FetchCurrentDataRow(dataGrid, dataView);
				if (dataRow == null)
					return;

				// Get the current view order
				int currentViewOrder = (int) dataRow[viewOrderFieldName];

				// Is there a value below data view count?
				if (currentViewOrder >= dataView.Count)
					return;

				// Calculate the new view order
				int newViewOrder = currentViewOrder + 1;

				// Get data row with this new value
				DataRow[] dataRowsWithNewViewOrder = dataView.Table.Select(viewOrderFieldName + " = " + newViewOrder.ToString());
				if (dataRowsWithNewViewOrder.Length != 1)
					return;

				// Get the found data row
				DataRow foundDataRow = dataRowsWithNewViewOrder[0];

				int currentRowIndex = dataGrid.CurrentRowIndex;
				
				// Update the view orders
				foundDataRow[viewOrderFieldName] = currentViewOrder;
				// The swap moves the row one place down in the sorted view, and the selection
				// follows it.
				dataRow[viewOrderFieldName] = newViewOrder;

				// Set selection in the data grid
				dataGrid.CurrentRowIndex = currentRowIndex + 1;
			}
			catch
			{
			}
		}
	}
}
