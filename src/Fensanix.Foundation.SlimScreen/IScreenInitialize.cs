namespace Fensanix.Foundation.SlimScreen
{
    /// <summary>
    /// Passed to IScreenInitialize to tell a first display apart from an update; None is the
    /// default value.
    /// </summary>
    public enum ScreenInitializeReason
    {
        None,
        ShowNew,
        Update,
        /// <summary>
        /// The screen's language was changed; its texts are looked up again.
        /// </summary>
        LanguageChanged
    }

    public interface IScreenInitialize
    {
        /// <summary>
        /// Paired with ScreenInitEnd using the same reason; workflowId and screenId are optional
        /// and default to null.
        /// </summary>
        void ScreenInitBegin(ScreenInitializeReason reason, string workflowId = null, string screenId = null);
        void ScreenInitEnd(ScreenInitializeReason reason);
        void ScreenShown();
    }
}
