namespace Fensanix.Foundation.Feedback
{
    /// <summary>
    /// The major release of the ERP from the version number its database reports (e.g. 930250 for
    /// 9.3, 1000190 for 10.0).
    /// </summary>
    public static class SboVersionMajor
    {
        /// <summary>
        /// The release the raw version number falls in: 10.0 from 1000000, 9.3 from 930000, 9.2
        /// from 920000, 9.1 from 910000, 9.0 from 900000, 8.8.2 from 882000, 8.8.1 from 881000 and
        /// 8.8 from 880000. An older number is Unknown, and 0 or less (no version read) gives null.
        /// The number does not tell the database server, so 9.0 is always Sbo90.
        /// </summary>
        public static SboVersionMajorEnum? GetSboMajorVersion(int rawSapVersion)
        {
            if (rawSapVersion <= 0)
            {
                return null;
            }
            if (rawSapVersion >= 1000000)
            {
                return SboVersionMajorEnum.Sbo10;
            }
            if (rawSapVersion >= 930000)
            {
                return SboVersionMajorEnum.Sbo93;
            }
            if (rawSapVersion >= 920000)
            {
                return SboVersionMajorEnum.Sbo92Unified;
            }
            if (rawSapVersion >= 910000)
            {
                return SboVersionMajorEnum.Sbo91Unified;
            }
            if (rawSapVersion >= 900000)
            {
                return SboVersionMajorEnum.Sbo90;
            }
            if (rawSapVersion >= 882000)
            {
                return SboVersionMajorEnum.Sbo882;
            }
            if (rawSapVersion >= 881000)
            {
                return SboVersionMajorEnum.Sbo881;
            }
            if (rawSapVersion >= 880000)
            {
                return SboVersionMajorEnum.Sbo88;
            }
            return SboVersionMajorEnum.Unknown;
        }
    }
}
