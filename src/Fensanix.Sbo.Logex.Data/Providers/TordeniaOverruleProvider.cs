/*
 * Data provider for overrule records. It adds records inside a transaction together with their add
 * notification, and it makes the inherited where-clause query public.
 */
using System;
using System.Collections;
using System.Reflection;
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Generators.PackingController;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using JetBrains.Annotations;

namespace Fensanix.Sbo.Logex.Data.Providers
{
   public class TordeniaOverruleProvider : TordeniaDataInternalKeyProvider<TordeniaOverrule>
   {
      [NotNull]
      private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

      public TordeniaOverruleProvider()
      {
      }

      public TordeniaOverruleProvider(
         TordeniaDbConnection conn)
      {
         Connection = conn;
      }

      /// <summary>
      /// Only delegates to the base class, so new objects come from the generic provider unchanged.
      /// </summary>
      public override TordeniaOverrule GetNewBO()
      {
         return base.GetNewBO();
      }

      /// <summary>
      /// base.AddBO and RunTransactionNotification run in one scope, so a failure in the
      /// notification also undoes the insert, because Complete is skipped.
      /// </summary>
      public override string AddBO(TordeniaOverrule bo)
      {
         string resultKey;

         // ensure data consistency
         using (System.Transactions.TransactionScope transactionScope = TordeniaDbConnection.GetNewTransactionScope())
         {
            // add the bo
            resultKey = base.AddBO(bo);

            // transaction note trigger on add
            RunTransactionNotification(bo, SboTransactionType.Add);

            transactionScope.Complete();
         }

         return resultKey;
      }

      /// <summary>
      /// Makes the inherited query callable from outside for any boType passed in. Matches are
      /// added to the caller's coll.
      /// </summary>
      public void GetBOsByWhereClause(Type boType, string whereClause, string orderByClause, bool updateLock, IList coll)
      {
         base.GetBOsByWhereClause(boType, whereClause, orderByClause, updateLock, coll);
      }
   }
}
