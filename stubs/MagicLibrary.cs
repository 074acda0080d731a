// Stand-in for the Magic Library (Crownwood.Magic), an outside user-interface library that no
// package registry serves. It holds only the members the viewer calls, built on Windows Forms.
namespace Crownwood.Magic.Menus
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// A menu item; a text of "-" makes a separator. Its sub-items are its MenuCommands.
	/// </summary>
	public class MenuCommand : MenuItem
	{
		public MenuCommand(string text) : base(text)
		{
		}

		public Menu.MenuItemCollection MenuCommands
		{
			get { return MenuItems; }
		}
	}

	/// <summary>
	/// A popup menu of commands that TrackPopup shows and waits on, returning the chosen one.
	/// </summary>
	public class PopupMenu
	{
		private ContextMenu _contextMenu = new ContextMenu();

		public Menu.MenuItemCollection MenuCommands
		{
			get { return _contextMenu.MenuItems; }
		}

		/// <summary>
		/// Shows the commands at the given screen point and waits until the menu closes; returns
		/// the command the user chose, or null when the menu was dismissed.
		/// </summary>
		public MenuCommand TrackPopup(Point screenPos)
		{
			MenuCommand chosen = null;
			EventHandler onClick = delegate(object sender, EventArgs e) { chosen = (MenuCommand) sender; };
			foreach (MenuCommand command in MenuCommands)
				command.Click += onClick;

			// The menu is shown over the application's first window and returns once closed; the
			// chosen item's click may still wait in the queue.
			Form owner = Application.OpenForms[0];
			_contextMenu.Show(owner, owner.PointToClient(screenPos));
			Application.DoEvents();

			foreach (MenuCommand command in MenuCommands)
				command.Click -= onClick;
			return chosen;
		}
	}
}

namespace Crownwood.Magic.Controls
{
	using System;
	using System.Windows.Forms;

	/// <summary>
	/// A tab strip. SelectionChanged is raised when another page is selected; the remaining
	/// properties only change looks and are kept as given.
	/// </summary>
	public class TabControl : System.Windows.Forms.TabControl
	{
		public event EventHandler SelectionChanged;

		public bool BoldSelectedPage;
		public bool IDEPixelArea;
		public bool IDEPixelBorder;
		public bool PositionTop;
		public bool ShowArrows;

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			if (SelectionChanged != null)
				SelectionChanged(this, e);
		}
	}

	/// <summary>
	/// A page of the tab strip with a title, an optional control filling it and an image.
	/// </summary>
	public class TabPage : System.Windows.Forms.TabPage
	{
		public TabPage(string title, Control control, ImageList imageList, int imageIndex) : base(title)
		{
			if (control != null)
			{
				control.Dock = DockStyle.Fill;
				Controls.Add(control);
			}
			ImageIndex = imageIndex;
		}
	}
}
