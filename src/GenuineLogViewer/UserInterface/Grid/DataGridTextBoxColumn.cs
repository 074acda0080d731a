namespace GenuineLogViewer.UserInterface.Grid
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Threading;

	/// <summary>
	/// Text column that cannot be edited and paints each cell itself, for date formatting,
	/// selection colours and per-row colour schemes.
	/// </summary>
	public class DataGridTextBoxColumn : System.Windows.Forms.DataGridTextBoxColumn
	{
		private static Brush[] backgroundBrushes = new Brush[]
			{
				new SolidBrush(Color.FromArgb(170, 170, 255)),
				new SolidBrush(Color.FromArgb(249, 170, 255)),
				new SolidBrush(Color.FromArgb(162, 255, 159)),
				new SolidBrush(Color.FromArgb(169, 005, 038)),
				new SolidBrush(Color.FromArgb(187, 224, 255)),
				new SolidBrush(Color.FromArgb(251, 255, 166)),
				new SolidBrush(Color.FromArgb(162, 255, 224)),
				new SolidBrush(Color.FromArgb(227, 255, 162)),
				new SolidBrush(Color.FromArgb(255, 162, 239)),
				new SolidBrush(Color.FromArgb(159, 193, 255))
			};

		private static Brush[] foregroundBrushes = new Brush[]
			{
				new SolidBrush(System.Drawing.Color.FromKnownColor(KnownColor.ControlText)),
				new SolidBrush(System.Drawing.Color.FromKnownColor(KnownColor.ControlText)),
				new SolidBrush(System.Drawing.Color.FromKnownColor(KnownColor.ControlText)),
				new SolidBrush(System.Drawing.Color.FromKnownColor(KnownColor.ControlLightLight))
			};

		private DataGridWorkSet _dataGridWorkSet;
		private SizeF _stringSize;

		public DataGridTextBoxColumn(string format, string headerText, string mappingName, int width, DataGridWorkSet dataGridWorkSet)
		{
			Format = format;
			HeaderText = headerText;
			MappingName = mappingName;
			Width = width;
			_dataGridWorkSet = dataGridWorkSet;
		}

		//----------------------------------------------------------------------
		public DataGridWorkSet DataGridWorkSet
		{
			get
			{
				return _dataGridWorkSet;
			}
		}
		
		// custom Edit method to stop the editing of cells in the grid
		protected override void Edit(System.Windows.Forms.CurrencyManager source, int rowNum, System.Drawing.Rectangle bounds, bool isReadOnly, string instantText, bool cellIsVisible)
		{
		}

		// custom paint method to allow coloring cells in the grids
		protected override void Paint(System.Drawing.Graphics g, System.Drawing.Rectangle bounds, System.Windows.Forms.CurrencyManager source, int rowNum, System.Drawing.Brush backBrush, System.Drawing.Brush foreBrush, bool alignToRight)
		{
			// We fetch the value of the cell
			object columnValue = this.GetColumnValueAtRow(source, rowNum);

			// If date has to displayed in short, format it accordingly
			if (Format == "d")
			{
				// If the value cannot be turned into a date, the raw value is drawn unchanged.
				try
				{
					if (Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName == "de")
						// We format the string for the german date layout
						columnValue = String.Format("{0:d}", Convert.ToDateTime(columnValue).ToString("dd/MM/yy"));
					else
						columnValue = String.Format("{0:d}", Convert.ToDateTime(columnValue));
				}
				catch
				{
				}
			}

			// if the current row then set the current row back and fore colors
			if( this.DataGridTableStyle.DataGrid.CurrentRowIndex == rowNum )
			{
				// we draw the selection background first and the text on top of it
				using (Brush selectionBackBrush = new SolidBrush(this.DataGridTableStyle.SelectionBackColor))
					g.FillRectangle(selectionBackBrush, bounds);
				// The selected row draws the text at its natural width with no clipping rectangle,
				// unlike the other rows.
				using (Brush selectionForeBrush = new SolidBrush(this.DataGridTableStyle.SelectionForeColor))
					g.DrawString( Convert.ToString(columnValue), this.DataGridTableStyle.DataGrid.Font, 
									selectionForeBrush, 
									bounds.X + 2 , 
									bounds.Y + 2 );
			}
			else
			{
				// Rows are coloured from the work set's brushes, not from the unused static arrays
				// in this class.
				if (DataGridWorkSet.SupportCustomColorScheme)
				{
					int colorSchemeIndex = -1;

					try
					{
						// The view must have a ColorSchemeIndex column whenever
						// SupportCustomColorScheme is on.
						colorSchemeIndex = Convert.ToInt32(this.DataGridWorkSet.DataView[rowNum]["ColorSchemeIndex"]);
					}
					catch (Exception)
					{
						// may be caused when datarow has been deleted
						colorSchemeIndex = -1;
					}

					// Select a new background and foreground brush
					if (colorSchemeIndex >= 0 && colorSchemeIndex < DataGridWorkSet.BackgroundBrushes.Length)
						backBrush = DataGridWorkSet.BackgroundBrushes[colorSchemeIndex];

					// The two brush arrays are checked separately, so an index past the end of one
					// array still uses the other.
					if (colorSchemeIndex >= 0 && colorSchemeIndex < DataGridWorkSet.ForegroundBrushes.Length)
						foreBrush = DataGridWorkSet.ForegroundBrushes[colorSchemeIndex];
				}

				g.FillRectangle(backBrush, bounds);

				// Only the first measured height is cached, so all cells in this column share the
				// height of the first string painted.
				if (this._stringSize.Height <= 0)
					this._stringSize = g.MeasureString(Convert.ToString(columnValue), this.DataGridTableStyle.DataGrid.Font);

				g.DrawString(Convert.ToString(columnValue), 
								this.DataGridTableStyle.DataGrid.Font,
								foreBrush,
								new RectangleF( bounds.X + 2,
												bounds.Y + 2,
												bounds.Width - 3,
												this._stringSize.Height)
							);
			}
		}
	}
}
