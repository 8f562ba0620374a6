using System.Data;

namespace Fensanix.Foundation.SlimScreen.Interfaces.TimeRegistration
{
    /// <summary>
    /// Screen for overview of user registrations
    /// Created on: 31.05.2016
    /// </summary>
    [Screen]
    public interface ITimeRegistrationOverviewScreen : IBaseScreen
    {
        /// <summary>
        /// Time registrations listed for the selected target object.
        /// </summary>
        [ScreenInitialization]
        DataSet DSTimeRegistration { set; }
        
        /// <summary>
        /// Information target object type (e.g. Route, Sales order, Production order...).
        /// </summary>
        [ScreenInitialization]
        string ObjectType { set; }

        /// <summary>
        /// Resource key of the screen title.
        /// </summary>
        [ScreenInitialization]
        string TitleKey { set; }

        /// <summary>
        /// Document key of the selected information target object (e.g. sales order, production order...).
        /// </summary>
        [ScreenInitialization]
        int DocEntry { set; }

        /// <summary>
        /// Document number of the selected information target object (e.g. sales order, production order...).
        /// </summary>
        [ScreenInitialization]
        int DocNum { set; }

        /// <summary>
        /// Line number of the selected information target object (e.g. sales order, production order...).
        /// </summary>
        [ScreenInitialization]
        int? LineNum { set; }

        /// <summary>
        /// Key of the message shown when the screen opens.
        /// </summary>
        [ScreenInitialization]
        string InitialErrorKey { set; }

        /// <summary>
        /// Reply channel for the events of the screen.
        /// </summary>
        [ScreenReplyInterface]
        ITimeRegistrationOverviewScreenReply ReplyChannel { set; }

    }

    /// <summary>
    /// Interface for the TimeRegistrationBaseOverview screen to connect it to the Core.
    /// Created on: 2016.05.31.
    /// </summary>
    public interface ITimeRegistrationOverviewScreenReply
    {
        /// <summary>
        /// The docEntry here is the key of a registration row, not of the target object in
        /// DocEntry.
        /// </summary>
        void DeleteRegistration(int docEntry);
        /// <summary>
        /// Asks the core to change the operators of the given registration.
        /// </summary>
        void AdjustOperators(int docEntry);
        /// <summary>
        /// Hours is a fractional count, so half an hour is 0.5.
        /// </summary>
        void AdjustHours(int docEntry, double hours);

        /// <summary>
        /// Asks the core to reload DSTimeRegistration, for example after a delete or an adjustment.
        /// </summary>
        void RefreshRequested();
        void BackRequested();
        /// <summary>
        /// Moves on from the overview without changing a registration.
        /// </summary>
        void ForwardRequested();
    }
}
