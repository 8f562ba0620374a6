using System.Workflow.ComponentModel;

namespace Fensanix.Foundation.Wwf.Activities
{
    /// <summary>
    /// Base of the project's workflow activities.
    /// </summary>
    public class BaseActivity : Activity
    {
        public BaseActivity()
        {
        }

        public BaseActivity(string name) : base(name)
        {
        }
    }
}
