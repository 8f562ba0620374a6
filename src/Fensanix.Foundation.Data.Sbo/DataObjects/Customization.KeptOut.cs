/*
 * Holds the customization items recorded for one workflow, screen and control, picks the one that
 * applies to the logged-in user, and tracks whether the set has changed. Both pickers skip
 * inactive items and use the same order of precedence. An item for the user's own id returns at
 * once; failing that comes the first item of a group the user belongs to, then an item with
 * neither user nor group, and finally a new empty item. The property handles plain items and the
 * method handles user-query items of one event type. The Add, Update and Delete methods raise
 * State through a setter that only moves away from Normal, so the first change sticks until
 * ResetState or SetState.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.Data.Sbo.DataObjects
{
	public class Customization
	{
		/// <summary>
		/// Logger used for the warning when several of the user's groups match.
		/// </summary>
		private static readonly ILog s_log = LogProviderCommon.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		public string WorkflowId { get; set; }

		public string ScreenId { get; set; }

		public string ControlId { get; set; }

		public List<CustomizationItem> CustomizationItems { get; set; } = new List<CustomizationItem>();


		private CustomizationState m_state;

		public CustomizationItem CustomizationItemForCurrentUser
		{
			get
			{
				CustomizationItem defaultItem = null;
				int groupMatchCount = 0;
				CustomizationItem firstGroupItem = null;
				foreach (CustomizationItem customizationItem in CustomizationItems)
				{
					// Items bound to a user query belong to
					// CustomizationUserQueryItemForCurrentUser, so this picker ignores them along
					// with inactive items.
					if (customizationItem.UserQueryId.HasValue || !customizationItem.Active)
					{
						continue;
					}
					if (!customizationItem.UserGroupId.HasValue)
					{
						int? userId = customizationItem.UserId;
						if (!userId.HasValue)
						{
							// Each later item with neither group nor user overwrites this, so the
							// last such item in the list becomes the fallback.
							defaultItem = customizationItem;
							continue;
						}
					}
					if (customizationItem.UserGroupId.HasValue)
					{
						List<int> groupUsers;
						// Group membership comes from the client start-up values; a group id with
						// no entry there never matches.
						bool groupFound = StartUpValues.GetStartUpValuesForClient().GroupUserAssociation.TryGetValue(customizationItem.UserGroupId.Value, out groupUsers);
						if (groupFound && groupUsers.Contains(StartUpValues.GetStartUpValuesForClient().LoggedInUserId))
						{
							// Only the first matching group item is kept, and counting goes on so
							// the warning can report the total. Example: the user belongs to
							// groups 5 and 7 and both have items, so the count is 2, the one
							// listed first is returned and a warning is logged.
							if (groupMatchCount == 0)
							{
								firstGroupItem = customizationItem;
							}
							groupMatchCount++;
						}
					}
					else if (customizationItem.UserId == StartUpValues.GetStartUpValuesForClient().LoggedInUserId)
					{
						// A match on the user's own id wins even over group items seen earlier,
						// since nothing has been returned for them yet.
						return customizationItem;
					}
				}
				if (groupMatchCount > 0)
				{
					if (groupMatchCount > 1)
					{
						s_log.Warn($"The current user is a member of more than one user-group, and {groupMatchCount} of the user-groups have customizations to the same screen/control: {WorkflowId} {ScreenId} {ControlId}");
					}
					return firstGroupItem;
				}
				// Never returns null: with no match and no fallback the caller gets an empty item.
				return defaultItem ?? new CustomizationItem();
			}
		}

		public CustomizationItem CustomizationUserQueryItemForCurrentUser(string userQueryEventType)
		{
			CustomizationItem defaultItem = null;
			int groupMatchCount = 0;
			CustomizationItem firstGroupItem = null;
			foreach (CustomizationItem customizationItem in CustomizationItems)
			{
				// The event type is compared with ordinal string equality, so a null argument
				// matches only items whose type is null.
				if (!customizationItem.UserQueryId.HasValue || customizationItem.UserQueryEventType != userQueryEventType || !customizationItem.Active)
				{
					continue;
				}
				if (!customizationItem.UserGroupId.HasValue)
				{
					int? userId = customizationItem.UserId;
					if (!userId.HasValue)
					{
						defaultItem = customizationItem;
						continue;
					}
				}
				if (customizationItem.UserGroupId.HasValue)
				{
					List<int> groupUsers;
					bool groupFound = StartUpValues.GetStartUpValuesForClient().GroupUserAssociation.TryGetValue(customizationItem.UserGroupId.Value, out groupUsers);
					if (groupFound && groupUsers.Contains(StartUpValues.GetStartUpValuesForClient().LoggedInUserId))
					{
						if (groupMatchCount == 0)
						{
							firstGroupItem = customizationItem;
						}
						groupMatchCount++;
					}
				}
				else if (customizationItem.UserId == StartUpValues.GetStartUpValuesForClient().LoggedInUserId)
				{
					return customizationItem;
				}
			}
			if (groupMatchCount > 0)
			{
				if (groupMatchCount > 1)
				{
					s_log.Warn($"The current user is a member of more than one user-group, and {groupMatchCount} of the user-groups have user queries to the same screen/query type: {WorkflowId} {ScreenId} {userQueryEventType}");
				}
				return firstGroupItem;
			}
			return defaultItem ?? new CustomizationItem();
		}

		public CustomizationState State
		{
			get
			{
				return m_state;
			}
			// Writes only while the state is still Normal, so a later change (say Deleted after
			// Updated) is ignored until ResetState.
			private set
			{
				if (m_state == CustomizationState.Normal)
				{
					m_state = value;
				}
			}
		}

		public void SetState(CustomizationState state)
		{
			// Bypasses the Normal-only rule of the private setter.
			m_state = state;
		}

		public void AddCustomizationItem(CustomizationItem newItem)
		{
			CustomizationItems.Add(newItem);
			// An appended item that is not marked Inserted leaves this object's state as it is.
			if (State == CustomizationState.Normal && newItem.State == CustomizationState.Inserted)
			{
				State = CustomizationState.Updated;
			}
		}

		public void UpdateCustomizationItem(CustomizationItem custItem)
		{
			if (State == CustomizationState.Normal && custItem.State == CustomizationState.Updated)
			{
				State = CustomizationState.Updated;
			}
		}

		public void DeleteCustomizationItem(CustomizationItem custItem)
		{
			// The item stays in the list; it is only marked Deleted, and the scan below counts it
			// as gone. Example: of two items one is deleted, the other is still not Deleted, so
			// the state becomes Updated; deleting the second later asks for Deleted, but the
			// setter keeps Updated.
			custItem.SetState(CustomizationState.Deleted);
			bool hasRemainingItems = false;
			foreach (CustomizationItem customizationItem in CustomizationItems)
			{
				if (customizationItem.State != CustomizationState.Deleted)
				{
					hasRemainingItems = true;
				}
			}
			State = (hasRemainingItems ? CustomizationState.Updated : CustomizationState.Deleted);
		}

		public void ResetState()
		{
			m_state = CustomizationState.Normal;
		}

		public string WorkflowName
		{
			get
			{
				// Takes the text after the last '|': "a|b|c" gives "c", and an id without '|' is
				// returned whole.
				string[] parts = WorkflowId.Split('|');
				if (parts.Length == 0)
				{
					return string.Empty;
				}
				return parts[parts.Length - 1];
			}
		}
	}
}
