/*
 * Base for workflows that run as a tree: each instance keeps its parent and the factory that made
 * it, and builds a pipe-joined id from its ancestors' ids and its flow attribute name. Derived
 * flows receive inputs and outputs as binder objects assigned by name to their public members,
 * share scoped values that lookups resolve up the parent chain, and report the end of a run
 * through OnCompleted or OnTerminated. While a sub flow started with forwarding runs, posted and
 * reset messages go to it instead. Static helpers build and read parameter collections and peel
 * wrapper exceptions for display.
 */
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Globalization;
using Fensanix.Foundation.Messages;
using Fensanix.Foundation.Workflows.Parameters;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Reflection;
using System.Transactions;
using Binder = Fensanix.Foundation.Workflows.Parameters.Binder;

namespace Fensanix.Foundation.Workflows
{
    public abstract class WorkflowInstanceBase
    {
        #region definitions
        internal static class Definitions
        {
            public const string STOP_MESSAGE_NAME = "WorkflowInstanceBase.Stop()";
        }
        #endregion
        /// <summary>
        /// Attached to every collection made by BuildParamCollection under the name
        /// ListOfQuickAccessButtons.
        /// </summary>
        protected static TordeniaDictionary<string, string[]> ListOfQuickAccesButtonsToShow { get; set; }
        public static bool IsPocket { get; set; }
        private static bool m_isCustomizable;

        /// <summary>
        /// True only when the no-customization flag is off, customization was switched on and the
        /// client start-up values carry a Customizations collection. It reads the backing flag, not
        /// DoNotUseCustomization, so an empty but non-null collection does not make this false.
        /// </summary>
        public static bool IsCustomizable
        {
            get { return !s_doNotUseCustomization && m_isCustomizable && StartUpValues.GetStartUpValuesForClient().Customizations != null; }
            set { m_isCustomizable = value; }
        }

        private static bool s_doNotUseCustomization;
        /// <summary>
        /// True when the flag is set or when the client start-up values have no Customizations or
        /// an empty one; the setter changes only the flag.
        /// </summary>
        public static bool DoNotUseCustomization
        {
            get { return s_doNotUseCustomization || (StartUpValues.GetStartUpValuesForClient().Customizations?.Count ?? 0) == 0; }
            set { s_doNotUseCustomization = value; }
        }

        private IResourceStore m_resourceStore;
        public IResourceStore ResourceStore
        {
            get { return m_resourceStore; }
            set { this.m_resourceStore = value; }
        }

        private List<WorkflowInstanceBase> m_subFlows = new List<WorkflowInstanceBase>();  // Increasing and decreasing sub flow object needs to be syncronised.

        #region Fields
        protected WorkflowInstanceBase m_parent;
        protected WorkflowInstanceFactory m_factory;
        protected EventArgs m_terminationEventArgs;

        // All scope parameters are declared and set in derived classes
        // which actually use a scope parameter.
        protected TordeniaDictionary<string, object> m_scopeParameters = new TordeniaDictionary<string, object>();

        #endregion

        #region Properties
        public string ParameterSet;
        public string WorkflowId;
        /// <summary>
        /// Non-null only while StartSubFlowAndWait runs with forwarding on; PostMessageToFlow,
        /// ResetMessages and CurrentWorkflow follow it.
        /// </summary>
        private WorkflowInstanceBase m_subFlowToPostMessages = null;
        public bool GoBack { get; set; } = false;
        /// <summary>
        /// Follows the forwarding link down level by level, so with A forwarding to B and B to C,
        /// A.CurrentWorkflow() returns C.
        /// </summary>
        public WorkflowInstanceBase CurrentWorkflow()
        {
            if (m_subFlowToPostMessages != null)
            {
                return m_subFlowToPostMessages.CurrentWorkflow();
            }
            return this;
        }
        #endregion
        #region Events
        public event EventHandler<EventArgs> OnCompleted;
        public event EventHandler<EventArgs> OnTerminated;
        public EventArgs TerminationEventArgs
        {
            get { return m_terminationEventArgs; }
        }
        #endregion

        #region .Ctor

        /// <summary>
        /// The id is computed here, so the parent's WorkflowId must already be set when a child is
        /// constructed.
        /// </summary>
        protected WorkflowInstanceBase(WorkflowInstanceBase parent, WorkflowInstanceFactory factory)
        {
            this.m_parent = parent;
            this.m_factory = factory;
            this.WorkflowId = GetWorkflowId(parent, this.GetType());
        }

        /// <summary>
        /// With parent id "Sales" and an attribute named "Pay" this gives "Sales|Pay"; with no
        /// parent it is "Pay"; without the attribute the name part is null, so it gives "Sales|",
        /// or an empty string when both are missing.
        /// </summary>
        public static string GetWorkflowId(WorkflowInstanceBase parent, Type workflowType)
        {
            var prefix = string.IsNullOrWhiteSpace(parent?.WorkflowId) ? null : parent.WorkflowId + "|";
            return prefix + (((FlowCustomizationAttribute)Attribute.GetCustomAttribute(workflowType, typeof(FlowCustomizationAttribute)))?.Name);
        }

        #endregion

        /// <summary>
        /// Clearing the stored arguments makes a later CheckTerminationEventArgs return without
        /// throwing; handlers get null as EventArgs.
        /// </summary>
        protected void CallCompleted()
        {
            m_terminationEventArgs = null;
            if (OnCompleted != null) OnCompleted(this, null);
        }

        /// <summary>
        /// The arguments are stored before the event is raised, so handlers and later
        /// CheckTerminationEventArgs calls can read them.
        /// </summary>
        protected void CallTerminated(EventArgs e)
        {
            this.m_terminationEventArgs = e;
            if (OnTerminated != null) OnTerminated(this, e);
        }

        /// <summary>
        /// Turns an unhandled termination into an exception for the caller. It does nothing when
        /// the run completed or when an OnTerminated handler is attached; otherwise an exception of
        /// code WorkflowTerminated passes through unchanged, any other exception is wrapped as
        /// WorkflowTerminated with it as inner exception, and non-exception arguments are wrapped
        /// with no inner exception.
        /// </summary>
        public void CheckTerminationEventArgs()
        {
            if (m_terminationEventArgs == null || OnTerminated != null) return;

            if (m_terminationEventArgs is UnhandledExceptionEventArgs exArgs)
            {
                var ex = (Exception)exArgs.ExceptionObject;
                if (ex is FensanixException tordeniaException && tordeniaException.Error == FensanixErrorCodes.WorkflowTerminated)
                {
                    // ako je primljena poruka za terminiranje workflowa, znaci da je pozvan Stop nad tim workflowom i nema potrebe logati error u logove
                    throw ex;
                }
                throw new FensanixException(FensanixErrors.WorkflowTerminated(null,m_terminationEventArgs), ex);
            }
            throw new FensanixException(FensanixErrors.WorkflowTerminated(null, m_terminationEventArgs));
        }

        /// <summary>
        /// Both methods lock the list itself, so adds and removes from different threads do not
        /// overlap.
        /// </summary>
        public void RegisterSubFlow(WorkflowInstanceBase subFlow)
        {
            lock (m_subFlows)
            {
                m_subFlows.Add(subFlow);
            }
        }

        public void UnregisterSubFlow(WorkflowInstanceBase subFlow)
        {
            lock (m_subFlows)
            {
                m_subFlows.Remove(subFlow);
            }
        }

        /// <summary>
        /// Looks up each binder's Name among this type's public members and stores the binder
        /// object itself, not its value, in the field or property, so the derived flow reads and
        /// writes through it later. Errors are collected for all binders before one
        /// ArgumentException is thrown, and the instance is returned for chaining.
        /// </summary>
        public virtual WorkflowInstanceBase BindParameters(params Binder[] binders)
        {
            string errorList = string.Empty;

            foreach (Binder binder in binders)
            {
                bool success = false;
                MemberInfo[] memberInfos = this.GetType().GetMember(binder.Name);
                // Zero matches or an overload set both fail; a single match that is a method or
                // event falls through the switch and also counts as unknown.
                if (memberInfos != null && memberInfos.Length == 1)
                {
                    try
                    {
                        switch (memberInfos[0].MemberType)
                        {
                            case MemberTypes.Field:
                                FieldInfo fieldInfo = (FieldInfo)memberInfos[0];
                                fieldInfo.SetValue(this, binder);
                                success = true;
                                break;
                            case MemberTypes.Property:
                                PropertyInfo propertyInfo = (PropertyInfo)memberInfos[0];
                                propertyInfo.SetValue(this, binder, null);
                                success = true;
                                break;
                        }
                    }
                    catch (Exception ex)
                    {
                        // success stays false after a failed set, so this binder also gets the
                        // "not known" line below.
                        errorList +=
                            string.Format("\r\n* Parameter '{0} {1}' failed to bind:\r\n{2}",
                                          binder.BindingType, binder.Name, ex.Message);
                    }
                }
                if (success == false)
                {
                    errorList +=
                        string.Format("\r\n* Parameter '{0} {1}' is not known or multiples found in '{2}'",
                                      binder.BindingType, binder.Name, this.GetType().Name);

                }
            }

            // The message then lists every public field or property whose type derives from
            // Binder, reading the static TypeOfValue and CanWrite that each binder class declares;
            // CanWrite true is shown as Output and false as Input.
            if (errorList != string.Empty)
            {
                errorList += "\r\nAvailable parameters are:";
                foreach (var memberInfo in this.GetType().GetMembers())
                {
                    switch (memberInfo.MemberType)
                    {
                        case MemberTypes.Field:
                            {
                                var fieldInfo = (FieldInfo)memberInfo;
                                if (typeof(Binder).IsAssignableFrom(fieldInfo.FieldType) == true)
                                {
                                    Type type = (Type)fieldInfo.FieldType.GetProperty("TypeOfValue").GetValue(null, null);
                                    var readWrite = (bool)fieldInfo.FieldType.GetProperty("CanWrite").GetValue(null, null);

                                    errorList +=
                                        string.Format("\r\n* Parameter '{0} {1}.{2}' ({3})",
                                                      type.Name, this.GetType().Name, memberInfo.Name,
                                                      readWrite == true ? "Output" : "Input");
                                }
                                break;
                            }
                        case MemberTypes.Property:
                            {
                                var propertyInfo = (PropertyInfo)memberInfo;
                                if (typeof(Binder).IsAssignableFrom(propertyInfo.PropertyType) == true)
                                {
                                    Type type = (Type)propertyInfo.PropertyType.GetProperty("TypeOfValue").GetValue(null, null);
                                    var readWrite = (bool)propertyInfo.PropertyType.GetProperty("CanWrite").GetValue(null, null);

                                    errorList +=
                                        string.Format("\r\n* Parameter '{0} {1}.{2}' ({3})",
                                                      type.Name, this.GetType().Name, memberInfo.Name,
                                                      readWrite == true ? "Output" : "Input");
                                }
                                break;
                            }
                    }
                }
                throw new ArgumentException("The following errors occurred during parameter binding:" + errorList);
            }
            return this;
        }

        /// <summary>
        /// Returns null when the factory has no entry for flowName.
        /// </summary>
        public WorkflowInstanceBase Create(string flowName)
        {
            return m_factory.Create(this, flowName);
        }

        public abstract void Start();
        public abstract void StartAndWait();

        #region Message passing
        protected abstract void DoPostMessageToFlow(Message message);

        protected abstract void DoResetMessages();

        public abstract void Stop();

        /// <summary>
        /// While forwarding is active the message goes to the innermost forwarded sub flow;
        /// otherwise the derived class handles it.
        /// </summary>
        public void PostMessageToFlow(Message message)
        {
            if (m_subFlowToPostMessages != null)
            {
                m_subFlowToPostMessages.PostMessageToFlow(message);
                return;
            }
            DoPostMessageToFlow(message);
        }

        public void ResetMessages()
        {
            if (m_subFlowToPostMessages != null)
            {
                m_subFlowToPostMessages.ResetMessages();
                return;
            }
            DoResetMessages();
        }

        private void PassMessagesOnTo(WorkflowInstanceBase subFlow)
        {
            m_subFlowToPostMessages = subFlow;
        }

        /// <summary>
        /// Forwarding is set before the blocking start so messages posted during the run reach the
        /// sub flow; the finally clears it even when the sub flow throws. Clearing sets null, so an
        /// earlier forwarding target is not restored.
        /// </summary>
        public void StartSubFlowAndWait(WorkflowInstanceBase subFlow, bool forwardMessages)
        {
            if (forwardMessages)
            {
                PassMessagesOnTo(subFlow);
            }
            try
            {
                subFlow.StartAndWait();
            }
            finally
            {
                if (forwardMessages)
                {
                    PassMessagesOnTo(null);
                }
            }
        }
        #endregion

        #region Scope parameters
        /// <summary>
        /// "*" returns a new merged dictionary, parents first and then local entries, so a local
        /// key hides a parent's: parent {a:1, b:2} and child {b:3} give {a:1, b:3}. A single name
        /// is read locally, else from the parents, and throws MissingFieldException at the root
        /// when not found.
        /// </summary>
        public object GetScopeParameter(string name)
        {
            lock (m_scopeParameters)
            {
                if (name == "*")
                {
                    var result = new TordeniaDictionary<string, object>();
                    if (m_parent != null)
                    {
                        var parentVars = (TordeniaDictionary<string, object>)m_parent.GetScopeParameter("*");

                        foreach (var scopeParam in parentVars)
                        {
                            result[scopeParam.Key] = scopeParam.Value;
                        }
                    }

                    foreach (var scopeParam in m_scopeParameters)
                    {
                        result[scopeParam.Key] = scopeParam.Value;
                    }
                    return result;
                }

                if (m_scopeParameters.ContainsKey(name)) return m_scopeParameters[name];
            }
            // The local lock is released before the parent is asked, so a child never holds its
            // own lock during a single-name parent lookup.
            if (m_parent != null) return m_parent.GetScopeParameter(name);

            throw new System.MissingFieldException("ScopeParameter with name '" + name + "' was not found !");
        }

        /// <summary>
        /// Creates or overwrites the entry in this scope only, so a parent's entry of the same name
        /// is hidden, not changed.
        /// </summary>
        public void DeclareAndSetScopeParameter(string name, object value)
        {
            lock (m_scopeParameters)
            {
                m_scopeParameters[name] = value;
            }
        }

        /// <summary>
        /// Updates the nearest scope, this one or an ancestor, that already declared the name; it
        /// never creates an entry and throws when no scope has one.
        /// </summary>
        public void SetScopeParameter(string name, object value)
        {
            lock (m_scopeParameters)
            {
                if (m_scopeParameters.ContainsKey(name))
                {
                    m_scopeParameters[name] = value;
                    return;
                }
            }
            if (m_parent != null)
            {
                m_parent.SetScopeParameter(name, value);
                return;
            }
            throw new System.MissingFieldException("ScopeParameter with name '" + name + "' was not found !");
        }
        #endregion

        /// <summary>
        /// args alternate name and value: with name1 and args ("a", 1, "b", 2) the array has 1 + 2
        /// + 2 = 5 slots, index 0 from name1, indexes 1 and 2 from the pairs, then the two fixed
        /// entries. A value that is a Type uses the Type constructor of Parameter.
        /// </summary>
        public static ReadOnlyCollection<Parameter> BuildParamCollection(string name1, object value1, params object[] args)
        {
            if (args.Length % 2 != 0)
            {
                throw new ArgumentOutOfRangeException("args.Length", "Must be even : args is an alternating list of names and values");
            }

            Parameter[] newParamArray = new Parameter[1 + args.Length / 2 + 2];  // +2 for parameters ListOfQuickAccessButton and CallingWorkflow list
            var typeValue1 = value1 as Type;
            if (typeValue1 != null)
                newParamArray[0] = new Parameter(name1, typeValue1);
            else
                newParamArray[0] = new Parameter(name1, value1);            

            for (int i = 1; i < newParamArray.Length - 2; i++)
            {
                // Slot i takes name args[2(i-1)] and value args[2(i-1)+1], so i = 2 reads args[2]
                // and args[3].
                var contextName = (string)args[(i - 1) * 2 + 0];
                var typeValue = args[(i - 1) * 2 + 1] as Type;
                if(typeValue != null)
                    newParamArray[i] = new Parameter(contextName, typeValue);
                else
                    newParamArray[i] = new Parameter(contextName, args[(i - 1) * 2 + 1]);
            }

            newParamArray[newParamArray.Length - 2] = new Parameter("ListOfQuickAccessButtons", ListOfQuickAccesButtonsToShow);

            // Frame 1 is the method that called BuildParamCollection, so CallingWorkflow holds the
            // name of that method's type.
            var stackTrace = new StackTrace();
            var stackFrame = stackTrace.GetFrame(1);
            var callingMethod = stackFrame.GetMethod();
            var callingType = callingMethod.ReflectedType.Name;

            newParamArray[newParamArray.Length - 1] = new Parameter("CallingWorkflow", callingType);

            return new ReadOnlyCollection<Parameter>(newParamArray);
        }

        /// <summary>
        /// Names match case-insensitively and the first match wins; no match gives default(T), and
        /// a value of another type makes the cast throw.
        /// </summary>
        public static T ExtractParameter<T>(Collection<Parameter> paramCollection, string paramName)
        {            
            foreach (var param in paramCollection)
            {
                if(String.Compare(param.Name, paramName, true) == 0)
                {                   
                    return (T)param.Value;
                }
            }
            return default(T);
        }

        /// <summary>
        /// Unwraps at most one WorkflowTerminated (22001) wrapper, then one
        /// TransactionAbortedException, to show the underlying cause. tordeniaError follows each step
        /// and becomes null when the new exception is not a FensanixException.
        /// </summary>
        public static Exception ExtractExceptionAndTordeniaErrorForDisplay(Exception ex, out FensanixError tordeniaError)
        {
            tordeniaError = (ex as FensanixException)?.Error;
            if (ex.InnerException != null && tordeniaError != null && tordeniaError.ErrorCode == FensanixErrorCodes.WorkflowTerminated)
            {
                ex = ex.InnerException;
                tordeniaError = (ex as FensanixException)?.Error;
            }
            // This test runs on the already unwrapped exception, so WorkflowTerminated wrapping
            // TransactionAbortedException wrapping X yields X.
            if (ex.InnerException != null && ex is TransactionAbortedException)
            {
                ex = ex.InnerException;
                tordeniaError = (ex as FensanixException)?.Error;
            }
            return ex;
        }

    }
}
