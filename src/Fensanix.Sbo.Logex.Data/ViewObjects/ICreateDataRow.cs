/*
 * Generic contract for building one row object of type DataRow from an SboRecordsetWrapper.
 */
using System.Data;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.ViewObjects;

namespace Fensanix.Sbo.Logex.Data.ViewObjects
{
    /// <summary>
    /// The type parameter is named DataRow, so within this interface it hides System.Data.DataRow
    /// from the using above. It must implement IGenericDataRow.
    /// </summary>
    public interface ICreateDataRow<DataRow> where DataRow : IGenericDataRow
    {
        DataRow CreateDataRow(SboRecordsetWrapper rsWrapper);
    }
}
