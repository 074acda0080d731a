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
			StringFormat stringFormat = (StringFormat) StringFormat.GenericTypographic.Clone();
			stringFormat.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
			using (Bitmap bitmap = new Bitmap(1, 1))
			using (Graphics graphics = Graphics.FromImage(bitmap))
			{
				_offsetSize = graphics.MeasureString(RenderLineOffset(0), Font, PointF.Empty, stringFormat);
				_offsetAndHexSize = graphics.MeasureString(RenderLineOffset(0) + RenderLineHex(0), Font, PointF.Empty, stringFormat);
				_lineSize = graphics.MeasureString(RenderLineOffset(0) + RenderLineHex(0) + RenderLineASCII(0), Font, PointF.Empty, stringFormat);
			}

			_totalLines = (Content.Length + 15) / 16;
			AutoScrollMinSize = new Size((int) _lineSize.Width + 4, (int) Math.Ceiling(_totalLines * _lineSize.Height) + 4);
		}
	}
}
