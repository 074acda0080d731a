/*
 * Declares a callback whose single object argument the handler must type-check.
 */
namespace GenuineLogViewer.DynamicContentLoader
{
  #region Using directives


  #endregion

  public delegate void ResultCallback( object exceptionOrStream );
}
