/*
 * Wraps one row of a business partner's address collection, which is a single COM object with a
 * movable current row rather than a list of separate row objects. Each wrapper stores the row
 * index it stands for. Before every property read or write it calls SetLineNumber to move the
 * shared cursor to that row, so several wrappers over the same collection can be used in any
 * order. A wrapper is either bound to an existing row by the internal constructor or appends a
 * fresh row to the partner's Addresses through the public constructor. Dispose only drops the
 * reference.
 */
using System;
using SAPbobsCOM;
using Fensanix.Foundation;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    /// <summary>
    /// The properties are thin pass-throughs and nothing here persists them, so an assigned value
    /// only changes the address row held in the COM collection.
    /// </summary>
    public class SboBPAddress : SboBusinessObject
    {
        /// <summary>
        /// Other wrappers may move this collection's current row, so its position is never assumed;
        /// SetLineNumber restores it before each use.
        /// </summary>
        private IBPAddresses m_bpAddress;
        /// <summary>
        /// The row index compared with RowNum and passed to SetCurrentLine; no member changes it
        /// after construction.
        /// </summary>
        private int m_lineNumber;

        /// <summary>
        /// Binds to a row that already exists; the cursor is not moved here but on the first
        /// property access.
        /// </summary>
        [CLSCompliant(false)]
        protected internal SboBPAddress(IBPAddresses address, int lineNumber)
        {
            m_lineNumber = lineNumber;
            m_bpAddress = address;
        }

        public SboBPAddress(SboBusinessPartner bp)
        {
            Validate.IsNotNull(bp, "SboBusinessPartner");
            m_bpAddress = bp.SboObject.Addresses;
            // Add appends an empty row, and RowNum read straight after it records where the cursor
            // sits after the append, which becomes this wrapper's row.
            m_bpAddress.Add();
            m_lineNumber = m_bpAddress.RowNum;
        }

        /// <summary>
        /// Moves the cursor only when it is elsewhere. Example: wrapper A is on row 0 and wrapper B
        /// on row 1. Reading A.City and then B.City calls SetCurrentLine(1) once. A second B.City
        /// read finds RowNum already 1 and returns without a call.
        /// </summary>
        private void SetLineNumber()
        {
            if (m_bpAddress.RowNum == m_lineNumber)
            {
                return;
            }
            m_bpAddress.SetCurrentLine(m_lineNumber);
        }

        public string BPCode
        {
            get
            {
                SetLineNumber();
                return m_bpAddress.BPCode;
            }
        }

        /// <summary>
        /// Like every property below, this positions the cursor first, so the value read or written
        /// belongs to this wrapper's row and not to whichever row another wrapper left current.
        /// </summary>
        public string AddressName
        {
            get
            {
                SetLineNumber();
                return m_bpAddress.AddressName;
            }
            set
            {
                SetLineNumber();
                m_bpAddress.AddressName = value;
            }
        }

        public string AddressName2
        {
            get
            {
                SetLineNumber();
                return m_bpAddress.AddressName2;
            }
            set
            {
                SetLineNumber();
                m_bpAddress.AddressName2 = value;
            }
        }

        public string AddressName3
        {
            get
            {
                SetLineNumber();
                return m_bpAddress.AddressName3;
            }
            set
            {
                SetLineNumber();
                m_bpAddress.AddressName3 = value;
            }
        }

        [CLSCompliant(false)]
        public BoAddressType AddressType
        {
            get
            {
                SetLineNumber();
                return m_bpAddress.AddressType;
            }
            set
            {
                SetLineNumber();
                m_bpAddress.AddressType = value;
            }
        }

        public string Block
        {
            get
            {
                SetLineNumber();
                return m_bpAddress.Block;
            }
            set
            {
                SetLineNumber();
                m_bpAddress.Block = value;
            }
        }

        public string BuildingFloorRoom
        {
            get
            {
                SetLineNumber();
                return m_bpAddress.BuildingFloorRoom;
            }
            set
            {
                SetLineNumber();
                m_bpAddress.BuildingFloorRoom = value;
            }
        }

        public string City
        {
            get
            {
                SetLineNumber();
                return m_bpAddress.City;
            }
            set
            {
                SetLineNumber();
                m_bpAddress.City = value;
            }
        }

        public string Country
        {
            get
            {
                SetLineNumber();
                return m_bpAddress.Country;
            }
            set
            {
                SetLineNumber();
                m_bpAddress.Country = value;
            }
        }

        public string County
        {
            get
            {
                SetLineNumber();
                return m_bpAddress.County;
            }
            set
            {
                SetLineNumber();
                m_bpAddress.County = value;
            }
        }

        public string FederalTaxID
        {
            get
            {
                SetLineNumber();
                return m_bpAddress.FederalTaxID;
            }
            set
            {
                SetLineNumber();
                m_bpAddress.FederalTaxID = value;
            }
        }

        public string State
        {
            get
            {
                SetLineNumber();
                return m_bpAddress.State;
            }
            set
            {
                SetLineNumber();
                m_bpAddress.State = value;
            }
        }

        public string Street
        {
            get
            {
                SetLineNumber();
                return m_bpAddress.Street;
            }
            set
            {
                SetLineNumber();
                m_bpAddress.Street = value;
            }
        }

        public string StreetNo
        {
            get
            {
                SetLineNumber();
                return m_bpAddress.StreetNo;
            }
            set
            {
                SetLineNumber();
                m_bpAddress.StreetNo = value;
            }
        }

        public string TaxCode
        {
            get
            {
                SetLineNumber();
                return m_bpAddress.TaxCode;
            }
            set
            {
                SetLineNumber();
                m_bpAddress.TaxCode = value;
            }
        }

        /// <summary>
        /// This is read back from COM after positioning rather than returned from m_lineNumber, so
        /// it shows where the cursor actually landed.
        /// </summary>
        public int RowNum
        {
            get
            {
                SetLineNumber();
                return m_bpAddress.RowNum;
            }
        }

        public string TypeOfAddress
        {
            get
            {
                SetLineNumber();
                return m_bpAddress.TypeOfAddress;
            }
            set
            {
                SetLineNumber();
                m_bpAddress.TypeOfAddress = value;
            }
        }

        public string ZipCode
        {
            get
            {
                SetLineNumber();
                return m_bpAddress.ZipCode;
            }
            set
            {
                SetLineNumber();
                m_bpAddress.ZipCode = value;
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Drops this wrapper's reference to the address collection. The collection belongs to the
        /// business partner and is shared with other wrappers, so it is not released here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (m_bpAddress != null)
                {
                    m_bpAddress = null;
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        #endregion
    }
}
