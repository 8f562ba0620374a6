/*
 * Declares how additional expenses are produced for sales delivery notes, sales invoices and
 * purchase delivery notes as whole documents. It also declares four list-based variants for sales
 * deliveries, sales returns, sales invoices and purchase deliveries.
 */
using System.Collections.Generic;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.XmlSerializing;
using Fensanix.Sbo.Logex.Data.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.Generators.AdditionalExpensesGenerators
{
    public interface IAdditionalExpensesGenerator
    {
        /// <summary>
        /// Write-only, so code holding this interface can hand over a connection but cannot read it
        /// back.
        /// </summary>
        TordeniaDbConnection Connection { set; }

        /// <summary>
        /// The three overloads are chosen by the static type of the argument, and each returns a
        /// document of the same type it was given.
        /// </summary>
        TordeniaSalesDeliveryNote GenerateAdditionalExpenses(TordeniaSalesDeliveryNote delNote);

        TordeniaSalesInvoice GenerateAdditionalExpenses(TordeniaSalesInvoice invoice);

        TordeniaPurchaseDeliveryNote GenerateAdditionalExpenses(TordeniaPurchaseDeliveryNote delNote);

        /// <summary>
        /// Returns nothing, so results reach the caller only through changes to the three lists
        /// passed in or through other side effects.
        /// </summary>
        void GenerateAdditionalExpensesForSalesDelivery(List<TordeniaBOMBODocumentLinesRow> documentLines, List<TordeniaBOMBODocumentAdditionalExpensesRow> documentExpenses, List<TordeniaBOMBODocumentLinesAdditionalExpensesRow> documentLineExpeneses);

        void GenerateAdditionalExpensesForSalesReturn(List<TordeniaBOMBODocumentLinesRow> documentLines, List<TordeniaBOMBODocumentAdditionalExpensesRow> documentExpenses, List<TordeniaBOMBODocumentLinesAdditionalExpensesRow> documentLineExpeneses);

        void GenerateAdditionalExpensesForSalesInvoice(List<TordeniaBOMBODocumentLinesRow> documentLines, List<TordeniaBOMBODocumentAdditionalExpensesRow> documentExpenses, List<TordeniaBOMBODocumentLinesAdditionalExpensesRow> documentLineExpeneses);

        void GenerateAdditionalExpensesForPurchaseDelivery(List<TordeniaBOMBODocumentLinesRow> documentLines, List<TordeniaBOMBODocumentAdditionalExpensesRow> documentExpenses, List<TordeniaBOMBODocumentLinesAdditionalExpensesRow> documentLineExpeneses);
    }
}
