/*
 * Starts the application and lays out the main window. Actions are registered first and then
 * turned into menus and tool bar items by name. Picking a node in the category tree builds that
 * node's view and puts it in the centre pane. Commands reach the shown view only when it
 * implements IActionConsumer. Views send the selected row's data back through
 * PropertyGridSelectedObject and DetailWindowContent. A log file replaces CurrentLogDataStorage
 * only after it has loaded, and then the selected node is shown again.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Belikov.GenuineChannels.Logbook;
using Crownwood.Magic.Menus;
using UtilityLibrary.CommandBars;

using GenuineLogViewer.LogDataStorage;
using GenuineLogViewer.UserInterface.CategoryTree;
using GenuineLogViewer.UserInterface.EntityForms;
using GenuineLogViewer.UserInterface.StreamViewers;
using GenuineLogViewer.UserInterface.TreeNodes;

namespace GenuineLogViewer.UserInterface
{
	/// <summary>
	/// The main window: the category tree on the left, the view of the selected node in the
	/// centre, the property pane on the right and the detail pane at the bottom.
	/// </summary>
	public class FormMain : System.Windows.Forms.Form
	{
		/// <summary>
		/// Used alone as the caption until a file is loaded; after that, LoadFile puts the file
		/// name first, as in "trace.xml - Log Viewer".
		/// </summary>
		private const string Title = "Log Viewer";

		/// <summary>
		/// The one main window, set when it is built.
		/// </summary>
		public static FormMain MainWindow;

		/// <summary>
		/// The log shown; empty until a log file is loaded.
		/// </summary>
		public static LogStorage CurrentLogDataStorage;

		public ImageList imageList;
		public ActionManager ActionManager = new ActionManager();
		public MenuCommand MenuCommandCategories;

		private MainMenu mainMenu;
		private ToolBarEx toolBar;
		private CategoryTreeView categoryTreeView;
		private Splitter splitterCategories;
		private PropertyGrid propertyGrid;
		private Splitter splitterRecordProperties;
		private TextBox textBoxRecordDetails;
		private Splitter splitterRecordDetails;
		private Panel panelView;

		/// <summary>
		/// Each window command's pane and its splitter, by command name.
		/// </summary>
		private Hashtable _panes = new Hashtable();
		/// <summary>
		/// The view in the centre pane; it is null until the first node is selected, and while it
		/// is null ShownView_Action does nothing.
		/// </summary>
		private FormBaseNode _shownFormNode;

		[STAThread]
		static void Main()
		{
			AssemblyResolver.Initialize();
			Application.Run(new FormMain());
		}

		public FormMain()
		{
			// Views reach the window and the log only through these static fields, so both are set
			// before anything else, and views can read an empty log before any file is loaded.
			MainWindow = this;
			CurrentLogDataStorage = new LogStorage();

			imageList = new ImageList();
			// Adds one 16x16 image per ListOfAttachedImages value, so the list has as many entries
			// as that enum has values.
			foreach (ListOfAttachedImages image in Enum.GetValues(typeof(ListOfAttachedImages)))
				imageList.Images.Add(new Bitmap(16, 16));
			ActionManager.ImageList = imageList;

			// Must come before InitializeComponent, because the menus and the tool bar look up
			// actions by name in ActionManager.
			RegisterCommands();
			InitializeComponent();

			// Each Window command shows or hides a pane together with its splitter, and since
			// every pane starts visible, every one of these actions starts checked.
			_panes[CommandList.ShowCategories] = new Control[] { categoryTreeView, splitterCategories };
			_panes[CommandList.ShowRecordProperties] = new Control[] { propertyGrid, splitterRecordProperties };
			_panes[CommandList.ShowRecordDetails] = new Control[] { textBoxRecordDetails, splitterRecordDetails };
			foreach (string actionName in _panes.Keys)
				ActionManager[actionName].Checked = true;

			// FormMain_Load selects Nodes[0], so the first node in this list is the first view
			// shown.
			categoryTreeView.Nodes.AddRange(new TreeNode[] {
				new TreeNodeRecord(), new TreeNodeMessage(), new TreeNodeRemoteHost(), new TreeNodeMadeInvocations(),
				new TreeNodePerformedInvocations(), new TreeNodeBroadcastInvocations(), new TreeNodeMethodExecutionInfo(),
				new TreeNodeConnections(), new TreeNodeChannelEvents(), new TreeNodeSecuritySession(),
				new TreeNodeDebugMessage(), new TreeNodeRawDatabaseContent() });
		}

		#region Commands

		private void RegisterCommands()
		{
			ActionManager.AddCommand(CommandList.LoadFile, "&Load...", (int) ListOfAttachedImages.Load, Shortcut.CtrlO, "Load a log file", true, new ActionEventHandler(LoadFile_Click));
			ActionManager.AddCommand(CommandList.Exit, "E&xit", -1, Shortcut.None, "Close the window", true, new ActionEventHandler(Exit_Click));
			ActionManager.AddCommand(CommandList.Copy, "&Copy", (int) ListOfAttachedImages.Copy, Shortcut.None, "Copy the cell", true, null);
			// This command, ViewContent and every category command all go to ShownView_Action, so
			// the shown view decides what they do.
			ActionManager.AddCommand(CommandList.ActivateContentWriter, "&Save content...", (int) ListOfAttachedImages.SaveContent, Shortcut.CtrlS, "Save the content of the record to a file", true, new ActionEventHandler(ShownView_Action));
			ActionManager.AddCommand(CommandList.ViewContent, "&View content", (int) ListOfAttachedImages.HexView, Shortcut.F3, "View the content of the record", true, new ActionEventHandler(ShownView_Action));
			ActionManager.AddCommand(CommandList.ResetCachedAssemblies, "&Reset cached assemblies", -1, Shortcut.None, "Forget the assemblies chosen to deserialize content", true, new ActionEventHandler(ResetCachedAssemblies_Click));
			ActionManager.AddCommand(CommandList.ShowCategories, "&Categories", (int) ListOfAttachedImages.Records, Shortcut.None, "Show the categories", true, new ActionEventHandler(ShowPane_Click));
			ActionManager.AddCommand(CommandList.ShowRecordProperties, "Record &Properties", (int) ListOfAttachedImages.Properties, Shortcut.None, "Show the properties of the record", true, new ActionEventHandler(ShowPane_Click));
			ActionManager.AddCommand(CommandList.ShowRecordDetails, "Record &Details", (int) ListOfAttachedImages.Field, Shortcut.None, "Show the details of the record", true, new ActionEventHandler(ShowPane_Click));
			ActionManager.AddCommand(CommandList.ShowAbout, "&About...", -1, Shortcut.None, "About the program", true, new ActionEventHandler(About_Click));
			// Creates one checked action per LogCategory name, named "Category." plus the name;
			// InitializeComponent builds the Categories menu from the same names, so the two loops
			// must agree.
			foreach (string categoryName in Enum.GetNames(typeof(LogCategory)))
			{
				ActionManager.AddCommand("Category." + categoryName, categoryName, -1, Shortcut.None, "Show the records of this category", true, new ActionEventHandler(ShownView_Action));
				ActionManager["Category." + categoryName].Checked = true;
			}
		}

		/// <summary>
		/// Each argument is either a ready MenuCommand, such as a separator, or an action name;
		/// CreateMenu("&amp;File", LoadFile, separator, Exit) gives three entries. An argument of
		/// any other type throws InvalidCastException.
		/// </summary>
		private MenuCommand CreateMenu(string text, params object[] commands)
		{
			MenuCommand menu = new MenuCommand(text);
			foreach (object command in commands)
				menu.MenuCommands.Add(command as MenuCommand ?? ActionManager[(string) command].CreateMagicMenuCommand());
			return menu;
		}

		private void LoadFile_Click(object sender, ActionEventArgs e)
		{
			OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.Filter = "Log files (*.xml)|*.xml|All files (*.*)|*.*";
			openFileDialog.Title = "Load a log file";
			if (openFileDialog.ShowDialog(this) == DialogResult.OK)
				LoadFile(openFileDialog.FileName);
		}

		/// <summary>
		/// Loads the log file and shows it in the shown view; on failure the reason is shown and
		/// the previous log stays.
		/// </summary>
		public void LoadFile(string fileName)
		{
			// The file is loaded into a new storage, so a failed load leaves
			// CurrentLogDataStorage, the title and the shown view unchanged.
			LogStorage logStorage = new LogStorage();
			try
			{
				logStorage.LoadFromFile(fileName);
			}
			catch (Exception ex)
			{
				UIHelper.ShowErrorMessageBox("Can not load the log file \"{0}\". {1}", fileName, ex.Message);
				return;
			}

			CurrentLogDataStorage = logStorage;
			Text = Path.GetFileName(fileName) + " - " + Title;
			// The selected node is shown again so that its view builds a new DataView over the
			// newly loaded log.
			if (categoryTreeView.SelectedNode != null)
				ShowFormNode((TreeNodeBase) categoryTreeView.SelectedNode);
		}

		private void Exit_Click(object sender, ActionEventArgs e)
		{
			Close();
		}

		private void About_Click(object sender, ActionEventArgs e)
		{
			UIHelper.ShowInfoMessageBox("{0} {1}", Application.ProductName, Application.ProductVersion);
		}

		private void ResetCachedAssemblies_Click(object sender, ActionEventArgs e)
		{
			AssemblyResolver.ResetCacheOfResolvedAssemblies();
		}

		private void ShowPane_Click(object sender, ActionEventArgs e)
		{
			// Toggles the pane: a checked action hides both the pane and its splitter. Setting
			// Checked afterwards updates every menu command made from the action.
			bool visible = !e.Action.Checked;
			foreach (Control control in (Control[]) _panes[e.Action.ActionName])
				control.Visible = visible;
			e.Action.Checked = visible;
		}

		/// <summary>
		/// Hands the command to the shown view when it takes commands.
		/// </summary>
		private void ShownView_Action(object sender, ActionEventArgs e)
		{
			// Views that do not implement IActionConsumer ignore the command.
			IActionConsumer actionConsumer = _shownFormNode as IActionConsumer;
			if (actionConsumer != null)
				actionConsumer.OnCmdAction(sender, e);
		}

		#endregion

		#region Panes

		public object PropertyGridSelectedObject
		{
			get { return propertyGrid.SelectedObject; }
			set { propertyGrid.SelectedObject = value; }
		}

		public string DetailWindowContent
		{
			get { return textBoxRecordDetails.Text; }
			set { textBoxRecordDetails.Text = value; }
		}

		/// <summary>
		/// Hides the shown view and puts the node's view into the centre pane.
		/// </summary>
		private void ShowFormNode(TreeNodeBase treeNodeBase)
		{
			// The previous view is hidden, not disposed.
			if (_shownFormNode != null)
				_shownFormNode.HideFormNode();

			_shownFormNode = treeNodeBase.ConstructFormNode();
			// Only a form that is not yet in panelView is made a borderless child and added, so a
			// form that ConstructFormNode returns again is not added a second time.
			if (_shownFormNode.Parent != panelView)
			{
				_shownFormNode.TopLevel = false;
				_shownFormNode.FormBorderStyle = FormBorderStyle.None;
				panelView.Controls.Add(_shownFormNode);
			}
			_shownFormNode.Visible = true;
			// Docked only after the first show, which scales the form to the font: docked
			// before, the anchored panels keep the scaled width and run past the pane.
			_shownFormNode.Dock = DockStyle.Fill;
			_shownFormNode.ShowFormNode(treeNodeBase, treeNodeBase.FullPath);
		}

		private void categoryTreeView_AfterSelect(object sender, TreeViewEventArgs e)
		{
			ShowFormNode((TreeNodeBase) e.Node);
		}

		private void FormMain_Load(object sender, EventArgs e)
		{
			// Setting SelectedNode raises AfterSelect, which shows the first view over the still
			// empty log.
			categoryTreeView.SelectedNode = categoryTreeView.Nodes[0];
		}

		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Docking is laid out from the last control in Controls to the first. The tool bar and the
		/// detail pane therefore take the full width before the side panes, and panelView, which
		/// comes first, fills the space that is left.
		/// </summary>
		private void InitializeComponent()
		{
			this.MenuCommandCategories = CreateMenu("&Categories");
			foreach (string categoryName in Enum.GetNames(typeof(LogCategory)))
				this.MenuCommandCategories.MenuCommands.Add(ActionManager["Category." + categoryName].CreateMagicMenuCommand());
			this.mainMenu = new MainMenu(new MenuItem[] {
				CreateMenu("&File", CommandList.LoadFile, UIHelper.CrownwoodMenuSeparator, CommandList.Exit),
				CreateMenu("&Record", CommandList.ActivateContentWriter, CommandList.ViewContent, UIHelper.CrownwoodMenuSeparator, CommandList.ResetCachedAssemblies),
				this.MenuCommandCategories,
				CreateMenu("&Window", CommandList.ShowCategories, CommandList.ShowRecordProperties, CommandList.ShowRecordDetails),
				CreateMenu("&Help", CommandList.ShowAbout) });
			this.toolBar = new ToolBarEx();
			this.categoryTreeView = new CategoryTreeView();
			this.splitterCategories = new Splitter();
			this.propertyGrid = new PropertyGrid();
			this.splitterRecordProperties = new Splitter();
			this.textBoxRecordDetails = new TextBox();
			this.splitterRecordDetails = new Splitter();
			this.panelView = new Panel();
			this.SuspendLayout();
			// 
			// toolBar
			// 
			this.toolBar.ImageList = this.imageList;
			this.toolBar.ShowToolTips = true;
			this.toolBar.TextAlign = ToolBarTextAlign.Right;
			this.toolBar.Buttons.AddRange(new ToolBarButton[] {
				ActionManager[CommandList.LoadFile].CreateToolBarItem(),
				UIHelper.VSNetToolBarSeparator,
				ActionManager[CommandList.ActivateContentWriter].CreateToolBarItem(),
				ActionManager[CommandList.ViewContent].CreateToolBarItem() });
			ActionManager.AddToolBarToSynchronizeUpdate(this.toolBar);
			// 
			// categoryTreeView
			// 
			this.categoryTreeView.Dock = DockStyle.Left;
			this.categoryTreeView.HideSelection = false;
			this.categoryTreeView.ImageList = this.imageList;
			this.categoryTreeView.Width = 200;
			this.categoryTreeView.AfterSelect += new TreeViewEventHandler(this.categoryTreeView_AfterSelect);
			this.splitterCategories.Dock = DockStyle.Left;
			// 
			// propertyGrid
			// 
			this.propertyGrid.Dock = DockStyle.Right;
			this.propertyGrid.ToolbarVisible = false;
			this.propertyGrid.Width = 280;
			this.splitterRecordProperties.Dock = DockStyle.Right;
			// 
			// textBoxRecordDetails
			// 
			this.textBoxRecordDetails.Dock = DockStyle.Bottom;
			this.textBoxRecordDetails.Height = 120;
			this.textBoxRecordDetails.Multiline = true;
			this.textBoxRecordDetails.ReadOnly = true;
			this.textBoxRecordDetails.ScrollBars = ScrollBars.Both;
			this.textBoxRecordDetails.WordWrap = false;
			this.splitterRecordDetails.Dock = DockStyle.Bottom;
			// 
			// panelView
			// 
			this.panelView.Dock = DockStyle.Fill;
			// 
			// FormMain
			// 
			this.ClientSize = new Size(1100, 700);
			this.Controls.AddRange(new Control[] {
				this.panelView, this.splitterRecordProperties, this.propertyGrid, this.splitterCategories, this.categoryTreeView,
				this.splitterRecordDetails, this.textBoxRecordDetails, this.toolBar });
			this.Menu = this.mainMenu;
			this.Name = "FormMain";
			this.Text = Title;
			this.Load += new EventHandler(this.FormMain_Load);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
