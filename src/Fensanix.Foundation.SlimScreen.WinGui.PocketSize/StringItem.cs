/*
 * Holds a plain key/value pair of strings; both stay null until assigned.
 */
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.WinGui;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
  public class StringItem
  {
    #region Properties
    public string Key {get;set;}
    public string Value {get;set; }
    #endregion

    public StringItem()
    {
      
    }
  }
}
