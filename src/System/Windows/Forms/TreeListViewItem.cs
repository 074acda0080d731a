namespace System.Windows.Forms
{
  #region Using directives

  using System;
  using System.Collections;

  #endregion

  /// <summary>
  /// A row of a TreeListView that holds child items.
  /// </summary>
  public class TreeListViewItem : ListViewItem
  {
    private TreeListViewItemCollection _items;
    private bool _expanded;

    public TreeListViewItem( string text, int imageIndex ) : base( text, imageIndex )
    {
      _items = new TreeListViewItemCollection( null, this );
    }

    public TreeListViewItemCollection Items
    {
      get { return _items; }
    }

    public bool IsExpanded
    {
      get { return _expanded; }
    }

    /// <summary>
    /// Raises BeforeExpand of the list showing the item, then shows the children below it.
    /// </summary>
    public void Expand()
    {
      if( _expanded ) return;
      TreeListView treeListView = ListView as TreeListView;
      if( treeListView != null && !treeListView.OnBeforeExpand( this ) ) return;
      _expanded = true;
      ShowChildren();
    }

    public void Collapse()
    {
      if( !_expanded ) return;
      HideChildren();
      _expanded = false;
    }

    /// <summary>
    /// Puts the children, and the children of those expanded, on screen below the item.
    /// </summary>
    internal void ShowChildren()
    {
      if( !_expanded || ListView == null ) return;
      int index = Index;
      foreach( TreeListViewItem child in _items )
      {
        child.IndentCount = IndentCount + 1;
        ListView.Items.Insert( ++index, child );
        child.ShowChildren();
        index = LastShownIndex( child );
      }
    }

    internal void HideChildren()
    {
      foreach( TreeListViewItem child in _items )
        if( child.ListView != null )
        {
          child.HideChildren();
          child.Remove();
        }
    }

    private static int LastShownIndex( TreeListViewItem item )
    {
      int index = item.Index;
      if( item._expanded )
        foreach( TreeListViewItem child in item._items )
          index = LastShownIndex( child );
      return index;
    }
  }

  /// <summary>
  /// The root items of a TreeListView, or the children of one item.
  /// </summary>
  public class TreeListViewItemCollection : IEnumerable
  {
    private ArrayList _items = new ArrayList();
    private TreeListView _treeListView;
    private TreeListViewItem _parent;

    internal TreeListViewItemCollection( TreeListView treeListView, TreeListViewItem parent )
    {
      _treeListView = treeListView;
      _parent = parent;
    }

    public int Count
    {
      get { return _items.Count; }
    }

    public TreeListViewItem this[ int index ]
    {
      get { return (TreeListViewItem) _items[ index ]; }
    }

    public void Add( TreeListViewItem item )
    {
      if( _parent != null )
      {
        // Only the rows of an expanded item on screen are laid out again.
        if( _parent.IsExpanded ) _parent.HideChildren();
        _items.Add( item );
        _parent.ShowChildren();
        return;
      }
      _items.Add( item );
      _treeListView.Rows.Add( item );
      item.ShowChildren();
    }

    public void Clear()
    {
      if( _parent != null ) _parent.HideChildren();
      else _treeListView.Rows.Clear();
      _items.Clear();
    }

    public IEnumerator GetEnumerator()
    {
      return _items.GetEnumerator();
    }
  }
}
