/*
 * Shows a byte array in a hex viewer under a read-only description box. DisplayContent creates the
 * form, stores the bytes and the description, and shows it. The Load handler then builds the hex
 * viewer from those bytes and docks it into the lower panel, so the content must be set before
 * Show.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Remoting.Messaging;
using GenuineLogViewer.UserInterface.StreamViewers;

namespace GenuineLogViewer.UserInterface.StreamViewers
{
	public class HexNavigator : System.Windows.Forms.Form
	{
		#region Controls

		private System.Windows.Forms.Panel panelUp;
		private System.Windows.Forms.Panel panelFullArea;
		private System.Windows.Forms.TextBox textBoxDescription;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion

		#region Constructor

		public HexNavigator()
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(HexNavigator));
            this.panelUp = new System.Windows.Forms.Panel();
            this.panelFullArea = new System.Windows.Forms.Panel();
            this.textBoxDescription = new System.Windows.Forms.TextBox();
            this.panelUp.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelUp
            // 
            this.panelUp.Controls.Add(this.textBoxDescription);
            this.panelUp.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelUp.Location = new System.Drawing.Point(0, 0);
            this.panelUp.Name = "panelUp";
            this.panelUp.Size = new System.Drawing.Size(848, 136);
            this.panelUp.TabIndex = 0;
            // 
            // panelFullArea
            // 
            this.panelFullArea.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelFullArea.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelFullArea.Location = new System.Drawing.Point(0, 136);
            this.panelFullArea.Name = "panelFullArea";
            this.panelFullArea.Size = new System.Drawing.Size(848, 309);
            this.panelFullArea.TabIndex = 1;
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxDescription.Location = new System.Drawing.Point(0, 0);
            this.textBoxDescription.Multiline = true;
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.ReadOnly = true;
            this.textBoxDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxDescription.Size = new System.Drawing.Size(848, 136);
            this.textBoxDescription.TabIndex = 0;
            this.textBoxDescription.Text = "";
            // 
            // HexNavigator
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(848, 445);
            this.Controls.Add(this.panelFullArea);
            this.Controls.Add(this.panelUp);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "HexNavigator";
            this.Text = "Binary Content Viewer";
            this.Load += new System.EventHandler(this.HexNavigator_Load);
            this.panelUp.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		#region Values

		/// <summary>
		/// Read-only; it is set only through DisplayContent, before the form is shown.
		/// </summary>
		public byte[] Content
		{
			get { return _content; }
		}

		private byte[] _content;

		#endregion

	    #region HexNavigator_Load

	    private void HexNavigator_Load(object sender, System.EventArgs e)
	    {
	        // The viewer is built here rather than in the designer so that it receives the bytes
	        // stored by DisplayContent.
	        UserControlHexViewer userControlHexViewer1 = new UserControlHexViewer(Content);
	        userControlHexViewer1.Dock = System.Windows.Forms.DockStyle.Fill;
	        userControlHexViewer1.Visible = true;
	        panelFullArea.Controls.Add(userControlHexViewer1);
	    }

	    #endregion

	    #region DisplayContent

	    /// <summary>
	    /// Each call opens a separate, non-modal window.
	    /// </summary>
	    public static void DisplayContent(byte[] content, string description)
		{
			HexNavigator viewer = new HexNavigator();
			viewer._content = content;
			viewer.textBoxDescription.Text = description;
			viewer.Show();
		}

		#endregion

    }
}
