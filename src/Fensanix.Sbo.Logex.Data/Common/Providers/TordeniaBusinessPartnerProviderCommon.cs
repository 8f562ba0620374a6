namespace Fensanix.Sbo.Logex.Data.Common.Providers
{
    using System;
    using Fensanix.Foundation.Data.Sbo;
    using Fensanix.Sbo.Logex.Data.DataObjects;
    using Fensanix.Sbo.Logex.Data.Providers;

    /// <summary>
    /// Business partner checks that need no business partner provider instance.
    /// </summary>
    public static class TordeniaBusinessPartnerProviderCommon
    {
        /// <summary>
        /// True when the business partner (cached info) is active today.
        /// </summary>
        public static bool IsBusinessPartnerCurrentlyActive(string cardCode, TordeniaDbConnection conn)
        {
            return IsBusinessPartnerCurrentlyActive(new TordeniaBusinessPartnerProvider(conn).GetBusinessPartnerInfo(cardCode, conn));
        }

        /// <summary>
        /// A partner is inactive while it is frozen (within the frozen period, when one is given)
        /// and, when it is active only for a period, outside that period. An open end of a period
        /// has no limit.
        /// </summary>
        public static bool IsBusinessPartnerCurrentlyActive(TordeniaBusinessPartnerInfo bpInfo)
        {
            DateTime today = DateTime.Today;
            if (bpInfo.FrozenFor && IsInPeriod(today, bpInfo.FrozenFrom, bpInfo.FrozenTo))
            {
                return false;
            }
            if (bpInfo.ValidFor && !IsInPeriod(today, bpInfo.ValidFrom, bpInfo.ValidTo))
            {
                return false;
            }
            return true;
        }

        private static bool IsInPeriod(DateTime day, DateTime? from, DateTime? to)
        {
            return (!from.HasValue || from.Value.Date <= day) && (!to.HasValue || day <= to.Value.Date);
        }
    }
}
