// Stand-in for the ERP client's UI API: the event data objects handed to the Application's
// event delegates (item, choose-from-list, menu, form data, right click, print, progress bar).
// Whoever raises an event fills one of these through its settable properties.

namespace SAPbouiCOM
{
    public interface IItemEvent
    {
        string FormUID { get; }

        string ItemUID { get; }

        string ColUID { get; }

        int Row { get; }

        BoEventTypes EventType { get; }

        bool BeforeAction { get; }
    }

    public interface IChooseFromListEvent : IItemEvent
    {
        string ChooseFromListUID { get; }

        DataTable SelectedObjects { get; }
    }

    /// <summary>An item event; a choose-from-list event is an item event with the list's uid and selection.</summary>
    public class ItemEvent : IChooseFromListEvent
    {
        public string FormUID { get; set; }

        public string FormTypeEx { get; set; }

        public int FormType => int.TryParse(FormTypeEx, out int type) ? type : 0;

        public int FormTypeCount { get; set; }

        public int FormMode { get; set; }

        public string ItemUID { get; set; }

        public string ColUID { get; set; }

        public int Row { get; set; }

        public BoEventTypes EventType { get; set; }

        public bool BeforeAction { get; set; }

        public bool ActionSuccess { get; set; }

        public bool InnerEvent { get; set; }

        public bool ItemChanged { get; set; }

        /// <summary>Key code of the key pressed (key events).</summary>
        public int CharPressed { get; set; }

        public int Modifiers { get; set; }

        public string ChooseFromListUID { get; set; }

        public DataTable SelectedObjects { get; set; }
    }

    /// <summary>Item event data in the form some handlers receive it.</summary>
    public class SBOItemEventArg : ItemEvent
    {
    }

    public class MenuEvent
    {
        public string MenuUID { get; set; }

        public bool BeforeAction { get; set; }

        public bool InnerEvent { get; set; }
    }

    public class BusinessObjectInfo
    {
        public string FormUID { get; set; }

        public string FormTypeEx { get; set; }

        public BoEventTypes EventType { get; set; }

        public bool BeforeAction { get; set; }

        public bool ActionSuccess { get; set; }

        public string Type { get; set; }

        /// <summary>Key of the business object as XML.</summary>
        public string ObjectKey { get; set; }
    }

    public class ContextMenuInfo
    {
        public string FormUID { get; set; }

        public string ItemUID { get; set; }

        public string ColUID { get; set; }

        public int Row { get; set; }

        public BoEventTypes EventType { get; set; }

        public bool BeforeAction { get; set; }

        public bool ActionSuccess { get; set; }
    }

    public class PrintEventInfo
    {
        public string FormUID { get; set; }

        public string ItemUID { get; set; }

        public string ColUID { get; set; }

        public int Row { get; set; }

        public BoEventTypes EventType { get; set; }

        public BoPrintEventTypes PrintEventType { get; set; }

        public bool BeforeAction { get; set; }

        public bool ActionSuccess { get; set; }

        public bool DraftDoc { get; set; }

        public int NumberOfCopies { get; set; }

        public bool Printed { get; set; }

        public string ReportCode { get; set; }

        public string ReportTemplate { get; set; }

        public bool WithPrinterPreferences { get; set; }
    }

    public class ProgressBarEvent
    {
        public BoProgressBarEventTypes EventType { get; set; }

        public bool BeforeAction { get; set; }
    }
}
