/*
 * Lists the host records of the current log in a read-only grid and sends details of the selected
 * host to the main window. ShowFormNode binds a fresh view of TableHostInformation to the shared
 * DataGridWorkSet, then hands off to the base form. When the form loads, it builds a table style
 * with eight text columns and adds it to the grid. On each row change, the row's LocalHostUniqueId
 * goes to GeneralRecordFiller, and the property container and detail text it returns fill the main
 * window's property grid and detail pane.
 */
namespace GenuineLogViewer.UserInterface.EntityForms
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using GenuineLogViewer.LogDataStorage;
	using GenuineLogViewer.UserInterface.DataFillers;
	using GenuineLogViewer.UserInterface.Grid;
	using GenuineLogViewer.UserInterface.PropertyGridStuff;
	using GenuineLogViewer.UserInterface.TreeNodes;
	
	public class FormNodeRemoteHost : FormNodeWithFilteredGrid
	{
		private System.ComponentModel.IContainer components = null;
	
		public FormNodeRemoteHost()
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
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormNodeRemoteHost));
			((System.ComponentModel.ISupportInitialize)(this.dataGrid)).BeginInit();
			// 
			// panelFilter
			// 
			((System.Windows.Forms.Control)(this.panelFilter)).Name = "panelFilter";
			((System.Windows.Forms.Control)(this.panelFilter)).Visible = false;
			// 
			// buttonApplyFilter
			// 
			((System.Windows.Forms.Control)(this.buttonApplyFilter)).Name = "buttonApplyFilter";
			// 
			// dataGrid
			// 
			((System.Windows.Forms.Control)(this.dataGrid)).Name = "dataGrid";
			// 
			// labelTitle
			// 
			((System.Windows.Forms.Control)(this.labelTitle)).Name = "labelTitle";
			// 
			// panelPrompt
			// 
			((System.Windows.Forms.Control)(this.panelPrompt)).Name = "panelPrompt";
			// 
			// autoSizeStringControl
			// 
			((System.Windows.Forms.Control)(this.autoSizeStringControl)).BackgroundImage = ((System.Drawing.Image)(resources.GetObject("autoSizeStringControl.BackgroundImage")));
			((System.Windows.Forms.Control)(this.autoSizeStringControl)).Name = "autoSizeStringControl";
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(736, 477);
			this.Name = "FormNodeRemoteHost";
			this.Load += new System.EventHandler(this.FormNodeRemoteHost_Load);
			((System.ComponentModel.ISupportInitialize)(this.dataGrid)).EndInit();

		}
		#endregion

		/// <summary>
		/// This string becomes the mapping name of the grid's table style. A WinForms DataGrid
		/// applies a table style only to a list whose name matches it, so the columns defined below
		/// depend on this value matching the bound table.
		/// </summary>
		public override string TableName
		{
			get
			{
				return "TableHostInformation";
			}
		}


		private void FormNodeRemoteHost_Load(object sender, System.EventArgs e)
		{
			CalculatePanelGridSize();

			// We set the top table style
			DataGridTableStyle tableStyle = GridHelper.GetTableStyle(TableName);

			// Columns appear in the order they are added. GridHelper.AddColumn makes each one a
			// non-editable DataGridTextBoxColumn that is 100 pixels wide and mapped by name to a
			// field of the row. The "#" column holds LocalHostUniqueId, the same field
			// RowHasBeenChanged uses as the record key.
			GridHelper.AddColumn(tableStyle, "#", "LocalHostUniqueId", true, DataGridWorkSet);
			GridHelper.AddColumn(tableStyle, "Remote ID", "RemoteHostUniqueId", true, DataGridWorkSet);
			GridHelper.AddColumn(tableStyle, "URL", "url", true, DataGridWorkSet);
			GridHelper.AddColumn(tableStyle, "URI", "uri", true, DataGridWorkSet);
			GridHelper.AddColumn(tableStyle, "Primary URI", "PrimaryUri", true, DataGridWorkSet);

			GridHelper.AddColumn(tableStyle, "Established", "Established", true, DataGridWorkSet);

			GridHelper.AddColumn(tableStyle, "Local end point", "LocalPhysicalAddress", true, DataGridWorkSet);
			GridHelper.AddColumn(tableStyle, "Remote end point", "PhysicalAddress", true, DataGridWorkSet);

			dataGrid.TableStyles.Add(tableStyle);

			OnGridStylesInitialized();
		}


		/// <summary>
		/// selectedRow indexes the DataView, not the underlying table, so it follows the view's
		/// current sort and filter order.
		/// </summary>
		protected override void RowHasBeenChanged(int selectedRow)
		{
			PropertyValueContainer propertyValueContainer;
			string detailString;

			GeneralRecordFiller.GenerateDataForRemoteHost
				(
					DataGridWorkSet.DataView[selectedRow]["LocalHostUniqueId"],
					out propertyValueContainer,
					out detailString
				);

			FormMain.MainWindow.PropertyGridSelectedObject = propertyValueContainer;
			FormMain.MainWindow.DetailWindowContent = detailString;
		}



	
		/// <summary>
		/// Each call replaces the view with a new one over TableHostInformation.
		/// DataViewRowState.OriginalRows shows the original versions of unchanged, modified and
		/// deleted rows and leaves out rows added since the last AcceptChanges. Setting the view
		/// through DataGridWorkSet also turns AllowNew off. The view is assigned before the base
		/// call, so the base class works with this table's rows.
		/// </summary>
		public override void ShowFormNode(TreeNodeBase treeNodeBase, string treePath)
		{
			// We set the data grid's content
			DataGridWorkSet.DataView = new DataView(FormMain.CurrentLogDataStorage.LogInformation.TableHostInformation, null, null, DataViewRowState.OriginalRows);
			
			base.ShowFormNode(treeNodeBase, treePath);
		}
	}
}
