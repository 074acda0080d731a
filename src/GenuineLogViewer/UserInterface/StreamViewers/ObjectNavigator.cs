/*
 * Shows an arbitrary object graph as a tree of names, values and runtime types that is filled in
 * lazily by reflection. DisplayGraph builds the form, stores the root object in SelectedObject and
 * shows it; the Load handler then builds the root row and fills its first level through
 * DisplayNode. Each non-leaf child gets the shared TreeListViewEmptyItem placeholder and keeps its
 * value in Tag. On first expansion, BeforeExpand swaps the placeholder for the real children.
 * SelectedObject must be set before Load fires, because it is only read there.
 */
#region Using directives

using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;

#endregion

namespace GenuineLogViewer.UserInterface.StreamViewers
{
	/// <summary>
	/// Summary description for ObjectNavigator.
	/// </summary>
	public class ObjectNavigator : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox textBoxDescription;
		private System.Windows.Forms.TreeListView treeListView;
		private System.Windows.Forms.ColumnHeader columnHeaderName;
		private System.Windows.Forms.ColumnHeader columnHeaderValue;
		private System.Windows.Forms.ColumnHeader columnHeaderType;
		private System.Windows.Forms.Panel panelUp;
		private System.Windows.Forms.Panel panelControl;
		private System.ComponentModel.Container components = null;

		#region Construction and Finalization

		public ObjectNavigator()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ObjectNavigator));
			this.treeListView = new System.Windows.Forms.TreeListView();
			this.columnHeaderName = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderValue = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderType = new System.Windows.Forms.ColumnHeader();
			this.textBoxDescription = new System.Windows.Forms.TextBox();
			this.panelUp = new System.Windows.Forms.Panel();
			this.panelControl = new System.Windows.Forms.Panel();
			this.panelUp.SuspendLayout();
			this.panelControl.SuspendLayout();
			this.SuspendLayout();
			// 
			// treeListView
			// 
			this.treeListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {this.columnHeaderName,
																						   this.columnHeaderValue,
																						   this.columnHeaderType});
			this.treeListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeListView.GridLines = true;
			this.treeListView.Location = new System.Drawing.Point(0, 0);
			this.treeListView.MultiSelect = false;
			this.treeListView.Name = "treeListView";
			this.treeListView.Size = new System.Drawing.Size(672, 357);
			this.treeListView.TabIndex = 1;
			this.treeListView.UseXPHighlightStyle = false;
			this.treeListView.BeforeExpand += new System.Windows.Forms.TreeListViewCancelEventHandler(this.treeListView_BeforeExpand);
			// 
			// columnHeaderName
			// 
			this.columnHeaderName.Width = 160;
			// 
			// columnHeaderValue
			// 
			this.columnHeaderValue.Width = 340;
			// 
			// columnHeaderType
			// 
			this.columnHeaderType.Width = 160;
			// 
			// textBoxDescription
			// 
			this.textBoxDescription.Dock = System.Windows.Forms.DockStyle.Fill;
			this.textBoxDescription.HideSelection = false;
			this.textBoxDescription.Location = new System.Drawing.Point(0, 0);
			this.textBoxDescription.Multiline = true;
			this.textBoxDescription.Name = "textBoxDescription";
			this.textBoxDescription.ReadOnly = true;
			this.textBoxDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textBoxDescription.Size = new System.Drawing.Size(672, 104);
			this.textBoxDescription.TabIndex = 0;
			this.textBoxDescription.Text = "";
			// 
			// panelUp
			// 
			this.panelUp.Controls.Add(this.textBoxDescription);
			this.panelUp.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelUp.Location = new System.Drawing.Point(0, 0);
			this.panelUp.Name = "panelUp";
			this.panelUp.Size = new System.Drawing.Size(672, 104);
			this.panelUp.TabIndex = 2;
			// 
			// panelControl
			// 
			this.panelControl.Controls.Add(this.treeListView);
			this.panelControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelControl.Location = new System.Drawing.Point(0, 104);
			this.panelControl.Name = "panelControl";
			this.panelControl.Size = new System.Drawing.Size(672, 357);
			this.panelControl.TabIndex = 3;
			// 
			// ObjectNavigator
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(672, 461);
			this.Controls.Add(this.panelControl);
			this.Controls.Add(this.panelUp);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ObjectNavigator";
			this.Text = "ObjectNavigator";
			this.Load += new System.EventHandler(this.ObjectNavigator_Load);
			this.panelUp.ResumeLayout(false);
			this.panelControl.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		
		#region Event handlers
		private void ObjectNavigator_Load(object sender, System.EventArgs e)
		{
			DisplayRootNode();
		}

		#endregion

		#region Tree display

		/// <summary>
		/// Opens a non-modal window; the image list must hold the ListOfAttachedImages indices used
		/// for the rows, and the root is only read later on Load.
		/// </summary>
		public static void DisplayGraph(object graph, ImageList imageList, string description)
		{
			ObjectNavigator objectNavigator = new ObjectNavigator();
			objectNavigator.treeListView.SmallImageList = imageList;
			objectNavigator.SelectedObject = graph;
			objectNavigator.textBoxDescription.Text = description;
			objectNavigator.Show();
		}
		
		public object SelectedObject { get {return _selectedObject;} set {_selectedObject=value;} }
		private object _selectedObject;

		/// <summary>
		/// The root is filled straight away instead of through a placeholder, so its first level is
		/// visible as soon as it is expanded.
		/// </summary>
		private void DisplayRootNode()
		{
			treeListView.Items.Clear();

			// Create the root node
			TreeListViewItem rootNode = new TreeListViewItem("Content", (int) ListOfAttachedImages.LinkedObjects);
			rootNode.SubItems.Add(GetObjectString(SelectedObject));
			rootNode.SubItems.Add(GetObjectTypeName(SelectedObject));
			treeListView.Items.Add(rootNode);
			DisplayNode(rootNode, SelectedObject);
			rootNode.Expand();
		}

		/// <summary>
		/// type is the declared type of the slot; typeString falls back to its FullName when the
		/// value is null or when formatting throws before the runtime type is read, e.g. a null
		/// string field shows "&lt;null&gt;" and "System.String".
		/// </summary>
		private TreeListViewItem CreateTreeListViewItemOnObject(string name, object obj, Type type, int imageListIndex)
		{
			TreeListViewItem result = new TreeListViewItem(name, imageListIndex);
			string valueString = string.Empty;
			string typeString = type.FullName;
			if (obj == null)
			{
				valueString = "<null>";
			}
			else
			{
				try
				{
					valueString = GetObjectString(obj);
					typeString = GetObjectTypeName(obj);
				}
				catch (Exception ex)
				{
					valueString = "<<" + ex.Message + ">>";
				}
			}
			result.SubItems.Add(valueString);
			result.SubItems.Add(typeString);
			// IsPrimitive looks at the value's own type, so an object-typed field holding an int
			// is a leaf too.
			if (!IsPrimitive(type,obj)) result.Items.Add(TreeListViewEmptyItem);
			// BeforeExpand reads the value back from Tag to build the children later.
			result.Tag = obj;
			return result;
		}

		/// <summary>
		/// An exception row gets no placeholder and a null Tag, so it can never be expanded.
		/// </summary>
		private TreeListViewItem CreateTreeListViewItemOnException(string name, Exception ex, Type type, int imageListIndex)
		{
			TreeListViewItem result = new TreeListViewItem(name, imageListIndex);
			string valueString = "<<" + ex.Message + ">>";
			string typeString = type.FullName;
			result.SubItems.Add(valueString);
			result.SubItems.Add(typeString);
			result.Tag = null;
			return result;
		}

		/// <summary>
		/// Picks what to list for obj: lists and dictionaries show only their elements and not
		/// their fields or properties, unless enumerating them throws. In that case fields and
		/// properties are added after any elements already listed.
		/// </summary>
		private void DisplayNode(TreeListViewItem node, object obj)
		{
			if (obj==null) return;
			Type type = obj.GetType();

			// Says, if we are going to display fields and properties
			bool displayFields = true;
			bool displayProperties = true;

			// Says, that we are going to display list or array
			bool displayArray = false;

			// Says, that we are going to display a dictionary
			bool displayDictionary = false;

			if (obj is ArrayList) displayArray = true;

			// Remoting call and response messages are shown through their properties only.
			if (type.FullName =="System.Runtime.Remoting.Messaging.MethodCall" || type.FullName =="System.Runtime.Remoting.Messaging.MethodResponse")
			{
				displayFields=false;
			}

			// For lists
			if (obj is IList)
			{
				displayFields = false;
				displayProperties = false;
				displayArray = true;
			}
			// For dictionaries
			if (obj is IDictionary)
			{
				displayFields=false;
				displayProperties=false;
				displayDictionary=true;
			}

			// If dictionary
			if (displayDictionary)
			{
				try
				{
					IDictionary dictionary = (IDictionary)obj;
					foreach (DictionaryEntry dictionaryEntry in dictionary)
					{
						TreeListViewItem newNode = null;
						string nameString = GetObjectString(dictionaryEntry.Key);
						try
						{
							newNode = CreateTreeListViewItemOnObject(nameString, dictionaryEntry.Value, typeof(object), (int) ListOfAttachedImages.CompoundObject);
						}
						catch (Exception ex)
						{
							newNode = CreateTreeListViewItemOnException(nameString, ex, typeof(object), (int) ListOfAttachedImages.CompoundObject);
						}
						node.Items.Add(newNode);
					}
				}
				catch(Exception)
				{
					displayFields = true;
					displayProperties = true;
				}
			}

			// If array
			if (displayArray)
			{
				try
				{
					IList list = (IList)obj;
					// Index width is the digit count of the list size: 250 elements gives
					// floor(log10 250)+1 = 3, so element 7 is "[007]"; an empty list still gets
					// width 1.
					string indexFormat = new string('0', (int)Math.Log10(Math.Max(list.Count, 1))+1);
					int i=0;
					foreach (object arrayElement in list)
					{
						TreeListViewItem newNode = null;
						string indexString = "[" + i.ToString(indexFormat) + "]";						
						try
						{
							// Arrays report their element type; other lists such as ArrayList
							// return null and fall back to object.
							Type elementType = type.GetElementType();
							if (elementType==null) elementType = typeof(object);
							newNode = CreateTreeListViewItemOnObject(indexString, arrayElement, elementType, (int) ListOfAttachedImages.CompoundObject);
						}
						catch (Exception ex)
						{
							newNode = CreateTreeListViewItemOnException(indexString, ex, typeof(object), (int) ListOfAttachedImages.CompoundObject);
						}
						node.Items.Add(newNode);
						i++;
					}
				}
				catch(Exception)
				{
					displayFields = true;
					displayProperties = true;
				}
			}

			if (displayFields)
			{				
				// Fields are listed before properties, public and non-public alike; a getter that
				// throws becomes an exception row instead of stopping the loop.
				FieldInfo[] fields = type.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
				foreach (FieldInfo fieldInfo in fields)
				{
					TreeListViewItem newNode = null;
					try
					{
						newNode = CreateTreeListViewItemOnObject(fieldInfo.Name, fieldInfo.GetValue(obj), fieldInfo.FieldType, (int) ListOfAttachedImages.Field);
					}
					catch (Exception ex)
					{
						newNode = CreateTreeListViewItemOnException(fieldInfo.Name, ex, fieldInfo.FieldType, (int) ListOfAttachedImages.Field);
					}
					node.Items.Add(newNode);
				}
			}

			if (displayProperties)
			{
				PropertyInfo[] properties = type.GetProperties(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
				foreach (PropertyInfo propertyInfo in properties)
				{
					TreeListViewItem newNode = null;
					try
					{
						// A property that needs index arguments fails in GetValue with null and
						// shows up as an exception row.
						newNode = CreateTreeListViewItemOnObject(propertyInfo.Name, propertyInfo.GetValue(obj,null), propertyInfo.PropertyType, (int) ListOfAttachedImages.Property);
					}
					catch (Exception ex)
					{
						newNode = CreateTreeListViewItemOnException(propertyInfo.Name, ex, propertyInfo.PropertyType, (int) ListOfAttachedImages.Property);
					}
					node.Items.Add(newNode);
				}
			}
		}

		/// <summary>
		/// One placeholder instance per form; BeforeExpand recognises it by reference, not by
		/// content.
		/// </summary>
		public TreeListViewItem TreeListViewEmptyItem { get {return _treeListViewItem;} }
		private TreeListViewItem _treeListViewItem = new TreeListViewItem(string.Empty, -1);

		private void treeListView_BeforeExpand(object sender, System.Windows.Forms.TreeListViewCancelEventArgs e)
		{
			// The check only passes on the first expansion, because afterwards the node holds its
			// real children.
			if (e.Item.Items.Count==1 && e.Item.Items[0]==TreeListViewEmptyItem)
			{
				e.Item.Items.Clear();
				DisplayNode(e.Item, e.Item.Tag);
			}
		}

		#endregion

		#region Utility functions

		/// <summary>
		/// The verdict rests on the value's runtime type; type is only checked for null.
		/// Primitives, decimal and string are leaves, while enums and other structs still get an
		/// expand placeholder.
		/// </summary>
		private bool IsPrimitive(Type type, object obj)
		{
			if (obj==null || type==null) return true;
			if (obj.GetType().IsPrimitive || obj.GetType()==typeof(decimal) || obj.GetType()==typeof(string))
				return true;
			else
				return false;
		}

		/// <summary>
		/// Exception is tested before IList, and IList before IDictionary, so the first match
		/// decides the text; e.g. an int[3] gives "An array containing 3 elements.". Only ToString
		/// is guarded, so a throwing Count reaches the caller.
		/// </summary>
		private string GetObjectString(object obj)
		{
			if (obj==null)
				return "<null>";
			else if (obj is Exception)
				return "<<" + ((Exception)obj).Message + ">>";
			else if (obj is IList) 
				return "An array containing " + ((IList)obj).Count + " elements.";
			else if (obj is IDictionary)
				return "A dictionary containing " + ((IDictionary)obj).Count + " elements.";
			else
			{
				string result = null;
				try
				{
					result = obj.ToString();
				}
				catch (Exception ex)
				{
					result = "<<" + ex.Message + ">>";
				}
				return result;
			}
		}
			
		/// <summary>
		/// Returns an empty string for null, so the root row's type column is blank when nothing is
		/// selected.
		/// </summary>
		private string GetObjectTypeName(object obj)
		{
			if (obj==null)
				return string.Empty;
			else
				return obj.GetType().ToString();
		}
		#endregion
	}
}
