/*
 * Checks ActionManager on a fixture of three commands and two groups. Showing one group hides the
 * commands of the others. Enabled and checked state reach menu commands made earlier. Repeated
 * names throw ApplicationException. A menu command's click runs the handler given to AddCommand.
 */
using System;
using System.Windows.Forms;
using Crownwood.Magic.Menus;
using GenuineLogViewer.UserInterface;
using Xunit;

public class ActionManagerTests
{
	static ActionManager CreateManager()
	{
		ActionManager manager = new ActionManager();
		manager.AddCommand("File.Load", "Load", 0, Shortcut.CtrlO, "Load", false, null);
		manager.AddCommand("Record.ViewContent", "View", 10, Shortcut.None, "View", false, null);
		manager.AddCommand("Help.About", "About", -1, Shortcut.None, "About", true, null);
		// Help.About is put in no group, and the Records group also names a command that does not
		// exist; building the fixture must not throw for it.
		manager.CreateGroup("Records", "Record.ViewContent", "Unknown.Command");
		manager.CreateGroup("Files", "File.Load");
		return manager;
	}

	[Fact]
	public void OnlyTheGroupShownStaysVisibleOnTheMenu()
	{
		ActionManager manager = CreateManager();
		MenuCommand load = manager["File.Load"].CreateMagicMenuCommand();
		MenuCommand view = manager["Record.ViewContent"].CreateMagicMenuCommand();
		int changes = 0;
		manager.VisibleGroupChanged += delegate { changes++; };

		manager.SetTheOnlyGroupVisible("Records");
		Assert.False(load.Visible);
		Assert.True(view.Visible);
		Assert.True(manager["Help.About"].Visible);
		// A second call for the group already shown must not raise VisibleGroupChanged again, so
		// changes stays 1.
		manager.SetTheOnlyGroupVisible("Records");
		Assert.Equal(1, changes);
		Assert.Throws<ApplicationException>(() => manager.SetTheOnlyGroupVisible("Missing"));
	}

	[Fact]
	public void GroupEnabledStateAndCheckedReachTheMenuCommands()
	{
		ActionManager manager = CreateManager();
		MenuCommand view = manager["Record.ViewContent"].CreateMagicMenuCommand();
		manager.SetGroupEnabledState("Records", false);
		Assert.False(view.Enabled);
		Assert.True(manager["File.Load"].Enabled);
		// The menu command was made before this change, so Checked must reach commands already
		// made; each command's Tag is the action itself.
		manager["Record.ViewContent"].Checked = true;
		Assert.True(view.Checked);
		Assert.Same(manager["Record.ViewContent"], view.Tag);
	}

	[Fact]
	public void RepeatedNamesAreRefused()
	{
		ActionManager manager = CreateManager();
		Assert.Throws<ApplicationException>(() => manager.AddCommand("File.Load", "Again", 0, Shortcut.None, "", false, null));
		Assert.Throws<ApplicationException>(() => manager.CreateGroup("Files"));
		// An unknown name gives null from the indexer instead of throwing.
		Assert.Null(manager["No.Such"]);

		// The clone starts with no commands, so the first copy succeeds and the second hits the
		// repeated-name rule.
		ActionManager clone = manager.CreateEmptyClone();
		clone.AddCommandClone(manager["File.Load"], null);
		Assert.Equal("File.Load", clone["File.Load"].ActionName);
		Assert.Throws<ApplicationException>(() => clone.AddCommandClone(manager["File.Load"], null));
	}

	[Fact]
	public void ClickOnAMenuCommandRaisesTheActionsHandler()
	{
		ActionManager manager = new ActionManager();
		string clicked = null;
		manager.AddCommand("File.Load", "Load", 0, Shortcut.None, "", false, delegate(object sender, ActionEventArgs e) { clicked = e.Action.ActionName; });
		manager["File.Load"].CreateMagicMenuCommand().PerformClick();
		Assert.Equal("File.Load", clicked);
	}
}
