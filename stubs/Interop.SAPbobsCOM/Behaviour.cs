// Stand-in for the ERP host's DI API: what business objects do beyond keeping their values (document
// numbering, closing and cancelling, the object type a document was created as, item properties).
using System;
using System.Collections.Generic;
using System.Globalization;

namespace SAPbobsCOM
{
    internal partial class DocumentsObject
    {
        /// <summary>The object type the document was created as (orders, invoices...).</summary>
        public BoObjectTypes DocObjectCode
        {
            get { return ObjectType; }
            set { ObjectType = value; }
        }

        public string DocObjectCodeEx
        {
            get { return ((int)ObjectType).ToString(CultureInfo.InvariantCulture); }
            set { ObjectType = (BoObjectTypes)int.Parse(value, CultureInfo.InvariantCulture); }
        }

        /// <summary>Numbers the document (DocNum follows DocEntry unless set) and its lines.</summary>
        protected override void OnAdding()
        {
            if (DocNum == 0)
            {
                // DocNum copies DocEntry when it is left at zero, whereas the DI API takes it from
                // the document's numbering series, so there the two numbers can differ.
                DocNum = DocEntry;
            }
            NumberAllLines("LineNum", DocEntry);
        }

        public int Close() => SetStatus(BoStatus.bost_Close, false);

        public int Cancel() => SetStatus(BoStatus.bost_Close, true);

        private int SetStatus(BoStatus status, bool cancelled)
        {
            var stored = Stored();
            if (stored == null)
            {
                return Company.SetError(-2028, "No matching records found.");
            }
            DocumentStatus = status;
            Values["Cancelled"] = cancelled ? BoYesNoEnum.tYES : BoYesNoEnum.tNO;
            return Update();
        }
    }

    internal partial class StockTransferObject
    {
        public BoObjectTypes DocObjectCode
        {
            get { return ObjectType; }
            set { ObjectType = value; }
        }

        protected override void OnAdding()
        {
            NumberAllLines("LineNum", DocEntry);
        }

        public int Close() => SetStatus(false);

        public int Cancel() => SetStatus(true);

        private int SetStatus(bool cancelled)
        {
            if (Stored() == null)
            {
                return Company.SetError(-2028, "No matching records found.");
            }
            DocumentStatus = BoStatus.bost_Close;
            Values["Cancelled"] = cancelled ? BoYesNoEnum.tYES : BoYesNoEnum.tNO;
            return Update();
        }
    }

    internal partial class ProductionOrdersObject
    {
        protected override void OnAdding()
        {
            if (DocumentNumber == 0)
            {
                // DocumentNumber copies AbsoluteEntry when it is left at zero, whereas the DI API
                // takes it from the numbering series.
                DocumentNumber = AbsoluteEntry;
            }
            var lines = (DiLines)Lines;
            NumberLines(lines, "LineNumber", AbsoluteEntry);
            for (int i = 0; i < lines.Count; i++)
            {
                lines.SetCurrentLine(i);
                lines.Values["DocumentAbsoluteEntry"] = AbsoluteEntry;
            }
        }
    }

    internal partial class ItemsObject
    {
        /// <summary>The item's properties 1 to 64, each yes or no.</summary>
        public BoYesNoEnum get_Properties(int Index)
        {
            object value;
            return Values.TryGetValue(PropertyName(Index), out value) ? (BoYesNoEnum)value : BoYesNoEnum.tNO;
        }

        public void set_Properties(int Index, BoYesNoEnum value)
        {
            Values[PropertyName(Index)] = value;
        }

        private static string PropertyName(int index)
        {
            if (index < 1 || index > 64)
            {
                throw new ArgumentOutOfRangeException(nameof(index), index, "Item properties are numbered 1 to 64.");
            }
            return "Properties" + index.ToString(CultureInfo.InvariantCulture);
        }
    }
}
