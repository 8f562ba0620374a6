using System;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    /// <summary>
    /// The result of a query: a cursor over its rows with access to the fields of the current row.
    /// </summary>
    public interface ISboRecordset : IDisposable
    {
        T GetTypedValue<T>(string fieldName);

        T GetTypedValue<T>(int index);

        object this[string fieldName] { get; set; }

        object this[int index] { get; }

        int RecordCount { get; }

        bool BoF { get; }

        bool EoF { get; }

        void MoveFirst();

        void MoveLast();

        void MoveNext();

        void MovePrevious();

        int FieldCount { get; }

        string GetFieldName(int index);

        /// <summary>
        /// The object the rows are read from.
        /// </summary>
        object InternalObject { get; set; }

        string OriginalQuery { get; set; }

        void RedoOriginalQuery();
    }
}
