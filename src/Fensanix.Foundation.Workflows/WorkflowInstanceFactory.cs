/*
 * Creates workflow instances by name from a cache of registered types and constructor argument
 * templates. AddToCache stores a type with two reserved leading slots, and Create fills them with
 * the parent and this factory before calling the matching constructor by reflection. During each
 * creation an assembly resolve handler is attached, so a failed load of an assembly already
 * present under another version surfaces as an IncorrectAssemblyVersion error naming the flow
 * being created.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Collections;

namespace Fensanix.Foundation.Workflows
{
    public class WorkflowInstanceFactory
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Read by the static resolve handler to name the flow in its error; Create saves and
        /// restores it, so a flow created from inside another flow's constructor does not lose the
        /// outer name.
        /// </summary>
        private static string s_currentFlowName;

        /// <summary>
        /// args[0] is kept for the parent and args[1] for the factory; any extra constructor
        /// arguments follow from index 2.
        /// </summary>
        private struct TypeWithArgs
        {
            public Type   type;
            public object[] args;
        }

        private TordeniaDictionary<string, TypeWithArgs> m_cache = new TordeniaDictionary<string, TypeWithArgs>(20);

        #region .Ctor

        public WorkflowInstanceFactory(){}

        #endregion

        #region Methods

        /// <summary>
        /// Returns false and changes nothing when the name exists and overwrite is false. Extra
        /// args ("x", 5) are stored as [null, this, "x", 5], so the type needs a constructor taking
        /// parent, factory, then those values.
        /// </summary>
        public bool AddToCache(string flowName, bool overwrite, Type type, params object[] args)
        {
            Validate.IsNotNullOrEmpty(flowName, "flowName");
            Validate.IsOfType(type,"type",typeof(WorkflowInstanceBase));

            lock (m_cache)
            {
                if (overwrite == false && m_cache.ContainsKey(flowName)) return false;

                var workflowInstanceData = new TypeWithArgs();
                workflowInstanceData.type = type;
                if (args == null || args.Length < 1)
                {
                    workflowInstanceData.args    = new object[2];
                }
                else
                {
                    workflowInstanceData.args = new object[2 + args.Length];
                    args.CopyTo(workflowInstanceData.args, 2);
                }
                workflowInstanceData.args[1] = this;
                m_cache[flowName] = workflowInstanceData;
            }

            return true;
        }

        public virtual WorkflowInstanceBase Create(WorkflowInstanceBase parent,string flowName)
        {
            Validate.IsNotNullOrEmpty(flowName, "flowName");
            Type   type;
            Object[] args;

            lock (m_cache)
            {
                if (m_cache.ContainsKey(flowName) == false) return null;

                type     = m_cache[flowName].type;
                // The template is cloned so setting the parent below never changes the cached
                // entry shared by later calls.
                args     = (Object[])m_cache[flowName].args.Clone();
            }

            args[0] = parent;   // arg[0] is always parent !
            if(args[1] == null) args[1] = this; // arg[1] is always factory !

            var oldFlowName = s_currentFlowName;
            try
            {
                s_currentFlowName = flowName;
                AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
                // The constructor is chosen from the runtime types of args; no match raises
                // MissingMethodException, which is wrapped below.
                return (WorkflowInstanceBase)Activator.CreateInstance(type, args);
            }
            catch (MissingMethodException exc)
            {
                throw new FensanixException(Fensanix.Foundation.FensanixErrors.CannotCreateInstanceOfType(s_log, type, args), exc);
            }
            catch (TypeInitializationException exc)
            {
                // The resolve handler's error can reach here wrapped by a failing static
                // constructor; walking the inner chain finds it and rethrows it directly,
                // otherwise the original exception is rethrown.
                for(var ex= (Exception)exc; ex!=null;ex=ex.InnerException)
                {
                    var tordeniaCustomizationException = ex as FensanixException;
                    if(tordeniaCustomizationException != null && tordeniaCustomizationException.Error == FensanixErrorCodes.IncorrectAssemblyVersion)
                    {
                        throw tordeniaCustomizationException;
                    }    
                }
                throw;
            }
            finally
            {
                // The handler is attached only for the duration of one creation and always
                // detached here.
                AppDomain.CurrentDomain.AssemblyResolve -= CurrentDomain_AssemblyResolve;
                s_currentFlowName = oldFlowName;
            }
        }

        private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            var missingAssemblyName = new AssemblyName(args.Name);
            var loadedAssembilesWithSameName = new List<Version>();
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if(String.Compare(assembly.GetName().Name, missingAssemblyName.Name, true) == 0)
                {
                    loadedAssembilesWithSameName.Add(assembly.GetName().Version);
                }
            }
            if (loadedAssembilesWithSameName.Count > 0)
            {
                var loadedAssembilyNames = new StringBuilder();
                string separator = null;
                foreach (var assemblyVersion in loadedAssembilesWithSameName)
                {
                    loadedAssembilyNames.Append(separator);
                    separator = ", ";
                    loadedAssembilyNames.Append(assemblyVersion);
                }
                throw new FensanixException(FensanixErrors.IncorrectAssemblyVersion(s_log, s_currentFlowName, missingAssemblyName.Name, missingAssemblyName.Version.ToString(), loadedAssembilyNames.ToString()));
            }
            //inlcude this return statement, so we dont throw exception but the normal assembly not found exception
            return null;
        }

        /// <summary>
        /// In this class it always throws NotImplementedException, so only a derived factory that
        /// overrides it can create flows for a device.
        /// </summary>
        public virtual WorkflowInstanceBase CreateForDevice(string deviceInstanceId)
        {
            throw new NotImplementedException("Must be implemented in derived class.");
        }
        #endregion
    }
}
