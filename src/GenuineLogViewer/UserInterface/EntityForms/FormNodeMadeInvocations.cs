/*
 * Lists the TableInvocation rows whose IsPerformed is false. The Load handler adds the grid
 * columns once and then lets the base class finish the grid setup. Every call to ShowFormNode
 * replaces the DataView, taking it from whatever log FormMain.CurrentLogDataStorage holds at that
 * moment. A row change passes the row's RequestMessageSeqNo to GeneralRecordFiller, and the
 * property grid and detail pane in the main window show the result.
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
	/// Grid view of the invocation table, limited to rows whose IsPerformed column is false.
	/// </summary>
	public class FormNodeMadeInvocations : FormNodeWithFilteredGrid
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public FormNodeMadeInvocations()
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
			((System.ComponentModel.ISupportInitialize)(this.dataGrid)).BeginInit();
			// 
			// panelFilter
			// 
			this.panelFilter.Name = "panelFilter";
			this.panelFilter.Visible = false;
			// 
			// labelTitle
			// 
			this.labelTitle.Name = "labelTitle";
			this.labelTitle.Text = "List of made invocations";
			// 
			// FormNodeMadeInvocations
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(736, 477);
			this.Name = "FormNodeMadeInvocations";
			this.Load += new System.EventHandler(this.FormNodeMadeInvocations_Load);
			((System.ComponentModel.ISupportInitialize)(this.dataGrid)).EndInit();

		}
		#endregion
		
		/// <summary>
		/// Names the same table the DataView in ShowFormNode reads, so the style built from it and
		/// the rows shown belong to one table.
		/// </summary>
		public override string TableName
		{
			get { return "TableInvocation"; }
		}
		
		/// <summary>
		/// Form.Load fires only on the first show, so this table style is added once; a later show
		/// only swaps the DataView.
		/// </summary>
		private void FormNodeMadeInvocations_Load(object sender, System.EventArgs e)
		{
			CalculatePanelGridSize();
			
			DataGridTableStyle tableStyle = GridHelper.GetTableStyle(TableName);
			// The request sequence number is shown first and is also the value RowHasBeenChanged
			// reads from the selected row.
			GridHelper.AddColumn(tableStyle, "Request Seq No", "RequestMessageSeqNo", true, DataGridWorkSet);
			GridHelper.AddColumn(tableStyle, "Number of Responses", "NumberOfResponses", true, DataGridWorkSet);
			GridHelper.AddColumn(tableStyle, "Request", "RequestMessageText", true, DataGridWorkSet);
			GridHelper.AddColumn(tableStyle, "Response", "ResponseMessageText", true, DataGridWorkSet);
			GridHelper.AddColumn(tableStyle, "Method Name", "MethodName", true, DataGridWorkSet);
			GridHelper.AddColumn(tableStyle, "Invocation Target", "InvocationTarget", true, DataGridWorkSet);
			GridHelper.AddColumn(tableStyle, "Request Size", "RequestSize", true, DataGridWorkSet);
			GridHelper.AddColumn(tableStyle, "Response Size", "ResponseSize", true, DataGridWorkSet);
			GridHelper.AddColumn(tableStyle, "Total Size", "TotalSize", true, DataGridWorkSet);
			GridHelper.AddColumn(tableStyle, "Execution Time Span", "TotalSpan", true, DataGridWorkSet);
			
			dataGrid.TableStyles.Add(tableStyle);
			
			// Called after the style is added, so the base class works with the complete set of
			// columns.
			base.OnGridStylesInitialized();
		}
		
		protected override void RowHasBeenChanged(int selectedRow)
		{
			PropertyValueContainer propertyValueContainer;
			string detailDescription;
			// RequestMessageSeqNo is the key that LogStorage.FindInvocationByRequestMessageSeqNo
			// passes to Rows.Find, so it identifies exactly one invocation row.
			GeneralRecordFiller.GenerateDataForInvocation(DataGridWorkSet.DataView[selectedRow]["RequestMessageSeqNo"], out propertyValueContainer, out detailDescription);
			
			FormMain.MainWindow.PropertyGridSelectedObject = propertyValueContainer;
			FormMain.MainWindow.DetailWindowContent = detailDescription;
		}
		
		public override void ShowFormNode(TreeNodeBase treeNodeBase, string treePath)
		{
			// The filter is a DataView row filter over the IsPerformed column. The view is rebuilt
			// on each show so that the rows come from the currently loaded log. OriginalRows
			// matches every loaded row, because LoadFromFile accepts the changes.
			DataGridWorkSet.DataView = new DataView(FormMain.CurrentLogDataStorage.LogInformation.TableInvocation, "IsPerformed = false", null, DataViewRowState.OriginalRows);
			base.ShowFormNode (treeNodeBase, treePath);
		}
	}
}
