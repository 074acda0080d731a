/*
 * An IComparer that also exposes settable SortOrder and Column properties for callers.
 */
namespace System.Windows.Forms
{
  #region Using directives

  using System.Collections;

  #endregion

  public interface ITreeListViewItemComparer : IComparer
  {
    SortOrder SortOrder { set; get; }

    int Column { set; get; }

  }
}
