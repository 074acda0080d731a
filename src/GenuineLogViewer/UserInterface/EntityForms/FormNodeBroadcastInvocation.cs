/*
 * Shows the loaded log's dispatcher invocation records in a read-only grid and describes the
 * chosen one in the main window's property grid and detail pane. ShowFormNode wraps
 * TableDispatcherInvocation in a DataView and hands it to the base form, which binds the grid and
 * describes the current row. On Load the grid is sized under the prompt panel, this table's column
 * style is built and the saved column widths are restored. The base form calls RowHasBeenChanged
 * for each new current row, and it looks that row up by its InvocationId.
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
	/// Summary description for FormNodeBroadcastInvocation.
	/// </summary>
	public class FormNodeBroadcastInvocation : FormNodeWithFilteredGrid
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public FormNodeBroadcastInvocation()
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormNodeBroadcastInvocation));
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
			// FormNodeBroadcastInvocation
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(736, 477);
			this.Name = "FormNodeBroadcastInvocation";
			this.Load += new System.EventHandler(this.FormNodeBroadcastInvocation_Load);
			((System.ComponentModel.ISupportInitialize)(this.dataGrid)).EndInit();

		}
		#endregion
		
		public override string TableName
		{
			// The base form passes this name to GridHelper both when building the table style and
			// when saving or loading column widths, so changing it detaches any widths stored
			// under the old name.
			get { return "TableDispatcherInvocation"; }
		}
		
		private void FormNodeBroadcastInvocation_Load(object sender, System.EventArgs e)
		{
			// The designer hides panelFilter on this form, so the grid is placed directly under
			// panelPrompt.
			CalculatePanelGridSize();
			
			DataGridTableStyle tableStyle = GridHelper.GetTableStyle(TableName);
			GridHelper.AddColumn(tableStyle, "#", "RecordId", true, DataGridWorkSet);
			GridHelper.AddColumn(tableStyle, "Dispatcher Id", "DispatcherId", true, DataGridWorkSet);
			GridHelper.AddColumn(tableStyle, "Dispatcher", "DispatcherName", true, DataGridWorkSet);
			GridHelper.AddColumn(tableStyle, "Recipients", "TotalRecipients", true, DataGridWorkSet);
			GridHelper.AddColumn(tableStyle, "Successful", "Successful", true, DataGridWorkSet);
			GridHelper.AddColumn(tableStyle, "Failed", "Failed", true, DataGridWorkSet);
			GridHelper.AddColumn(tableStyle, "Method Name", "MethodName", true, DataGridWorkSet);
			GridHelper.AddColumn(tableStyle, "Filter", "FilterObjectName", true, DataGridWorkSet);
			
			dataGrid.TableStyles.Add(tableStyle);
			
			// Saved widths are applied only after the style and its columns have been added to the
			// grid, so this call must stay last.
			base.OnGridStylesInitialized();
		}
		
		protected override void RowHasBeenChanged(int selectedRow)
		{
			PropertyValueContainer propertyValueContainer;
			string detailDescription;
			// InvocationId is not one of the displayed columns but is read from the same view row,
			// and selectedRow is a position in the view's current order.
			GeneralRecordFiller.GenerateDataForDispatcherInvocation(DataGridWorkSet.DataView[selectedRow]["InvocationId"], out propertyValueContainer, out detailDescription);
			
			FormMain.MainWindow.PropertyGridSelectedObject = propertyValueContainer;
			FormMain.MainWindow.DetailWindowContent = detailDescription;
		}
		
		public override void ShowFormNode(TreeNodeBase treeNodeBase, string treePath)
		{
			// The row-state filter shows rows as they were loaded, including deleted rows and the
			// original values of modified ones, while added rows stay out. The view must be set
			// before the base call, because the base binds the grid to it.
			DataGridWorkSet.DataView = new DataView(FormMain.CurrentLogDataStorage.LogInformation.TableDispatcherInvocation, null, null, DataViewRowState.Unchanged | DataViewRowState.Deleted | DataViewRowState.ModifiedOriginal);
			base.ShowFormNode (treeNodeBase, treePath);
		}
	}
}
