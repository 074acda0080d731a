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
}
