using System;
using System.Collections;
using System.Windows.Forms;
using Crownwood.Magic.Menus;
using UtilityLibrary.CommandBars;

namespace GenuineLogViewer.UserInterface
{
	/// <summary>
	/// A command of the application. Every menu command and tool bar item made from it follows
	/// its Checked, Enabled and Visible state, and a click on any of them raises ClickEvent.
	/// </summary>
	public class Action
	{
		private string _actionName;
		private string _text;
		private int _imageIndex;
		private Shortcut _shortcut;
		private string _tooltip;
		private bool _alwaysVisible;
		private bool _checked = false;
		private bool _enabled = true;
		private bool _visible = true;
		private ArrayList _menuCommands = new ArrayList();
		private ArrayList _toolBarItems = new ArrayList();

		public event ActionEventHandler ClickEvent;

		public Action(ActionManager actionManager, string actionName, string text, int imageIndex, Shortcut shortcut, string tooltip, bool alwaysVisible)
		{
			_actionName = actionName;
			_text = text;
			_imageIndex = imageIndex;
			_shortcut = shortcut;
			_tooltip = tooltip;
			_alwaysVisible = alwaysVisible;
		}

		public string ActionName
		{
			get { return _actionName; }
		}

		/// <summary>
		/// An action that no group hides.
		/// </summary>
		public bool AlwaysVisible
		{
			get { return _alwaysVisible; }
		}

		public bool Checked
		{
			get { return _checked; }
			set
			{
				_checked = value;
				foreach (MenuCommand menuCommand in _menuCommands) menuCommand.Checked = value;
				foreach (ToolBarItem toolBarItem in _toolBarItems) toolBarItem.Pushed = value;
			}
		}

		public bool Enabled
		{
			get { return _enabled; }
			set
			{
				_enabled = value;
				foreach (MenuCommand menuCommand in _menuCommands) menuCommand.Enabled = value;
				foreach (ToolBarItem toolBarItem in _toolBarItems) toolBarItem.Enabled = value;
			}
		}

		public bool Visible
		{
			get { return _visible; }
			set
			{
				_visible = value;
				foreach (MenuCommand menuCommand in _menuCommands) menuCommand.Visible = value;
				foreach (ToolBarItem toolBarItem in _toolBarItems) toolBarItem.Visible = value;
			}
		}

		/// <summary>
		/// The same command for another manager, with no handlers and nothing made from it yet.
		/// </summary>
		public Action CreateEmptyClone(ActionManager actionManager)
		{
			return new Action(actionManager, _actionName, _text, _imageIndex, _shortcut, _tooltip, _alwaysVisible);
		}

		/// <summary>
		/// A menu command for this action; its Tag is the action.
		/// </summary>
		public MenuCommand CreateMagicMenuCommand()
		{
			MenuCommand menuCommand = new MenuCommand(_text);
			menuCommand.Shortcut = _shortcut;
			menuCommand.Tag = this;
			menuCommand.Checked = _checked;
			menuCommand.Enabled = _enabled;
			menuCommand.Visible = _visible;
			menuCommand.Click += new EventHandler(OnClick);
			_menuCommands.Add(menuCommand);
			return menuCommand;
		}

		/// <summary>
		/// A tool bar button for this action, showing its image of the tool bar's image list.
		/// </summary>
		public ToolBarItem CreateToolBarItem()
		{
			ToolBarItem toolBarItem = new ToolBarItem();
			toolBarItem.ImageIndex = _imageIndex;
			toolBarItem.Text = _text;
			toolBarItem.ToolTipText = _tooltip;
			toolBarItem.Tag = this;
			toolBarItem.Pushed = _checked;
			toolBarItem.Enabled = _enabled;
			toolBarItem.Visible = _visible;
			toolBarItem.Click += new EventHandler(OnClick);
			_toolBarItems.Add(toolBarItem);
			return toolBarItem;
		}

		private void OnClick(object sender, EventArgs e)
		{
			if (ClickEvent != null)
				ClickEvent(this, new ActionEventArgs(this));
		}
	}
}
