/*
 * Declares a time registration document. The header is stored in TORDENIA_TRHE and served by
 * TordeniaTimeRegistrationProvider; operator lines from TORDENIA_TROP are the generic line type of
 * its base class, and down time lines from TORDENIA_TRDT sit in a second collection. The header
 * refers to a base document by type, entry and optional line, and records the item, hours, start
 * and stop times and a number of operators. Each operator line carries an employee id, and each
 * down time line carries hours and a down time type. The down time collection is created in the
 * constructor and has no setter, so callers add to it rather than replace it.
 */
using System;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Down time lines declare only a table and no object type or provider; the header reaches them
    /// through its DownTime property. Both Hours and DownTimeType are required.
    /// </summary>
    [SboTableDefinition("TORDENIA_TRDT")]
    public class TordeniaTimeRegistrationDownTime : TordeniaBasicDocumentLine
    {
        [SboColumnDefinition("Hours", CanBeNull = false)]
        public double Hours
        {
            get { return m_hours; }
            set { m_hours = value; }
        }
        private double m_hours;


        [SboColumnDefinition("DownTimeType", CanBeNull = false)]
        public String DownTimeType
        {
            get { return m_downTimeType; }
            set { m_downTimeType = value; }
        }
        private String m_downTimeType;
    }

    /// <summary>
    /// Operator lines are the type argument of the header's base class, unlike down time lines,
    /// which have their own property on the header. EmployeeID is a required column.
    /// </summary>
    [SboTableDefinition("TORDENIA_TROP")]
    public class TordeniaTimeRegistrationOperator : TordeniaBasicDocumentLine
    {
        [SboColumnDefinition("EmployeeID", CanBeNull = false)]
        public int EmployeeID
        {
            get { return m_employeeID; }
            set { m_employeeID = value; }
        }		
        private int m_employeeID;
    }

    [SboObjectType("TORDENIA_TRHE")]
    [SboTableDefinition("TORDENIA_TRHE")]
    [SboBusinessObject(typeof(TordeniaTimeRegistrationProvider), true, TordeniaBoStyleVersion = 2)]
    public class TordeniaTimeRegistration : TordeniaBasicDocument<TordeniaTimeRegistrationOperator>
    {
        /// <summary>
        /// You created a list in the constructor, this way you can use it without having to worry about
        /// null references.
        /// </summary>
        public TordeniaTimeRegistration()
        {
            m_downTimeList = new CollectionWithDispose<TordeniaTimeRegistrationDownTime>();
        }

        /// <summary>
        /// The TordeniaLines attribute marks this collection as a second set of document lines next to
        /// the operator lines.
        /// </summary>
        [TordeniaLines]
        public CollectionWithDispose<TordeniaTimeRegistrationDownTime> DownTime {
            get { return m_downTimeList; }
        }
        /// <summary>
        /// Assigned once in the constructor and exposed without a setter, so the same collection
        /// instance lasts for the object's whole life.
        /// </summary>
        private CollectionWithDispose<TordeniaTimeRegistrationDownTime> m_downTimeList;

        /// <summary>
        /// BaseType is required, BaseEntry sets no nullability and BaseLine may be null. A
        /// registration can therefore name a base document without a line: BaseEntry = 12 with
        /// BaseLine = null leaves the line empty.
        /// </summary>
        [SboColumnDefinition("BaseType", CanBeNull = false)]
        public String BaseType
        {
            get { return m_baseType; }
            set { m_baseType = value; }
        }
        private String m_baseType;

        [SboColumnDefinition("BaseEntry")]
        public int BaseEntry
        {
            get { return m_baseEntry; }
            set { m_baseEntry = value; }
        }
        private int m_baseEntry;

        [SboColumnDefinition("BaseLine", CanBeNull = true)]
        public int? BaseLine
        {
            get { return m_baseLine; }
            set { m_baseLine = value; }
        }
        private int? m_baseLine;


        [SboColumnDefinition("ItemCode", CanBeNull = true)]
        public String ItemCode
        {
            get { return m_itemCode; }
            set { m_itemCode = value; }
        }
        private String m_itemCode;

        /// <summary>
        /// Header Hours is nullable, unlike the required Hours on down time lines, so a
        /// registration can be stored without a duration. Start and Stop are nullable in the same
        /// way.
        /// </summary>
        [SboColumnDefinition("Hours", CanBeNull = true)]
        public double? Hours
        {
            get { return m_hours; }
            set { m_hours = value; }
        }
        private double? m_hours;

        [SboColumnDefinition("Start", CanBeNull = true)]
        public DateTime? Start
        {
            get { return m_start; }
            set { m_start = value; }
        }
        private DateTime? m_start;

        [SboColumnDefinition("Stop", CanBeNull = true)]
        public DateTime? Stop
        {
            get { return m_stop; }
            set { m_stop = value; }
        }
        private DateTime? m_stop;
	

        /// <summary>
        /// Stored as its own column rather than derived from the operator lines.
        /// </summary>
        [SboColumnDefinition("NumberOfOperators")]
        public int NumberOfOperators
        {
            get { return m_numberOfOperators; }
            set { m_numberOfOperators = value; }
        }
        private int m_numberOfOperators;
    }    
}
