/*
 * Lets the user pick any table of the loaded log and see its rows unfiltered in the grid. Load
 * lists the name of every table in LogInformation.Tables in the combo box. The apply button then
 * binds the grid straight to the chosen table, bypassing DataGridWorkSet. Row changes and
 * ShowFormNode do nothing here, so no details reach the main window and showing the node does not
 * refresh the grid.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

using GenuineLogViewer.UserInterface.PropertyGridStuff;
using GenuineLogViewer.UserInterface.StreamViewers;
using GenuineLogViewer.UserInterface;
using GenuineLogViewer.UserInterface.TreeNodes;
using GenuineLogViewer.UserInterface.Grid;
using GenuineLogViewer.UserInterface.DataFillers;

namespace GenuineLogViewer.UserInterface.EntityForms
{
	public class FormNodeRawDatabaseContent : GenuineLogViewer.UserInterface.EntityForms.FormNodeWithFilteredGrid
	{
		private System.Windows.Forms.ComboBox comboBoxTableName;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public FormNodeRawDatabaseContent()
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormNodeRawDatabaseContent));
			this.comboBoxTableName = new System.Windows.Forms.ComboBox();
			this.panelFilter.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGrid)).BeginInit();
			// 
			// panelFilter
			// 
			this.panelFilter.Controls.Add(this.comboBoxTableName);
			this.panelFilter.Name = "panelFilter";
			this.panelFilter.Size = new System.Drawing.Size(732, 38);
			this.panelFilter.Controls.SetChildIndex(this.comboBoxTableName, 0);
			this.panelFilter.Controls.SetChildIndex(this.buttonApplyFilter, 0);
			// 
			// buttonApplyFilter
			// 
			this.buttonApplyFilter.Name = "buttonApplyFilter";
			this.buttonApplyFilter.Click += new System.EventHandler(this.buttonApplyFilter_Click);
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
			// comboBoxTableName
			// 
			this.comboBoxTableName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.comboBoxTableName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxTableName.Location = new System.Drawing.Point(8, 8);
			this.comboBoxTableName.Name = "comboBoxTableName";
			this.comboBoxTableName.Size = new System.Drawing.Size(632, 21);
			this.comboBoxTableName.TabIndex = 1;
			// 
			// FormNodeRawDatabaseContent
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(736, 477);
			this.Name = "FormNodeRawDatabaseContent";
			this.Load += new System.EventHandler(this.FormNodeRawDatabaseContent_Load);
			this.panelFilter.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dataGrid)).EndInit();

		}
		#endregion

		public override string TableName
		{
			get
			{
				return "RawDatabaseContent";
			}
		}

		private void FormNodeRawDatabaseContent_Load(object sender, System.EventArgs e)
		{
			// Names are added in the order of the Tables collection. The list is filled only on
			// Load, so it reflects the tables present at that time.
			foreach (DataTable dt in FormMain.CurrentLogDataStorage.LogInformation.Tables)
				this.comboBoxTableName.Items.Add(dt.TableName);
			CalculatePanelGridSize();
		}

		protected override void RowHasBeenChanged(int selectedRow)
		{
		}

		/// <summary>
		/// Leaves the grid as it is. A table appears only after the user picks one and presses the
		/// apply button.
		/// </summary>
		public override void ShowFormNode(TreeNodeBase treeNodeBase, string treePath)
		{
		}

		private void buttonApplyFilter_Click(object sender, System.EventArgs e)
		{
			// With no table chosen the button does nothing and the grid keeps its current binding.
			if (this.comboBoxTableName.SelectedIndex < 0)
				return;

			string selectedText = this.comboBoxTableName.SelectedItem.ToString();

			// The name came from Tables itself, so the lookup finds the table unless the log was
			// changed after Load.
			// As in DataGridWorkSet.DataView, the grid gets no new-row place.
			FormMain.CurrentLogDataStorage.LogInformation.Tables[selectedText].DefaultView.AllowNew = false;
			this.dataGrid.SetDataBinding(FormMain.CurrentLogDataStorage.LogInformation.Tables[selectedText], null);
		}
	}
}
