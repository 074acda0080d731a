// Stand-in for UtilityLibrary's command bars (UtilityLibrary.CommandBars), an outside
// user-interface library that no package registry serves. It holds only the members the
// viewer calls, built on the Windows Forms tool bar.
namespace UtilityLibrary.CommandBars
{
	using System;
	using System.Windows.Forms;

	public enum ToolBarItemStyle
	{
		PushButton,
		ButtonGroupSeparator
	}

	/// <summary>
	/// A tool bar button that raises its own Click.
	/// </summary>
	public class ToolBarItem : ToolBarButton
	{
		public event EventHandler Click;

		public new ToolBarItemStyle Style
		{
			get { return base.Style == ToolBarButtonStyle.Separator ? ToolBarItemStyle.ButtonGroupSeparator : ToolBarItemStyle.PushButton; }
			set { base.Style = value == ToolBarItemStyle.ButtonGroupSeparator ? ToolBarButtonStyle.Separator : ToolBarButtonStyle.PushButton; }
		}

		internal void OnClick()
		{
			if (Click != null)
				Click(this, EventArgs.Empty);
		}
	}

	/// <summary>
	/// A flat tool bar of ToolBarItems; BeginUpdate and EndUpdate hold its layout and redraw
	/// while many items change.
	/// </summary>
	public class ToolBarEx : ToolBar
	{
		public ToolBarEx()
		{
			Appearance = ToolBarAppearance.Flat;
		}

		public void BeginUpdate()
		{
			SuspendLayout();
		}

		public void EndUpdate()
		{
			ResumeLayout();
			Invalidate();
		}

		protected override void OnButtonClick(ToolBarButtonClickEventArgs e)
		{
			base.OnButtonClick(e);
			ToolBarItem item = e.Button as ToolBarItem;
			if (item != null)
				item.OnClick();
		}
	}
}
