/*
 * Draws a byte array as a scrollable hex dump, 16 bytes per line, with an offset column, a hex
 * column and a printable-character column. Load creates the font and brushes and then calls
 * CalculateSizes; Paint places the columns using the sizes kept in the fields. Setting Content
 * recomputes the sizes and repaints. A mouse click selects one line, and only the old and new line
 * bands are repainted.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
 
namespace GenuineLogViewer.UserInterface.StreamViewers
{
	/// <summary>
	/// Summary description for UserControlHexViewer.
	/// </summary>
	public partial class UserControlHexViewer : System.Windows.Forms.UserControl
	{
		private Brush foreBrush;
		private Brush offsetBrush;
		private Brush selectionForeBrush;
		private Brush selectionBackBrush;
		private byte[] _content;
		private int _offset;
		private SizeF _lineSize;
		/// <summary>
		/// Pixel width of the offset column, used as the left edge of the hex column.
		/// </summary>
		private SizeF _offsetSize;
		/// <summary>
		/// Pixel width of the offset and hex columns together, used as the left edge of the
		/// character column.
		/// </summary>
		private SizeF _offsetAndHexSize;
		private int _totalCharacters;
		private Size _contentSize;

		public UserControlHexViewer() : this(new byte[] {10,26,46,24,36,46})
		{
		}

		private System.ComponentModel.Container components = null;
		private int _totalLines = 0;
		/// <summary>
		/// Line numbers start at 0, so this value highlights no line until the first click.
		/// </summary>
		private int _selectedLine = -50;

		public UserControlHexViewer(byte[] content)
		{
			InitializeComponent();

			_content = content;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
				// The brushes and the font are made on Load.
				if (foreBrush != null)
				{
					foreBrush.Dispose();
					offsetBrush.Dispose();
					selectionForeBrush.Dispose();
					selectionBackBrush.Dispose();
					Font.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.AutoScroll = true;
			this.Name = "UserControlHexViewer";
			this.Size = new System.Drawing.Size(752, 392);
			this.Load += new System.EventHandler(this.UserControlHexViewer_Load);
			this.SizeChanged += new System.EventHandler(this.UserControlHexViewer_SizeChanged);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.UserControlHexViewer_Paint);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.UserControlHexViewer_MouseDown);

		}
		#endregion

		#region Event Handlers

		private void UserControlHexViewer_Load(object sender, System.EventArgs e)
		{
			BackColor = Color.FromKnownColor(KnownColor.ControlLightLight);
			Font = new Font(FontFamily.GenericMonospace,10,FontStyle.Bold);
			foreBrush = new SolidBrush(this.ForeColor);
			selectionForeBrush = new SolidBrush(Color.FromKnownColor(KnownColor.HighlightText));
			selectionBackBrush = new SolidBrush(Color.FromKnownColor(KnownColor.Highlight));
			
			offsetBrush = new SolidBrush(Color.FromKnownColor(KnownColor.GrayText));

			CalculateSizes();
		}

		private void UserControlHexViewer_SizeChanged(object sender, System.EventArgs e)
		{
			CalculateSizes();
		}

		#endregion

		#region Main logic

		public byte[] Content { get {return _content;} set {_content = value; CalculateSizes(); Invalidate();} }
		public int Offset { get {return _offset;} set {_offset = value;} }

		#endregion

		#region Rendering subroutines

		private void UserControlHexViewer_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			e.Graphics.Clear(this.BackColor);
			int lineNumber = (int)(-AutoScrollPosition.Y/_lineSize.Height);
			int lineOffset = 0;
			for (float y = lineNumber*_lineSize.Height + AutoScrollPosition.Y; 
				y<Height; 
				y+=_lineSize.Height, lineNumber++)
			{
				// Lines that end above the clip rectangle are skipped; the 2 px margin covers the
				// highlight, which reaches one pixel above and below the line.
				if (y + _lineSize.Height + 2 < e.ClipRectangle.Top) continue;
				lineOffset = lineNumber * 16;
				// Lines past the end of the content draw nothing, so a short array leaves the rest
				// of the control blank.
				if (RenderLine_IsLineEmpty(lineOffset)) continue;
				if (lineNumber==_selectedLine)
				{
					// The highlight fills the whole clip width and the line height plus 2,
					// starting one pixel above the text.
					e.Graphics.FillRectangle(selectionBackBrush,e.ClipRectangle.Left,y-1,e.ClipRectangle.Width,_lineSize.Height+2);
					e.Graphics.DrawString(RenderLineOffset(lineOffset), Font, selectionForeBrush,2+AutoScrollPosition.X,y, StringFormat.GenericTypographic);
					e.Graphics.DrawString(RenderLineHex(lineOffset),    Font, selectionForeBrush,(int)_offsetSize.Width    + 2 + AutoScrollPosition.X,  y, StringFormat.GenericTypographic);
					e.Graphics.DrawString(RenderLineASCII(lineOffset),  Font, selectionForeBrush,(int)_offsetAndHexSize.Width + 2 + AutoScrollPosition.X,  y, StringFormat.GenericTypographic);
				}
				else
				{
					e.Graphics.DrawString(RenderLineOffset(lineOffset),Font, offsetBrush,2+AutoScrollPosition.X,y, StringFormat.GenericTypographic);
					e.Graphics.DrawString(RenderLineHex(lineOffset),   Font, foreBrush,  (int)_offsetSize.Width    + 2 + AutoScrollPosition.X,  y, StringFormat.GenericTypographic);
					e.Graphics.DrawString(RenderLineASCII(lineOffset), Font, foreBrush,  (int)_offsetAndHexSize.Width + 2 + AutoScrollPosition.X,  y, StringFormat.GenericTypographic);
				}
			}
		}

		private string RenderLineOffset(int realContentLineOffset)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			string offsetAsHex = realContentLineOffset.ToString("x");
			sb.Append("0x");
			sb.Append(new string('0',8-offsetAsHex.Length));
			sb.Append(offsetAsHex);
			sb.Append("  ");
			return sb.ToString();
		}

		private string RenderLineHex(int realContentLineOffset)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			// Each byte takes three characters, e.g. 10 becomes "0a ". Missing bytes on the last
			// line are filled with three spaces, so the character column stays aligned.
			for (int i=0;i<16;i++)
			{
				if (Content.Length > realContentLineOffset+i)
				{
					string hexByte = Content[realContentLineOffset+i].ToString("x");
					sb.Append(new string('0',2-hexByte.Length));
					sb.Append(hexByte);
					sb.Append(' ');
				}
				else
				{
					sb.Append("   ");
				}
			}
			sb.Append("  ");
			return sb.ToString();
		}

		private string RenderLineASCII(int realContentLineOffset)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			for (int i=0;i<16;i++)
			{
				if (Content.Length > realContentLineOffset+i)
				{
					short currByte = Content[realContentLineOffset+i];
					// Only bytes 32 through 127 are drawn as characters; every other byte is shown
					// as a space.
					sb.Append((char)((currByte>=32 && currByte<=127)?currByte:32));
				}
				else
				{
					sb.Append(" ");
				}
			}
			return sb.ToString();
		}

		private bool RenderLine_IsLineEmpty(int realContentLineOffset)
		{
			// With 6 bytes, offset 0 has content and offset 16 is empty.
			if (Content.Length <= realContentLineOffset)
				return true;
			else
				return false;
		}

		private void UserControlHexViewer_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Calc the previous selected line and invalidate that one
			int lineUnderSelection = (int)((e.Y - AutoScrollPosition.Y ) / _lineSize.Height);
			if (lineUnderSelection < 0 || lineUnderSelection >= _totalLines) return; // We return if outside

			// The old band is repainted before the index changes, and the new band after it. Each
			// band starts 2 px above the line and is 8 px taller than a line, which covers the
			// highlight.
			Invalidate(new Rectangle(0,(int)(_selectedLine * _lineSize.Height + AutoScrollPosition.Y - 2),Width,(int)_lineSize.Height+8));
			_selectedLine = (int)((e.Y - AutoScrollPosition.Y ) / _lineSize.Height);
			Invalidate(new Rectangle(0,(int)(_selectedLine * _lineSize.Height + AutoScrollPosition.Y - 2),Width,(int)_lineSize.Height+8));
		}		
		#endregion
	}
}
