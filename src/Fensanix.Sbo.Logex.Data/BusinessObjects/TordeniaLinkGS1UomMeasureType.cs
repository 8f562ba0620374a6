/*
 * Link rows each pair a GS1 measure type code with a GS1 unit code and an application identifier.
 * The class derives from SboUserTableMDGeneral and declares only these three user fields. Each
 * property is a plain wrapper over its backing field with no checks. The length limits of 8, 8 and
 * 4 characters and the not-null rule exist only in the column attributes, so nothing in this class
 * enforces them when a value is assigned.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    using Fensanix.Foundation.Data.Sbo.Attributes;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;

    /// <summary>
    /// Each row ties one GS1 measure type to one GS1 unit and an application identifier; deletion
    /// is disabled through the object.
    /// </summary>
    [SboTableDefinition("@TORDENIA_LUMT"
                        , "Links between 'GS1 units of measurement.' and 'GS1 Measure types.'."
                        , SboUserTableType.MasterData)]
    [SboUserDefinedObject("@TORDENIA_LUMT"
                            , "Links between 'GS1 units of measurement.' and 'GS1 Measure types.'."
                            , CanCreateDefaultForm = true
                            , CanDelete = false)]
    public class TordeniaLinkGS1UomMeasureType : SboUserTableMDGeneral
    {
        [SboColumnDefinition("U_GS1MeasureTypeCode"
                            , "The GS1 Measure type code. Reference to @TORDENIA_GSMT.Code"
                            , SboFieldType.Alpha
                            , 8
                            , CanBeNull = false
                            , IsUserField = true)]
        [SboUserDefinedObjectField(true)]
        public string GS1MeasureTypeCode
        {
            get
            {
                return this.m_gs1MeasureTypeCode;
            }
            set
            {
                this.m_gs1MeasureTypeCode = value;
            }
        }
        /// <summary>
        /// Null until the setter runs, so a new instance reads back null even though the column is
        /// declared not nullable.
        /// </summary>
        string m_gs1MeasureTypeCode;

        [SboColumnDefinition("U_GS1UomCode"
                            , "The GS1 UOM code. Reference to @TORDENIA_GSUM.Code"
                            , SboFieldType.Alpha
                            , 8
                            , CanBeNull = false
                            , IsUserField = true)]
        [SboUserDefinedObjectField(true)]
        public string GS1UomCode
        {
            get
            {
                return this.m_gs1UomCode;
            }
            set
            {
                this.m_gs1UomCode = value;
            }
        }
        string m_gs1UomCode;

        /// <summary>
        /// At most 4 characters and required, since CanBeNull is false.
        /// </summary>
        [SboColumnDefinition("U_AI"
                            , "Appl. Identifier"
                            , SboFieldType.Alpha
                            , 4
                            , CanBeNull = false
                            , IsUserField = true)]
        [SboUserDefinedObjectField(true)]
        public string ApplicationIdentifier
        {
            get
            {
                return this.m_applicationIdentifier;
            }
            set
            {
                this.m_applicationIdentifier = value;
            }
        }
        /// <summary>
        /// Like the other backing fields, this stays null on a new instance until it is set, so the
        /// row needs an explicit value to satisfy CanBeNull being false.
        /// </summary>
        string m_applicationIdentifier;

    }
}
