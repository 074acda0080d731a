/*
 * Draws one line of text over either a tiled bitmap from an embedded resource or the back colour,
 * shortening the text with "..." so that it fits between the indents. The drawing goes into an
 * off-screen bitmap that is cached until the control's size differs or a setting changes. OnPaint
 * installs that bitmap as BackgroundImage. Every property setter, and every Font, BackColor or
 * ForeColor change, raises SettingsChanged. The control's own handler for that event drops the
 * cache and invalidates, while a resize only invalidates and lets the size check rebuild the
 * bitmap.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Reflection;
using System.IO;

namespace GenuineLogViewer.UserInterface
{
	/// <summary>
	/// Summary description for AutoSizeStringControl.
	/// </summary>
	public class AutoSizeStringControl : System.Windows.Forms.UserControl
	{
		#region Designer stuff

		#region Declarations

		public event EventHandler SettingsChanged;

		private System.ComponentModel.Container components = null;

		#endregion

		#region Construction

		public AutoSizeStringControl()
		{
			// This call is required by the Windows.Forms designer.
			InitializeComponent();
			// Subscribing its own handler makes every setting change, including one raised through
			// the public ThrowSettingsChangedEvent, clear the cached image.
			SettingsChanged += new EventHandler(On_SettingsChanged);
		}

		#endregion

		#region Controls' designer stuff
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			// 
			// AutoSizeStringControl
			// 
			this.Name = "AutoSizeStringControl";
			
			this.Size = new System.Drawing.Size(184, 24);
			this.ForeColorChanged+=new EventHandler(AutoSizeStringControl_ForeColorChanged);
			this.Resize += new EventHandler(AutoSizeStringControl_Resize);
			this.FontChanged += new EventHandler(AutoSizeStringControl_FontChanged);
			this.BackColorChanged += new EventHandler(AutoSizeStringControl_BackColorChanged);

		}
		#endregion

		#endregion

		#region Properties

		#region Data properties

		string renderedText;
		public string RenderedText 
		{
			get 
			{ 
				// A null text reads as empty, so measuring and Length in the renderer never see
				// null.
				return renderedText == null? "":renderedText; 
			}
			set 
			{ 
				renderedText = value; 
				ThrowSettingsChangedEvent ();
			}
		}

		int leftIndent = 2;
		public int LeftIndent 
		{
			get { return leftIndent; }
			set 
			{ 
				leftIndent = value; 
				ThrowSettingsChangedEvent ();
			}
		}
		

		int rightIndent = 2;
		public int RightIndent 
		{
			get { return rightIndent; }
			set 
			{ 
				rightIndent = value; 
				ThrowSettingsChangedEvent ();
			}
		}

		bool cutEndOfRenderedText = true;
		public bool CutEndOfRenderedText 
		{
			get { return cutEndOfRenderedText; }
			set 
			{ 
				cutEndOfRenderedText = value; 
				ThrowSettingsChangedEvent ();
			}
		}
		
		string backgroundBitmapResourceName;
		public string BackgroundBitmapResourceName 
		{
			get { return backgroundBitmapResourceName; }
			set 
			{
				backgroundBitmapResourceName = value; 
				// The loaded bitmap is dropped so the next render reloads it under the new name.
				_backgroundBitmap = null;
				ThrowSettingsChangedEvent ();
			}
		}

		#endregion

		#region Private properties

		Bitmap _backgroundBitmap;
		
		private Bitmap backgroundBitmap
		{
			get 
			{
				if (BackgroundBitmapResourceName == null) return null;
				if (_backgroundBitmap != null) return _backgroundBitmap;

				// The resource is looked up by manifest name in the assembly of the control's
				// runtime type. Any failure gives a plain colour background, and because nothing
				// is cached, the load is retried on the next render.
				try
				{
					Assembly assembly = this.GetType ().Assembly;
					Stream bitmapFromResourceManagerStream = assembly.GetManifestResourceStream (
						BackgroundBitmapResourceName);
					_backgroundBitmap = (Bitmap) Image.FromStream (bitmapFromResourceManagerStream);
				}
				catch (Exception)
				{
					return null;
				}

				return _backgroundBitmap;
			}
		}

		Bitmap _currentCachedBitmap;

		private Bitmap currentCachedBitmap
		{
			get 
			{
				// The cache is reused only while its size matches the control; any size change
				// forces a full redraw.
				if (_currentCachedBitmap != null && 
					_currentCachedBitmap.Width == Width && _currentCachedBitmap.Height == this.Height) return _currentCachedBitmap;

				_currentCachedBitmap = null;

				int w = Width;
				int h = Height;
				// At zero width or height there is no bitmap, so OnPaint sets BackgroundImage to
				// null.
				if (w <= 0 || h <= 0) return null;
				
				_currentCachedBitmap = new Bitmap (w, h);

				// Rendering control's content
				Graphics gr = Graphics.FromImage (_currentCachedBitmap);
				Brush brBack;
				if (backgroundBitmap != null) brBack = new TextureBrush (backgroundBitmap, WrapMode.Tile);
				else brBack  = new SolidBrush (this.BackColor);
				
				gr.FillRectangle (brBack, 0, 0, w, h);
				brBack.Dispose ();
				Font font = this.Font;
				string renderedText = RenderedText;
				// For example, the default 184-pixel width with both indents at 2 leaves 180
				// pixels for the text.
				int renderableWidth = w - leftIndent - rightIndent;

				SizeF measuredStringSize = gr.MeasureString (renderedText, font);

				int minimalLength = renderedText.Length;
				// Shortens one character per pass and re-measures until the text plus "..." fits
				// between the indents or one character is left; an empty text is never shortened.
				while (measuredStringSize.Width > renderableWidth && minimalLength > 0) 
				{
					// For example, "Logfile" that is too wide becomes "Logfil..." then "Logfi...".
					// With cutting off, it becomes "...ogfile" then "...gfile".
					if (CutEndOfRenderedText) 
					{
						renderedText = renderedText.Substring (0, minimalLength-=1);
						renderedText += "...";
					}
					else 
					{
						minimalLength--;
						renderedText = "..." + renderedText.Substring (renderedText.Length - minimalLength, minimalLength);
					}

					// The break skips re-measuring, so the width tested below still belongs to the
					// longer text that did not fit.
					if (minimalLength <= 1) 
					{
						break;
					}

					measuredStringSize = gr.MeasureString (renderedText, font);
				}

				// Only a text that fits is drawn; when the loop stops at one character or fewer,
				// only the background shows.
				if (measuredStringSize.Width <= renderableWidth) 
				{
					SolidBrush brText = new SolidBrush (this.ForeColor);
					// The text is centred vertically and starts at LeftIndent horizontally.
					float y = (h-measuredStringSize.Height)/2f;
					gr.DrawString (renderedText, font, brText, LeftIndent, y);
					brText.Dispose ();
				}
				gr.Dispose ();

				return _currentCachedBitmap;
			}
		}
		#endregion

		#endregion

		/// <summary>
		/// Redefine method to change backgrond image to currentCachedImage image.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPaint(PaintEventArgs e)
		{
			// Painting works by setting BackgroundImage to the cached bitmap instead of drawing
			// into e.Graphics; the image it replaces is released.
			Image previousImage = BackgroundImage;
			// Reading the property may rebuild the bitmap if the cache was cleared or the size
			// changed.
			BackgroundImage = currentCachedBitmap;
			// A bitmap replaced after a settings change or resize is disposed here; reinstalling
			// the same cached bitmap is left alone.
			if (previousImage != null && previousImage != BackgroundImage)
				previousImage.Dispose ();
		}

		private void AutoSizeStringControl_Resize(object sender, EventArgs e)
		{
			// Only a repaint is needed, because the cache getter notices the new size itself.
			Invalidate ();
		}

		private void AutoSizeStringControl_FontChanged(object sender, EventArgs e)
		{
			ThrowSettingsChangedEvent ();
		}

		private void AutoSizeStringControl_BackColorChanged(object sender, EventArgs e)
		{
			ThrowSettingsChangedEvent ();
		}

		#region Events

		public void ThrowSettingsChangedEvent () 
		{
			if (SettingsChanged != null) SettingsChanged (this, new EventArgs ());
		}

		public void On_SettingsChanged (object sender, EventArgs e) 
		{
			// cleanup currentCachedBitmap, should be recreated on the next OnPaint
			_currentCachedBitmap = null;
			// The next OnPaint then rebuilds the bitmap with the current settings.
			Invalidate ();
		}

		#endregion

		#region Forgotten events

		private void AutoSizeStringControl_ForeColorChanged(object sender, EventArgs e)
		{
			// A fore colour change is handled like the other settings, so the text is redrawn in
			// the new colour.
			ThrowSettingsChangedEvent ();
		}
		
		#endregion
	}

}
