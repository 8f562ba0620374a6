/*
 * Wraps an SAP Business One SDK user-defined object registration so its settings can be read and
 * changed as ordinary .NET values. Text properties pass straight through to the COM object. The
 * Can... flags, ManageSeries and EnableEnhancedForm convert between bool and the SDK yes/no enum
 * through SboHelper in both directions, and ObjectType casts between the SDK enum and
 * SboUserDefinedObjectType. The class carries no object-type or table attributes, and its
 * constructor and SboObject are internal. Dispose releases the COM reference, forces a garbage
 * collection and then calls the base implementation.
 */
using System;

using SapBusinessObjects = SAPbobsCOM;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Utilities;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    public class SboUserObjectMD : SboBusinessObject
    {
        private SapBusinessObjects.IUserObjectsMD m_userObjectMD;

        /// <summary>
        /// Takes the COM object as given with no null check; a null argument surfaces later as a
        /// NullReferenceException on the first property access.
        /// </summary>
        internal SboUserObjectMD(SapBusinessObjects.IUserObjectsMD uo)
        {
            m_userObjectMD = uo;
        }

        internal SapBusinessObjects.IUserObjectsMD SboObject
        {
            get { return m_userObjectMD; }
        }

        public string TableName
        {
            get { return m_userObjectMD.TableName; }
            set { m_userObjectMD.TableName = value; }
        }

        public string Code
        {
            get { return m_userObjectMD.Code; }
            set { m_userObjectMD.Code = value; }
        }

        public string Name
        {
            get { return m_userObjectMD.Name; }
            set { m_userObjectMD.Name = value; }
        }

        /// <summary>
        /// Both casts go by underlying integer value, so the two enums must keep matching numbers;
        /// a value with no named member in the target enum still casts without error.
        /// </summary>
        public SboUserDefinedObjectType ObjectType
        {
            get { return (Definitions.SboUserDefinedObjectType)m_userObjectMD.ObjectType; }
            set { m_userObjectMD.ObjectType = (SAPbobsCOM.BoUDOObjType)value; }
        }

        /// <summary>
        /// The getter passes the SDK enum to SboHelper.YesNoEnumToBooleanConvertor and the setter
        /// passes the bool to BooleanToYesNoEnumConvertor; each flag property below repeats this
        /// pattern.
        /// </summary>
        public bool CanCancel
        {
            get
            {
                return SboHelper.YesNoEnumToBooleanConvertor(m_userObjectMD.CanCancel);
            }
            set
            {
                m_userObjectMD.CanCancel = SboHelper.BooleanToYesNoEnumConvertor(value);
            }
        }

        public bool CanClose
        {
            get
            {
                return SboHelper.YesNoEnumToBooleanConvertor(m_userObjectMD.CanClose);
            }
            set
            {
                m_userObjectMD.CanClose = SboHelper.BooleanToYesNoEnumConvertor(value);
            }
        }

        public bool CanCreateDefaultForm
        {
            get
            {
                return SboHelper.YesNoEnumToBooleanConvertor(m_userObjectMD.CanCreateDefaultForm);
            }
            set
            {
                m_userObjectMD.CanCreateDefaultForm = SboHelper.BooleanToYesNoEnumConvertor(value);
            }
        }

        public bool CanDelete
        {
            get
            {
                return SboHelper.YesNoEnumToBooleanConvertor(m_userObjectMD.CanDelete);
            }
            set
            {
                m_userObjectMD.CanDelete = SboHelper.BooleanToYesNoEnumConvertor(value);
            }
        }

        public bool CanFind
        {
            get
            {
                return SboHelper.YesNoEnumToBooleanConvertor(m_userObjectMD.CanFind);
            }
            set
            {
                m_userObjectMD.CanFind = SboHelper.BooleanToYesNoEnumConvertor(value);
            }
        }

        public bool CanLog
        {
            get
            {
                return SboHelper.YesNoEnumToBooleanConvertor(m_userObjectMD.CanLog);
            }
            set
            {
                m_userObjectMD.CanLog = SboHelper.BooleanToYesNoEnumConvertor(value);
            }
        }

        public bool CanYearTransfer
        {
            get
            {
                return SboHelper.YesNoEnumToBooleanConvertor(m_userObjectMD.CanYearTransfer);
            }
            set
            {
                m_userObjectMD.CanYearTransfer = SboHelper.BooleanToYesNoEnumConvertor(value);
            }
        }

        /// <summary>
        /// A plain string pass-through, not converted like the flag properties around it.
        /// </summary>
        public string LogTableName
        {
            get { return m_userObjectMD.LogTableName; }
            set { m_userObjectMD.LogTableName = value; }
        }

        public bool ManageSeries
        {
            get
            {
                return SboHelper.YesNoEnumToBooleanConvertor(m_userObjectMD.ManageSeries);
            }
            set
            {
                m_userObjectMD.ManageSeries = SboHelper.BooleanToYesNoEnumConvertor(value);
            }
        }

        public bool EnableEnhancedForm
        {
            get
            {
                return SboHelper.YesNoEnumToBooleanConvertor(m_userObjectMD.EnableEnhancedForm);
            }
            set
            {
                m_userObjectMD.EnableEnhancedForm = SboHelper.BooleanToYesNoEnumConvertor(value);
            }
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (m_userObjectMD != null)
                {
                    Marshal.ReleaseComObject(m_userObjectMD);
                    m_userObjectMD = null;
                    // Runs only when a COM reference was actually released; a second Dispose finds
                    // the field null and skips both the release and the collection.
                    GC.Collect();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
    }
}
