/*
 * Defines a weighing-task screen and its reply callbacks. It follows the shared pattern:
 * write-only properties tagged ScreenInitialization supply the document info, title, error key,
 * refresh interval, a DataSet of weight registrations and whether weighing has already started.
 * The ReplyChannel receives the user's actions: start or stop weighing, delete one or all
 * registrations, go back, or refresh.
 */
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions.DataObjects;
using System.Data;

namespace Fensanix.Foundation.SlimScreen.Interfaces
{
    [Screen]
    public interface IBatchWeighingTaskScreen : IBaseScreen
    {
        [ScreenReplyInterface]
        IBatchWeighingTaskScreenReply ReplyChannel { set; }

        [ScreenInitialization]
        DocumentObjectInfo DocInfo { set; }

        [ScreenInitialization]
        string TitleKey { set; }

        [ScreenInitialization]
        string InitialErrorKey { set; }

        [ScreenInitialization]
        int RefreshTimeInSeconds { set; }

        [ScreenInitialization]
        DataSet WeightRegistrationDS { set; }

        [ScreenInitialization]
        bool IsAlreadyStarted { set; }

    }

    public interface IBatchWeighingTaskScreenReply
    {
        void StartWeighing();

        void StopWeighing();

        void DeleteAllRegistrations();

        /// <summary>
        /// The int key picks out a single registration to delete, unlike DeleteAllRegistrations,
        /// which takes no argument.
        /// </summary>
        void DeleteRegistration(int internalKey);

        void BackRequested();

        void RefreshRequested();
    }
}
