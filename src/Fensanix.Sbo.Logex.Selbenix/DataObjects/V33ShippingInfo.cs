namespace Fensanix.Sbo.Logex.Selbenix.DataObjects
{
    /// <summary>
    /// Carrier shipping data with one property per shipping table column, using the same EVBERA_
    /// names.
    /// </summary>
    public class V33ShippingInfo
    {
        public string EVBERA_Key { get; set; }
        public string EVBERA_Track { get; set; }
        public string EVBERA_Carrier { get; set; }
        public string EVBERA_Class { get; set; }
        public double EVBERA_Freight { get; set; }
        public double EVBERA_Weight { get; set; }
        public string EVBERA_Dim { get; set; }
        public string EVBERA_ShipAcct { get; set; }
        
    }
}
