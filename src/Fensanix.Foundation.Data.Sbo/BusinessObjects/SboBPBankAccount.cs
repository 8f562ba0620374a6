using System;
using System.Runtime.InteropServices;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Common;
using SAPbobsCOM;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
   /// <summary>
   /// the business object for the bp bank account
   /// </summary>
   public class SboBPBankAccount : SboBusinessObject
   {
      private IBPBankAccounts m_bpBankAccount;
      /// <summary>
      /// This is the key used to find this account again in the shared collection, not a position
      /// in it.
      /// </summary>
      private int m_internalKey;

      /// <summary>
      /// internal constructor for the bp bank account with a collection of them
      /// </summary>
      /// <param name="bankAccount">the collection of bp bank accounts</param>
      /// <param name="internalKey">the internal key of the collection</param>
      [CLSCompliant(false)]
      protected internal SboBPBankAccount(IBPBankAccounts bankAccount, int internalKey)
      {
         m_internalKey = internalKey;
         m_bpBankAccount = bankAccount;
      }

      /// <summary>
      /// constructor for bp bank account for a certain bp
      /// </summary>
      /// <param name="bp">the bp to create a bank account for</param>
      /// <exception cref="ArgumentException">exception is thrown if the passed arguments are not set correctly</exception>
      public SboBPBankAccount(SboBusinessPartner bp)
      {
         Validate.IsNotNull(bp, "SboBusinessPartner");
         m_bpBankAccount = bp.SboObject.BPBankAccounts;
         // Add appends an account and makes it current, so InternalKey read right after it belongs
         // to the new account.
         m_bpBankAccount.Add();
         m_internalKey = m_bpBankAccount.InternalKey;
      }

      /// <summary>
      /// internally sets the currently referenced line to the passed one
      /// </summary>
      private void SetLineNumber()
      {
         // Skips the COM call when the cursor is already on this account.
         if (m_bpBankAccount.InternalKey == m_internalKey)
         {
            return;
         }
         // SetCurrentLine takes a position, so the lines are searched for the one with this key.
         for (int i = 0; i < m_bpBankAccount.Count; i++)
         {
            m_bpBankAccount.SetCurrentLine(i);
            if (m_bpBankAccount.InternalKey == m_internalKey)
            {
               return;
            }
         }
      }

      /// <summary>
      /// this is the bp code of the bank account
      /// </summary>
      public string BPCode
      {
         get
         {
            SetLineNumber();
            return m_bpBankAccount.BPCode;
         }
         set
         {
            SetLineNumber();
            m_bpBankAccount.BPCode = value;
         }
      }

      /// <summary>
      /// this is the internal key of the bank account
      /// </summary>
      public int BaseLine
      {
         get
         {
            SetLineNumber();
            return m_bpBankAccount.InternalKey;
         }
         // Writing a new key does not update m_internalKey, so later accesses still look for the
         // old key.
         set
         {
            SetLineNumber();
            m_bpBankAccount.InternalKey = value;
         }
      }

      /// <summary>
      /// this is the bank major key of the bank account
      /// </summary>
      public string BankCode
      {
         get
         {
            SetLineNumber();
            return m_bpBankAccount.BankCode;
         }
         set
         {
            SetLineNumber();
            m_bpBankAccount.BankCode = value;
         }
      }

      /// <summary>
      /// this is the account reference of the bank account
      /// </summary>
      public string AccountNo
      {
         get
         {
            SetLineNumber();
            return m_bpBankAccount.AccountNo;
         }
         set
         {
            SetLineNumber();
            m_bpBankAccount.AccountNo = value;
         }
      }

      #region overrides

      /// <summary>
      /// disposes the object
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         try
         {
            if (m_bpBankAccount != null)
            {
               // The collection belongs to the business partner and is shared with other wrappers,
               // so only this reference is dropped here.
               m_bpBankAccount = null;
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
