/*
 * Holds the customization items for one workflow, screen and control, and picks which item applies
 * to the logged-in user, both for control customizations and for user queries of a given event
 * type. Both selectors use the same precedence: an active item for the user's own id wins at once,
 * then the first matching group item, then a general item, and finally an empty CustomizationItem
 * so callers never receive null. User id and group membership come from the client StartUpValues.
 * Add, update and delete calls record a change state for the whole customization, and that state
 * leaves Normal only once until it is reset.
 */
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.ViewObjects;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.GS1;
using System.Collections.Generic;

namespace Fensanix.Foundation.Data.Sbo.DataObjects
{
    public class Customization
    {
        //..Log
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Starts as an empty list, so both selectors and DeleteCustomizationItem can iterate
        /// without a null check.
        /// </summary>
        public List<CustomizationItem> CustomizationItems { get; set; } = new List<CustomizationItem>();

        public string WorkflowId { get; set; }

        public string ScreenId { get; set; }

        public string ControlId { get; set; }

        /// <summary>
        /// Considers only active items without a user query. For items [general G, group 5 holding
        /// the user, user 7 = logged-in user], the user 7 item is returned wherever it sits in the
        /// list; without it the group item is returned, and without that, G.
        /// </summary>
        public CustomizationItem CustomizationItemForCurrentUser
        {
            get
            {
                CustomizationItem generalItem = null;
                int count = 0;

                CustomizationItem groupCustomization = null;

                foreach (CustomizationItem item in CustomizationItems)
                {
                    if (item.UserQueryId == null && item.Active)
                    {
                        // An item with neither a group nor a user is general; a later general item
                        // overwrites an earlier one, so the last one in list order is kept.
                        if ((item.UserGroupId == null) && (item.UserId == null))
                        {
                            generalItem = item;
                            continue;
                        }

                        if (item.UserGroupId != null)
                        {
                            // The item counts only if its group id is a key in
                            // GroupUserAssociation and that group's id list contains the logged-in
                            // user id; an unknown group is skipped.
                            if (StartUpValues.GetStartUpValuesForClient().GroupUserAssociation.TryGetValue((int)item.UserGroupId, out var users) && users.Contains(StartUpValues.GetStartUpValuesForClient().LoggedInUserId))
                            {
                                // Only the first matching group item in list order is kept; later
                                // matches are counted so the warning can report how many groups
                                // compete.
                                if (count == 0)
                                {
                                    groupCustomization = item;
                                }
                                count++;
                            }
                        }
                        else
                        {
                            // A user-specific match returns at once, even if group or general
                            // items were found earlier in the loop.
                            if (item.UserId == StartUpValues.GetStartUpValuesForClient().LoggedInUserId)
                            {
                                //..We don't need to look for any other items, user specific customization's prevail
                                return item;
                            }
                        }
                    }
                }

                // Group items take precedence over the general item, and are checked only after
                // the whole list has been scanned for a user-specific item.
                if (count > 0)
                {
                    if (count > 1)
                    {
                        s_log.Warn($"The current user is a member of more than one user-group, and {count} of the user-groups have customizations to the same screen/control: {WorkflowId} {ScreenId} {ControlId}");
                    }

                    return groupCustomization;
                }

                //..We don't want to return a null object so new instance is created (of no customization) if general is also null
                return generalItem ?? new CustomizationItem();
            }
        }

        /// <summary>
        /// Same precedence as CustomizationItemForCurrentUser, but it looks only at active items
        /// that carry a user query id and whose event type equals userQueryEventType, so it never
        /// sees plain control customizations.
        /// </summary>
        public CustomizationItem CustomizationUserQueryItemForCurrentUser(string userQueryEventType)
        {
            CustomizationItem generalItem = null;
            int count = 0;

            CustomizationItem groupCustomization = null;

            foreach (CustomizationItem item in CustomizationItems)
            {
                if (item.UserQueryId != null && item.UserQueryEventType == userQueryEventType && item.Active)
                {
                    if ((item.UserGroupId == null) && (item.UserId == null))
                    {
                        generalItem = item;
                        continue;
                    }

                    if (item.UserGroupId != null)
                    {
                        if (StartUpValues.GetStartUpValuesForClient().GroupUserAssociation.TryGetValue((int)item.UserGroupId, out var users) && users.Contains(StartUpValues.GetStartUpValuesForClient().LoggedInUserId))
                        {
                            if (count == 0)
                            {
                                groupCustomization = item;
                            }
                            count++;
                        }
                    }
                    else
                    {
                        if (item.UserId == StartUpValues.GetStartUpValuesForClient().LoggedInUserId)
                        {
                            //..We don't need to look for any other items, user specific customization's prevail
                            return item;
                        }
                    }
                }
            }

            if (count > 0)
            {
                if (count > 1)
                {
                    // With several groups matching, the item from the first group in list order is
                    // still returned; this only logs the conflict.
                    s_log.Warn($"The current user is a member of more than one user-group, and {count} of the user-groups have user queries to the same screen/query type: {WorkflowId} {ScreenId} {userQueryEventType}");
                }

                return groupCustomization;
            }

            //..We don't want to return a null object so new instance is created (of no customization) if general is also null
            return generalItem ?? new CustomizationItem();
        }

        /// <summary>
        /// Change state of the whole customization, separate from the per-item states that the add,
        /// update and delete methods inspect.
        /// </summary>
        private CustomizationState m_state;
        public CustomizationState State
        {
            get
            {
                return m_state;
            }
            // Assignments through this setter apply only while the state is Normal. From Normal,
            // setting Updated sticks, and a later Deleted is then ignored until ResetState or
            // SetState.
            private set
            {
                if (m_state == CustomizationState.Normal)
                {
                    m_state = value;
                }
            }
        }

        /// <summary>
        /// Writes the field directly, bypassing the Normal-only rule of the private setter.
        /// </summary>
        public void SetState(CustomizationState state)
        {
            m_state = state;
        }

        /// <summary>
        /// Only an item whose own state is Inserted moves the customization to Updated; adding an
        /// item in any other state leaves the state as it is.
        /// </summary>
        public void AddCustomizationItem(CustomizationItem newItem)
        {
            CustomizationItems.Add(newItem);

            if (State == CustomizationState.Normal && newItem.State == CustomizationState.Inserted)
            {
                State = CustomizationState.Updated;
            }
        }

        /// <summary>
        /// The item is not looked up or replaced in the list; the call only marks the customization
        /// Updated, and only when the item reports Updated.
        /// </summary>
        public void UpdateCustomizationItem(CustomizationItem custItem)
        {
            if (State == CustomizationState.Normal && custItem.State == CustomizationState.Updated)
            {
                State = CustomizationState.Updated;
            }
        }

        /// <summary>
        /// The item is marked Deleted but stays in CustomizationItems, so callers still see it when
        /// iterating.
        /// </summary>
        public void DeleteCustomizationItem(CustomizationItem custItem)
        {
            custItem.SetState(CustomizationState.Deleted);

            bool otherItemsExist = false;

            // Checks every item, including the one just marked, so the result is Deleted only when
            // all items in the list are marked Deleted.
            foreach (CustomizationItem item in CustomizationItems)
            {
                if (item.State != CustomizationState.Deleted)
                {
                    otherItemsExist = true;
                }
            }

            // Because the setter applies only from Normal, a customization that is already Updated
            // stays Updated even when this computes Deleted.
            State = otherItemsExist ? CustomizationState.Updated : CustomizationState.Deleted;
        }

        /// <summary>
        /// Returns to Normal so the next add, update or delete can set the state again.
        /// </summary>
        public void ResetState()
        {
            m_state = CustomizationState.Normal;
        }

        /// <summary>
        /// Returns the segment after the last '|' of WorkflowId; for "Sales|Orders|Picking" it
        /// gives "Picking", and an id with no '|' is returned whole.
        /// </summary>
        public string WorkflowName
        {
            get
            {
                var path = WorkflowId.Split('|');
                if (path.Length > 0)
                {
                    return path[path.Length - 1];
                }
                return string.Empty;
            }
        }
    }
}
