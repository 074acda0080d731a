/*
 * A serializable enum with three check-box modes.
 */
namespace System.Windows.Forms  
{
  #region Using directives

  using System;

  #endregion

  [Serializable]
  public enum CheckBoxesTypes
  {
    None,
    Simple,
    Recursive
  }
}
