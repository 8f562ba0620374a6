using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.WinGui;
using System.Text;
using System.Data;
using System.Text.RegularExpressions;

namespace Fensanix.Foundation.SlimScreen.WinGui.Providers
{
    using Customization = Fensanix.Foundation.Data.Sbo.DataObjects.Customization;
    /// <summary>
    /// Provider for the customization of Warehouse
    /// </summary>
    public class CustomizationProvider
    {
        /// <summary>
        /// Log for the current class.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Load event name.
        /// </summary>
        public static readonly string LoadEvent = "Load";
        /// <summary>
        /// Validation on next event name.
        /// </summary>
        public static readonly string ValidationOnNextEvent = "ValidationOnNext";
        /// <summary>
        /// ListData load event name.
        /// </summary>
        public static readonly string ListDataLoadEvent = "ListDataLoad";
        /// <summary>
        /// Saved delegates of the controls while the customization mode is on.
        /// </summary>
        private TordeniaDictionary<Control, TordeniaDictionary<object, Delegate>> m_savedControlDelegates;
        /// <summary>
        /// True if the customization mode is on.
        /// </summary>
        private bool m_customizeModeIsOn;
        /// <summary>
        /// Property info of the events of control objects.
        /// </summary>
        private static readonly PropertyInfo m_eventPropertyInfo = typeof(Control).GetProperty("Events", BindingFlags.NonPublic | BindingFlags.Instance);
        /// <summary>
        /// Events of the control objects.
        /// </summary>
        private static readonly EventInfo[] m_controlEventInfos = typeof(Control).GetEvents(BindingFlags.Static | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.IgnoreCase);
        /// <summary>
        /// Cached keys of the events of the control objects.
        /// </summary>
        private static readonly TordeniaDictionary<string, object> m_eventKeys = new TordeniaDictionary<string, object>();
        /// <summary>
        /// Cached field infos of the events of the control objects.
        /// </summary>
        private static readonly TordeniaDictionary<string, FieldInfo> m_fieldInfoForEventName = new TordeniaDictionary<string, FieldInfo>();
        /// <summary>
        /// List of parameters of customization for all rows in data set. Used for barcode parsing.
        /// </summary>
        private static List<TordeniaDictionary<string, string>> s_customizationParameters = new List<TordeniaDictionary<string, string>>();
        /// <summary>
        /// Property info of the events of control objects.
        /// </summary>
        private static PropertyInfo EventPropertyInfo
        {
            get
            {
                return m_eventPropertyInfo;
            }
        }
        /// <summary>
        /// Events of the control objects.
        /// </summary>
        private static EventInfo[] ControlEventInfos
        {
            get
            {
                return m_controlEventInfos;
            }
        }
        /// <summary>
        /// Saved events of the control objects.
        /// </summary>
        private static TordeniaDictionary<string, object> EventKeys
        {
            get
            {
                return m_eventKeys;
            }
        }
        /// <summary>
        /// Field info of the events of the control objects.
        /// </summary>
        private static TordeniaDictionary<string, FieldInfo> FieldInfoForEventName
        {
            get
            {
                return m_fieldInfoForEventName;
            }
        }
        /// <summary>
        /// The action used for running user queries.
        /// </summary>
        public static Func<string, DataSet> RunUserQueryAction { get; set; }
        /// <summary>
        /// Constructor.
        /// </summary>
        static CustomizationProvider()
        {
            CacheFieldInfosAndKeysForEventNames();
        }
        /// <summary>
        /// Goes through the event infos and caches the associating field infos and keys if they exist.
        /// </summary>
        private static void CacheFieldInfosAndKeysForEventNames()
        {
            foreach (EventInfo eventInfo in ControlEventInfos)
            {
                if (!m_fieldInfoForEventName.ContainsKey(eventInfo.Name))
                {
                    FieldInfo fieldInfo;
                    object key;
                    //Strip "Changed" from event name:
                    string trimmedEventsName = "Event" + eventInfo.Name;
                    trimmedEventsName = trimmedEventsName.Replace("Changed", "");
                    fieldInfo = typeof(Control).GetField(trimmedEventsName, BindingFlags.NonPublic | BindingFlags.Static);
                    if (fieldInfo == null)
                    {
                        fieldInfo = typeof(Control).GetField(trimmedEventsName + "Changed", BindingFlags.NonPublic | BindingFlags.Static);
                    }
                    if (fieldInfo != null)
                    {
                        m_fieldInfoForEventName.Add(eventInfo.Name, fieldInfo);
                        key = fieldInfo.GetValue(null);
                        EventKeys.Add(fieldInfo.Name, key);
                    }
                }
            }
        }
        /// <summary>
        /// Returns the value of the customizationMode.
        /// </summary>
        /// <returns>True if the customizationMode is on, else false.</returns>
        public bool GetCustomizeModeIsOn()
        {
            return m_customizeModeIsOn;
        }
        /// <summary>
        /// Sets the customizeMode to requested value.
        /// </summary>
        /// <param name="value">The value, which the customizationMode should be set to (true value means it is On).</param>
        /// <param name="baseControl">The control to set the events for.</param>
        /// <param name="onClick">The function to run when a click is registered.</param>
        public void SetCustomizeModeIsOn(bool value, Control baseControl, Action<object, EventArgs> onClick)
        {
            m_customizeModeIsOn = value;
            if (m_customizeModeIsOn)
                PrepareCustomizationEvents(baseControl, onClick); //Customization mode turned on
            else
                RestoreOriginalEvents(baseControl); //Customization mode turned off
        }
        /// <summary>
        /// Restores the original delegates of all controls, which were saved earlier.
        /// </summary>
        /// <param name="baseControl">The control from which to get all the children.</param>
        public void RestoreOriginalEvents(Control baseControl)
        {
            if (m_savedControlDelegates != null)
            {
                foreach (Control ctr in GetAllControls(baseControl))
                {
                    TransparentPictureBox tmpPB = ctr as TransparentPictureBox;
                    if (tmpPB == null || tmpPB.Customizable)
                        RestoreDelegates(ctr);
                }
            }
            m_savedControlDelegates = null;
        }
        /// <summary>
        /// Prepares events for the customization.
        /// Saves delegates and removes them.
        /// </summary>
        /// <param name="baseControl">The control from which to get all the children.</param>
        /// <param name="onClick">The function to run when a click is registered.</param>
        public void PrepareCustomizationEvents(Control baseControl, Action<object, EventArgs> onClick)
        {
            m_savedControlDelegates = new TordeniaDictionary<Control, TordeniaDictionary<object, Delegate>>();
            foreach (Control ctr in GetAllControls(baseControl))
            {
                TransparentPictureBox tmpPB = ctr as TransparentPictureBox;
                if (tmpPB == null || tmpPB.Customizable)
                    PrepareCustomizationHandlers(ctr, onClick);
            }
        }
        /// <summary>
        /// Gets all the controls recursively in a collection.
        /// </summary>
        /// <param name="control">The control to search in.</param>
        /// <returns>Collection of all sub controls.</returns>
        public IEnumerable<Control> GetAllControls(Control control)
        {
            var controls = control.Controls.Cast<Control>();

            return controls
                .SelectMany(ctrl => GetAllControls(ctrl))
                .Concat(controls);
        }
        /// <summary>
        /// Goes through all the control events, saves the delegates and adds the event to trigger onClick.
        /// For some reason, you can not remove any delegate, except the last one.
        /// </summary>
        /// <param name="controlObject">The control object to search and prepare events. Should not be null.</param>
        /// <param name="onClick">The function to run when a click is registered.</param>
        private void PrepareCustomizationHandlers(Control controlObject, Action<object, EventArgs> onClick)
        {
            foreach (EventInfo eventInfo in ControlEventInfos)
            {
                FieldInfo fieldInfo;
                object key;
                //Mechanism for blocking events for customization is restricted to events for which there are cached key and field info
                if (FieldInfoForEventName.TryGetValue(eventInfo.Name, out fieldInfo)
                    && EventKeys.TryGetValue(fieldInfo.Name, out key))
                {
                    EventHandlerList events = (EventHandlerList)EventPropertyInfo.GetValue(controlObject, null);
                    Delegate theDel = events[key];
                    if (theDel != null)
                    {
                        TordeniaDictionary<object, Delegate> savedDelegates;
                        if (!m_savedControlDelegates.TryGetValue(controlObject, out savedDelegates))
                        {
                            savedDelegates = new TordeniaDictionary<object, Delegate>();
                            m_savedControlDelegates.Add(controlObject, savedDelegates);
                        }
                        savedDelegates.Add(key, theDel);
                        events.RemoveHandler(key, theDel);
                    }
                }
            }
            controlObject.Click += onClick.Invoke;
        }
        /// <summary>
        /// Goes through all the control events and restores the delegates, which were earlier saved.
        /// </summary>
        /// <param name="controlObject">The control object to search and restore events. Should not be null.</param>
        private void RestoreDelegates(Control controlObject)
        {
            foreach (EventInfo eventInfo in ControlEventInfos)
            {
                FieldInfo fieldInfo;
                object key;
                //Mechanism for blocking events for customization is restricted to events for which there are cached key and field info
                if (FieldInfoForEventName.TryGetValue(eventInfo.Name, out fieldInfo) && EventKeys.TryGetValue(fieldInfo.Name, out key))
                {
                    EventHandlerList events = (EventHandlerList)EventPropertyInfo.GetValue(controlObject, null);
                    Delegate theDel = events[key];
                    if (theDel != null)
                        events.RemoveHandler(key, theDel);
                    TordeniaDictionary<object, Delegate> savedDelegates;
                    Delegate savedDelegate;
                    if (m_savedControlDelegates.TryGetValue(controlObject, out savedDelegates) && savedDelegates.TryGetValue(key, out savedDelegate))
                        events.AddHandler(key, savedDelegate);
                }
            }
            m_savedControlDelegates.Remove(controlObject);
        }
        /// <summary>
        /// Returns the visibility of the control based on the StartUpValues.
        /// </summary>
        /// <param name="workflowId">The id of the workflow.</param>
        /// <param name="screenId">The id of the screen.</param>
        /// <param name="customControlId">The id of the control.</param>
        /// <param name="userGroupId">The id of the user group.</param>
        /// /// <param name="userId">The id of the user.</param>
        /// <returns>True if the control is visible else False.</returns>
        public bool GetVisibility(string workflowId, string screenId, string customControlId, int? userGroupId, int? userId)
        {
            return !StartUpValues.GetStartUpValuesForClient().Customizations.Any(x =>
                    x.WorkflowId == workflowId
                    && x.ScreenId == screenId
                    && x.CustomizationItems.Any(y => y.UserGroupId == userGroupId && y.UserId == userId && !y.Visible && !y.UserQueryId.HasValue)
                    && x.ControlId == customControlId
                );
        }
        /// <summary>
        /// Returns tru eif the control is the default button based on the StartUpValues.
        /// </summary>
        /// <param name="workflowId">The id of the workflow.</param>
        /// <param name="screenId">The id of the screen.</param>
        /// <param name="customControlId">The id of the control.</param>
        /// <param name="userGroupId">The id of the user group.</param>
        /// <param name="userId">The id of the user.</param>
        /// <returns>True if the control is the default button for the current user, else false.</returns>
        public bool GetIsDefaultButton(string workflowId, string screenId, string customControlId, int? userGroupId, int? userId)
        {
            return StartUpValues.GetStartUpValuesForClient().Customizations.Any(
                    x => x.WorkflowId == workflowId
                    && x.ScreenId == screenId
                    && x.CustomizationItems.Any(y => y.UserGroupId == userGroupId && y.UserId == userId && y.DefaultButtonId == customControlId && !y.UserQueryId.HasValue)
                    && x.ControlId == null);
        }
        /// <summary>
        /// Returns the time out of the default button.
        /// </summary>
        /// <param name="workflowId">The id of the workflow.</param>
        /// <param name="screenId">The id of the screen.</param>
        /// <param name="customControlId">The id of the control.</param>
        /// <param name="userGroupId">The id of the user group.</param>
        /// <param name="userId">The id of the user.</param>
        /// <returns>Time out, if not found, null</returns>
        public int? GetTimeOut(string workflowId, string screenId, string customControlId, int? userGroupId, int? userId)
        {
            var customization = StartUpValues.GetStartUpValuesForClient().Customizations?.Find(x => x.WorkflowId == workflowId && x.ScreenId == screenId && x.ControlId == null);
            return customization?.CustomizationItems?.Where(y => y.UserGroupId == userGroupId && y.UserId == userId && y.DefaultButtonId == customControlId && !y.UserQueryId.HasValue).Select(x => x.Timeout).FirstOrDefault();
        }
        /// <summary>
        /// Returns the user query for the workflow screen if exists, else null.
        /// </summary>
        /// <param name="workflowId">The id of the workflow.</param>
        /// <param name="screenId">The id of the screen.</param>
        /// <param name="userGroupId">The id of the user group.</param>
        /// <param name="userId">The id of the user.</param>
        /// <param name="eventType">Used to determine which event should be used to retrieve the user query.</param>
        /// <returns>User query item if exist, else null.</returns>
        public static string GetUserQuery(string workflowId, string screenId, int? userGroupId, int? userId, string eventType)
        {
            var customization = StartUpValues.GetStartUpValuesForClient().Customizations?.Find(x => x.WorkflowId == workflowId && x.ScreenId == screenId && x.ControlId == null);
            return customization?.CustomizationItems?.Where(y => y.UserGroupId == userGroupId && y.UserId == userId && y.DefaultButtonId == null && y.UserQueryId.HasValue && y.UserQueryEventType == eventType).Select(x => x.UserQuery).FirstOrDefault();
        }
        /// <summary>
        /// Returns the user query name for the workflow screen.
        /// </summary>
        /// <param name="workflowId">The id of the workflow.</param>
        /// <param name="screenId">The id of the screen.</param>
        /// <param name="userGroupId">The id of the user group.</param>
        /// <param name="userId">The id of the user.</param>
        /// <param name="eventType">Used to determine which event should be used to retrieve the user query.</param>
        /// <returns>User query name for the workflow screen.</returns>
        public string GetUserQueryName(string workflowId, string screenId, int? userGroupId, int? userId, string eventType)
        {
            var customization = StartUpValues.GetStartUpValuesForClient().Customizations?.Find(x => x.WorkflowId == workflowId && x.ScreenId == screenId && x.ControlId == null);
            return customization?.CustomizationItems?.Where(y => y.UserGroupId == userGroupId && y.UserId == userId && y.DefaultButtonId == null && y.UserQueryId.HasValue && y.UserQueryEventType == eventType).Select(x => x.UserQueryName).FirstOrDefault();
        }
        /// <summary>
        /// Changes/add the visibility of the current control.
        /// </summary>
        /// <param name="workflowId">The id of the workflow.</param>
        /// <param name="screenId">The id of the screen.</param>
        /// <param name="customControlId">The id of the control.</param>
        /// <param name="userGroupId">The id of the user group.</param>
        /// <param name="userId">The id of the user.</param>
        /// <param name="isVisible">If true, the control visibility is changed to visible else to not visible.</param>
        public void ChangeVisibility(string workflowId, string screenId, string customControlId, int? userGroupId, int? userId, bool isVisible)
        {
            Customization tmpCustomization = StartUpValues.GetStartUpValuesForClient().Customizations.Find(x => x.WorkflowId == workflowId && x.ScreenId == screenId && x.ControlId == customControlId);

            if (tmpCustomization == null)
            {
                tmpCustomization = new Customization
                {
                    WorkflowId = workflowId,
                    ScreenId = screenId,
                    ControlId = customControlId
                };
                tmpCustomization.SetState(CustomizationState.Inserted);
                StartUpValues.GetStartUpValuesForClient().Customizations.Add(tmpCustomization);
            }

            CustomizationItem cI = tmpCustomization.CustomizationItems.Find(y => y.UserGroupId == userGroupId && y.UserId == userId);
            if (cI == null)
            {
                cI = new CustomizationItem
                {
                    Visible = isVisible,
                    UserGroupId = userGroupId,
                    UserId = userId
                };
                cI.SetState(CustomizationState.Inserted);
                tmpCustomization.AddCustomizationItem(cI);
            }
            else
            {
                cI.Visible = isVisible;
                cI.Active = true;
                tmpCustomization.UpdateCustomizationItem(cI);
            }
        }
        /// <summary>
        /// Returns the default button to run based on the workflow.
        /// </summary>
        /// <param name="workflowId">The id of the workflow.</param>
        /// <param name="screenId">The id of the screen.</param>
        /// <returns>The default button with the timeout 0.</returns>
        public static string GetDefaultButtonWithTimeZero(string workflowId, string screenId)
        {
            string defaultButtonId = null;

            Customization tmpCustomization = StartUpValues.GetStartUpValuesForClient().Customizations?.Find(x => x.WorkflowId == workflowId && x.ScreenId == screenId && x.ControlId == null);

            if (tmpCustomization != null)
            {
                var tmpCI = tmpCustomization.CustomizationItemForCurrentUser;
                if (!string.IsNullOrEmpty(tmpCI.DefaultButtonId) && (tmpCI.Timeout == 0 || tmpCI.Timeout == null))
                {
                    defaultButtonId = tmpCI.DefaultButtonId;
                }
            }
            return defaultButtonId;
        }
        /// <summary>
        /// Returns the default button to run based on the workflow.
        /// </summary>
        /// <param name="workflowId">The id of the workflow.</param>
        /// <param name="screenId">The id of the screen.</param>
        /// <param name="defaultButtonID">Default button id out parameter.</param>
        /// <param name="timeout">Timeout out paramter.</param>
        /// <returns></returns>
        public static bool TryGetDefaultButtonWithNonZeroTime(string workflowId, string screenId, out string defaultButtonID, out int timeout)
        {
            defaultButtonID = null;
            timeout = 0;

            Customization tmpCustomization = StartUpValues.GetStartUpValuesForClient().Customizations?.Find(x => x.WorkflowId == workflowId && x.ScreenId == screenId && x.ControlId == null);

            var currentUserCustomization = tmpCustomization?.CustomizationItemForCurrentUser;
            if (currentUserCustomization != null && !string.IsNullOrEmpty(currentUserCustomization.DefaultButtonId) && currentUserCustomization.Timeout != null && currentUserCustomization.Timeout > 0)
            {
                defaultButtonID = currentUserCustomization.DefaultButtonId;
                timeout = currentUserCustomization.Timeout.Value;

                return true;
            }

            return false;
        }
        /// <summary>
        /// Changes/add the customization for the default button using the current userGroupId and userId.
        /// </summary>
        /// <param name="workflowId">The id of the workflow.</param>
        /// <param name="screenId">The id of the screen.</param>
        /// <param name="defaultButtonID"> The id of the default button.</param>
        /// <param name="userGroupId">The id of the user group.</param>
        /// <param name="userId">The id of the user.</param>
        /// <param name="isDefaultButton">If true the default button id will be set to the control, else it will be reset.</param>
        /// <param name="timeOut">The new time out.</param>
        public void ChangeDefaultButton(string workflowId, string screenId, string defaultButtonID, int? userGroupId, int? userId, bool isDefaultButton, int timeOut)
        {
            Customization customization = StartUpValues.GetStartUpValuesForClient().Customizations.Find(x => x.WorkflowId == workflowId && x.ScreenId == screenId && x.ControlId == null);

            if (customization == null)
            {
                customization = new Customization
                {
                    WorkflowId = workflowId,
                    ScreenId = screenId,
                    ControlId = null
                };
                customization.SetState(CustomizationState.Inserted);
                StartUpValues.GetStartUpValuesForClient().Customizations.Add(customization);
            }

            CustomizationItem customizationItem = customization.CustomizationItems.Find(y => y.UserGroupId == userGroupId && y.UserId == userId);
            if (customizationItem == null)
            {
                if (isDefaultButton)
                {
                    customizationItem = new CustomizationItem
                    {
                        DefaultButtonId = defaultButtonID,
                        Timeout = timeOut,
                        UserGroupId = userGroupId,
                        UserId = userId
                    };
                    customizationItem.SetState(CustomizationState.Inserted);
                    customization.AddCustomizationItem(customizationItem);
                }
            }
            else
            {
                if (isDefaultButton)
                {
                    customizationItem.DefaultButtonId = defaultButtonID;
                    customizationItem.Timeout = timeOut;
                }
                else
                {
                    customizationItem.DefaultButtonId = null;
                    customizationItem.Timeout = null;
                }
                customizationItem.Active = true;
                customization.UpdateCustomizationItem(customizationItem);
            }
        }
        /// <summary>
        /// Changes/add the customization for the user query using the current userGroupId and userId.
        /// </summary>
        /// <param name="workflowId">The id of the workflow.</param>
        /// <param name="screenId">The id of the screen.</param>
        /// <param name="userGroupId">The id of the user group.</param>
        /// <param name="userId">The id of the user.</param>
        /// <param name="userQueryName">The name of the user query.</param>
        /// <param name="customizationData">Customization data to optionally include in descriptive (comment) format in the user query table.</param>
        /// <param name="userQueryEventType">Used to determine which event should be used to retrieve the user query.</param>
        public void ChangeUserQuery(string workflowId, string screenId, int? userGroupId, int? userId, string userQueryName, TordeniaDictionary<string, string> customizationData, string userQueryEventType)
        {
            Customization customization = StartUpValues.GetStartUpValuesForClient().Customizations.Find(x => x.WorkflowId == workflowId && x.ScreenId == screenId && x.ControlId == null);

            if (customization == null)
            {
                customization = new Customization
                {
                    WorkflowId = workflowId,
                    ScreenId = screenId
                };
                customization.SetState(CustomizationState.Inserted);
                StartUpValues.GetStartUpValuesForClient().Customizations.Add(customization);
            }

            CustomizationItem customizationItem = customization.CustomizationItems.Find(y =>
                y.UserGroupId == userGroupId
                && y.UserId == userId
                && y.UserQueryEventType == userQueryEventType);

            if (customizationItem == null)
            {
                if (string.IsNullOrWhiteSpace(userQueryName))
                    return;

                customizationItem = new CustomizationItem
                {
                    Visible = true,
                    UserQueryEventType = userQueryEventType,
                    UserQueryName = userQueryName,
                    UserGroupId = userGroupId,
                    UserId = userId
                };
                customizationItem.UserQuery = GenerateSQLFromCustomizationData(customizationData);
                customizationItem.SetState(CustomizationState.Inserted);
                customization.AddCustomizationItem(customizationItem);
            }
            else
            {
                customizationItem.UserQueryName = userQueryName;
                if (string.IsNullOrEmpty(userQueryName))
                    customization.DeleteCustomizationItem(customizationItem);
                else
                    customization.UpdateCustomizationItem(customizationItem);
            }
        }

        /// <summary>
        /// Resets the user query to it's original value for a given event type and without saving the change.
        /// </summary>
        /// <param name="workflowId">The id of the workflow.</param>
        /// <param name="screenId">The id of the screen.</param>
        /// <param name="userGroupId">The id of the user group.</param>
        /// <param name="userId">The id of the user.</param>
        /// <param name="userQueryEventType">Used to determine which event should be used to retrieve the user query.</param>
        public void ResetUserQuery(string workflowId, string screenId, int? userGroupId, int? userId, string userQueryEventType)
        {
            Customization customization = StartUpValues.GetStartUpValuesForClient().Customizations.Find(x => x.WorkflowId == workflowId && x.ScreenId == screenId && x.ControlId == null);

            if (customization == null)
            {
                return;
            }

            CustomizationItem customizationItem = customization.CustomizationItems.Find(y =>
                y.UserGroupId == userGroupId
                && y.UserId == userId
                && y.UserQueryEventType == userQueryEventType);

            if (customizationItem == null)
            {
                return;
            }

            customizationItem.UserQueryName = customizationItem.OriginalUserQueryName;
        }

        /// <summary>
        /// Generates a user query from the customization data.
        /// </summary>
        /// <param name="customizationData">The customization data.</param>
        /// <returns>A user query, which may contain descriptive data in sql comments.</returns>
        private string GenerateSQLFromCustomizationData(TordeniaDictionary<string, string> customizationData)
        {
            StringBuilder sb = new StringBuilder();

            foreach (var kvp in customizationData)
            {
                sb.Append(" -- $[" + kvp.Key + "]=" + kvp.Value?.Replace('\r', ' ').Replace('\n', ' ')).Append("\n");
            }

            return sb.ToString();
        }

        /// <summary>
        /// Runs the saved user query of the workflow screen and returns the first row of its result.
        /// </summary>
        /// <returns>List of key value pairs, or null if there is no user query.</returns>
        public static TordeniaDictionary<string, string> GetCustomizationResult(string workflowId, string screenId, string eventType, TordeniaDictionary<string, string> valuesForCustomization)
        {
            string userQuery = GetUserQuery(workflowId, screenId, eventType);
            if (userQuery == null)
            {
                return null;
            }

            TordeniaDictionary<string, string> result = new TordeniaDictionary<string, string>();

            if (userQuery != null)
            {
                if (valuesForCustomization != null)
                {
                    foreach (KeyValuePair<string, string> kvp in valuesForCustomization)
                    {
                        userQuery = userQuery.Replace("$[" + kvp.Key + "]", kvp.Value?.Replace('\n', ' ').Replace("'", "''").Replace('\r', ' '));
                    }
                }

                userQuery = Regex.Replace(userQuery, @"\$\[.*?\]", string.Empty);

                DataSet ds = RunUserQueryAction.Invoke(userQuery);

                if (DataSetHelper.GetNumberOfRows(ds) > 0)
                {
                    for (int i = 0; i < ds.Tables[0].Columns.Count; i++)
                    {
                        result.Add(ds.Tables[0].Columns[i].ColumnName, ds.Tables[0].Rows[0][i].ToString());
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the user query for the workflow screen if exists, else null.
        /// </summary>
        /// <param name="workflowId">The id of the workflow.</param>
        /// <param name="screenId">The id of the screen.</param>
        /// <param name="eventType">The event type.</param>
        /// <returns>User query for the workflow and the current user if exists, else null.</returns>
        private static string GetUserQuery(string workflowId, string screenId, string eventType)
        {
            return StartUpValues.GetStartUpValuesForClient().Customizations?.Find(x => x.WorkflowId == workflowId && x.ScreenId == screenId && x.ControlId == null)?.CustomizationUserQueryItemForCurrentUser(eventType)?.UserQuery;
        }
        /// <summary>
        /// Sets the parameters for SlimWGRefToRefRow defined in the screens
        /// - removes parameters which are not always set into the container.
        /// </summary>
        /// <param name="customizationValues">The values set to the barcodeContainer during the SetCustomizationValues</param>
        /// <param name="singleParameters">The parameters, which are defined in the SlimWGRefToRefRow.</param>
        internal static void SetCustomizationParameters(TordeniaDictionary<string, string> customizationValues, List<string> singleParameters)
        {
            if (s_customizationParameters.Count > 0)
                RemoveNotNeededValues(s_customizationParameters[0], singleParameters);//Remove values assigned to previous parameters
            s_customizationParameters.Insert(0, customizationValues);

            if (s_customizationParameters.Count > 3)
                s_customizationParameters.RemoveAt(s_customizationParameters.Count - 1);
        }
        /// <summary>
        /// Removes all parameters which are not defined in the screen - this is for example parameter Collected, Printed, etc.
        /// </summary>
        /// <param name="parameters">The parameters, which are to be filtered.</param>
        /// <param name="singleParameters">The parameters, which should stay unchanged.</param>
        private static void RemoveNotNeededValues(TordeniaDictionary<string, string> parameters, List<string> singleParameters)
        {
            foreach (string key in parameters.Keys.Where(key => singleParameters.Contains(key)).ToList())
            {
                parameters.Remove(key);
            }
        }
        internal static TordeniaDictionary<string, string> GetCustomizationParameters()
        {
            if (s_customizationParameters.Count == 0)
                return new TordeniaDictionary<string, string>();
            TordeniaDictionary<string, string> result = s_customizationParameters[0];

            TordeniaDictionary<string, string> scannedValues = BarcodeContainer.LastBarcodeContainer?.GetBarcodeValues();
            if (scannedValues != null)
            {
                result = new TordeniaDictionary<string, string>(result.Where(e => !scannedValues.ContainsKey(e.Key)).Concat(scannedValues).ToDictionary(e => e.Key, e => e.Value));
            }


            for (int i = 1; i < s_customizationParameters.Count; i++)
            {
                TordeniaDictionary<string, string> previousScreens = new TordeniaDictionary<string, string>(s_customizationParameters[i].ToDictionary(e => $"Prev{i}.{e.Key}", e => e.Value));
                result = new TordeniaDictionary<string, string>(result.Union(previousScreens).ToDictionary(e => e.Key, e => e.Value));
            }

            result["LoggedInUser"] = StartUpValues.GetStartUpValuesForClient().LoggedInUser;

            return result;
        }
        /// <summary>
        /// Method to update previous query - this is essential for performance to keep the last screen in collection.
        /// </summary>
        /// <param name="customizationValues">The new values which override the original.</param>
        /// <param name="singleParameters">Parameters, which should be removed as they are part of the screen</param>
        internal static void UpdatePreviousScreenParameters(TordeniaDictionary<string, string> customizationValues, List<string> singleParameters)
        {
            if (s_customizationParameters.Count > 1)
            {
                RemoveNotNeededValues(customizationValues, singleParameters);
                foreach (KeyValuePair<string, string> pair in customizationValues)
                {
                    s_customizationParameters[1][pair.Key] = pair.Value;
                }
            }
        }
        /// <summary>
        /// Updates the first item of the collection used for user query execution.
        /// </summary>
        /// <param name="customizationValues">Values which should override the original.</param>
        internal static void UpdateCustomizationParameters(TordeniaDictionary<string, string> customizationValues)
        {
            if (s_customizationParameters.Count > 0)
            {
                foreach (KeyValuePair<string, string> pair in customizationValues)
                {
                    s_customizationParameters[0][pair.Key] = pair.Value;
                }
            }
        }
        /// <summary>
        /// Collects customization values - for the ListData in InventoryOperation screen and general values.
        /// </summary>
        /// <param name="baseScreen">Base screen to extract list row and general customization values.</param>
        /// <returns>Collection of customization values.</returns>
        internal static TordeniaDictionary<string, string> CollectCustomizationValues(BaseScreen baseScreen, DataSet dataSetToCustomize)
        {
            TordeniaDictionary<string, string> customizationValues = baseScreen.GetCustomizationValues();
            List<string> singleParameters = baseScreen.GetSingleCustomizationValues();

            if (dataSetToCustomize != null)
            {
                List<string> columnNames = dataSetToCustomize.Tables[0].Columns.Cast<DataColumn>().Select(x => x.ColumnName).ToList();
                string columns = string.Join(", ", columnNames);
                customizationValues.Add("ListColumns", columns);
            }

            return customizationValues;
        }
        /// <summary>
        /// Fills in extracted customLabels and singleParameters based on the current baseScreen.
        /// </summary>
        /// <param name="baseScreen">From this screen are labels and singleParameters extracted</param>
        /// <param name="customizationValues">Container into which are labels extracted that are to be used in SQL queries.</param>
        /// <param name="singleParameters">Single parameters, which are to be used in customization where clause.</param>
        internal static void ExtractCustomizationValues(BaseScreen baseScreen, DataSet dataSetToCustomize, out TordeniaDictionary<string, string> customizationValues, out List<string> singleParameters)
        {
            customizationValues = baseScreen.GetCustomizationValues();
            singleParameters = baseScreen.GetSingleCustomizationValues();

            if (dataSetToCustomize != null)
            {
                List<string> columnNames = dataSetToCustomize.Tables[0].Columns.Cast<DataColumn>().Select(x => x.ColumnName).ToList();
                string columns = string.Join(", ", columnNames);
                customizationValues.Add("ListColumns", columns);
            }
        }

        internal static void UpdatePreviousScreenParameters(Control screen, TordeniaDictionary<string, string> customizationValues, List<string> singleParameters)
        {
            if (screen != null)
            {
                BaseScreen baseScreen = screen as BaseScreen;
                if (baseScreen != null)
                {
                    customizationValues = baseScreen.GetCustomizationValues();
                    UpdatePreviousScreenParameters(customizationValues, singleParameters);
                }
            }
        }
    }
}
