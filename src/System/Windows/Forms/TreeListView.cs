namespace System.Windows.Forms  
{
  #region Using directives

	using System;

	#endregion

  [Serializable]
  public enum TreeListViewExpandMethod
  {
    IconDbleClick,
    EntireItemDbleClick,
    ItemOnlyDbleClick,
    None
  }

  [Serializable]
  public enum TreeListViewItemBoundsPortion
  {
    /// <summary>
    /// Entire is zero, making it this type's default value.
    /// </summary>
    Entire    =  0x0000,
    Icon      =  0x0001,
    Label     =  0x0002,
    /// <summary>
    /// Equals the Icon and Label bits combined, though the type lacks Flags.
    /// </summary>
    ItemOnly  =  0x0003,
    PlusMinus =  0x0004
  }

  [Serializable]
  public enum TreeListViewAction
  {
    /// <summary>
    /// ByKeyboard is zero, making it the default.
    /// </summary>
    ByKeyboard  = 0x0000,
    ByMouse     = 0x0001,
    Collapse    = 0x0002,
    Expand      = 0x0003,
    Unknown     = 0x0004
  }

  public delegate void TreeListViewEventHandler( object sender, TreeListViewEventArgs e );

  public delegate void TreeListViewCancelEventHandler( object sender, TreeListViewCancelEventArgs e );
  
  public delegate void TreeListViewBeforeLabelEditEventHandler( object sender, TreeListViewBeforeLabelEditEventArgs e );

  public delegate void TreeListViewLabelEditEventHandler( object sender, TreeListViewLabelEditEventArgs e );

  /// <summary>
  /// A list view in details view whose items hold child items. Expanding an item, by code or by
  /// a double click, raises BeforeExpand and then shows its children indented below it;
  /// collapsing hides them again.
  /// </summary>
  public class TreeListView : ListView
  {
    private TreeListViewItemCollection _items;

    public event TreeListViewCancelEventHandler BeforeExpand;

    public TreeListView()
    {
      View = View.Details;
      FullRowSelect = true;
      _items = new TreeListViewItemCollection( this, null );
    }

    /// <summary>
    /// The root items.
    /// </summary>
    public new TreeListViewItemCollection Items
    {
      get { return _items; }
    }

    /// <summary>
    /// Only changes looks.
    /// </summary>
    public bool UseXPHighlightStyle;

    /// <summary>
    /// The rows on screen: the root items and the children of every expanded item shown.
    /// </summary>
    internal ListViewItemCollection Rows
    {
      get { return base.Items; }
    }

    /// <summary>
    /// Raises BeforeExpand; returns false when a handler cancels the expansion.
    /// </summary>
    internal bool OnBeforeExpand( TreeListViewItem item )
    {
      TreeListViewCancelEventArgs e = new TreeListViewCancelEventArgs( item );
      if( BeforeExpand != null ) BeforeExpand( this, e );
      return !e.Cancel;
    }

    protected override void OnDoubleClick( EventArgs e )
    {
      base.OnDoubleClick( e );
      TreeListViewItem item = FocusedItem as TreeListViewItem;
      if( item == null ) return;
      if( item.IsExpanded ) item.Collapse();
      else item.Expand();
    }
  }

  public class TreeListViewEventArgs : EventArgs
  {
  }

  public class TreeListViewCancelEventArgs : System.ComponentModel.CancelEventArgs
  {
    public TreeListViewItem Item;

    public TreeListViewCancelEventArgs( TreeListViewItem item )
    {
      Item = item;
    }
  }

  public class TreeListViewBeforeLabelEditEventArgs : System.ComponentModel.CancelEventArgs
  {
  }

  public class TreeListViewLabelEditEventArgs : LabelEditEventArgs
  {
    public TreeListViewLabelEditEventArgs( int item, string label ) : base( item, label )
    {
    }
  }
}
