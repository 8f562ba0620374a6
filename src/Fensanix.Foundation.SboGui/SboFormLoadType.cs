/*
 * Ways of loading a form, with values 0, 1, 3 and 4; no member uses 2.
 */
namespace Fensanix.Foundation.SboGui
{
    public enum SboFormLoadType
    {
        XmlFile = 0,
        LogicOnly = 1,
        GuiByCode = 3,
        None = 4
    }
}
