/*
 * Holds one customization's visibility, active flag, default button, timeout and user-query
 * binding together with a change state. Each tracked setter compares the new value with the
 * current one and, only when they differ, asks the private State setter to mark the item. That
 * request takes effect only while the state is Normal. UserGroupId, UserId and UserQuery are plain
 * properties and never touch the state.
 */
namespace Fensanix.Foundation.Data.Sbo.DataObjects
{
    public class CustomizationItem
    {
        private CustomizationState m_state;

        private bool m_visible = true;
        private bool m_active = true;
        private string m_defaultButtonId;
        private int? m_timeout;
        private string m_userQueryEventType;
        private int? m_userQueryId;
        private string m_userQueryName;
        private string m_originalUserQueryName;

        public bool Visible
        {
            get { return m_visible; }
            set
            {
                if (m_visible != value)
                {
                    State = CustomizationState.Updated;
                }
                m_visible = value;
            }
        }

        public string DefaultButtonId
        {
            get { return m_defaultButtonId; }
            set
            {
                if (m_defaultButtonId != value)
                {
                    State = CustomizationState.Updated;
                }
                m_defaultButtonId = value;
            }
        }

        public int? Timeout
        {
            get { return m_timeout; }
            set
            {
                if (m_timeout != value)
                {
                    State = CustomizationState.Updated;
                }
                m_timeout = value;
            }
        }

        public string UserQueryEventType
        {
            get { return m_userQueryEventType; }
            set
            {
                if (m_userQueryEventType != value)
                {
                    State = CustomizationState.Updated;
                }
                m_userQueryEventType = value;
            }
        }

        public int? UserQueryId
        {
            get { return m_userQueryId; }
            set
            {
                if (m_userQueryId != value)
                {
                    State = CustomizationState.Updated;
                }
                m_userQueryId = value;
            }
        }

        public bool Active
        {
            get { return m_active; }
            set
            {
                if (m_active != value)
                {
                    State = CustomizationState.Updated;
                }
                m_active = value;
            }
        }

        public int? UserGroupId { get; set; }

        public int? UserId { get; set; }

        public string UserQuery { get; set; }

        public string OriginalUserQueryName
        {
            get { return m_originalUserQueryName; }
        }

        public string UserQueryName
        {
            get { return m_userQueryName; }
            set
            {
                if (m_userQueryName != value)
                {
                    // Unlike the other setters, the target state depends on UserQueryId. Because
                    // only the first change after Normal sticks, setting UserQueryName before
                    // UserQueryId yields Inserted, and the reverse order yields Updated.
                    State = UserQueryId.HasValue ? CustomizationState.Updated : CustomizationState.Inserted;
                }

                // The first non-null name becomes the original and is never replaced. Filling an
                // item this way also flags it, because the name moves from null to a value, so it
                // needs ResetState to read as Normal.
                if (m_originalUserQueryName == null)
                {
                    m_originalUserQueryName = value;
                }

                m_userQueryName = value;
            }
        }

        public bool UserQueryNameHasChanged
        {
            get
            {
                return m_userQueryName != m_originalUserQueryName;
            }
        }

        public CustomizationState State
        {
            get { return m_state; }
            private set
            {
                // Only a Normal item accepts a new state. For example, Visible going from true to
                // false makes the item Updated, and a later UserQueryName change that would mean
                // Inserted leaves it Updated. SetState bypasses this guard and ResetState returns
                // the item to Normal.
                if (m_state == CustomizationState.Normal)
                    m_state = value;
            }
        }

        public void SetState(CustomizationState state)
        {
            m_state = state;
        }

        public void ResetState()
        {
            m_state = CustomizationState.Normal;
        }


    }
}
