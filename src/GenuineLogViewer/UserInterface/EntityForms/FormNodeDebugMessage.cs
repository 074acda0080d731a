/*
 * Shows the TableRecord rows whose Category is 10 or 12 in the filtered grid. The Load handler
 * builds the grid's column style once and then hands over to the base class. ShowFormNode builds a
 * fresh DataView over the current log each time the view is shown. Selecting a row fills the main
 * window's property and detail panes through GeneralRecordFiller.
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
	/// Grid view of the log records of the debug categories (10 and 12).
	/// </summary>
	public class FormNodeDebugMessage : FormNodeWithFilteredGrid
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public FormNodeDebugMessage()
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
			this.labelTitle.Text = "List of debug messages";
			// 
			// FormNodeDebugMessage
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(736, 477);
			this.Name = "FormNodeDebugMessage";
			this.Load += new System.EventHandler(this.FormNodeDebugMessage_Load);
			((System.ComponentModel.ISupportInitialize)(this.dataGrid)).EndInit();

		}
		#endregion
		
		/// <summary>
		/// Passed to GridHelper.GetTableStyle and kept equal to the table that ShowFormNode's
		/// DataView reads, so the style and the rows belong to the same table.
		/// </summary>
		public override string TableName
		{
			get { return "TableRecord"; }
		}
		
		/// <summary>
		/// Load runs once, on the first show, so the columns are added a single time even though
		/// ShowFormNode replaces the DataView on every show.
		/// </summary>
		private void FormNodeDebugMessage_Load(object sender, System.EventArgs e)
		{
			CalculatePanelGridSize();
			
			DataGridTableStyle tableStyle = GridHelper.GetTableStyle(TableName);
			// Each call pairs a header with the column it shows, and the grid lists the columns in
			// call order.
			GridHelper.AddColumn(tableStyle, "#", "RecordId", true, DataGridWorkSet);
			GridHelper.AddColumn(tableStyle, "Time", "GRID_DateTime", true, DataGridWorkSet);
			GridHelper.AddColumn(tableStyle, "Message", "MessageText", true, DataGridWorkSet);
			GridHelper.AddColumn(tableStyle, "Number 1", "number1", true, DataGridWorkSet);
			GridHelper.AddColumn(tableStyle, "Number 2", "number2", true, DataGridWorkSet);
			GridHelper.AddColumn(tableStyle, "Number 3", "number3", true, DataGridWorkSet);
			GridHelper.AddColumn(tableStyle, "String 1", "string1", true, DataGridWorkSet);
			GridHelper.AddColumn(tableStyle, "String 2", "string2", true, DataGridWorkSet);
			GridHelper.AddColumn(tableStyle, "String 3", "string3", true, DataGridWorkSet);
			GridHelper.AddColumn(tableStyle, "String 4", "string4", true, DataGridWorkSet);
			
			dataGrid.TableStyles.Add(tableStyle);
			
			// Called only after the style is in dataGrid.TableStyles, so the base class sees the
			// finished style.
			base.OnGridStylesInitialized();
		}
		
		protected override void RowHasBeenChanged(int selectedRow)
		{
			PropertyValueContainer propertyValueContainer;
			string detailDescription;
			// selectedRow indexes DataGridWorkSet.DataView, so it follows the view's filter and
			// sort; the RecordId taken from that row is the key of TableRecord.
			GeneralRecordFiller.GenerateDataForGeneralRecord(DataGridWorkSet.DataView[selectedRow]["RecordId"], out propertyValueContainer, out detailDescription);
			
			FormMain.MainWindow.PropertyGridSelectedObject = propertyValueContainer;
			FormMain.MainWindow.DetailWindowContent = detailDescription;
		}
		
		public override void ShowFormNode(TreeNodeBase treeNodeBase, string treePath)
		{
			// A new view is built on every show so that a log loaded later through
			// FormMain.LoadFile appears. OriginalRows covers every loaded row, because
			// LoadFromFile accepts the changes.
			DataGridWorkSet.DataView = new DataView(FormMain.CurrentLogDataStorage.LogInformation.TableRecord, "Category = 10 OR Category = 12", null, DataViewRowState.OriginalRows);
			base.ShowFormNode (treeNodeBase, treePath);
		}
	}
}
