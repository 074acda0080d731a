/*
 * Declares a delegate type for handlers taking a sender and ContextMenuActivatingArgs.
 */
namespace GenuineLogViewer.UserInterface.CategoryTree
{
  #region Using directives


  #endregion

  public delegate void ContextMenuActivatingDelegate ( object sender, ContextMenuActivatingArgs e );
}
