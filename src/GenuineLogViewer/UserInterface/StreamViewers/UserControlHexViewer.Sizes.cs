using System;
using System.Drawing;
using System.Windows.Forms;

namespace GenuineLogViewer.UserInterface.StreamViewers
{
	public partial class UserControlHexViewer
	{
		/// <summary>
		/// Measures the offset column, the offset and hex columns, and a whole line in the
		/// control's font, counts the lines of 16 bytes and lets every line be scrolled to.
		/// </summary>
		private void CalculateSizes()
		{
			// Columns are measured as runs of one character of the same length, since the bytes
			// of a line may be drawn with ligatures ("ff") that make it narrower than others.
			int offsetLength = RenderLineOffset(0).Length;
			int hexLength = RenderLineHex(0).Length;
			int asciiLength = RenderLineASCII(0).Length;
			using (Bitmap bitmap = new Bitmap(1, 1))
			using (Graphics graphics = Graphics.FromImage(bitmap))
			{
				_offsetSize = graphics.MeasureString(new string('0', offsetLength), Font, PointF.Empty, StringFormat.GenericTypographic);
				_offsetAndHexSize = graphics.MeasureString(new string('0', offsetLength + hexLength), Font, PointF.Empty, StringFormat.GenericTypographic);
				_lineSize = graphics.MeasureString(new string('0', offsetLength + hexLength + asciiLength), Font, PointF.Empty, StringFormat.GenericTypographic);
			}

			_totalLines = (Content.Length + 15) / 16;
			AutoScrollMinSize = new Size((int) _lineSize.Width + 4, (int) Math.Ceiling(_totalLines * _lineSize.Height) + 4);
		}
	}
}
