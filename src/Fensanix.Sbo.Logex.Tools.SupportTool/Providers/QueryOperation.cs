/*
 * Five query operations: Add, Show, Manage, Remove and Duplicate.
 */
using System.IO.IsolatedStorage;
using System.Data.Common;
using Fensanix.Foundation.Data.Sbo;

namespace Fensanix.Sbo.Logex.Tools.SupportTool.Providers
{
    public enum QueryOperation { Add, Show, Manage, Remove,Duplicate }
}
