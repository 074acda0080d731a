/*
 * Shows the stored stream of one log record in a window, either as hex bytes or as a tree of the
 * object deserialized from it. DisplayContent creates the form with a record id and shows it. The
 * Load handler restores the saved size, adds a binary tab and an inspector tab, and opens the hex
 * view. Switching tabs picks the view from the tab's Tag, and each view loads its data once,
 * guarded by a flag. The object tree is filled lazily: DisplayNode adds children by reflection,
 * each non-primitive child gets a shared placeholder child so it shows an expander, and
 * BeforeExpand swaps the placeholder for real children. The size is saved on closing, and Escape
 * closes the window.
 */
using System;
using System.IO;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Remoting.Messaging;
using System.Reflection;
using System.Data;

using Crownwood.Magic.Controls;

namespace GenuineLogViewer.UserInterface.StreamViewers
{
	/// <summary>
	/// Summary description for ContentExplorer.
	/// </summary>
	public class ContentExplorer : System.Windows.Forms.Form
	{
		#region Controls

		private System.Windows.Forms.Panel panelEntireWindow;
		private System.Windows.Forms.Panel panelUp;
		private AutoSizeStringControl autoSizeStringControl;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Panel panelContent;
		private System.Windows.Forms.Panel panelBinaryContent;
		private UserControlHexViewer userControlHexViewer1;
		private System.Windows.Forms.Panel panelObjectInspector;
		private System.Windows.Forms.TreeListView treeListView;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Only the tab strip; the two content panels below it are shown and hidden by ShowHeximal
		/// and ShowObjects.
		/// </summary>
		private Crownwood.Magic.Controls.TabControl tabControl;
		private System.Windows.Forms.ColumnHeader columnHeaderName;
		private System.Windows.Forms.ColumnHeader columnHeaderValue;
		private System.Windows.Forms.ColumnHeader columnHeaderType;

		#endregion

		#region Constructor

		/// <summary>
		/// Leaves _recordId at 0; DisplayContent sets the real id before Show, because Show raises
		/// Load, which already reads RecordId.
		/// </summary>
		public ContentExplorer()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		#endregion

		#region Dispose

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

		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ContentExplorer));
            this.panelEntireWindow = new System.Windows.Forms.Panel();
            this.panelContent = new System.Windows.Forms.Panel();
            this.panelObjectInspector = new System.Windows.Forms.Panel();
            this.treeListView = new System.Windows.Forms.TreeListView();
            this.columnHeaderName = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderValue = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderType = new System.Windows.Forms.ColumnHeader();
            this.panelBinaryContent = new System.Windows.Forms.Panel();
            this.userControlHexViewer1 = new GenuineLogViewer.UserInterface.StreamViewers.UserControlHexViewer();
            this.panelUp = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.autoSizeStringControl = new GenuineLogViewer.UserInterface.AutoSizeStringControl();
            this.tabControl = new Crownwood.Magic.Controls.TabControl();
            this.panelEntireWindow.SuspendLayout();
            this.panelContent.SuspendLayout();
            this.panelObjectInspector.SuspendLayout();
            this.panelBinaryContent.SuspendLayout();
            this.panelUp.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelEntireWindow
            // 
            this.panelEntireWindow.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelEntireWindow.Controls.Add(this.panelContent);
            this.panelEntireWindow.Controls.Add(this.panelUp);
            this.panelEntireWindow.Controls.Add(this.tabControl);
            this.panelEntireWindow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelEntireWindow.Location = new System.Drawing.Point(0, 0);
            this.panelEntireWindow.Name = "panelEntireWindow";
            this.panelEntireWindow.Size = new System.Drawing.Size(560, 437);
            this.panelEntireWindow.TabIndex = 0;
            // 
            // panelContent
            // 
            this.panelContent.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelContent.Controls.Add(this.panelObjectInspector);
            this.panelContent.Controls.Add(this.panelBinaryContent);
            this.panelContent.Location = new System.Drawing.Point(2, 120);
            this.panelContent.Name = "panelContent";
            this.panelContent.Size = new System.Drawing.Size(554, 312);
            this.panelContent.TabIndex = 2;
            // 
            // panelObjectInspector
            // 
            this.panelObjectInspector.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelObjectInspector.Controls.Add(this.treeListView);
            this.panelObjectInspector.Location = new System.Drawing.Point(352, 48);
            this.panelObjectInspector.Name = "panelObjectInspector";
            this.panelObjectInspector.Size = new System.Drawing.Size(192, 240);
            this.panelObjectInspector.TabIndex = 1;
            // 
            // treeListView
            // 
            this.treeListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.treeListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderName,
            this.columnHeaderValue,
            this.columnHeaderType});
            this.treeListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeListView.GridLines = true;
            this.treeListView.HideSelection = false;
            this.treeListView.Location = new System.Drawing.Point(0, 0);
            this.treeListView.MultiSelect = false;
            this.treeListView.Name = "treeListView";
            this.treeListView.Size = new System.Drawing.Size(190, 238);
            this.treeListView.TabIndex = 0;
            this.treeListView.UseXPHighlightStyle = false;
            this.treeListView.BeforeExpand += new System.Windows.Forms.TreeListViewCancelEventHandler(this.treeListView_BeforeExpand);
            // 
            // columnHeaderName
            // 
            this.columnHeaderName.Text = "Name";
            this.columnHeaderName.Width = 160;
            // 
            // columnHeaderValue
            // 
            this.columnHeaderValue.Text = "Value";
            this.columnHeaderValue.Width = 260;
            // 
            // columnHeaderType
            // 
            this.columnHeaderType.Text = "Type";
            this.columnHeaderType.Width = 160;
            // 
            // panelBinaryContent
            // 
            this.panelBinaryContent.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelBinaryContent.Controls.Add(this.userControlHexViewer1);
            this.panelBinaryContent.Location = new System.Drawing.Point(64, 24);
            this.panelBinaryContent.Name = "panelBinaryContent";
            this.panelBinaryContent.Size = new System.Drawing.Size(264, 240);
            this.panelBinaryContent.TabIndex = 0;
            // 
            // userControlHexViewer1
            // 
            this.userControlHexViewer1.AutoScroll = true;
            this.userControlHexViewer1.AutoScrollMinSize = new System.Drawing.Size(651, 20);
            this.userControlHexViewer1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.userControlHexViewer1.Content = new byte[] {
        ((byte)(10)),
        ((byte)(26)),
        ((byte)(46)),
        ((byte)(24)),
        ((byte)(36)),
        ((byte)(46))};
            this.userControlHexViewer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.userControlHexViewer1.Font = new System.Drawing.Font("Courier New", 10F, System.Drawing.FontStyle.Bold);
            this.userControlHexViewer1.Location = new System.Drawing.Point(0, 0);
            this.userControlHexViewer1.Name = "userControlHexViewer1";
            this.userControlHexViewer1.Offset = 0;
            this.userControlHexViewer1.Size = new System.Drawing.Size(262, 238);
            this.userControlHexViewer1.TabIndex = 0;
            // 
            // panelUp
            // 
            this.panelUp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelUp.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.panelUp.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelUp.Controls.Add(this.label1);
            this.panelUp.Controls.Add(this.autoSizeStringControl);
            this.panelUp.Location = new System.Drawing.Point(2, 2);
            this.panelUp.Name = "panelUp";
            this.panelUp.Size = new System.Drawing.Size(554, 86);
            this.panelUp.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(544, 48);
            this.label1.TabIndex = 1;
            this.label1.Text = "Use menu in the main window to save the content into a file. Use Object Inspector" +
                " only if you are sure that the content is deserializable and you have all the re" +
                "quired DLLs.";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // autoSizeStringControl
            // 
            this.autoSizeStringControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.autoSizeStringControl.BackgroundBitmapResourceName = null;
            this.autoSizeStringControl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("autoSizeStringControl.BackgroundImage")));
            this.autoSizeStringControl.CutEndOfRenderedText = true;
            this.autoSizeStringControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.autoSizeStringControl.LeftIndent = 2;
            this.autoSizeStringControl.Location = new System.Drawing.Point(8, 8);
            this.autoSizeStringControl.Name = "autoSizeStringControl";
            this.autoSizeStringControl.RenderedText = "2: Security Session Applied / Security";
            this.autoSizeStringControl.RightIndent = 2;
            this.autoSizeStringControl.Size = new System.Drawing.Size(536, 24);
            this.autoSizeStringControl.TabIndex = 0;
            // 
            // tabControl
            // 
            this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl.BoldSelectedPage = true;
            this.tabControl.HotTrack = true;
            this.tabControl.IDEPixelArea = false;
            this.tabControl.IDEPixelBorder = true;
            this.tabControl.Location = new System.Drawing.Point(2, 96);
            this.tabControl.Name = "tabControl";
            this.tabControl.PositionTop = true;
            this.tabControl.ShowArrows = true;
            this.tabControl.Size = new System.Drawing.Size(554, 24);
            this.tabControl.TabIndex = 3;
            this.tabControl.SelectionChanged += new System.EventHandler(this.tabControl_SelectionChanged);
            // 
            // ContentExplorer
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(560, 437);
            this.Controls.Add(this.panelEntireWindow);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(568, 300);
            this.Name = "ContentExplorer";
            this.Text = "ContentExplorer";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ContentExplorer_KeyDown);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.ContentExplorer_Closing);
            this.Load += new System.EventHandler(this.ContentExplorer_Load);
            this.panelEntireWindow.ResumeLayout(false);
            this.panelContent.ResumeLayout(false);
            this.panelObjectInspector.ResumeLayout(false);
            this.panelBinaryContent.ResumeLayout(false);
            this.panelUp.ResumeLayout(false);
            this.ResumeLayout(false);
		}

		#endregion

		#region DisplayContent

		/// <summary>
		/// Each call opens a separate, non-modal window. The id is assigned between construction
		/// and Show so that the Load handler sees it.
		/// </summary>
		public static void DisplayContent(int recordId)
		{
			ContentExplorer contentExplorer = new ContentExplorer();
			contentExplorer._recordId = recordId;
			contentExplorer.Show();
		}

		#endregion

		#region ContentExplorer_Load

		private void ContentExplorer_Load(object sender, System.EventArgs e)
		{
			// If reading or parsing a saved size throws, the designer size is kept; if only Height
			// fails, Width has already been applied.
			try
			{
				Width =  Int32.Parse(Preferences.ThePreferences.GetValue("/ContentExplorer/Width"));
				Height =  Int32.Parse(Preferences.ThePreferences.GetValue("/ContentExplorer/Height"));
			}
			catch
			{
			}

			Crownwood.Magic.Controls.TabPage tabPage = null;
			// The tab images below index into this same list from the main window.
			treeListView.SmallImageList = GenuineLogViewer.UserInterface.FormMain.MainWindow.imageList;

			tabPage = new Crownwood.Magic.Controls.TabPage("Binary viewer", null, 
				GenuineLogViewer.UserInterface.FormMain.MainWindow.imageList,
				(int) ListOfAttachedImages.HexView);
			// A non-null Tag marks the binary tab. tabControl_SelectionChanged treats any non-null
			// Tag as hex and null as the inspector, so the inspector tab must keep Tag null.
			tabPage.Tag = this;
			tabControl.TabPages.Add(tabPage);
				
			tabPage = new Crownwood.Magic.Controls.TabPage("Object inspector", null, 
				GenuineLogViewer.UserInterface.FormMain.MainWindow.imageList,
				(int) ListOfAttachedImages.LinkedObjects);
			tabControl.TabPages.Add(tabPage);

			ShowHeximal();

			userControlHexViewer1.Size = new Size(0, 0);
			userControlHexViewer1.PerformLayout();
		}

		#endregion

		#region Values

		public int RecordId
		{
			get { return _recordId; }
		}
		private int _recordId;

		public object SelectedObject
		{
			get { return _selectedObject; }
		}

		/// <summary>
		/// Root object from deserialization; it stays null until ShowObjects succeeds, and
		/// DisplayRootNode reads it.
		/// </summary>
		private object _selectedObject = null;

		/// <summary>
		/// Each view loads its data only once; later tab switches only swap which panel is visible.
		/// </summary>
		private bool hexContentLoaded = false;
		private bool objectDeserialized = false;

		#endregion

		#region ShowHeximal

		// Shows binary content.
		private void ShowHeximal()
		{
			panelObjectInspector.Hide();
			panelBinaryContent.Dock = DockStyle.Fill;
			panelBinaryContent.Show();

			if (!hexContentLoaded)
			{
				// The flag is set before the lookups, so when the stream or record is missing the
				// method returns without loading, and later calls do not try again.
				hexContentLoaded = true;

				// Indexed by record id; null means nothing is stored for this record.
				System.IO.Stream content = FormMain.CurrentLogDataStorage[RecordId];
				if(content == null)
					return;

				System.Data.DataRow recordDescription = FormMain.CurrentLogDataStorage.FindRecordByRecordId(RecordId);
				if(recordDescription == null)
					return;

				string description = recordDescription[@"Description"].ToString();
				
				// Header text, e.g. record 7 with description "Reply" gives "7: Reply".
				autoSizeStringControl.RenderedText = string.Format("{0}: {1}", this._recordId, description);
					
				// Rewinds first because ShowObjects reads the same stream. The whole length is
				// then copied into a buffer sized from Length in a single Read call.
				content.Position = 0;
				byte[] bts = new byte[(int)content.Length];
				content.Read(bts, 0, (int)content.Length);

				userControlHexViewer1.Content = bts;
			}
		}

		#endregion

		#region ShowObjects

		// Shows objects inspector content.
		private void ShowObjects()
		{
			panelBinaryContent.Hide();
			panelObjectInspector.Dock = DockStyle.Fill;
			panelObjectInspector.Show();

			// objectDeserialized is set only after success, so a failed or null deserialization is
			// tried again the next time the inspector tab is selected.
			if (!objectDeserialized)
			{
				try
				{
					System.IO.Stream content = FormMain.CurrentLogDataStorage[RecordId];

					object obj = null;

					BinaryFormatter formatter = new BinaryFormatter();
					// Rewinds because ShowHeximal may already have read the stream to its end.
					content.Position = 0;
					obj = formatter.Deserialize(content);

					if(obj == null)
					{
						UIHelper.ShowErrorMessageBox("There is no object to show.");
						return;
					}

					_selectedObject = obj;
					objectDeserialized = true;

					DisplayRootNode();
				}
				catch(Exception exc)
				{
					UIHelper.ShowErrorMessageBox("Cannot deserialize the content. {0}", exc.Message);
					// Selects the binary tab (index 0) so the user is taken back from the empty
					// inspector.
					tabControl.SelectedTab = tabControl.TabPages[0];
				}
			}
		}

		#endregion

		#region tabControl_SelectionChanged

		private void tabControl_SelectionChanged(object sender, System.EventArgs e)
		{
			// Tag dispatch: the binary tab carries a Tag and the inspector tab does not.
			if(tabControl.SelectedTab.Tag == null)
				ShowObjects();
			else
				ShowHeximal();
		}

		#endregion

		#region DisplayRootNode

		// Displays the main node of the content.
		private void DisplayRootNode()
		{
			// Rebuilds the tree from scratch around the single "Content" root.
			treeListView.Items.Clear();

			TreeListViewItem item = new TreeListViewItem("Content", (int) ListOfAttachedImages.LinkedObjects);
			item.SubItems.Add(GetObjectString(SelectedObject));
			item.SubItems.Add(GetObjectTypeName(SelectedObject));
			treeListView.Items.Add(item);

			// The root's children are filled at once rather than through the placeholder, so
			// BeforeExpand does nothing for the root.
			DisplayNode(item, SelectedObject);

			item.Expand();
		}

		#endregion

		#region CreateTreeListViewItemOnObject

		// Returns a TreeListView item for a given object.
		private TreeListViewItem CreateTreeListViewItemOnObject(string name, 
			object obj, 
			Type type, 
			int imageListIndex)
		{
			// The Value and Type columns come from the runtime object. For example, a field
			// declared as object that holds 5 shows "5" and "System.Int32"; a null value shows
			// "<null>" with the declared type's full name.
			TreeListViewItem item = new TreeListViewItem(name, imageListIndex);
			string value = string.Empty;
			string typeName = type.FullName;

			if(obj == null)
			{
				value = "<null>";
			}
			else
			{
				try
				{
					value = GetObjectString(obj);
					typeName = GetObjectTypeName(obj);
				}
				catch(Exception exc)
				{
					value = "<<" + exc.Message + ">>";
				}
			}

			item.SubItems.Add(value);
			item.SubItems.Add(typeName);

			// A null or primitive-like value stays a leaf. Any other value gets the placeholder,
			// so it shows an expander, and its children are built from Tag when it is expanded.
			if(!IsPrimitive(type, obj))
				item.Items.Add(TreeListViewEmptyItem);

			item.Tag = obj;

			return item;
		}

		#endregion

		#region CreateTreeListViewItemOnException

		// Returns a TreeListView item for a given exception.
		private TreeListViewItem CreateTreeListViewItemOnException(string name, 
			Exception ex, 
			Type type, 
			int imageListIndex)
		{
			// No placeholder is added and Tag is null, so a member whose read failed is always a
			// leaf.
			TreeListViewItem item = new TreeListViewItem(name, imageListIndex);
			string value = "<<" + ex.Message + ">>";
			string typeName = type.FullName;

			item.SubItems.Add(value);
			item.SubItems.Add(typeName);

			item.Tag = null;

			return item;
		}

		#endregion

		#region DisplayNode

		// Displays a value with a given node.
		private void DisplayNode(TreeListViewItem node, object obj)
		{
			// Nothing to list for a null value; a null node has no placeholder, so this happens
			// only for a null root.
			if(obj == null)
				return;

			Type t = obj.GetType();
			bool showFields = true;
			bool showProperties = true;

			bool displayList = false;
			bool displayDictionary = false;

			if(obj is ArrayList)
				displayList = true;

			// Types are compared by full-name string. For remoting call and response messages,
			// fields are hidden and properties are still shown.
			if (t.FullName == "System.Runtime.Remoting.Messaging.MethodCall" ||
				t.FullName == "System.Runtime.Remoting.Messaging.MethodResponse")
				showFields = false;

			// Collections show their elements instead of their members. An object that is both
			// IList and IDictionary gets both element listings.
			if(obj is IList)
			{
				showFields = false;
				showProperties = false;
				displayList = true;
			}

			if(obj is IDictionary)
			{
				showFields = false;
				showProperties = false;
				displayDictionary = true;
			}

			if(displayDictionary)
			{
				// Display a dictionary.

				try
				{
					IDictionary dictionary = (IDictionary)obj;

					// Entries are named by GetObjectString of the key, so a null key appears as
					// "<null>".
					foreach(DictionaryEntry de in dictionary)
					{
						TreeListViewItem item = null;
						string name = GetObjectString(de.Key);

						try
						{
							item = this.CreateTreeListViewItemOnObject(name,
								de.Value, 
								typeof(object),
								(int) ListOfAttachedImages.CompoundObject);
						}
						catch(Exception exc)
						{
							item = this.CreateTreeListViewItemOnException(name,
								exc,
								typeof(object),
								(int) ListOfAttachedImages.CompoundObject);
						}

						node.Items.Add(item);
					}
				}
				catch(Exception)
				{
					// If enumerating fails part way, the entries added so far stay and the members
					// are listed after them.
					showFields = true;
					showProperties = true;
				}
			}

			if(displayList)
			{
				// Display a list.

				try
				{
					IList list = (IList)obj;
					// Pads indexes to the number of digits in Count. For example, Count 250 gives
					// Log10 = 2.39, truncated to 2, plus 1 = 3, so the names run "[000]" to
					// "[249]". Count 10 gives "[00]" to "[09]". Max with 1 avoids taking Log10 of
					// 0 for an empty list.
					string indexFormat = new string('0', (int)Math.Log10(Math.Max(list.Count, 1)) + 1);
					int count = 0;

					foreach(object o in list)
					{
						TreeListViewItem item = null;
						string name = "[" + count.ToString(indexFormat) + "]";

						try
						{
							// Arrays give their element type, e.g. string[] gives string; other
							// lists give null, which falls back to object. The type only names
							// null elements and decides the null check in IsPrimitive.
							Type type = t.GetElementType();
							if(type == null)
								type = typeof(object);

							item = this.CreateTreeListViewItemOnObject(name,
								o, 
								type,
								(int) ListOfAttachedImages.CompoundObject);
						}
						catch(Exception exc)
						{
							item = this.CreateTreeListViewItemOnException(name,
								exc,
								typeof(object),
								(int) ListOfAttachedImages.CompoundObject);
						}

						node.Items.Add(item);
						count++;
					}
				}
				catch(Exception)
				{
					showFields = true;
					showProperties = true;
				}
			}

			if(showFields)
				foreach(FieldInfo fieldInfo in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					TreeListViewItem item = null;

					try
					{
						item = this.CreateTreeListViewItemOnObject(fieldInfo.Name,
							fieldInfo.GetValue(obj), 
							fieldInfo.FieldType,
							(int) ListOfAttachedImages.Field);
					}
					catch(Exception exc)
					{
						item = this.CreateTreeListViewItemOnException(fieldInfo.Name,
							exc,
							fieldInfo.FieldType,
							(int) ListOfAttachedImages.Field);
					}

					node.Items.Add(item);
				}

			if(showProperties)
				foreach(PropertyInfo propertyInfo in t.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					TreeListViewItem item = null;

					try
					{
						item = this.CreateTreeListViewItemOnObject(propertyInfo.Name, 
							propertyInfo.GetValue(obj, new object[0]), 
							propertyInfo.PropertyType,
							(int) ListOfAttachedImages.Property);
					}
					catch(Exception exc)
					{
						item = this.CreateTreeListViewItemOnException(propertyInfo.Name,
							exc,
							propertyInfo.PropertyType,
							(int) ListOfAttachedImages.Property);
					}

					node.Items.Add(item);
				}
		}

		#endregion

		#region TreeListViewEmptyItem

		public TreeListViewItem TreeListViewEmptyItem
		{
			get
			{
				return _treeListViewItem;
			}
		}

		/// <summary>
		/// A single placeholder instance is shared by every unexpanded node. BeforeExpand
		/// recognises it by reference identity.
		/// </summary>
		private TreeListViewItem _treeListViewItem = new TreeListViewItem(string.Empty, -1);

		#endregion

		#region treeListView_BeforeExpand

		private void treeListView_BeforeExpand(object sender, System.Windows.Forms.TreeListViewCancelEventArgs e)
		{
			// Children are built only when the sole child is the placeholder, so each node is
			// filled once and later expansions keep the existing items.
			if(e.Item.Items.Count == 1 && e.Item.Items[0] == TreeListViewEmptyItem)
			{
				e.Item.Items.Clear();
				DisplayNode(e.Item, e.Item.Tag);
			}
		}

		#endregion

		#region IsPrimitive

		/// <summary>
		/// Null values and null types count as leaves. Besides CLR primitives, only decimal and
		/// string do; enums, DateTime and every other struct or class get an expander.
		/// </summary>
		private bool IsPrimitive(Type type, object obj)
		{
			if(obj == null || type == null)
				return true;

			return obj.GetType().IsPrimitive || 
				obj.GetType() == typeof(decimal) || 
				obj.GetType() == typeof(string);
		}

        #endregion

        #region GetObjectString

        // Returns a string representation of an object.
        private string GetObjectString(object obj)
        {
            // Order matters: exceptions show their message, then lists (including arrays) and
            // dictionaries show counts, e.g. "An array containing 3 elements.". Anything else uses
            // ToString, and a throwing ToString is shown as its message in double angle brackets.
            if (obj == null)
                return "<null>";

            if (obj is Exception)
                return "<<" + ((Exception)obj).Message + ">>";

            if (obj is IList)
                return "An array containing " + ((IList)obj).Count + " elements.";

            if (obj is IDictionary)
                return "A dictionary containing " + ((IDictionary)obj).Count + " elements.";

            string value = null;

            try
            {
                value = obj.ToString();
            }
            catch (Exception exc)
            {
                value = "<<" + exc.Message + ">>";
            }

            return value;
        }

        #endregion

        #region GetObjectTypeName

        // Gets the object type name.
        private string GetObjectTypeName(object obj)
		{
			// Returns the runtime type, not the declared one; null gives an empty string.
			if(obj == null)
				return string.Empty;

			return obj.GetType().ToString();
		}

		#endregion

		#region ContentExplorer_Closing

		private void ContentExplorer_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Stores the size under the same keys that the Load handler parses.
			Preferences.ThePreferences.SetValue("/ContentExplorer/Width", Width.ToString());
			Preferences.ThePreferences.SetValue("/ContentExplorer/Height", Height.ToString());
		}

		#endregion

		#region ContentExplorer_KeyDown

		private void ContentExplorer_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(System.Windows.Forms.Keys.Escape == e.KeyCode)
			{
				// KeyPreview is on, so Escape reaches the form even when a child control has
				// focus.
				e.Handled = true;

				Close();
			}
		}

		#endregion

    }
}
