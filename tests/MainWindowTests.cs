/*
 * Drives the main window end to end: each test gets a freshly shown FormMain, picks views through
 * the category tree, runs actions through menu commands built by its ActionManager, and checks the
 * grids, the property grid's object and the detail text. Most tests load ExampleLog.xml or a copy
 * of it, whose log records and linked tables fix the counts and strings expected. A timer closes
 * the dialogs a call opens, and Dispose disposes every form still open, including dialogs, content
 * explorers and a second main window.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using GenuineLogViewer.LogDataStorage;
using GenuineLogViewer.UserInterface;
using GenuineLogViewer.UserInterface.CategoryTree;
using GenuineLogViewer.UserInterface.EntityForms;
using GenuineLogViewer.UserInterface.StreamViewers;
using GenuineLogViewer.UserInterface.TreeNodes;
using Xunit;

public class MainWindowTests : IDisposable
{
	FormMain window;

	public MainWindowTests()
	{
		window = new FormMain();
		window.Show();
	}

	/// <summary>
	/// Copied to an array first, since disposing a form takes it out of Application.OpenForms while
	/// the loop runs.
	/// </summary>
	public void Dispose()
	{
		foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
			form.Dispose();
	}

	static T Field<T>(object owner, string name)
	{
		return ViewerTests.Field<T>(owner, name);
	}

	CategoryTreeView Tree
	{
		get { return Field<CategoryTreeView>(window, "categoryTreeView"); }
	}

	/// <summary>
	/// Single throws unless exactly one top-level node has the text; the form the node constructs
	/// is used as the view now on screen.
	/// </summary>
	FormBaseNode Select(string nodeText)
	{
		TreeNodeBase node = Tree.Nodes.Cast<TreeNodeBase>().Single(n => n.Text == nodeText);
		Tree.SelectedNode = node;
		return node.ConstructFormNode();
	}

	static DataGrid Grid(FormBaseNode view)
	{
		return Field<DataGrid>(view, "dataGrid");
	}

	/// <summary>
	/// The distinct property categories, which are the groups the property grid shows; the object
	/// must implement ICustomTypeDescriptor, or the cast throws.
	/// </summary>
	static string[] Groups(object selectedObject)
	{
		return ((ICustomTypeDescriptor) selectedObject).GetProperties(null).Cast<PropertyDescriptor>().Select(p => p.Category).Distinct().ToArray();
	}

	/// <summary>
	/// A fresh menu command is made for each click; its click runs the action's handler, as
	/// ActionManagerTests shows.
	/// </summary>
	void Click(string actionName)
	{
		window.ActionManager[actionName].CreateMagicMenuCommand().PerformClick();
	}

	/// <summary>
	/// Runs the call while closing every modal window it opens; returns their captions.
	/// </summary>
	static string DismissDialogs(System.Action call)
	{
		string captions = "";
		// A Windows Forms timer ticks on the UI thread, so it still fires inside the modal loop of
		// a dialog while call is blocked on it, and can close that dialog.
		Timer timer = new Timer();
		timer.Interval = 100;
		timer.Tick += delegate
		{
			foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
			{
				// Captions are joined with nothing between them, so two dialogs would give one run
				// of text; the caller compares the whole string.
				captions += form.Text;
				form.Close();
			}
		};
		timer.Start();
		call();
		timer.Stop();
		return captions;
	}

	[Fact]
	public void StartBuildsEveryViewPaneAndCommandAndShowsTheRecords()
	{
		// Before any file is loaded the storage exists but holds no records.
		Assert.Same(window, FormMain.MainWindow);
		Assert.Equal(0, FormMain.CurrentLogDataStorage.LogInformation.TableRecord.Rows.Count);
		Assert.Equal(12, Tree.Nodes.Count);
		// One image per value of ListOfAttachedImages.
		Assert.Equal(Enum.GetValues(typeof(GenuineLogViewer.ListOfAttachedImages)).Length, window.imageList.Images.Count);
		FormBaseNode records = ((TreeNodeBase) Tree.Nodes[0]).ConstructFormNode();
		Assert.IsType<FormNodeRecord>(records);
		Assert.True(records.Visible);
		// Every view is hosted in panelView, and the categories menu is shown while the record
		// view is active.
		Assert.Same(Field<Panel>(window, "panelView"), records.Parent);
		Assert.True(window.MenuCommandCategories.Visible);

		foreach (TreeNodeBase node in Tree.Nodes)
		{
			FormBaseNode view = Select(node.Text);
			Assert.True(view.Visible, node.Text);
			// Selecting a node leaves exactly one view visible in the pane.
			Assert.Equal(1, Field<Panel>(window, "panelView").Controls.Cast<Control>().Count(c => c.Visible));
		}
		// The loop ends on the last node, whose view hides the categories menu.
		Assert.False(window.MenuCommandCategories.Visible);

		foreach (string actionName in new[] { CommandList.LoadFile, CommandList.Copy, CommandList.Exit, CommandList.ShowAbout, CommandList.ShowCategories, CommandList.ShowRecordProperties, CommandList.ShowRecordDetails, CommandList.ActivateContentWriter, CommandList.ViewContent, CommandList.ResetCachedAssemblies, "Category.ChannelEvent", "Category.DebugSuccess" })
			Assert.NotNull(window.ActionManager[actionName]);
		// One menu command per LogCategory value, twelve in all, and every category starts
		// checked.
		Assert.Equal(12, window.MenuCommandCategories.MenuCommands.Count);
		Assert.True(window.ActionManager["Category.Message"].Checked);
	}

	[Fact]
	public void EveryViewFitsItsPane()
	{
		foreach (TreeNodeBase node in Tree.Nodes)
		{
			FormBaseNode view = Select(node.Text);
			// Each visible control of a view must end within the view's client width.
			foreach (Control panel in view.Controls.Cast<Control>().Where(c => c.Visible))
				Assert.True(panel.Right <= view.ClientSize.Width, node.Text + ": " + panel.Name);
		}
	}

	[Fact]
	public void EnteringAnEmptyGridKeepsTheProgramRunning()
	{
		// No log is loaded, so these grids are empty; the test passes when focusing them throws
		// nothing.
		Grid(Select("Log Records")).Focus();

		FormBaseNode raw = Select("ZZZ_Raw Database Content");
		Grid(raw).Focus();
		ComboBox tables = Field<ComboBox>(raw, "comboBoxTableName");
		tables.Focus();
		tables.SelectedItem = "TableMessage";
		Field<Button>(raw, "buttonApplyFilter").PerformClick();
		Grid(raw).Focus();
		Assert.True(Grid(raw).Focused);
	}

	[Fact]
	public void ApplyShowsTheGridsCurrentRowInBothPanes()
	{
		window.LoadFile("ExampleLog.xml");
		FormNodeRecord records = (FormNodeRecord) Select("Log Records");
		// Row 3 is current before Apply; "Listener" leaves a single record, whose exception the
		// detail pane then shows.
		Grid(records).CurrentRowIndex = 3;
		Field<Control>(records, "textBoxThreadNameOrId").Text = "Listener";
		Field<Button>(records, "buttonApplyFilter").PerformClick();
		Assert.Equal("System.IO.IOException: The remote host closed the connection.", window.DetailWindowContent);

		Field<Control>(records, "textBoxThreadNameOrId").Text = "Nobody";
		Field<Button>(records, "buttonApplyFilter").PerformClick();
		// A filter that matches nothing clears the property grid to null and the detail pane to an
		// empty string.
		Assert.Null(window.PropertyGridSelectedObject);
		Assert.Equal("", window.DetailWindowContent);
	}

	[Fact]
	public void LoadedLogIsShownInTheRecordView()
	{
		window.LoadFile("ExampleLog.xml");

		// The title is the file name followed by " - Log Viewer".
		Assert.Equal("ExampleLog.xml - Log Viewer", window.Text);
		FormNodeRecord records = (FormNodeRecord) ((TreeNodeBase) Tree.Nodes[0]).ConstructFormNode();
		Assert.Equal(4, records.DataGridWorkSet.DataView.Count);
		// Loading makes the first of the four records current and fills both panes from it at
		// once.
		Assert.Equal(0, Grid(records).CurrentRowIndex);
		Assert.Equal(new[] { "Record", "Security Session", "Connection", "Message", "Remote Host" }, Groups(window.PropertyGridSelectedObject));
		Assert.Equal("No exception is associated with this record.", window.DetailWindowContent);
		PropertyDescriptorCollection properties = ((ICustomTypeDescriptor) window.PropertyGridSelectedObject).GetProperties(null);
		// No two properties of the selected object share a name.
		Assert.Equal(properties.Count, properties.Cast<PropertyDescriptor>().Select(p => p.Name).Distinct().Count());

		Grid(records).CurrentRowIndex = 1;
		// Moving the current row updates the panes without pressing Apply.
		Assert.Equal("System.IO.IOException: The remote host closed the connection.", window.DetailWindowContent);
		Assert.Contains("Channel Event", Groups(window.PropertyGridSelectedObject));
	}

	[Fact]
	public void FileThatIsNotALogLeavesThePreviousLog()
	{
		window.LoadFile("ExampleLog.xml");
		LogStorage loaded = FormMain.CurrentLogDataStorage;
		string notALog = Path.GetTempFileName();
		File.WriteAllText(notALog, "not a log");

		// The load shows one dialog captioned "Error", and the storage and title loaded before
		// stay as they were.
		Assert.Equal("Error", DismissDialogs(() => window.LoadFile(notALog)));
		Assert.Same(loaded, FormMain.CurrentLogDataStorage);
		Assert.Equal("ExampleLog.xml - Log Viewer", window.Text);
	}

	[Fact]
	public void EveryOtherViewShowsItsTableAndFillsBothPanes()
	{
		window.LoadFile("ExampleLog.xml");
		var expected = new[]
		{
			new { Node = "Messages", Rows = 3, Detail = "GetQuote(\"MSFT\", 3)", Group = "Message" },
			new { Node = "Remote Hosts", Rows = 1, Detail = "The quote server.", Group = "Remote Host" },
			new { Node = "Made Invocations", Rows = 1, Detail = "A quote has been requested.", Group = "Response Message" },
			new { Node = "Performed Invocations", Rows = 1, Detail = "A client has subscribed.", Group = "Request Message" },
			new { Node = "Broadcast Invocations", Rows = 1, Detail = "The news has been broadcast.", Group = "Dispatcher Settings" },
			new { Node = "Method Executions", Rows = 3, Detail = "GetQuote(\"MSFT\", 3)", Group = "Invocation Level Security Session" },
			new { Node = "Connections", Rows = 1, Detail = "The connection to the quote server.", Group = "Connection Parameters" },
			new { Node = "Channel Events", Rows = 1, Detail = "System.IO.IOException: The remote host closed the connection.", Group = "Channel Event" },
			new { Node = "Security Sessions", Rows = 1, Detail = "Compresses every message.", Group = "Security Session" },
			new { Node = "Debug Messages", Rows = 1, Detail = "No exception is associated with this record.", Group = "Debug records" },
		};
		foreach (var view in expected)
		{
			// Both panes are cleared before each view, so what they show afterwards comes from
			// selecting that view.
			window.PropertyGridSelectedObject = null;
			window.DetailWindowContent = "";
			FormNodeWithFilteredGrid form = (FormNodeWithFilteredGrid) Select(view.Node);
			Assert.Equal(view.Rows, form.DataGridWorkSet.DataView.Count);
			Assert.Equal(view.Detail, window.DetailWindowContent);
			Assert.Contains(view.Group, Groups(window.PropertyGridSelectedObject));
		}
	}

	[Fact]
	public void InvocationWhoseMessagesAreMissingFromTheLogIsStillShown()
	{
		XDocument log = XDocument.Load("ExampleLog.xml");
		// Every TableMessage element whose MessageSeqNo is not "1" is removed, leaving invocations
		// that refer to messages no longer in the log.
		log.Root.Elements("TableMessage").Where(m => (string) m.Element("MessageSeqNo") != "1").Remove();
		string partialLog = Path.GetTempFileName();
		log.Save(partialLog);
		window.LoadFile(partialLog);

		Select("Made Invocations");
		Assert.Equal("A quote has been requested.", window.DetailWindowContent);
		Assert.Contains("Request Message", Groups(window.PropertyGridSelectedObject));
		// The made invocation keeps its request message group but loses the response group, and
		// the performed invocation shows no groups at all.
		Assert.DoesNotContain("Response Message", Groups(window.PropertyGridSelectedObject));
		Select("Performed Invocations");
		Assert.Equal("A client has subscribed.", window.DetailWindowContent);
		Assert.Empty(Groups(window.PropertyGridSelectedObject));
	}

	[Fact]
	public void RecordFilterAppliesEachFieldAndIgnoresQuotes()
	{
		window.LoadFile("ExampleLog.xml");
		FormNodeRecord records = (FormNodeRecord) Select("Log Records");
		Button apply = Field<Button>(records, "buttonApplyFilter");
		Func<string, Control> control = name => Field<Control>(records, name);
		Func<int> count = () => { apply.PerformClick(); return records.DataGridWorkSet.DataView.Count; };

		((NumericUpDown) control("numericUpDownMessageId")).Value = 101;
		// Message id 101 matches one record; setting it back to 0 turns that condition off again.
		Assert.Equal(1, count());
		((NumericUpDown) control("numericUpDownMessageId")).Value = 0;

		control("textBoxHostUri").Text = "1";
		// "1" matches two records while the full URI matches one, so the host field matches more
		// than whole URIs.
		Assert.Equal(2, count());
		control("textBoxHostUri").Text = "tcp://quotes:8737";
		Assert.Equal(1, count());
		control("textBoxHostUri").Text = "tcp://it's";
		// A value with a single quote must not break the filter; all four records remain.
		Assert.Equal(4, count());
		control("textBoxHostUri").Text = "";

		control("textBoxSecuritySessionName").Text = "Compression";
		Assert.Equal(1, count());
		control("textBoxSecuritySessionName").Text = "";

		control("textBoxThreadNameOrId").Text = "5";
		// "5" matches two records and "Listener" one; both are compared against the thread field.
		Assert.Equal(2, count());
		control("textBoxThreadNameOrId").Text = "Listener";
		Assert.Equal(1, count());
		control("textBoxThreadNameOrId").Text = "";

		((NumericUpDown) control("numericUpDownConnectionId")).Value = 1;
		// Earlier fields were cleared, so only the connection id applies here; checking
		// only-exceptions narrows its two records to one.
		Assert.Equal(2, count());
		((CheckBox) control("checkBoxOnlyExceptions")).Checked = true;
		Assert.Equal(1, count());
	}

	[Fact]
	public void UncheckedCategoryIsExcluded()
	{
		window.LoadFile("ExampleLog.xml");
		FormNodeRecord records = (FormNodeRecord) Select("Log Records");
		// Clicking the Message item unchecks its action and filters the open view at once, without
		// Apply; Message is category 2.
		window.MenuCommandCategories.MenuCommands.Cast<MenuItem>().Single(m => m.Text == "Message").PerformClick();

		Assert.False(window.ActionManager["Category.Message"].Checked);
		Assert.Equal(3, records.DataGridWorkSet.DataView.Count);
		Assert.DoesNotContain(records.DataGridWorkSet.DataView.Cast<DataRowView>(), r => (int) r["Category"] == 2);
	}

	[Fact]
	public void ContentCommandsFollowTheRecordsContent()
	{
		window.LoadFile("ExampleLog.xml");
		FormNodeRecord records = (FormNodeRecord) Select("Log Records");
		Assert.True(window.ActionManager[CommandList.ViewContent].Enabled);

		// Record 2 has no content, so both content commands turn disabled, and clicking
		// ViewContent then opens no explorer.
		Grid(records).CurrentRowIndex = 2;
		Assert.False(window.ActionManager[CommandList.ViewContent].Enabled);
		Assert.False(window.ActionManager[CommandList.ActivateContentWriter].Enabled);
		Click(CommandList.ViewContent);
		Assert.Empty(Application.OpenForms.OfType<ContentExplorer>());
	}

	[Fact]
	public void ViewContentShowsTheBytesAndTheDeserializedObject()
	{
		window.LoadFile("ExampleLog.xml");
		Select("Log Records");
		Click(CommandList.ViewContent);

		ContentExplorer explorer = ViewerTests.LastOpenForm<ContentExplorer>();
		// The first record is current after loading, so the explorer is opened for record 1 and
		// its hex viewer holds that record's Content bytes.
		Assert.Equal(1, explorer.RecordId);
		Assert.Equal((byte[]) FormMain.CurrentLogDataStorage.FindRecordByRecordId(1)["Content"], Field<UserControlHexViewer>(explorer, "userControlHexViewer1").Content);

		Crownwood.Magic.Controls.TabControl tabControl = Field<Crownwood.Magic.Controls.TabControl>(explorer, "tabControl");
		// The second tab shows the deserialized object: here a Hashtable of two entries, whose
		// keys become the children of the tree's root item.
		tabControl.SelectedTab = tabControl.TabPages[1];
		Assert.IsType<System.Collections.Hashtable>(explorer.SelectedObject);
		TreeListViewItem root = Field<TreeListView>(explorer, "treeListView").Items[0];
		Assert.Equal("A dictionary containing 2 elements.", root.SubItems[1].Text);
		Assert.Equal(new[] { "Arguments", "MethodName" }, root.Items.Cast<TreeListViewItem>().Select(i => i.Text).OrderBy(t => t).ToArray());
	}

	[Fact]
	public void WindowCommandsHideAndShowThePanes()
	{
		Control propertyGrid = Field<Control>(window, "propertyGrid");
		// The command toggles both the property grid and its own checked state; the category tree
		// stays visible.
		Click(CommandList.ShowRecordProperties);
		Assert.False(propertyGrid.Visible);
		Assert.False(window.ActionManager[CommandList.ShowRecordProperties].Checked);
		Assert.True(Field<Control>(window, "categoryTreeView").Visible);

		Click(CommandList.ShowRecordProperties);
		Assert.True(propertyGrid.Visible);
		Assert.True(window.ActionManager[CommandList.ShowRecordProperties].Checked);
	}

	[Fact]
	public void ColumnWidthsAreSavedOnLeavingAViewAndRestoredOnItsNextLoad()
	{
		DataGrid grid = Grid(Select("Connections"));
		grid.TableStyles["TableConnection"].GridColumnStyles["ConnectionTypeText"].Width = 177;
		// Leaving the Connections view saves its column widths, and a new FormMain restores them
		// when it loads that view; the first window stays open until Dispose.
		Select("Log Records");

		window = new FormMain();
		window.Show();
		grid = Grid(Select("Connections"));
		Assert.Equal(177, grid.TableStyles["TableConnection"].GridColumnStyles["ConnectionTypeText"].Width);
	}

	[Fact]
	public void RawViewShowsTheChosenTable()
	{
		window.LoadFile("ExampleLog.xml");
		FormBaseNode raw = Select("ZZZ_Raw Database Content");
		Assert.True(raw.Visible);
		ComboBox tables = Field<ComboBox>(raw, "comboBoxTableName");
		tables.SelectedItem = "TableMessage";
		Field<Button>(raw, "buttonApplyFilter").PerformClick();
		// The raw view's grid is bound to the storage's TableMessage table itself.
		Assert.Same(FormMain.CurrentLogDataStorage.LogInformation.TableMessage, Grid(raw).DataSource);
	}
}
