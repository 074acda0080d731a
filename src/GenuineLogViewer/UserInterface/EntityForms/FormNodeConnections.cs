/*
 * Lists the connections recorded in the loaded log in a read-only grid and shows details of the
 * selected connection. ShowFormNode builds a DataView over TableConnection and passes control to
 * the base form, which binds the grid and describes the current row. On Load the grid is sized
 * under the prompt panel and eleven columns are styled, covering type, endpoints, open and close
 * times, security session and byte counts. Saved widths are then restored. RowHasBeenChanged turns
 * the selected row's ConnectionId into property-grid data and a detail text for the main window.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

using GenuineLogViewer.UserInterface;
using GenuineLogViewer.UserInterface.Grid;
using GenuineLogViewer.UserInterface.TreeNodes;
using GenuineLogViewer.UserInterface.DataFillers;
using GenuineLogViewer.UserInterface.PropertyGridStuff;

namespace GenuineLogViewer.UserInterface.EntityForms
{
	/// <summary>
	/// Summary description for FormNodeConnections.
	/// </summary>
	public class FormNodeConnections : FormNodeWithFilteredGrid
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public FormNodeConnections()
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormNodeConnections));
			((System.ComponentModel.ISupportInitialize)(this.dataGrid)).BeginInit();
			// 
			// panelFilter
			// 
			this.panelFilter.Name = "panelFilter";
			this.panelFilter.Visible = false;
			// 
			// buttonApplyFilter
			// 
			this.buttonApplyFilter.Name = "buttonApplyFilter";
			// 
			// dataGrid
			// 
			this.dataGrid.Name = "dataGrid";
			// 
			// labelTitle
			// 
			this.labelTitle.Name = "labelTitle";
			this.labelTitle.Text = "List of connections";
			// 
			// panelPrompt
			// 
			this.panelPrompt.Name = "panelPrompt";
			// 
			// autoSizeStringControl
			// 
			this.autoSizeStringControl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("autoSizeStringControl.BackgroundImage")));
			this.autoSizeStringControl.Name = "autoSizeStringControl";
			// 
			// FormNodeConnections
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(736, 477);
			this.Name = "FormNodeConnections";
			this.Load += new System.EventHandler(this.FormNodeConnections_Load);
			((System.ComponentModel.ISupportInitialize)(this.dataGrid)).EndInit();

		}
		#endregion
		
		public override string TableName
		{
			// This name also keys the column widths that the base form saves on hide and restores
			// after Load.
			get { return "TableConnection"; }
		}
		
		private void FormNodeConnections_Load(object sender, System.EventArgs e)
		{
			// The designer hides panelFilter here, so the grid is sized against panelPrompt
			// instead.
			CalculatePanelGridSize();
			
			DataGridTableStyle tableStyle = GridHelper.GetTableStyle(TableName);
			// The first column shows ConnectionId, the same value RowHasBeenChanged uses to look
			// up the selected connection.
			GridHelper.AddColumn(tableStyle, "#", "ConnectionId", true, DataGridWorkSet);
			GridHelper.AddColumn(tableStyle, "Type", "ConnectionTypeText", true, DataGridWorkSet);
			GridHelper.AddColumn(tableStyle, "Remote Host", "RemoteHostText", true, DataGridWorkSet);
			GridHelper.AddColumn(tableStyle, "Local end point", "LocalPhysicalAddress", true, DataGridWorkSet);
			GridHelper.AddColumn(tableStyle, "Remote end point", "PhysicalAddress", true, DataGridWorkSet);
			GridHelper.AddColumn(tableStyle, "Established", "Established", true, DataGridWorkSet);
			GridHelper.AddColumn(tableStyle, "Closed", "Closed", true, DataGridWorkSet);
			GridHelper.AddColumn(tableStyle, "Connection Level Security Session Name", "clssName", true, DataGridWorkSet);
			GridHelper.AddColumn(tableStyle, "Security Session", "clssText", true, DataGridWorkSet);
			GridHelper.AddColumn(tableStyle, "Bytes Sent", "BytesSent", true, DataGridWorkSet);
			GridHelper.AddColumn(tableStyle, "Bytes Received", "BytesReceived", true, DataGridWorkSet);
			
			dataGrid.TableStyles.Add(tableStyle);
			
			// Restoring widths needs the table style already attached to the grid, so this call
			// stays after TableStyles.Add.
			base.OnGridStylesInitialized();
		}
		
		protected override void RowHasBeenChanged(int selectedRow)
		{
			PropertyValueContainer propertyValueContainer;
			string detailDescription;
			// selectedRow indexes the DataView in its current order, not the underlying table, so
			// the lookup goes through the view row's ConnectionId.
			GeneralRecordFiller.GenerateDataForConnection(DataGridWorkSet.DataView[selectedRow]["ConnectionId"], out propertyValueContainer, out detailDescription);
			
			FormMain.MainWindow.PropertyGridSelectedObject = propertyValueContainer;
			FormMain.MainWindow.DetailWindowContent = detailDescription;
		}
		
		public override void ShowFormNode(TreeNodeBase treeNodeBase, string treePath)
		{
			// The view shows loaded rows only: unchanged, deleted and the original values of
			// modified rows. It is assigned before the base call because the base binds the grid
			// to whatever DataView is current.
			DataGridWorkSet.DataView = new DataView(FormMain.CurrentLogDataStorage.LogInformation.TableConnection, null, null, DataViewRowState.Unchanged | DataViewRowState.Deleted | DataViewRowState.ModifiedOriginal);
			base.ShowFormNode (treeNodeBase, treePath);
		}
	}
}
