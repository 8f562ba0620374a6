using System;
using System.Collections.ObjectModel;
using SAPbobsCOM;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    /// <summary>
    /// Wrapper for the SAP Business One business partner. The addresses, bank accounts and contact
    /// employees the partner holds when it is wrapped are wrapped with it.
    /// </summary>
    [SboTableDefinition("OCRD")]
    [SboBusinessObject(typeof(Fensanix.Foundation.Data.Sbo.Providers.SboBusinessPartnerProvider), false)]
    public class SboBusinessPartner : SboBusinessObject
    {
        private IBusinessPartners m_businessPartner;
        private Fields m_userFields;
        private Collection<SboBPAddress> m_bpAddresses = new Collection<SboBPAddress>();
        private Collection<SboBPBankAccount> m_bpBankAccounts = new Collection<SboBPBankAccount>();
        internal Collection<SboContactEmployee> m_contactEmployees = new Collection<SboContactEmployee>();

        [CLSCompliant(false)]
        protected internal SboBusinessPartner(IBusinessPartners businessPartner)
        {
            m_businessPartner = businessPartner;

            IBPAddresses addresses = businessPartner.Addresses;
            for (int i = 0; i < addresses.Count; i++)
            {
                m_bpAddresses.Add(new SboBPAddress(addresses, i));
            }

            IBPBankAccounts bankAccounts = businessPartner.BPBankAccounts;
            for (int i = 0; i < bankAccounts.Count; i++)
            {
                bankAccounts.SetCurrentLine(i);
                m_bpBankAccounts.Add(new SboBPBankAccount(bankAccounts, bankAccounts.InternalKey));
            }

            IContactEmployees contactEmployees = businessPartner.ContactEmployees;
            for (int i = 0; i < contactEmployees.Count; i++)
            {
                contactEmployees.SetCurrentLine(i);
                m_contactEmployees.Add(new SboContactEmployee(contactEmployees, contactEmployees.InternalCode));
            }
        }

        [CLSCompliant(false)]
        protected internal IBusinessPartners SboObject
        {
            get { return m_businessPartner; }
        }

        [SboColumnDefinition("CardCode", IsPrimaryKey = true)]
        public string CardCode
        {
            get { return m_businessPartner.CardCode; }
            set { m_businessPartner.CardCode = value; }
        }

        public string CardName
        {
            get { return m_businessPartner.CardName; }
            set { m_businessPartner.CardName = value; }
        }

        /// <summary>
        /// SboCardType has the numbers of the DI API card types.
        /// </summary>
        public SboCardType CardType
        {
            get { return (SboCardType)m_businessPartner.CardType; }
            set { m_businessPartner.CardType = (BoCardTypes)value; }
        }

        public string Currency
        {
            get { return m_businessPartner.Currency; }
            set { m_businessPartner.Currency = value; }
        }

        public string ShipToDefault
        {
            get { return m_businessPartner.ShipToDefault; }
            set { m_businessPartner.ShipToDefault = value; }
        }

        public string BillToDefault
        {
            get { return m_businessPartner.BilltoDefault; }
            set { m_businessPartner.BilltoDefault = value; }
        }

        /// <summary>
        /// The addresses of the partner; an address added with new SboBPAddress(bp) is added here
        /// by its caller.
        /// </summary>
        public Collection<SboBPAddress> BPAddresses
        {
            get { return m_bpAddresses; }
        }

        /// <summary>
        /// The bank accounts of the partner; adding or updating the partner fails while this
        /// count differs from the DI API object's.
        /// </summary>
        public Collection<SboBPBankAccount> BPBankAccounts
        {
            get { return m_bpBankAccounts; }
        }

        /// <summary>
        /// Number of contact employees wrapped with the partner; adding the partner fails while it
        /// differs from the DI API object's.
        /// </summary>
        public int ContactEmployeesCount
        {
            get { return m_contactEmployees.Count; }
        }

        [CLSCompliant(false)]
        public Fields UserFields
        {
            get
            {
                if (m_userFields == null)
                {
                    m_userFields = m_businessPartner.UserFields.Fields;
                }
                return m_userFields;
            }
        }

        /// <summary>
        /// Value of the user field with the given name.
        /// </summary>
        public object this[string name]
        {
            get { return UserFields.Item(name).Value; }
            set { UserFields.Item(name).Value = value; }
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (m_businessPartner != null)
                {
                    Marshal.ReleaseComObject(m_businessPartner);
                    m_businessPartner = null;
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
    }
}
