/*
 * Opens the hex viewer, the title control and the object navigator, then reads their private
 * fields by reflection to check how they lay out data. Each form is found through
 * Application.OpenForms after it opens and is closed in a finally block, so a failed test does not
 * leave it open.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GenuineLogViewer.UserInterface;
using GenuineLogViewer.UserInterface.StreamViewers;
using Xunit;

public class ViewerTests
{
	/// <summary>
	/// Reads a private instance field by name; a misspelled name makes GetField return null, and
	/// the test then fails with an exception.
	/// </summary>
	public static T Field<T>(object owner, string name)
	{
		return (T) owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
	}

	/// <summary>
	/// The Display methods do not return the form they open, so the newest open form of that type
	/// is taken to be it.
	/// </summary>
	public static T LastOpenForm<T>() where T : Form
	{
		return Application.OpenForms.OfType<T>().Last();
	}

	[Fact]
	public void HexNavigatorHoldsTheBytesAndScrollsToTheLastLine()
	{
		byte[] content = Enumerable.Range(0, 1000).Select(i => (byte) i).ToArray();
		HexNavigator.DisplayContent(content, "a thousand bytes");
		HexNavigator navigator = LastOpenForm<HexNavigator>();
		try
		{
			UserControlHexViewer viewer = Field<Panel>(navigator, "panelFullArea").Controls.OfType<UserControlHexViewer>().Single();
			Assert.Same(content, viewer.Content);
			// 1000 bytes give 63 lines and 2000 give 125, which matches 16 bytes per line rounded
			// up (62.5 becomes 63).
			Assert.Equal(63, Field<int>(viewer, "_totalLines"));
			SizeF lineSize = Field<SizeF>(viewer, "_lineSize");
			Assert.True(lineSize.Height > 0);
			Assert.True(viewer.AutoScrollMinSize.Height >= 63 * lineSize.Height);
			Assert.True(viewer.AutoScrollMinSize.Width >= lineSize.Width);
			Assert.True(Field<SizeF>(viewer, "_offsetSize").Width < Field<SizeF>(viewer, "_offsetAndHexSize").Width);

			viewer.Content = new byte[2000];
			Assert.Equal(125, Field<int>(viewer, "_totalLines"));
			Assert.True(viewer.AutoScrollMinSize.Height >= 125 * lineSize.Height);
		}
		finally
		{
			navigator.Close();
		}
	}

	/// <summary>
	/// Calls the protected OnPaint on a 1×1 surface; the control paints into a bitmap kept as
	/// BackgroundImage, and that bitmap is returned.
	/// </summary>
	static Bitmap Paint(AutoSizeStringControl title)
	{
		using (Bitmap surface = new Bitmap(1, 1))
		using (Graphics graphics = Graphics.FromImage(surface))
			typeof(AutoSizeStringControl).GetMethod("OnPaint", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(title, new object[] { new PaintEventArgs(graphics, Rectangle.Empty) });
		return (Bitmap) title.BackgroundImage;
	}

	[Fact]
	public void TitleDrawsItsTextAtAnyWidthAndReleasesTheDrawingItReplaces()
	{
		AutoSizeStringControl title = new AutoSizeStringControl();
		title.BackColor = Color.White;
		title.ForeColor = Color.Black;
		title.Size = new Size(200, 24);
		title.RenderedText = "W";
		Bitmap drawn = Paint(title);
		Assert.Contains(Enumerable.Range(0, 200 * 24), i => drawn.GetPixel(i % 200, i / 200).ToArgb() != Color.White.ToArgb());

		title.RenderedText = "Log Records";
		Assert.NotSame(drawn, Paint(title));
		// A Bitmap that has been disposed throws ArgumentException when its Width is read, so this
		// proves that repainting released the old drawing.
		Assert.Throws<ArgumentException>(() => drawn.Width);

		title.Width = 3;
		title.RenderedText = "";
		Assert.Equal(3, Paint(title).Width);
	}

	/// <summary>
	/// Two public fields and a read-only property, listed in this order, so the navigator should
	/// show three members in declaration order.
	/// </summary>
	class Node
	{
		public string Name = "root";
		public Node Child;
		public int Number { get { return 7; } }
	}

	[Fact]
	public void ObjectNavigatorShowsMembersAndFillsAnExpandedNodeOnce()
	{
		Node graph = new Node { Child = new Node { Name = "leaf" } };
		ObjectNavigator.DisplayGraph(graph, new ImageList(), "a graph");
		ObjectNavigator navigator = LastOpenForm<ObjectNavigator>();
		try
		{
			TreeListView treeListView = Field<TreeListView>(navigator, "treeListView");
			TreeListViewItem root = treeListView.Items[0];
			Assert.True(root.IsExpanded);
			string[] names = root.Items.Cast<TreeListViewItem>().Select(i => i.Text).ToArray();
			Assert.Equal(new[] { "Name", "Child", "Number" }, names);
			// Four rows: the root plus its three members.
			Assert.Equal(4, treeListView.Rows().Count);

			TreeListViewItem child = root.Items[1];
			// Before it is first expanded, the child shows only a shared placeholder item.
			Assert.Same(navigator.TreeListViewEmptyItem, child.Items[0]);
			child.Expand();
			Assert.Equal("leaf", child.Items[0].SubItems[1].Text);
			// Expanding adds the leaf's three members, giving 7 rows; each sits two levels deep.
			Assert.Equal(7, treeListView.Rows().Count);
			Assert.Equal(2, child.Items[0].IndentCount);

			TreeListViewItem first = child.Items[0];
			child.Collapse();
			Assert.Equal(4, treeListView.Rows().Count);
			child.Expand();
			// Expanding again reuses the same items and does not add new ones, so the child still
			// has exactly 3.
			Assert.Same(first, child.Items[0]);
			Assert.Equal(3, child.Items.Count);
		}
		finally
		{
			navigator.Close();
		}
	}
}

static class TreeListViewRows
{
	/// <summary>
	/// TreeListView.Items gives the top-level tree items; the cast reaches the base ListView
	/// collection of shown rows, which grows and shrinks as nodes expand and collapse.
	/// </summary>
	public static ListView.ListViewItemCollection Rows(this TreeListView treeListView)
	{
		return ((ListView) treeListView).Items;
	}
}
