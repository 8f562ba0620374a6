/*
 * Reason record that treats an empty code or free text as absent: the properties store and return
 * null instead of an empty string. A conversion builds it from the shared ReasonInfo.
 */
using System;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Sbo.Logex.Shared.DataObjects;

namespace Fensanix.Sbo.Logex.Data.DataObjects
{
    [Serializable]
    public class ReasonInfo
    {
        public ReasonInfo()
        {
            m_reasonCode = null;
            m_reasonFreeText = null;
        }

        /// <summary>
        /// Stores the code without normalising it, but the ReasonCode getter still returns null for
        /// an empty code.
        /// </summary>
        public ReasonInfo(string reasonCode)
        {
            this.m_reasonCode = reasonCode;
            this.m_reasonFreeText = null;
        }

        /// <summary>
        /// Normalises both arguments at construction, so an empty string is held as null.
        /// </summary>
        public ReasonInfo(string reasonCode, string reasonFreeText)
        {
            this.m_reasonCode = string.IsNullOrEmpty(reasonCode) ? null : reasonCode;
            this.m_reasonFreeText = string.IsNullOrEmpty(reasonFreeText) ? null : reasonFreeText;
        }

        private string m_reasonCode;

        public string ReasonCode
        {
            get
            {
                if(!string.IsNullOrEmpty(m_reasonCode)) 
                    return m_reasonCode; 
                else 
                    return null;
            }

            set
            {
                m_reasonCode = string.IsNullOrEmpty(value) ? null : value;
            }
        }

        private string m_reasonFreeText;

        public string ReasonFreeText
        {
            get
            {
                if(!string.IsNullOrEmpty(m_reasonFreeText)) 
                    return m_reasonFreeText; 
                else 
                    return null;
            }

            set
            {
                m_reasonFreeText = string.IsNullOrEmpty(value) ? null : value;
            }
        }

        /// <summary>
        /// Unlike the other two, the location code is kept as given, empty strings included.
        /// </summary>
        public string ReasonLocationCode { get; set; }

        /// <summary>
        /// Assigns through the property setters, so an empty code or free text from the shared
        /// object becomes null; a null source gives null.
        /// </summary>
        public static implicit operator ReasonInfo(Fensanix.Sbo.Logex.Shared.DataObjects.ReasonInfo reasonInfo)
        {
            if (reasonInfo != null)
            {
                return new ReasonInfo { ReasonCode = reasonInfo.ReasonCode, ReasonFreeText = reasonInfo.ReasonFreeText, ReasonLocationCode = reasonInfo.ReasonLocationCode };
            }
            return null;
        }
    }
}
