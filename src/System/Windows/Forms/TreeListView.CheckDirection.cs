/*
 * Internal flags whose All value is Upwards | Downwards, 0x03, so testing either bit matches.
 */
namespace System.Windows.Forms 
{
  #region Using directives

  using System;

  #endregion

  [Serializable]
  [Flags]
  internal enum CheckDirection 
  {
    None=0x00,
    Upwards=0x01,
    Downwards=0x02,
    All = Upwards | Downwards
  }
}
