namespace Fensanix.Foundation.SboGui
{
    /// <summary>
    /// Values are cast to and from UI API form mode integers, so the order and the numbers matter.
    /// </summary>
    public enum SboFormMode
    {
        Find = 0,
        OK = 1,
        Update = 2,
        Add = 3,
        View = 4,
        Print = 5,
        // Another name of OK that forms use.
        Ok = OK
    }
}
