/*
 * Two interfaces and a delegate all take a sender plus ActionEventArgs, so an implementing method
 * can also be bound to ActionEventHandler.
 */
namespace GenuineLogViewer.UserInterface 
{
  #region Using directives
  
  
  #endregion
  
  #region Interface IActionConsumer

  public interface IActionConsumer 
  {
    void OnCmdAction( object sender, ActionEventArgs e );
  }

  #endregion
  
  #region Interface IActionEvent
  
  public interface IActionEvent 
  {
    void Clicked( object sender, ActionEventArgs e );
  }
  
  #endregion
  
  #region ActionEventHandler functions
  
  public delegate void ActionEventHandler( object sender, ActionEventArgs e );
  
  #endregion
}
