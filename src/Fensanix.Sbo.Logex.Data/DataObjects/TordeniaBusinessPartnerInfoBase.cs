using System;

namespace Fensanix.Sbo.Logex.Data.DataObjects
{
    /// <summary>
    /// Base of the business partner data copied out of the business object.
    /// </summary>
    [Serializable]
    public class TordeniaBusinessPartnerInfoBase
    {
        public TordeniaBusinessPartnerInfoBase()
        {
        }
    }
}
