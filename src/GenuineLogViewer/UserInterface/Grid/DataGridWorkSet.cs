/*
 * Holds the per-grid state that a form shares with its DataGridTextBoxColumn instances. This state
 * is the DataView the grid shows, a switch for per-row coloring, and the background and foreground
 * brush arrays. When coloring is on, a column reads the row's ColorSchemeIndex from DataView and
 * takes the brush at that position in each array. It keeps the grid's own brush when the index is
 * negative or past the array's end.
 */
namespace GenuineLogViewer.UserInterface.Grid
{
	using System.Windows.Forms;
	using System.Drawing;
	using System.Data;
	
	public class DataGridWorkSet
	{
		/// <summary>
		/// This is false by default, so columns paint with the grid's normal brushes until a form
		/// turns scheme coloring on.
		/// </summary>
		private bool _supportCustomColorScheme = false;

		private DataView _dataView;

		/// <summary>
		/// The array holds thirteen brushes, indexed by color scheme. Entry i pairs with entry i of
		/// the foreground array, which is also thirteen long.
		/// </summary>
		private static Brush[] __standard_backgroundBrushes = new Brush[]
			{
				new SolidBrush(Color.FromArgb(192, 255, 255)), 
				new SolidBrush(Color.FromArgb(249, 170, 255)), 
				new SolidBrush(Color.FromArgb(198, 255, 198)), 
				new SolidBrush(Color.FromArgb(169,   5,  38)), 
				new SolidBrush(Color.FromArgb(255, 195, 198)), 
				new SolidBrush(Color.FromArgb(070, 255,  80)), 
				new SolidBrush(Color.FromArgb(255, 255, 206)), 
				new SolidBrush(Color.FromArgb(227, 255, 162)), 
				new SolidBrush(Color.FromArgb(192, 192, 255)), 
				new SolidBrush(Color.FromArgb(159, 193, 255)),

				new SolidBrush(Color.FromKnownColor(KnownColor.White)), 
				new SolidBrush(Color.FromKnownColor(KnownColor.White)), 
				new SolidBrush(Color.FromArgb(128, 64, 00))
			};

		private static Brush[] __standard_foregroundBrushes = new Brush[]
			{
				new SolidBrush(Color.FromKnownColor(KnownColor.ControlText)), 
				new SolidBrush(Color.FromKnownColor(KnownColor.ControlText)), 
				new SolidBrush(Color.FromKnownColor(KnownColor.ControlText)), 
				new SolidBrush(Color.FromKnownColor(KnownColor.ControlLightLight)), 
				new SolidBrush(Color.FromKnownColor(KnownColor.ControlText)), 
				new SolidBrush(Color.FromKnownColor(KnownColor.ControlText)), 
				new SolidBrush(Color.FromKnownColor(KnownColor.ControlText)), 
				new SolidBrush(Color.FromKnownColor(KnownColor.ControlText)), 
				new SolidBrush(Color.FromKnownColor(KnownColor.ControlText)), 
				new SolidBrush(Color.FromKnownColor(KnownColor.ControlText)),

				new SolidBrush(Color.FromKnownColor(KnownColor.ControlText)), 
				new SolidBrush(Color.FromKnownColor(KnownColor.ControlText)), 
				new SolidBrush(Color.FromKnownColor(KnownColor.White))
			};

		/// <summary>
		/// Every work set starts out holding the same two static arrays. Changing an element in
		/// place recolors all grids, while assigning a new array through a setter affects only this
		/// work set.
		/// </summary>
		private Brush[] _backgroundBrushes = __standard_backgroundBrushes;
		private Brush[] _foregroundBrushes = __standard_foregroundBrushes;

		public DataGridWorkSet()
		{
		}



		public bool SupportCustomColorScheme
		{
			get { return _supportCustomColorScheme; }
			set { _supportCustomColorScheme = value; }
		}

		/// <summary>
		/// The setter reads AllowNew on the given value, so it must not be null.
		/// </summary>
		public DataView DataView
		{
			get { return _dataView; }
			// The grids are read-only: a view that allows new rows makes Mono's grid edit a
			// new-row place that it never draws, and an empty grid throws when entered.
			set { _dataView = value; _dataView.AllowNew = false; }
		}

		/// <summary>
		/// Any array is accepted. A scheme index equal to or greater than this array's length keeps
		/// the grid's default brush for that cell.
		/// </summary>
		public Brush[] BackgroundBrushes
		{
			get { return _backgroundBrushes; }
			set { _backgroundBrushes = value; }
		}
		
		public Brush[] ForegroundBrushes
		{
			get { return _foregroundBrushes; }
			set { _foregroundBrushes = value; }
		}
	}
}
