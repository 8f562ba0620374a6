namespace Fensanix.Foundation.Feedback
{
    /// <summary>
    /// The error category gives names to sets of the exceptions which can be ignored.
    /// E.g. suppressed exceptions never generate report even if the "Send" is requested.
    /// </summary>
    public enum SendErrorCategory
    {
        /// <summary>
        /// Unknown is implicitly 0, so an unassigned category reads as Unknown rather than
        /// Suppressed.
        /// </summary>
        Unknown,
        Suppressed,
        KnownError,
        Logging
    }

    /// <summary>
    /// SBO version majors
    /// </summary>
    public enum SboVersionMajorEnum
    {
        /// <summary>
        /// Only the members up to Sbo2007ASp1 have explicit numbers. From Sbo88 on, each takes the
        /// previous value plus one, so Sbo88 is 10 and Sbo10 is 20. Inserting a member in that tail
        /// shifts every later value, and any version held as a number would then change meaning.
        /// Numeric order is not release order either: Sbo2007ASp1 is 9, after Sbo2007B at 8.
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// SBO 2004, version A
        /// </summary>
        Sbo2004A = 1,
        /// <summary>
        /// SBO 2004, version B
        /// </summary>
        Sbo2004B = 2,
        /// <summary>
        /// SBO 2004, version C
        /// </summary>
        Sbo2004C = 3,
        /// <summary>
        /// SBO 2005, version A SP0
        /// </summary>
        Sbo2005ASp0 = 4,
        /// <summary>
        /// SBO 2005, version A SP1
        /// </summary>
        Sbo2005ASp1 = 5,
        /// <summary>
        /// SBO 2005, version B
        /// </summary>
        Sbo2005B = 6,
        /// <summary>
        /// SBO 2007, version A
        /// </summary>
        Sbo2007A = 7,
        /// <summary>
        /// SBO 2007, version B
        /// </summary>
        Sbo2007B = 8,
        /// <summary>
        /// SBO 2007, version A SP1
        /// </summary>
        Sbo2007ASp1 = 9,

        /// <summary>
        /// SBO 8.8
        /// </summary>
        Sbo88,
        /// <summary>
        /// SBO 8.8.1
        /// </summary>
        Sbo881,
        /// <summary>
        /// SBO 8.8.2
        /// </summary>
        Sbo882,
        /// <summary>
        /// SBO 9.0
        /// </summary>
        Sbo90,

        /// <summary>
        /// SBO HANA 8.8.2
        /// </summary>
        Sbo882Hana,
        /// <summary>
        /// SBO HANA 9.0
        /// </summary>
        Sbo90Hana,
        
        /// <summary>
        /// SBO 9.0 Unified
        /// </summary>
        Sbo90Unified,

        /// <summary>
        /// SBO 9.1 Unified
        /// </summary>
        Sbo91Unified,
        
        /// <summary>
        /// SBO 9.2 Unified
        /// </summary>
        Sbo92Unified,
        
        /// <summary>
        /// SBO 9.3 Unified
        /// </summary>
        Sbo93,
        
        /// <summary>
        /// SBO 10.0 Unified
        /// </summary>
        Sbo10
    }
}
