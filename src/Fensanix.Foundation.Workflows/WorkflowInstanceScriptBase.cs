/*
 * Runs a workflow script's Execute body on a thread of its own and feeds it input through a
 * message queue. Other threads post through DoPostMessageToFlow, and the script thread drains the
 * queue in WaitForMessage. A ManualResetEvent signals pending items, and the queue object serves
 * as the lock. StartAndWait registers the flow with its parent, runs Execute, unregisters on exit
 * and reports completion or termination. Stop and quick-menu clicks travel as queued messages that
 * WaitForMessage turns into exceptions, which unwind Execute into StartAndWait's catch blocks. The
 * class also nests the Workflows enum and one screen enum per script, all numbered implicitly by
 * declaration order.
 */
using Fensanix.Foundation.Messages;
using Fensanix.Foundation.Diagnostics;
using System;
using System.Collections.Generic;
using System.Threading;
using Fensanix.Foundation.Data.Sbo.Providers;

namespace Fensanix.Foundation.Workflows
{
    /// <summary>
    /// Base for workflows that run their logic as sequential code on a dedicated thread. Input
    /// arrives as messages posted from other threads into a locked queue. A stop or quick-menu
    /// click is turned into an exception at the next wait.
    /// </summary>
    public abstract class WorkflowInstanceScriptBase : WorkflowInstanceBase
    {
        /// <summary>
        /// The logger is keyed to this base type, so log lines from every derived script share one
        /// logger name. GetType().Name is appended where the concrete script matters.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        // ==================================================================================================
        #region Private / Protected Members and Methods
        private Thread m_ExecutionThread;

        /// <summary>
        /// This queue is filled by other threads and drained only by the script thread in
        /// WaitForMessage. Every access is under a lock on this same object.
        /// </summary>
        private Queue<Message> m_queMessages = new Queue<Message>();
        /// <summary>
        /// The event is set while messages may be pending and reset only when the queue is seen
        /// empty under the lock. It starts set, so the first wait does not block.
        /// </summary>
        private ManualResetEvent m_MessageAvailable = new ManualResetEvent(true);

        /// <summary>
        /// This is the script body, run on the script thread by StartAndWait. It should wait for
        /// user input only through WaitForMessage so that stop and quick-menu messages take effect.
        /// </summary>
        protected abstract void Execute();

        /// <summary>
        /// These are the workflows that a reception script treats as its subflows. It is a public
        /// mutable instance list, so each instance gets its own copy.
        /// </summary>
        public List<Workflows> ReceptionScript_Subflows = new List<Workflows>()
        {
            Workflows.EnterQuantityScript,
            Workflows.EnterBatchAttributesScript,
            Workflows.EnterQualityValuesScript,
            Workflows.PrintItemLabelScript
        };

        /// <summary>
        /// Parent and factory are passed straight to the base. A null parent makes this a top-level
        /// flow that registers with no one.
        /// </summary>
        protected WorkflowInstanceScriptBase(WorkflowInstanceBase parent, WorkflowInstanceFactory factory)
            : base(parent, factory)
        {
        }

        /// <summary>
        /// This may be called from any thread. The queue lock guards the enqueue against a
        /// concurrent Dequeue or Clear on the script thread.
        /// </summary>
        protected override void DoPostMessageToFlow(Message message)
        {
            // Queue<T> has no synchronization of its own, so every touch of m_queMessages, here,
            // in DoResetMessages and in WaitForMessage, must hold this one lock. Without it, an
            // enqueue racing a Dequeue could corrupt the queue's internal state. Because the field
            // is private, no outside code can take the same lock and stall the script thread.
            lock (m_queMessages)
            {
                // The reference is queued without a null check. A null posted here is later
                // dequeued as null, which leaves the wait loop in WaitForMessage running, so it is
                // passed over and the loop waits for the next entry.
                m_queMessages.Enqueue(message);
            }
            // Set is called outside the lock, after the enqueue. The message is already visible
            // when a waiter wakes, and a waiter that finds the queue empty just resets the event
            // and waits again.
            m_MessageAvailable.Set();
        }

        /// <summary>
        /// Drops all pending messages, including a pending stop, so a Stop posted just before a
        /// reset is lost.
        /// </summary>
        protected override void DoResetMessages()
        {
            // Taking the same lock as the enqueue and dequeue keeps Clear from running while the
            // script thread is in the middle of a Dequeue or a count check.
            lock (m_queMessages)
            {
                // After the clear the count is zero. A WaitForMessage that wakes on an event still
                // left set therefore finds nothing, resets the event itself and goes back to
                // waiting.
                m_queMessages.Clear();
            }
            // Reset comes after the queue is cleared. A message posted between the two steps can
            // stay queued while the event is unsignalled. It is only picked up once a later post
            // sets the event again.
            m_MessageAvailable.Reset();
        }

        /// <summary>
        /// Blocks the script thread until a message is available and returns it. It throws a
        /// FensanixException for quick-menu clicks when those are not passed through, and a
        /// ThreadInterruptedException for a stop. It never returns null.
        /// </summary>
        protected Message WaitForMessage()
        {
            // The local stays null until a pass of the loop dequeues a non-null item. A dequeued
            // null keeps it null, so the loop only ends with a real message or by an exception
            // from WaitOne.
            Message message = null;

            // If the quick-menu keys were recorded on an earlier wait and are still non-empty,
            // every later wait throws at once without touching the queue. The flow keeps unwinding
            // until someone clears the static list.
            if (!StopOnQuickAccessButtonClicked && ClickedQuickAccessButtonKeys != null && ClickedQuickAccessButtonKeys.Count > 0)
            {
                // No message is taken from the queue on this path, so anything posted meanwhile, a
                // stop included, stays queued for a later wait. If the error built here carries
                // code QuickAccessMenuButtonClicked, StartAndWait ends the flow through
                // CallCompleted.
                throw new FensanixException(FensanixErrors.QuickAccessMenuButtonClicked(s_log));
            }

            // Worked example on an empty queue with the event set: WaitOne returns at once, and
            // the count is 0 so nothing is dequeued. The count is still 0, so the event is reset,
            // and the next pass blocks until DoPostMessageToFlow enqueues and sets the event.
            while (message == null)
            {
                // The event starts signalled, so the first wait returns at once even when the
                // queue is empty. The loop then resets the event and waits again, so a spurious or
                // early wake-up never returns null.
                if (m_MessageAvailable.WaitOne())
                {
                    // Worked example with two messages queued and the event set: the first call
                    // dequeues one, sees a count of 1 and leaves the event set. The second call
                    // passes WaitOne without blocking, dequeues the other, sees 0 and resets.
                    // WaitOne without a timeout only returns true, so this block runs after every
                    // wake-up.
                    lock (m_queMessages)
                    {
                        // The count check guards against an empty queue after the event was left
                        // set, for example on the first call or after a concurrent Clear.
                        if (m_queMessages.Count >= 1)
                        {
                            // Dequeue hands out the oldest entry, so messages reach the script in
                            // the order they were posted, stop messages included.
                            message = m_queMessages.Dequeue();
                        }
                        // The event is reset only inside the lock and only when the queue is
                        // drained. This way a message posted after the lock is released sets it
                        // again and is not missed. While messages remain, the event stays set so
                        // the next call dequeues without blocking.
                        if (m_queMessages.Count == 0)
                        {
                            m_MessageAvailable.Reset();
                        }
                    }
                }
            }

            // This check runs before the stop check. A quick-menu click is turned into a
            // FensanixException only when StopOnQuickAccessButtonClicked is false. When it is true,
            // the message is returned to the caller like any other.
            if (!StopOnQuickAccessButtonClicked && message.Name.EndsWith(".QuickAccessMenuButtonClicked"))
            {
                // The keys come from the "buttonKeys" parameter as a string array and are copied
                // into a new list. That makes the guard at the top of WaitForMessage non-empty for
                // later waits.
                ClickedQuickAccessButtonKeys = new List<string>(ExtractParameter<string[]>(message.Parameters, "buttonKeys"));
                // The click message is consumed and not returned. The exception unwinds Execute up
                // to StartAndWait unless the script itself catches FensanixException. Because the
                // keys were stored first, every later WaitForMessage throws at its guard while the
                // static list stays non-empty. This holds on any instance whose
                // StopOnQuickAccessButtonClicked is false.
                throw new FensanixException(FensanixErrors.QuickAccessMenuButtonClicked(s_log));
            }

            // Matching is on the exact name that Stop() posts. Changing either string alone makes
            // stop requests look like ordinary messages.
            if (message.Name == "WorkflowInstanceBase.Stop()")
            {
                // A stop arrives as an ordinary queued message, so it only takes effect when the
                // script next calls WaitForMessage. Messages queued ahead of it are returned
                // first. The exception unwinds Execute and is caught by the general handler in
                // StartAndWait, which logs it and terminates the flow.
                throw new ThreadInterruptedException("Stop message received");
            }

            // The button key is extracted only when info logging is on, so the parameter lookup
            // costs nothing otherwise.
            if (s_log.IsInfoEnabled && message.Name.EndsWith(".ButtonClicked"))
            {
                // The parameter name here is buttonKey, singular, unlike the buttonKeys array read
                // for quick-menu clicks.
                string buttonKey = ExtractParameter<string>(message.Parameters, "buttonKey");
                // The line names the key, the full message name and the concrete script type. A
                // null key is concatenated as an empty string rather than failing the log call.
                s_log.Info("Button clicked: " + buttonKey + " - " + message.Name + " - " + GetType().Name);
            }

            // Only ordinary messages get here. A stop always leaves by exception, and so does a
            // quick-menu click unless StopOnQuickAccessButtonClicked is true.
            return message;
        }
        #endregion

        // ==================================================================================================
        #region Public Properties, Methods and Enumerations
        public bool StopOnQuickAccessButtonClicked { get; set; }

        /// <summary>
        /// This is static, so the clicked keys are shared by every script instance in the process,
        /// not held per flow. Setting it in one script affects the check in WaitForMessage of all
        /// others.
        /// </summary>
        public static List<string> ClickedQuickAccessButtonKeys { get; set; }

        /// <summary>
        /// Returns as soon as the worker thread is started. Completion or termination is reported
        /// through CallCompleted or CallTerminated from inside StartAndWait. The thread is created
        /// as foreground, so it keeps the process alive until the script ends.
        /// </summary>
        public override void Start()
        {
            // Each call builds a fresh Thread over StartAndWait and stores it in
            // m_ExecutionThread, replacing any earlier reference.
            m_ExecutionThread = new Thread(new ThreadStart(StartAndWait));
            // Every script thread gets this same name. In a debugger or thread list it marks a
            // thread as a script thread without saying which script it runs.
            m_ExecutionThread.Name = "WorkflowScript";
            // From here the caller and the script run concurrently. The caller reaches the script
            // only by posting messages or calling Stop.
            m_ExecutionThread.Start();
        }

        /// <summary>
        /// This runs on the calling thread when called directly, or on the worker thread created by
        /// Start. On every path, including both exception paths, the flow is unregistered from its
        /// parent before completion or termination is signalled. CheckTerminationEventArgs runs
        /// last in all cases.
        /// </summary>
        public override void StartAndWait()
        {
            // Clears the result of any earlier run, so CheckTerminationEventArgs reflects only
            // this execution.
            m_terminationEventArgs = null;
            // The try also covers RegisterSubFlow and the ParameterSet assignment. If either
            // throws, a catch block below still calls UnregisterSubFlow, even for a registration
            // that never completed.
            try
            {
                // A top-level flow, with m_parent null, skips registration here and every
                // UnregisterSubFlow call below.
                if (m_parent != null)
                {
                    // Registration comes before Execute, so the parent already knows of this
                    // subflow when the first screen is shown. Each exit path below mirrors it with
                    // UnregisterSubFlow.
                    m_parent.RegisterSubFlow(this);
                }
                // The provider's ParameterSet is assigned, not scoped per thread here. The last
                // script to start sets the value every later read sees.
                TordeniaParameterValueProvider.ParameterSet = ParameterSet;
                // Execute returns normally only when the script body finishes on its own. A stop
                // becomes a ThreadInterruptedException and reaches the general catch. A quick-menu
                // click reaches the FensanixException catch unless the script handles it.
                Execute();
                if (m_parent != null)
                {
                    // This is skipped when Execute throws. The catch blocks repeat it so the
                    // parent never keeps a finished subflow registered.
                    m_parent.UnregisterSubFlow(this);
                }
                // CallCompleted also runs inside the try. If it throws, the matching catch block
                // below runs and calls UnregisterSubFlow again. For anything but a quick-menu
                // error, that block then calls CallTerminated after the completion attempt.
                CallCompleted();
            }
            catch (FensanixException ex)
            {
                // Unregistration comes before the error-code test, so both branches below see the
                // parent without this subflow.
                if (m_parent != null)
                {
                    m_parent.UnregisterSubFlow(this);
                }
                // An error with code QuickAccessMenuButtonClicked ends the flow through CallCompleted
                // instead of CallTerminated, and it is not logged. Any other FensanixException is logged
                // and reported as an unhandled termination.
                if (ex.Error.ErrorCode == FensanixErrorCodes.QuickAccessMenuButtonClicked)
                {
                    // The static ClickedQuickAccessButtonKeys is not cleared on this path, so it
                    // still holds the clicked keys after the flow completes.
                    CallCompleted();
                }
                else
                {
                    // The empty message text leaves the exception's own message and stack trace to
                    // carry the detail in the log.
                    s_log.Error("", ex);
                    // The second argument sets IsTerminating on the event arguments to true.
                    CallTerminated(new UnhandledExceptionEventArgs(ex, true));
                }
            }
            catch (Exception ex)
            {
                // Every other exception type lands here. That includes the
                // ThreadInterruptedException from a stop message and one that WaitOne throws if
                // the thread is interrupted while blocked.
                if (m_parent != null)
                {
                    m_parent.UnregisterSubFlow(this);
                }
                // This is the same empty-message logging as above, so a stop request is written to
                // the log at error level like any failure.
                s_log.Error("", ex);
                // Both failure paths build identical event arguments. A handler can only tell a
                // FensanixException from a stop or other exception by inspecting ExceptionObject.
                CallTerminated(new UnhandledExceptionEventArgs(ex, true));
            }
            // It runs on whichever thread executed StartAndWait, after the completion or
            // termination callback has returned. All three paths reach it because neither catch
            // block rethrows.
            CheckTerminationEventArgs();
        }

        /// <summary>
        /// Stop does not block or interrupt the thread. It only queues a message that
        /// WaitForMessage turns into a ThreadInterruptedException. A script busy outside
        /// WaitForMessage keeps running until its next wait.
        /// </summary>
        public override void Stop()
        {
            // Only the name is given, and WaitForMessage looks at nothing else to recognise a
            // stop.
            Message message = new Message("WorkflowInstanceBase.Stop()");
            // Stop returns once the message is posted. It does not wait for the script thread to
            // reach the message or to finish.
            PostMessageToFlow(message);
        }

        /// <summary>
        /// One member for each workflow script. Members take implicit values by position, so
        /// inserting or reordering renumbers every later member; append new entries at the end.
        /// </summary>
        public enum Workflows
        {
            /// <summary>
            /// ReceptionScript has value 0. The four members after it, EnterQuantityScript through
            /// PrintItemLabelScript with values 1 to 4, are the ones ReceptionScript_Subflows lists
            /// by default.
            /// </summary>
            ReceptionScript,
            EnterQuantityScript,
            EnterBatchAttributesScript,
            EnterQualityValuesScript,
            PrintItemLabelScript,
            /// <summary>
            /// GetInitialDataScript is 5 and LogOnScript is 6; each member's value is its
            /// zero-based position in this list.
            /// </summary>
            GetInitialDataScript,
            LogOnScript,
            CountPickedColliScript,
            MoveMultipleSSCCScript,
            MoveToProductionLineScript,
            /// <summary>
            /// MainWarehouseFlowScript is 10. Most members here match a nested enum of this class
            /// once the _Screens suffix is added, such as MainWarehouseFlowScript_Screens.
            /// </summary>
            MainWarehouseFlowScript,
            /// <summary>
            /// MoveToProductionLineStandAloneScript is 11. The names are not in alphabetical order,
            /// so declaration order alone fixes each value.
            /// </summary>
            MoveToProductionLineStandAloneScript,
            AdHocMoveScript,
            AdHocPickingScript,
            AdjustSSCCScript,
            BasicCycleCountingScript,
            ChecksScript,
            CycleCountingScript,
            EnterPackagingQuantityScript,
            MainShowroomFlowScript,
            MainTouchFlowScript,
            MainTouchPackingFlowScript,
            MainTouchProductionFlowScript,
            MoveOrderScript,
            MovePartialSSCCScript,
            PackingScript,
            PickingForProductionScript,
            PickingScript,
            PrintSalesDeliveryDocumentsScript,
            PrintSalesInvoiceDocumentsScript,
            ProductionReceiptScript,
            SalesReturnScript,
            PurchaseReturnScript,
            /// <summary>
            /// ProductionScript is 33, one above PurchaseReturnScript at 32 and one below
            /// ComponentWeighingProductionScript at 34.
            /// </summary>
            ProductionScript,
            ComponentWeighingProductionScript,
            PutAwayScript,
            BulkReceptionScript,
            ShippingScript,
            BulkShippingScript,
            EnterLUIDDataScript,
            EnterSalesDeliveryDataScript,
            /// <summary>
            /// ASNReceptionScript is 41, and its screens are listed in ASNReceptionScript_Screens,
            /// the first of the screen enums below.
            /// </summary>
            ASNReceptionScript,
            SelectProductFromStockScript,
            WAMoveProcessingScript,
            DisassemblyScript,
            CreatePurchaseDocumentScript,
            ReceiveFromWHSScript,
            ConsolidatedAdHocMoveScript,
            CombinePackedLUIDScript,
            EnterWeighingScript,
            /// <summary>
            /// InventoryMainFlowScript is 50. The main-flow members that follow,
            /// LogisticsMainFlowScript and MainWarehouseMenuFlowScript, are 51 and 52.
            /// </summary>
            InventoryMainFlowScript,
            LogisticsMainFlowScript,
            MainWarehouseMenuFlowScript,
            MobilePackingScript,
            MoveFromWALocationScript,
            MoveMainFlowScript,
            ProductionMainFlowScript,
            PurchaseMainFlowScript,
            ReplenishScript,
            SalesMainFlowScript,
            TimeRegistrationScript,
            UndoPickingScript,
            QualityStatusScript,
            /// <summary>
            /// ReprintSchippingLabelScript is 63. Its spelling matches
            /// ReprintSchippingLabelScript_Screens, so a name built from this member by adding the
            /// suffix finds that enum.
            /// </summary>
            ReprintSchippingLabelScript,
            WeighingScript,
            PickingStepsScript,
            PrepareCartsScript,
            UnloadMovableLocationsToDockScript,
            RedoSalesInvoiceCreatedHookScript,
            /// <summary>
            /// RedoSalesDeliveryCreatedHookScript is the last member, with value 69, so the enum
            /// has 70 members. A new script appended after it gets 70.
            /// </summary>
            RedoSalesDeliveryCreatedHookScript

        }

        /// <summary>
        /// Each *_Screens enum lists the screens one script can show, numbered per screen kind.
        /// Values are implicit and follow declaration order, so new screens go at the end to keep
        /// existing values stable.
        /// </summary>
        public enum ASNReceptionScript_Screens
        {
            /// <summary>
            /// SelectLocationScreen1 is 0 and the last member, DecisionScreen6, is 18, so this enum
            /// has 19 values. ShowMessageScreen1 sits at 4, after the four screens declared before
            /// it.
            /// </summary>
            SelectLocationScreen1,
            SelectPOScreen1,
            EnterPOIScreen1,
            ShowReceivingItemsScreen1,
            ShowMessageScreen1,
            ShowMessageScreen2,
            ShowMessageScreen3,
            ShowMessageScreen4,
            ShowMessageScreen5,
            ShowMessageScreen6,
            ShowMessageScreen7,
            ShowMessageScreen8,
            ShowMessageScreen9,
            DecisionScreen1,
            DecisionScreen2,
            DecisionScreen3,
            DecisionScreen4,
            DecisionScreen5,
            DecisionScreen6
        }

        /// <summary>
        /// AdHocMoveScript_Screens has 40 members, from SelectButtonScreen1 at 0 to
        /// EnterStringValueScreen1 at 39. ShowMessageScreen1 is 13, so ShowMessageScreenN has value
        /// N + 12 for N from 1 to 19, and DecisionScreen1 follows at 32.
        /// </summary>
        public enum AdHocMoveScript_Screens
        {
            SelectButtonScreen1,
            SelectButtonScreen2,
            SelectButtonScreen3,
            SelectLocationScreen1,
            SelectLocationScreen2,
            SelectLocationScreen3,
            SelectLocationScreen4,
            SelectLocationScreen5,
            IdentifySSCCScreen1,
            IdentifyLocationScreen1,
            IdentifyLocationScreen2,
            IdentifyLocationScreen3,
            IdentifyLocationScreen4,
            ShowMessageScreen1,
            ShowMessageScreen2,
            ShowMessageScreen3,
            ShowMessageScreen4,
            ShowMessageScreen5,
            ShowMessageScreen6,
            ShowMessageScreen7,
            ShowMessageScreen8,
            ShowMessageScreen9,
            ShowMessageScreen10,
            ShowMessageScreen11,
            ShowMessageScreen12,
            ShowMessageScreen13,
            ShowMessageScreen14,
            ShowMessageScreen15,
            ShowMessageScreen16,
            ShowMessageScreen17,
            ShowMessageScreen18,
            ShowMessageScreen19,
            DecisionScreen1,
            DecisionScreen2,
            DecisionScreen3,
            DecisionScreen4,
            DecisionScreen5,
            DecisionScreen6,
            SelectReasonScreen1,
            EnterStringValueScreen1
        }

        /// <summary>
        /// AdHocPickingScript_Screens has 115 members. ShowMessageScreen1 is 14 and
        /// ShowMessageScreen63 is 76, so ShowMessageScreenN is N + 13. DecisionScreen1 follows at
        /// 77, and PickingDecisionScreen1, the last member, is 114.
        /// </summary>
        public enum AdHocPickingScript_Screens
        {
            SelectButtonScreen1,
            SelectButtonScreen2,
            SelectButtonScreen3,
            SelectButtonScreen4,
            SelectButtonScreen5,
            SelectButtonScreen6,
            SelectButtonScreen7,
            SelectButtonScreen8,
            SelectButtonScreen9,
            SelectButtonScreen10,
            SelectButtonScreen11,
            SelectButtonScreen12,
            SelectRouteScreen1,
            SelectPickListWithLockingScreen1,
            ShowMessageScreen1,
            ShowMessageScreen2,
            ShowMessageScreen3,
            ShowMessageScreen4,
            ShowMessageScreen5,
            ShowMessageScreen6,
            ShowMessageScreen7,
            ShowMessageScreen8,
            ShowMessageScreen9,
            ShowMessageScreen10,
            ShowMessageScreen11,
            ShowMessageScreen12,
            ShowMessageScreen13,
            ShowMessageScreen14,
            ShowMessageScreen15,
            ShowMessageScreen16,
            ShowMessageScreen17,
            ShowMessageScreen18,
            ShowMessageScreen19,
            ShowMessageScreen20,
            ShowMessageScreen21,
            ShowMessageScreen22,
            ShowMessageScreen23,
            ShowMessageScreen24,
            ShowMessageScreen25,
            ShowMessageScreen26,
            ShowMessageScreen27,
            ShowMessageScreen28,
            ShowMessageScreen29,
            ShowMessageScreen30,
            ShowMessageScreen31,
            ShowMessageScreen32,
            ShowMessageScreen33,
            ShowMessageScreen34,
            ShowMessageScreen35,
            ShowMessageScreen36,
            ShowMessageScreen37,
            ShowMessageScreen38,
            ShowMessageScreen39,
            ShowMessageScreen40,
            ShowMessageScreen41,
            ShowMessageScreen42,
            ShowMessageScreen43,
            ShowMessageScreen44,
            ShowMessageScreen45,
            ShowMessageScreen46,
            ShowMessageScreen47,
            ShowMessageScreen48,
            ShowMessageScreen49,
            ShowMessageScreen50,
            ShowMessageScreen51,
            ShowMessageScreen52,
            ShowMessageScreen53,
            ShowMessageScreen54,
            ShowMessageScreen55,
            ShowMessageScreen56,
            ShowMessageScreen57,
            ShowMessageScreen58,
            ShowMessageScreen59,
            ShowMessageScreen60,
            ShowMessageScreen61,
            ShowMessageScreen62,
            ShowMessageScreen63,
            DecisionScreen1,
            DecisionScreen2,
            DecisionScreen3,
            DecisionScreen4,
            DecisionScreen5,
            DecisionScreen6,
            DecisionScreen7,
            DecisionScreen8,
            DecisionScreen9,
            DecisionScreen10,
            DecisionScreen11,
            DecisionScreen12,
            DecisionScreen13,
            DecisionScreen14,
            DecisionScreen15,
            IdentifyLocationScreen1,
            SelectLocationScreen1,
            SelectLocationScreen2,
            SelectLocationScreen3,
            SelectLogisticCarrierScreen1,
            SelectProductScreen1,
            SelectProductScreen2,
            SelectProductScreen3,
            SelectProductWithInfoScreen1,
            IdentifyGS1DataAdHocPickingScreen1,
            IdentifyGS1DataAdHocPickingScreen2,
            IdentifyLocationAdHocPickingScreen1,
            SelectReasonScreen1,
            SelectReasonScreen2,
            EnterStringValueScreen1,
            EnterStringValueScreen2,
            SelectSSCCScreen1,
            SelectBatchNumberScreen1,
            SelectBatchNumberScreen2,
            PickingProductDecisionScreen1,
            IdentifySSCCScreen1,
            EnterDateScreen1,
            PickingDecisionScreen1
        }

        /// <summary>
        /// AdjustSSCCScript_Screens runs from IdentifyGS1DataScreen1 at 0 to DecisionScreen1 at 14,
        /// for 15 members. Names such as ShowMessageScreen1 recur across these enums, but each enum
        /// is a separate type, so members with equal values are not interchangeable without a cast.
        /// </summary>
        public enum AdjustSSCCScript_Screens
        {
            IdentifyGS1DataScreen1,
            SelectAlternateItemScreen1,
            EnterPackagingQuantityScreen1,
            EnterPackagingQuantityScreen2,
            EnterQuantityWithItemInfoScreen1,
            EnterQuantityWithItemInfoScreen2,
            EnterQuantityWithItemInfoScreen3,
            ShowMessageScreen1,
            ShowMessageScreen2,
            ShowMessageScreen3,
            ShowMessageScreen4,
            ShowMessageScreen5,
            SelectReasonScreen1,
            EnterStringValueScreen1,
            DecisionScreen1
        }

        /// <summary>
        /// BasicCycleCountingScript_Screens has 40 members. DecisionScreenN is N + 5 for N from 1
        /// to 10, so DecisionScreen1 is 6, and SelectAlternateItemScreen1 closes the list at 39.
        /// </summary>
        public enum BasicCycleCountingScript_Screens
        {
            SelectButtonScreen1,
            SelectButtonScreen2,
            ScanStringValueScreen1,
            SelectLocationScreen1,
            IdentifyGS1DataScreen1,
            IdentifyGS1DataScreen2,
            DecisionScreen1,
            DecisionScreen2,
            DecisionScreen3,
            DecisionScreen4,
            DecisionScreen5,
            DecisionScreen6,
            DecisionScreen7,
            DecisionScreen8,
            DecisionScreen9,
            DecisionScreen10,
            SelectProductScreen1,
            IdentifySSCCScreen1,
            ShowMessageScreen1,
            ShowMessageScreen2,
            ShowMessageScreen3,
            ShowMessageScreen4,
            ShowMessageScreen5,
            ShowMessageScreen6,
            ShowMessageScreen7,
            ShowMessageScreen8,
            EnterStringValueScreen1,
            EnterStringValueScreen2,
            EnterStringValueScreen3,
            EnterDateScreen1,
            EnterPackagingQuantityScreen1,
            EnterPackagingQuantityScreen2,
            EnterPackagingQuantityScreen3,
            EnterQuantityWithItemInfoScreen1,
            EnterQuantityWithItemInfoScreen2,
            EnterQuantityWithItemInfoScreen3,
            EnterQuantityWithItemInfoScreen4,
            ShowCountedItemsScreen1,
            SelectReasonScreen1,
            SelectAlternateItemScreen1
        }

        /// <summary>
        /// BulkReceptionScript_Screens holds 43 values. ShowMessageScreenN is N + 6, running from
        /// ShowMessageScreen1 at 7 to ShowMessageScreen15 at 21. DecisionScreen1 follows at 22, and
        /// SelectLocationScreen1 is last at 42.
        /// </summary>
        public enum BulkReceptionScript_Screens
        {
            SelectButtonScreen1,
            SelectButtonScreen2,
            SelectSupplierScreen1,
            SelectPOScreen1,
            EnterStringValueScreen1,
            EnterStringValueScreen2,
            EnterStringValueScreen3,
            ShowMessageScreen1,
            ShowMessageScreen2,
            ShowMessageScreen3,
            ShowMessageScreen4,
            ShowMessageScreen5,
            ShowMessageScreen6,
            ShowMessageScreen7,
            ShowMessageScreen8,
            ShowMessageScreen9,
            ShowMessageScreen10,
            ShowMessageScreen11,
            ShowMessageScreen12,
            ShowMessageScreen13,
            ShowMessageScreen14,
            ShowMessageScreen15,
            DecisionScreen1,
            DecisionScreen2,
            DecisionScreen3,
            DecisionScreen4,
            DecisionScreen5,
            DecisionScreen6,
            DecisionScreen7,
            DecisionScreen8,
            DecisionScreen9,
            DecisionScreen10,
            SelectPOLineScreen1,
            SelectProductScreen1,
            SelectReasonScreen1,
            SelectReasonScreen2,
            IdentifyBatchNumberScreen1,
            IdentifyBatchNumberScreen2,
            EnterBestBeforeDateScreen1,
            EnterQuantityWithItemInfoScreen1,
            SelectZoneTypeScreen1,
            IdentifyLocationScreen1,
            SelectLocationScreen1
        }

        /// <summary>
        /// In BulkShippingScript_Screens, SelectSalesOrderScreen1 is 0 and ShowMessageScreenN
        /// equals N for N from 1 to 24. DecisionScreen6 ends the list at 32, for 33 members.
        /// </summary>
        public enum BulkShippingScript_Screens
        {
            SelectSalesOrderScreen1,
            ShowMessageScreen1,
            ShowMessageScreen2,
            ShowMessageScreen3,
            ShowMessageScreen4,
            ShowMessageScreen5,
            ShowMessageScreen6,
            ShowMessageScreen7,
            ShowMessageScreen8,
            ShowMessageScreen9,
            ShowMessageScreen10,
            ShowMessageScreen11,
            ShowMessageScreen12,
            ShowMessageScreen13,
            ShowMessageScreen14,
            ShowMessageScreen15,
            ShowMessageScreen16,
            ShowMessageScreen17,
            ShowMessageScreen18,
            ShowMessageScreen19,
            ShowMessageScreen20,
            ShowMessageScreen21,
            ShowMessageScreen22,
            ShowMessageScreen23,
            ShowMessageScreen24,
            SelectSalesOrderLineScreen1,
            SelectLocationScreen1,
            DecisionScreen1,
            DecisionScreen2,
            DecisionScreen3,
            DecisionScreen4,
            DecisionScreen5,
            DecisionScreen6
        }

        /// <summary>
        /// ChecksScript_Screens has 30 members. ShowMessageScreenN is N + 4, from
        /// ShowMessageScreen1 at 5 to ShowMessageScreen16 at 20, and ShowGlobalInformationScreen1
        /// is 29.
        /// </summary>
        public enum ChecksScript_Screens
        {
            SelectButtonScreen1,
            SelectButtonScreen2,
            IdentifyGS1DataScreen1,
            IdentifyGS1DataScreen2,
            IdentifyGS1DataScreen3,
            ShowMessageScreen1,
            ShowMessageScreen2,
            ShowMessageScreen3,
            ShowMessageScreen4,
            ShowMessageScreen5,
            ShowMessageScreen6,
            ShowMessageScreen7,
            ShowMessageScreen8,
            ShowMessageScreen9,
            ShowMessageScreen10,
            ShowMessageScreen11,
            ShowMessageScreen12,
            ShowMessageScreen13,
            ShowMessageScreen14,
            ShowMessageScreen15,
            ShowMessageScreen16,
            SelectProductScreen1,
            SelectStockItemScreen1,
            SelectStockItemScreen2,
            IdentifyLocationScreen1,
            SelectLocationScreen1,
            SelectLocationScreen2,
            ShowCountedItemsScreen1,
            ShowGlobalSSCCInformationScreen1,
            ShowGlobalInformationScreen1
        }

        /// <summary>
        /// CombinePackedLUIDScript_Screens opens with ShowMessageScreen1 to ShowMessageScreen6 at 0
        /// to 5, so here ShowMessageScreenN is N - 1. DecisionScreen2 is last at 14.
        /// </summary>
        public enum CombinePackedLUIDScript_Screens
        {
            ShowMessageScreen1,
            ShowMessageScreen2,
            ShowMessageScreen3,
            ShowMessageScreen4,
            ShowMessageScreen5,
            ShowMessageScreen6,
            SelectCustomerAddressScreen1,
            IdentifyGS1DataScreen1,
            IdentifyGS1DataScreen2,
            IdentifyGS1DataScreen3,
            SelectProductScreen1,
            SelectBatchNumberScreen1,
            SelectButtonScreen1,
            DecisionScreen1,
            DecisionScreen2
        }

        /// <summary>
        /// ComponentWeighingProductionScript_Screens has 14 values, and InteractiveScaleScreen1 is
        /// the last at 13.
        /// </summary>
        public enum ComponentWeighingProductionScript_Screens
        {
            SelectLocationScreen1,
            SelectProductionOrderScreen1,
            SelectItemToPrepareScreen1,
            DecisionScreen1,
            DecisionScreen2,
            DecisionScreen3,
            DecisionScreen4,
            ShowMessageScreen1,
            ShowMessageScreen2,
            ShowMessageScreen3,
            ShowMessageScreen4,
            ShowMessageScreen5,
            ShowMessageScreen6,
            InteractiveScaleScreen1
        }

        /// <summary>
        /// ConsolidatedAdHocMoveScript_Screens has 28 values, from ScanStringValueScreen1 at 0 to
        /// EnterStringValueScreen1 at 27. IdentifyMultipleSSCCScreen1 is 5.
        /// </summary>
        public enum ConsolidatedAdHocMoveScript_Screens
        {
            ScanStringValueScreen1,
            ScanStringValueScreen2,
            SelectLocationScreen1,
            SelectLocationScreen2,
            SelectLocationScreen3,
            IdentifyMultipleSSCCScreen1,
            SelectProductWithQuantityScreen1,
            SelectBatchNumberScreen1,
            SelectSSCCScreen1,
            SelectButtonScreen1,
            SelectButtonScreen2,
            SelectButtonScreen3,
            IdentifyLocationScreen1,
            ShowMessageScreen1,
            ShowMessageScreen2,
            ShowMessageScreen3,
            ShowMessageScreen4,
            ShowMessageScreen5,
            ShowMessageScreen6,
            ShowMessageScreen7,
            ShowMessageScreen8,
            ShowMessageScreen9,
            SelectProductScreen1,
            DecisionScreen1,
            DecisionScreen2,
            DecisionScreen3,
            SelectReasonScreen1,
            EnterStringValueScreen1
        }

        /// <summary>
        /// In CountPickedColliScript_Screens, EnterQuantityWithItemInfoScreen1 is 0 and
        /// ShowMessageScreen1 to 3 take 1 to 3, so ShowMessageScreenN equals N.
        /// </summary>
        public enum CountPickedColliScript_Screens
        {
            EnterQuantityWithItemInfoScreen1,
            ShowMessageScreen1,
            ShowMessageScreen2,
            ShowMessageScreen3
        }

        /// <summary>
        /// CreatePurchaseDocumentScript_Screens has 12 values, and the three ShowMessageScreens at
        /// the end are 9 to 11.
        /// </summary>
        public enum CreatePurchaseDocumentScript_Screens
        {
            SelectLocationScreen1,
            SelectSupplierScreen1,
            IdentifyGS1DataScreen1,
            DecisionScreen1,
            SelectProductScreen1,
            ShowProductInfoScreen1,
            EnterQuantityWithProductPricesScreen1,
            ShowAllOrderedItemsScreen1,
            SelectButtonScreen1,
            ShowMessageScreen1,
            ShowMessageScreen2,
            ShowMessageScreen3
        }

        /// <summary>
        /// CycleCountingScript_Screens has 60 values. It opens with ShowMessageScreen1, so
        /// ShowMessageScreenN is N - 1 up to ShowMessageScreen20 at 19. SelectAlternateItemScreen1
        /// is last at 59.
        /// </summary>
        public enum CycleCountingScript_Screens
        {
            ShowMessageScreen1,
            ShowMessageScreen2,
            ShowMessageScreen3,
            ShowMessageScreen4,
            ShowMessageScreen5,
            ShowMessageScreen6,
            ShowMessageScreen7,
            ShowMessageScreen8,
            ShowMessageScreen9,
            ShowMessageScreen10,
            ShowMessageScreen11,
            ShowMessageScreen12,
            ShowMessageScreen13,
            ShowMessageScreen14,
            ShowMessageScreen15,
            ShowMessageScreen16,
            ShowMessageScreen17,
            ShowMessageScreen18,
            ShowMessageScreen19,
            ShowMessageScreen20,
            SelectButtonScreen1,
            SelectButtonScreen2,
            SelectButtonScreen3,
            IdentifyLocationScreen1,
            SelectLocationScreen1,
            SelectLocationScreen2,
            DecisionScreen1,
            DecisionScreen2,
            DecisionScreen3,
            DecisionScreen4,
            DecisionScreen5,
            DecisionScreen6,
            DecisionScreen7,
            DecisionScreen8,
            DecisionScreen9,
            DecisionScreen10,
            DecisionScreen11,
            DecisionScreen12,
            DecisionScreen13,
            DecisionScreen14,
            DecisionScreen15,
            DecisionScreen16,
            IdentifyGS1DataScreen1,
            IdentifyGS1DataScreen2,
            IdentifyGS1DataScreen3,
            SelectProductScreen1,
            EnterStringValueScreen1,
            EnterStringValueScreen2,
            EnterDateScreen1,
            EnterPackagingQuantityScreen1,
            EnterPackagingQuantityScreen2,
            EnterPackagingQuantityScreen3,
            EnterQuantityWithItemInfoScreen1,
            EnterQuantityWithItemInfoScreen2,
            EnterQuantityWithItemInfoScreen3,
            EnterQuantityWithItemInfoScreen4,
            ShowCountedItemsScreen1,
            SelectReasonScreen1,
            EnterQuantityScreen1,
            SelectAlternateItemScreen1
        }

        /// <summary>
        /// DisassemblyScript_Screens has 53 values. ShowMessageScreenN is N + 2, so
        /// ShowMessageScreen22 is 24, and EnterConsumeItemsScreen1 is last at 52.
        /// </summary>
        public enum DisassemblyScript_Screens
        {
            SelectLocationScreen1,
            SelectProductionOrderScreen1,
            ShowProductionInfoScreen1,
            ShowMessageScreen1,
            ShowMessageScreen2,
            ShowMessageScreen3,
            ShowMessageScreen4,
            ShowMessageScreen5,
            ShowMessageScreen6,
            ShowMessageScreen7,
            ShowMessageScreen8,
            ShowMessageScreen9,
            ShowMessageScreen10,
            ShowMessageScreen11,
            ShowMessageScreen12,
            ShowMessageScreen13,
            ShowMessageScreen14,
            ShowMessageScreen15,
            ShowMessageScreen16,
            ShowMessageScreen17,
            ShowMessageScreen18,
            ShowMessageScreen19,
            ShowMessageScreen20,
            ShowMessageScreen21,
            ShowMessageScreen22,
            DecisionScreen1,
            DecisionScreen2,
            DecisionScreen3,
            DecisionScreen4,
            DecisionScreen5,
            DecisionScreen6,
            DecisionScreen7,
            DecisionScreen8,
            DecisionScreen9,
            SelectProductionTaskScreen1,
            SelectProductionOrderLineScreen1,
            EnterStringValueScreen1,
            EnterStringValueScreen2,
            EnterDateScreen1,
            EnterDateScreen2,
            SelectProductScreen1,
            SelectButtonScreen1,
            SelectButtonScreen2,
            SelectButtonScreen3,
            SelectButtonScreen4,
            SelectButtonScreen5,
            IdentifyMultipleSSCCScreen1,
            EnterWeightItemQuantityCombinedScreen1,
            EnterItemQuantityCombinedScreen1,
            EnterPackagingQuantityScreen1,
            EnterPackagingQuantityScreen2,
            SelectLineUpLocationScreen1,
            EnterConsumeItemsScreen1
        }

        /// <summary>
        /// This enum carries the script name without the _Screens suffix used by the others. Code
        /// that builds enum names by convention will not find it under the suffixed name.
        /// </summary>
        public enum EnterBatchAttributesScript
        {
            /// <summary>
            /// The four members take 0 to 3. EnterQualityValuesScript_Screens declares the same
            /// four names first and in the same order, so those names have equal values in both
            /// enums.
            /// </summary>
            EnterStringValueScreen1,
            EnterDateScreen1,
            EnterQuantityScreen1,
            SelectEnterStringValueScreen1
        }

        /// <summary>
        /// EnterLUIDDataScript_Screens has 11 values. EnterQuantityScreen1 to 4 are 1 to 4, so
        /// EnterQuantityScreenN equals N here, and DecisionScreen1 is 10.
        /// </summary>
        public enum EnterLUIDDataScript_Screens
        {
            EnterWeightWithInfoScreen1,
            EnterQuantityScreen1,
            EnterQuantityScreen2,
            EnterQuantityScreen3,
            EnterQuantityScreen4,
            SelectCodeNameScreen1,
            SelectCodeNameScreen2,
            ShowMessageScreen1,
            ShowMessageScreen2,
            ShowMessageScreen3,
            DecisionScreen1
        }

        /// <summary>
        /// EnterPackagingQuantityScript_Screens has three values, 0 to 2, ending with
        /// EnterQuantityWithItemInfoScreen1 at 2.
        /// </summary>
        public enum EnterPackagingQuantityScript_Screens
        {
            EnterPackagingQuantityScreen1,
            EnterPackagingQuantityScreen2,
            EnterQuantityWithItemInfoScreen1
        }

        /// <summary>
        /// EnterQualityValuesScript_Screens has seven values. After the four entry screens,
        /// ShowMessageScreen1 and 2 are 4 and 5, and DecisionScreen1 is 6.
        /// </summary>
        public enum EnterQualityValuesScript_Screens
        {
            EnterStringValueScreen1,
            EnterDateScreen1,
            EnterQuantityScreen1,
            SelectEnterStringValueScreen1,
            ShowMessageScreen1,
            ShowMessageScreen2,
            DecisionScreen1
        }

        /// <summary>
        /// Declaration order here does not follow screen numbers, since kinds are interleaved.
        /// Implicit values follow this order, not the numeric suffixes.
        /// </summary>
        public enum EnterQuantityScript_Screens
        {
            /// <summary>
            /// ShowMessageScreen1 is 0 and EnterQuantityWithItemInfoScreen1 is 1, so
            /// Picking_EnterQuantityWithPickingInfoScreen1 takes 2.
            /// </summary>
            ShowMessageScreen1,
            EnterQuantityWithItemInfoScreen1,
            /// <summary>
            /// The Picking_ and Weighing_ prefixes are part of the member names. They are distinct
            /// from the unprefixed screens of the same kind.
            /// </summary>
            Picking_EnterQuantityWithPickingInfoScreen1,
            EnterQuantityWithItemInfoScreen2,
            Picking_EnterQuantityWithPickingInfoScreen2,
            IdentifyMultipleSerialNumberScreen1,
            IdentifyMultipleSerialNumberScreen2,
            IdentifyMultipleSerialNumberScreen3,
            /// <summary>
            /// DecisionScreen1 is 8. It follows the five screens from
            /// EnterQuantityWithItemInfoScreen2 at 3 to IdentifyMultipleSerialNumberScreen3 at 7.
            /// </summary>
            DecisionScreen1,
            ShowMessageScreen2,
            ShowMessageScreen3,
            DecisionScreen2,
            DecisionScreen3,
            IdentifyMultipleSerialNumberScreen4,
            IdentifyMultipleSerialNumberScreen5,
            /// <summary>
            /// ShowMessageScreen4 is 15, while ShowMessageScreen1 is 0 and ShowMessageScreen2 is 9,
            /// so the gaps between values of one kind are uneven here.
            /// </summary>
            ShowMessageScreen4,
            ShowMessageScreen5,
            ShowMessageScreen6,
            EnterQuantityWithItemInfoScreen3,
            Picking_EnterQuantityWithPickingInfoScreen3,
            EnterQuantityWithItemInfoScreen4,
            Picking_EnterQuantityWithPickingInfoScreen4,
            ShowMessageScreen7,
            ShowMessageScreen8,
            ShowMessageScreen9,
            ShowMessageScreen10,
            ShowMessageScreen11,
            ShowMessageScreen12,
            ShowMessageScreen13,
            /// <summary>
            /// Weighing_EnterWeightWithItemInfoScreen1 is 29 and the second is 30.
            /// SelectCodeNameScreen1 closes the enum at 31, giving 32 members. The trailing comma
            /// after it is allowed by the language and has no effect.
            /// </summary>
            Weighing_EnterWeightWithItemInfoScreen1,
            Weighing_EnterWeightWithItemInfoScreen2,
            SelectCodeNameScreen1,
        }

        /// <summary>
        /// EnterSalesDeliveryDataScript_Screens has four values, 0 to 3, from
        /// SelectLicensePlateScreen1 to EnterStringValueScreen1.
        /// </summary>
        public enum EnterSalesDeliveryDataScript_Screens
        {
            SelectLicensePlateScreen1,
            SelectDriverScreen1,
            SelectEnterStringValueScreen1,
            EnterStringValueScreen1
        }

        /// <summary>
        /// EnterWeighingScript_Screens has 17 values. DecisionScreenN equals N for N from 1 to 6,
        /// ShowMessageScreenN is N + 6, and SelectScaleScreen1 is 16.
        /// </summary>
        public enum EnterWeighingScript_Screens
        {
            BatchWeighingTaskScreen1,
            DecisionScreen1,
            DecisionScreen2,
            DecisionScreen3,
            DecisionScreen4,
            DecisionScreen5,
            DecisionScreen6,
            ShowMessageScreen1,
            ShowMessageScreen2,
            ShowMessageScreen3,
            ShowMessageScreen4,
            ShowMessageScreen5,
            ShowMessageScreen6,
            ShowMessageScreen7,
            ShowMessageScreen8,
            ShowMessageScreen9,
            SelectScaleScreen1
        }

        /// <summary>
        /// A single-line declaration. The trailing semicolon after the enum body is allowed by the
        /// language and has no effect.
        /// </summary>
        public enum GetInitialDataScript_Screens { ShowMessageScreen1, ShowMessageScreen2 };

        /// <summary>
        /// SelectButtonScreen1 is 0 and ShowMessageScreen1 is 1. Eight other enums declare the same
        /// two names in the same order, so their values agree: LogisticsMainFlowScript_Screens,
        /// MainTouchFlowScript_Screens, MainWarehouseFlowScript_Screens,
        /// MainWarehouseMenuFlowScript_Screens, MoveMainFlowScript_Screens,
        /// ProductionMainFlowScript_Screens, PurchaseMainFlowScript_Screens and
        /// SalesMainFlowScript_Screens.
        /// </summary>
        public enum InventoryMainFlowScript_Screens
        {
            SelectButtonScreen1,
            ShowMessageScreen1
        }

        /// <summary>
        /// ShowMessageScreen1 to 3 are 0 to 2 and LogonScreen1 is 3. WeighingScript_Screens also
        /// has a LogonScreen1, there with value 8.
        /// </summary>
        public enum LogOnScript_Screens { ShowMessageScreen1, ShowMessageScreen2, ShowMessageScreen3, LogonScreen1 };

        public enum LogisticsMainFlowScript_Screens
        {
            SelectButtonScreen1,
            ShowMessageScreen1
        }

        /// <summary>
        /// MainShowroomFlowScript_Screens has 22 values. ShowMessageScreen1 to 8 are 0 to 7, and
        /// EnterDateScreen1 is last at 21.
        /// </summary>
        public enum MainShowroomFlowScript_Screens
        {
            ShowMessageScreen1,
            ShowMessageScreen2,
            ShowMessageScreen3,
            ShowMessageScreen4,
            ShowMessageScreen5,
            ShowMessageScreen6,
            ShowMessageScreen7,
            ShowMessageScreen8,
            SelectButtonScreen1,
            SelectButtonScreen2,
            EnterStringValueScreen1,
            SelectCustomerScreen1,
            IdentifyGS1DataScreen1,
            DecisionScreen1,
            DecisionScreen2,
            DecisionScreen3,
            SelectProductScreen1,
            ShowProductInfoScreen1,
            EnterQuantityWithProductPricesScreen1,
            EnterQuantityWithProductPricesScreen2,
            ShowAllOrderedItemsScreen1,
            EnterDateScreen1
        }

        public enum MainTouchFlowScript_Screens
        {
            SelectButtonScreen1,
            ShowMessageScreen1
        }
        /// <summary>
        /// Each of these two single-line enums has one member, ShowMessageScreen1, with value 0,
        /// which is also the default value of the enum type.
        /// </summary>
        public enum MainTouchPackingFlowScript_Screens { ShowMessageScreen1 };
        public enum MainTouchProductionFlowScript_Screens { ShowMessageScreen1 };

        public enum MainWarehouseFlowScript_Screens
        {
            SelectButtonScreen1,
            ShowMessageScreen1
        }

        public enum MainWarehouseMenuFlowScript_Screens
        {
            SelectButtonScreen1,
            ShowMessageScreen1
        }

        /// <summary>
        /// MobilePackingScript_Screens has 63 values. ShowMessageScreenN is N + 8, so
        /// ShowMessageScreen33 is 41, and DecisionScreenN is N + 41, so DecisionScreen17 is 58.
        /// ShowPickedPalletScreen1 is last at 62, followed by a trailing comma.
        /// </summary>
        public enum MobilePackingScript_Screens
        {
            SelectLocationScreen1,
            SelectLocationScreen2,
            SelectSSCCToPackScreen1,
            SelectSSCCToPackScreen2,
            SelectProductScreen1,
            SelectProductScreen2,
            SelectProductScreen3,
            EnterStringValueScreen1,
            SelectCustomerAddressScreen1,
            ShowMessageScreen1,
            ShowMessageScreen2,
            ShowMessageScreen3,
            ShowMessageScreen4,
            ShowMessageScreen5,
            ShowMessageScreen6,
            ShowMessageScreen7,
            ShowMessageScreen8,
            ShowMessageScreen9,
            ShowMessageScreen10,
            ShowMessageScreen11,
            ShowMessageScreen12,
            ShowMessageScreen13,
            ShowMessageScreen14,
            ShowMessageScreen15,
            ShowMessageScreen16,
            ShowMessageScreen17,
            ShowMessageScreen18,
            ShowMessageScreen19,
            ShowMessageScreen20,
            ShowMessageScreen21,
            ShowMessageScreen22,
            ShowMessageScreen23,
            ShowMessageScreen24,
            ShowMessageScreen25,
            ShowMessageScreen26,
            ShowMessageScreen27,
            ShowMessageScreen28,
            ShowMessageScreen29,
            ShowMessageScreen30,
            ShowMessageScreen31,
            ShowMessageScreen32,
            ShowMessageScreen33,
            DecisionScreen1,
            DecisionScreen2,
            DecisionScreen3,
            DecisionScreen4,
            DecisionScreen5,
            DecisionScreen6,
            DecisionScreen7,
            DecisionScreen8,
            DecisionScreen9,
            DecisionScreen10,
            DecisionScreen11,
            DecisionScreen12,
            DecisionScreen13,
            DecisionScreen14,
            DecisionScreen15,
            DecisionScreen16,
            DecisionScreen17,
            IdentifyGS1DataScreen1,
            SelectButtonScreen1,
            IdentifyFullPalletPickingScreen1,
            ShowPickedPalletScreen1,
        }

        /// <summary>
        /// MoveFromWALocationScript_Screens has 25 values. ShowMessageScreenN is N + 2 through
        /// ShowMessageScreen15 at 17, and DecisionScreen2 is last at 24.
        /// </summary>
        public enum MoveFromWALocationScript_Screens
        {
            SelectLocationScreen1,
            SelectLocationScreen2,
            IdentifyGS1DataScreen1,
            ShowMessageScreen1,
            ShowMessageScreen2,
            ShowMessageScreen3,
            ShowMessageScreen4,
            ShowMessageScreen5,
            ShowMessageScreen6,
            ShowMessageScreen7,
            ShowMessageScreen8,
            ShowMessageScreen9,
            ShowMessageScreen10,
            ShowMessageScreen11,
            ShowMessageScreen12,
            ShowMessageScreen13,
            ShowMessageScreen14,
            ShowMessageScreen15,
            SelectProductScreen1,
            SelectProductScreen2,
            SelectButtonScreen1,
            SelectButtonScreen2,
            ScanStringValueScreen1,
            DecisionScreen1,
            DecisionScreen2
        }

        public enum MoveMainFlowScript_Screens
        {
            SelectButtonScreen1,
            ShowMessageScreen1
        }

        /// <summary>
        /// MoveMultipleSSCCScript_Screens has 26 values. ShowMessageScreenN is N + 1 through
        /// ShowMessageScreen14 at 15, and EnterStringValueScreen1 is 25.
        /// </summary>
        public enum MoveMultipleSSCCScript_Screens
        {
            IdentifyMultipleSSCCScreen1,
            IdentifyLocationScreen1,
            ShowMessageScreen1,
            ShowMessageScreen2,
            ShowMessageScreen3,
            ShowMessageScreen4,
            ShowMessageScreen5,
            ShowMessageScreen6,
            ShowMessageScreen7,
            ShowMessageScreen8,
            ShowMessageScreen9,
            ShowMessageScreen10,
            ShowMessageScreen11,
            ShowMessageScreen12,
            ShowMessageScreen13,
            ShowMessageScreen14,
            SelectLocationScreen1,
            SelectLocationScreen2,
            SelectButtonScreen1,
            ScanStringValueScreen1,
            DecisionScreen1,
            DecisionScreen2,
            DecisionScreen3,
            DecisionScreen4,
            SelectReasonScreen1,
            EnterStringValueScreen1
        }

        /// <summary>
        /// MoveOrderScript_Screens has 42 values. It opens with ShowMessageScreen1 at 0, so
        /// ShowMessageScreenN is N - 1 up to ShowMessageScreen18 at 17, and SelectMOHeaderScreen1
        /// follows at 18.
        /// </summary>
        public enum MoveOrderScript_Screens
        {
            ShowMessageScreen1,
            ShowMessageScreen2,
            ShowMessageScreen3,
            ShowMessageScreen4,
            ShowMessageScreen5,
            ShowMessageScreen6,
            ShowMessageScreen7,
            ShowMessageScreen8,
            ShowMessageScreen9,
            ShowMessageScreen10,
            ShowMessageScreen11,
            ShowMessageScreen12,
            ShowMessageScreen13,
            ShowMessageScreen14,
            ShowMessageScreen15,
            ShowMessageScreen16,
            ShowMessageScreen17,
            ShowMessageScreen18,
            SelectMOHeaderScreen1,
            SelectMOScreen1,
            IdentifyFullPalletPickingScreen1,
            IdentifyFullPalletPickingScreen2,
            IdentifyFullPalletPickingScreen3,
            IdentifyLocationAdHocPickingScreen1,
            SelectLocationScreen1,
            SelectLocationScreen2,
            IdentifyGS1DataAdHocPickingScreen1,
            SelectProductScreen1,
            SelectProductScreen2,
            SelectSSCCScreen1,
            SelectBatchNumberScreen1,
            SelectButtonScreen1,
            SelectButtonScreen2,
            SelectButtonScreen3,
            ScanStringValueScreen1,
            DecisionScreen1,
            DecisionScreen2,
            DecisionScreen3,
            DecisionScreen4,
            DecisionScreen5,
            SelectReasonScreen1,
            EnterStringValueScreen1
        }

        /// <summary>
        /// MovePartialSSCCScript_Screens has 32 values. ShowMessageScreenN is N - 1 through
        /// ShowMessageScreen15 at 14, and SelectBeasLockedItemScreen1, the last member, is 31.
        /// </summary>
        public enum MovePartialSSCCScript_Screens
        {
            ShowMessageScreen1,
            ShowMessageScreen2,
            ShowMessageScreen3,
            ShowMessageScreen4,
            ShowMessageScreen5,
            ShowMessageScreen6,
            ShowMessageScreen7,
            ShowMessageScreen8,
            ShowMessageScreen9,
            ShowMessageScreen10,
            ShowMessageScreen11,
            ShowMessageScreen12,
            ShowMessageScreen13,
            ShowMessageScreen14,
            ShowMessageScreen15,
            ScanStringValueScreen1,
            ScanStringValueScreen2,
            SelectLocationScreen1,
            SelectLocationScreen2,
            SelectLocationScreen3,
            IdentifySSCCScreen1,
            SelectSSCCScreen1,
            IdentifyLocationScreen1,
            SelectButtonScreen1,
            SelectProductScreen1,
            DecisionScreen1,
            DecisionScreen2,
            DecisionScreen3,
            DecisionScreen4,
            SelectReasonScreen1,
            EnterStringValueScreen1,
            SelectBeasLockedItemScreen1
        }

        /// <summary>
        /// MoveToProductionLineScript_Screens has 13 values, from SelectButtonScreen1 at 0 to
        /// SelectBatchNumberScreen1 at 12.
        /// </summary>
        public enum MoveToProductionLineScript_Screens
        {
            SelectButtonScreen1,
            SelectButtonScreen2,
            DecisionScreen1,
            DecisionScreen2,
            ShowMessageScreen1,
            ShowMessageScreen2,
            ShowMessageScreen3,
            IdentifySSCCScreen1,
            IdentifyGS1DataScreen1,
            SelectProductScreen1,
            SelectLocationScreen1,
            SelectLocationScreen2,
            SelectBatchNumberScreen1
        }

        /// <summary>
        /// MoveToProductionLineStandAloneScript_Screens has 16 values. Its four ShowMessageScreens
        /// are 0 to 3, and SelectButtonScreen1 is 15.
        /// </summary>
        public enum MoveToProductionLineStandAloneScript_Screens
        {
            ShowMessageScreen1,
            ShowMessageScreen2,
            ShowMessageScreen3,
            ShowMessageScreen4,
            SelectLocationScreen1,
            SelectLocationScreen2,
            SelectLocationScreen3,
            SelectProductionOrderScreen1,
            ShowProductionInfoScreen1,
            ShowProductionPickItemsScreen1,
            IdentifyGS1DataScreen1,
            IdentifyGS1DataScreen2,
            SelectProductScreen1,
            SelectSSCCScreen1,
            SelectBatchNumberScreen1,
            SelectButtonScreen1
        }

        /// <summary>
        /// PackingScript_Screens has 88 values. ShowMessageScreenN is N + 15, so ShowMessageScreen1
        /// is 16 and ShowMessageScreen44 is 59. DecisionScreen1 is 61, and PackingMainScreen1
        /// closes the list at 87.
        /// </summary>
        public enum PackingScript_Screens
        {
            SelectLocationScreen1,
            SelectLocationScreen2,
            SelectSSCCToPackScreen1,
            SelectSSCCToPackScreen2,
            SelectButtonScreen1,
            SelectButtonScreen2,
            SelectButtonScreen3,
            SelectButtonScreen4,
            SelectButtonScreen5,
            SelectButtonScreen6,
            SelectButtonScreen7,
            SelectProductScreen1,
            SelectProductScreen2,
            SelectProductScreen3,
            SelectProductScreen4,
            SelectProductScreen5,
            ShowMessageScreen1,
            ShowMessageScreen2,
            ShowMessageScreen3,
            ShowMessageScreen4,
            ShowMessageScreen5,
            ShowMessageScreen6,
            ShowMessageScreen7,
            ShowMessageScreen8,
            ShowMessageScreen9,
            ShowMessageScreen10,
            ShowMessageScreen11,
            ShowMessageScreen12,
            ShowMessageScreen13,
            ShowMessageScreen14,
            ShowMessageScreen15,
            ShowMessageScreen16,
            ShowMessageScreen17,
            ShowMessageScreen18,
            ShowMessageScreen19,
            ShowMessageScreen20,
            ShowMessageScreen21,
            ShowMessageScreen22,
            ShowMessageScreen23,
            ShowMessageScreen24,
            ShowMessageScreen25,
            ShowMessageScreen26,
            ShowMessageScreen27,
            ShowMessageScreen28,
            ShowMessageScreen29,
            ShowMessageScreen30,
            ShowMessageScreen31,
            ShowMessageScreen32,
            ShowMessageScreen33,
            ShowMessageScreen34,
            ShowMessageScreen35,
            ShowMessageScreen36,
            ShowMessageScreen37,
            ShowMessageScreen38,
            ShowMessageScreen39,
            ShowMessageScreen40,
            ShowMessageScreen41,
            ShowMessageScreen42,
            ShowMessageScreen43,
            ShowMessageScreen44,
            SelectPickListScreen1,
            DecisionScreen1,
            DecisionScreen2,
            DecisionScreen3,
            DecisionScreen4,
            DecisionScreen5,
            DecisionScreen6,
            DecisionScreen7,
            DecisionScreen8,
            DecisionScreen9,
            DecisionScreen10,
            DecisionScreen11,
            DecisionScreen12,
            DecisionScreen13,
            DecisionScreen14,
            EnterStringValueScreen1,
            EnterStringValueScreen2,
            SelectCustomerAddressScreen1,
            IdentifyFullPalletPickingScreen1,
            IdentifyMultipleSSCCScreen1,
            IdentifySSCCScreen1,
            SelectReasonScreen1,
            ScanStringValueScreen1,
            PackingLUIDFinishedScreen1,
            EnterQuantityScreen1,
            EnterQuantityScreen2,
            EnterQuantityScreen3,
            PackingMainScreen1
        }

        /// <summary>
        /// PickingForProductionScript_Screens has 58 values. ShowMessageScreenN is N + 8 through
        /// ShowMessageScreen21 at 29, and EnterStringValueScreen1 is last at 57.
        /// </summary>
        public enum PickingForProductionScript_Screens
        {
            SelectButtonScreen1,
            SelectButtonScreen2,
            SelectButtonScreen3,
            SelectButtonScreen4,
            SelectProductionOrderScreen1,
            SelectLocationScreen1,
            SelectLocationScreen2,
            SelectLocationScreen3,
            SelectLocationScreen4,
            ShowMessageScreen1,
            ShowMessageScreen2,
            ShowMessageScreen3,
            ShowMessageScreen4,
            ShowMessageScreen5,
            ShowMessageScreen6,
            ShowMessageScreen7,
            ShowMessageScreen8,
            ShowMessageScreen9,
            ShowMessageScreen10,
            ShowMessageScreen11,
            ShowMessageScreen12,
            ShowMessageScreen13,
            ShowMessageScreen14,
            ShowMessageScreen15,
            ShowMessageScreen16,
            ShowMessageScreen17,
            ShowMessageScreen18,
            ShowMessageScreen19,
            ShowMessageScreen20,
            ShowMessageScreen21,
            SelectProductionOrderLineScreen1,
            DecisionScreen1,
            DecisionScreen2,
            DecisionScreen3,
            DecisionScreen4,
            DecisionScreen5,
            DecisionScreen6,
            DecisionScreen7,
            DecisionScreen8,
            DecisionScreen9,
            DecisionScreen10,
            DecisionScreen11,
            IdentifyFullPalletPickingScreen1,
            IdentifyLocationScreen1,
            IdentifyLocationScreen2,
            SelectAlternateItemScreen1,
            IdentifyGS1DataPickingScreen1,
            SelectProductScreen1,
            SelectProductScreen2,
            SelectProductScreen3,
            SelectBatchNumberScreen1,
            SelectBatchNumberScreen2,
            IdentifyGS1DataScreen1,
            IdentifyGS1DataScreen2,
            SelectSSCCScreen1,
            ScanStringValueScreen1,
            SelectReasonScreen1,
            EnterStringValueScreen1
        }

        /// <summary>
        /// PickingScript_Screens has 119 values. ShowMessageScreenN is N - 1 up to
        /// ShowMessageScreen61 at 60, and ScanStringValueScreen1 follows at 61.
        /// </summary>
        public enum PickingScript_Screens
        {
            ShowMessageScreen1,
            ShowMessageScreen2,
            ShowMessageScreen3,
            ShowMessageScreen4,
            ShowMessageScreen5,
            ShowMessageScreen6,
            ShowMessageScreen7,
            ShowMessageScreen8,
            ShowMessageScreen9,
            ShowMessageScreen10,
            ShowMessageScreen11,
            ShowMessageScreen12,
            ShowMessageScreen13,
            ShowMessageScreen14,
            ShowMessageScreen15,
            ShowMessageScreen16,
            ShowMessageScreen17,
            ShowMessageScreen18,
            ShowMessageScreen19,
            ShowMessageScreen20,
            ShowMessageScreen21,
            ShowMessageScreen22,
            ShowMessageScreen23,
            ShowMessageScreen24,
            ShowMessageScreen25,
            ShowMessageScreen26,
            ShowMessageScreen27,
            ShowMessageScreen28,
            ShowMessageScreen29,
            ShowMessageScreen30,
            ShowMessageScreen31,
            ShowMessageScreen32,
            ShowMessageScreen33,
            ShowMessageScreen34,
            ShowMessageScreen35,
            ShowMessageScreen36,
            ShowMessageScreen37,
            ShowMessageScreen38,
            ShowMessageScreen39,
            ShowMessageScreen40,
            ShowMessageScreen41,
            ShowMessageScreen42,
            ShowMessageScreen43,
            ShowMessageScreen44,
            ShowMessageScreen45,
            ShowMessageScreen46,
            ShowMessageScreen47,
            ShowMessageScreen48,
            ShowMessageScreen49,
            ShowMessageScreen50,
            ShowMessageScreen51,
            ShowMessageScreen52,
            ShowMessageScreen53,
            ShowMessageScreen54,
            ShowMessageScreen55,
            ShowMessageScreen56,
            ShowMessageScreen57,
            ShowMessageScreen58,
            ShowMessageScreen59,
            ShowMessageScreen60,
            ShowMessageScreen61,
            ScanStringValueScreen1,
            ScanStringValueScreen2,
            ScanStringValueScreen3,
            ScanStringValueScreen4,
            ScanStringValueScreen5,
            DecisionScreen1,
            DecisionScreen2,
            DecisionScreen3,
            DecisionScreen4,
            DecisionScreen5,
            DecisionScreen6,
            DecisionScreen7,
            DecisionScreen8,
            DecisionScreen9,
            DecisionScreen10,
            DecisionScreen11,
            DecisionScreen12,
            DecisionScreen13,
            DecisionScreen14,
            SelectLocationScreen1,
            SelectLocationScreen2,
            SelectLocationScreen3,
            SelectLocationScreen4,
            SelectLocationScreen5,
            SelectAlternateItemScreen1,
            SelectAlternateItemScreen2,
            SelectButtonScreen1,
            SelectButtonScreen2,
            SelectButtonScreen3,
            SelectButtonScreen4,
            SelectButtonScreen5,
            SelectButtonScreen6,
            SelectButtonScreen7,
            SelectButtonScreen8,
            /// <summary>
            /// IdentifyLocationScreen1 to 3 are 95 to 97, but IdentifyLocationScreen4 and 5 are
            /// declared last, at 117 and 118. The values of one screen kind are therefore not
            /// contiguous.
            /// </summary>
            IdentifyLocationScreen1,
            IdentifyLocationScreen2,
            IdentifyLocationScreen3,
            IdentifySSCCScreen1,
            IdentifySSCCScreen2,
            SelectLogisticCarrierScreen1,
            SelectLogisticCarrierScreen2,
            SelectProductScreen1,
            SelectProductScreen2,
            IdentifyFullPalletPickingScreen1,
            IdentifyFullPalletPickingScreen2,
            IdentifyFullPalletPickingScreen3,
            IdentifyBarcodePickingScreen1,
            IdentifyBarcodePickingScreen2,
            SelectBatchNumberScreen1,
            PickingDecisionScreen1,
            ShowPickedPalletScreen1,
            SelectReasonScreen1,
            EnterStringValueScreen1,
            IdentifyFullMasterSSCCPickingScreen1,
            IdentifyGS1DataScreen1,
            SelectWaveScreen1,
            IdentifyLocationScreen4,
            IdentifyLocationScreen5
        }

        /// <summary>
        /// PickingStepsScript_Screens has 123 values. ScanStringValueScreen1 to 5 are 0 to 4, and
        /// ShowMessageScreenN is N + 4 up to ShowMessageScreen64 at 68. ShowPickedPalletScreen1
        /// ends the list at 122.
        /// </summary>
        public enum PickingStepsScript_Screens
        {
            ScanStringValueScreen1,
            ScanStringValueScreen2,
            ScanStringValueScreen3,
            ScanStringValueScreen4,
            ScanStringValueScreen5,
            ShowMessageScreen1,
            ShowMessageScreen2,
            ShowMessageScreen3,
            ShowMessageScreen4,
            ShowMessageScreen5,
            ShowMessageScreen6,
            ShowMessageScreen7,
            ShowMessageScreen8,
            ShowMessageScreen9,
            ShowMessageScreen10,
            ShowMessageScreen11,
            ShowMessageScreen12,
            ShowMessageScreen13,
            ShowMessageScreen14,
            ShowMessageScreen15,
            ShowMessageScreen16,
            ShowMessageScreen17,
            ShowMessageScreen18,
            ShowMessageScreen19,
            ShowMessageScreen20,
            ShowMessageScreen21,
            ShowMessageScreen22,
            ShowMessageScreen23,
            ShowMessageScreen24,
            ShowMessageScreen25,
            ShowMessageScreen26,
            ShowMessageScreen27,
            ShowMessageScreen28,
            ShowMessageScreen29,
            ShowMessageScreen30,
            ShowMessageScreen31,
            ShowMessageScreen32,
            ShowMessageScreen33,
            ShowMessageScreen34,
            ShowMessageScreen35,
            ShowMessageScreen36,
            ShowMessageScreen37,
            ShowMessageScreen38,
            ShowMessageScreen39,
            ShowMessageScreen40,
            ShowMessageScreen41,
            ShowMessageScreen42,
            ShowMessageScreen43,
            ShowMessageScreen44,
            ShowMessageScreen45,
            ShowMessageScreen46,
            ShowMessageScreen47,
            ShowMessageScreen48,
            ShowMessageScreen49,
            ShowMessageScreen50,
            ShowMessageScreen51,
            ShowMessageScreen52,
            ShowMessageScreen53,
            ShowMessageScreen54,
            ShowMessageScreen55,
            ShowMessageScreen56,
            ShowMessageScreen57,
            ShowMessageScreen58,
            ShowMessageScreen59,
            ShowMessageScreen60,
            ShowMessageScreen61,
            ShowMessageScreen62,
            ShowMessageScreen63,
            ShowMessageScreen64,
            SelectWaveScreen1,
            SelectWaveScreen2,
            SelectAlternateItemScreen1,
            SelectAlternateItemScreen2,
            SelectAlternateItemScreen3,
            DecisionScreen1,
            DecisionScreen2,
            DecisionScreen3,
            DecisionScreen4,
            DecisionScreen5,
            DecisionScreen6,
            DecisionScreen7,
            DecisionScreen8,
            DecisionScreen9,
            DecisionScreen10,
            DecisionScreen11,
            DecisionScreen12,
            DecisionScreen13,
            DecisionScreen14,
            DecisionScreen15,
            DecisionScreen16,
            DecisionScreen17,
            SelectLocationScreen1,
            SelectLocationScreen2,
            SelectLocationScreen3,
            SelectLocationScreen4,
            SelectButtonScreen1,
            SelectButtonScreen2,
            SelectButtonScreen3,
            SelectButtonScreen4,
            SelectButtonScreen5,
            SelectButtonScreen6,
            SelectButtonScreen7,
            IdentifyLocationScreen1,
            IdentifyLocationScreen2,
            SelectLogisticCarrierScreen1,
            SelectLogisticCarrierScreen2,
            SelectProductScreen1,
            SelectProductScreen2,
            IdentifySSCCScreen1,
            IdentifySSCCScreen2,
            IdentifySSCCScreen3,
            IdentifyFullPalletPickingScreen1,
            IdentifyFullPalletPickingScreen2,
            IdentifyFullPalletPickingScreen3,
            IdentifyFullMasterSSCCPickingScreen1,
            SelectReasonScreen1,
            EnterStringValueScreen1,
            IdentifyGS1DataScreen1,
            IdentifyBarcodePickingScreen1,
            IdentifyBarcodePickingScreen2,
            SelectBatchNumberScreen1,
            PickingDecisionScreen1,
            ShowPickedPalletScreen1
        }

        /// <summary>
        /// PrepareCartsScript_Screens has ten values, from IdentifyGS1DataScreen1 at 0 to
        /// SelectWaveScreen1 at 9.
        /// </summary>
        public enum PrepareCartsScript_Screens
        {
            IdentifyGS1DataScreen1,
            IdentifyGS1DataScreen2,
            SelectProductScreen1,
            DecisionScreen1,
            ShowMessageScreen1,
            ShowMessageScreen2,
            ShowMessageScreen3,
            EnterStringValueScreen1,
            SelectPickListScreen1,
            SelectWaveScreen1
        }

        public enum PrintItemLabelScript_Screens
        {
            /// <summary>
            /// IdentifyGS1DataScreen1 is 0 and SelectProductScreen1 is 1, so
            /// Reception_IdentifyBatchNumberScreen1 takes 2.
            /// </summary>
            IdentifyGS1DataScreen1,
            SelectProductScreen1,
            /// <summary>
            /// The Reception_ prefix is part of the member name. It is a distinct name from the
            /// unprefixed screens of the same kind.
            /// </summary>
            Reception_IdentifyBatchNumberScreen1,
            Reception_IdentifyBatchNumberScreen2,
            Reception_EnterBestBeforeDateScreen1,
            EnterPackagingQuantityScreen1,
            EnterQuantityWithItemInfoScreen1,
            EnterQuantityWithItemInfoScreen2,
            EnterQuantityWithItemInfoScreen3,
            /// <summary>
            /// ShowMessageScreen1 to 4 are 9 to 12, the last values in this enum of 13 members. The
            /// trailing comma after ShowMessageScreen4 has no effect.
            /// </summary>
            ShowMessageScreen1,
            ShowMessageScreen2,
            ShowMessageScreen3,
            ShowMessageScreen4,
        }

        /// <summary>
        /// PrintSalesDeliveryDocumentsScript_Screens has eight values. ShowMessageScreenN is N - 1,
        /// and DecisionScreenN is N + 3.
        /// </summary>
        public enum PrintSalesDeliveryDocumentsScript_Screens
        {
            ShowMessageScreen1,
            ShowMessageScreen2,
            ShowMessageScreen3,
            ShowMessageScreen4,
            DecisionScreen1,
            DecisionScreen2,
            DecisionScreen3,
            DecisionScreen4
        }

        /// <summary>
        /// There are two values: ShowMessageScreen1 is 0 and DecisionScreen1 is 1.
        /// </summary>
        public enum PrintSalesInvoiceDocumentsScript_Screens
        {
            ShowMessageScreen1,
            DecisionScreen1
        }

        public enum ProductionMainFlowScript_Screens
        {
            SelectButtonScreen1,
            ShowMessageScreen1
        }

        /// <summary>
        /// ProductionReceiptScript_Screens has 53 values. SelectProductionOrderByDocEntryScreen1
        /// takes 0, so ShowMessageScreenN equals N for N from 1 to 26, and DecisionScreenN is N +
        /// 26.
        /// </summary>
        public enum ProductionReceiptScript_Screens
        {
            SelectProductionOrderByDocEntryScreen1,
            ShowMessageScreen1,
            ShowMessageScreen2,
            ShowMessageScreen3,
            ShowMessageScreen4,
            ShowMessageScreen5,
            ShowMessageScreen6,
            ShowMessageScreen7,
            ShowMessageScreen8,
            ShowMessageScreen9,
            ShowMessageScreen10,
            ShowMessageScreen11,
            ShowMessageScreen12,
            ShowMessageScreen13,
            ShowMessageScreen14,
            ShowMessageScreen15,
            ShowMessageScreen16,
            ShowMessageScreen17,
            ShowMessageScreen18,
            ShowMessageScreen19,
            ShowMessageScreen20,
            ShowMessageScreen21,
            ShowMessageScreen22,
            ShowMessageScreen23,
            ShowMessageScreen24,
            ShowMessageScreen25,
            ShowMessageScreen26,
            DecisionScreen1,
            DecisionScreen2,
            DecisionScreen3,
            DecisionScreen4,
            DecisionScreen5,
            DecisionScreen6,
            DecisionScreen7,
            DecisionScreen8,
            DecisionScreen9,
            SelectButtonScreen1,
            SelectButtonScreen2,
            SelectButtonScreen3,
            SelectButtonScreen4,
            SelectButtonScreen5,
            SelectButtonScreen6,
            SelectProductionOrderLineScreen1,
            EnterStringValueScreen1,
            EnterStringValueScreen2,
            EnterDateScreen1,
            EnterDateScreen2,
            SelectProductScreen1,
            SelectProductScreen2,
            IdentifyMultipleSSCCScreen1,
            EnterPackagingQuantityScreen1,
            EnterPackagingQuantityScreen2,
            EnterQuantityWithItemInfoScreen1
        }

        /// <summary>
        /// ProductionScript_Screens has 65 values. ShowMessageScreenN is N + 2 through
        /// ShowMessageScreen27 at 29, DecisionScreenN is N + 29, and EnterConsumeItemsScreen2 is
        /// last at 64.
        /// </summary>
        public enum ProductionScript_Screens
        {
            SelectLocationScreen1,
            SelectProductionOrderScreen1,
            ShowProductionInfoScreen1,
            ShowMessageScreen1,
            ShowMessageScreen2,
            ShowMessageScreen3,
            ShowMessageScreen4,
            ShowMessageScreen5,
            ShowMessageScreen6,
            ShowMessageScreen7,
            ShowMessageScreen8,
            ShowMessageScreen9,
            ShowMessageScreen10,
            ShowMessageScreen11,
            ShowMessageScreen12,
            ShowMessageScreen13,
            ShowMessageScreen14,
            ShowMessageScreen15,
            ShowMessageScreen16,
            ShowMessageScreen17,
            ShowMessageScreen18,
            ShowMessageScreen19,
            ShowMessageScreen20,
            ShowMessageScreen21,
            ShowMessageScreen22,
            ShowMessageScreen23,
            ShowMessageScreen24,
            ShowMessageScreen25,
            ShowMessageScreen26,
            ShowMessageScreen27,
            DecisionScreen1,
            DecisionScreen2,
            DecisionScreen3,
            DecisionScreen4,
            DecisionScreen5,
            DecisionScreen6,
            DecisionScreen7,
            DecisionScreen8,
            DecisionScreen9,
            DecisionScreen10,
            DecisionScreen11,
            DecisionScreen12,
            EnterStringValueScreen1,
            EnterStringValueScreen2,
            EnterDateScreen1,
            EnterDateScreen2,
            SelectLineUpLocationScreen1,
            SelectProductionTaskScreen1,
            SelectButtonScreen1,
            SelectButtonScreen2,
            SelectButtonScreen3,
            SelectButtonScreen4,
            SelectButtonScreen5,
            SelectButtonScreen6,
            SelectProductionOrderLineScreen1,
            SelectProductScreen1,
            IdentifyMultipleSSCCScreen1,
            EnterPackagingQuantityScreen1,
            EnterPackagingQuantityScreen2,
            EnterQuantityWithItemInfoScreen1,
            EnterQuantityWithItemInfoScreen2,
            EnterQuantityWithItemInfoScreen3,
            EnterQuantityWithItemInfoScreen4,
            EnterConsumeItemsScreen1,
            EnterConsumeItemsScreen2
        }

        public enum PurchaseMainFlowScript_Screens
        {
            SelectButtonScreen1,
            ShowMessageScreen1
        }

        /// <summary>
        /// PurchaseReturnScript_Screens has 21 values. DecisionScreen1 to 3 are 3 to 5, and
        /// ShowMessageScreen1 to 5 are 6 to 10.
        /// </summary>
        public enum PurchaseReturnScript_Screens
        {
            SelectSupplierScreen1,
            SelectButtonScreen1,
            SelectButtonScreen2,
            DecisionScreen1,
            DecisionScreen2,
            DecisionScreen3,
            ShowMessageScreen1,
            ShowMessageScreen2,
            ShowMessageScreen3,
            ShowMessageScreen4,
            ShowMessageScreen5,
            SelectPurchaseDeliveryNoteScreen1,
            IdentifyGS1DataScreen1,
            IdentifyGS1DataScreen2,
            ScanStringValueScreen1,
            SelectLocationScreen1,
            SelectProductScreen1,
            SelectSSCCScreen1,
            SelectBatchNumberScreen1,
            SelectReasonScreen1,
            EnterStringValueScreen1
        }

        /// <summary>
        /// PutAwayScript_Screens has 18 values. ShowMessageScreenN is N + 9, and
        /// EnterStringValueScreen1 is 17.
        /// </summary>
        public enum PutAwayScript_Screens
        {
            SelectLocationScreen1,
            SelectLocationScreen2,
            IdentifySSCCScreen1,
            DecisionScreen1,
            DecisionScreen2,
            DecisionScreen3,
            IdentifyGS1DataScreen1,
            SelectProductScreen1,
            SelectBatchNumberScreen1,
            IdentifyLocationScreen1,
            ShowMessageScreen1,
            ShowMessageScreen2,
            ShowMessageScreen3,
            ShowMessageScreen4,
            ShowMessageScreen5,
            ShowMessageScreen6,
            SelectReasonScreen1,
            EnterStringValueScreen1
        }

        /// <summary>
        /// QualityStatusScript_Screens has 12 values, from ScanStringValueScreen1 at 0 to
        /// DecisionScreen1 at 11.
        /// </summary>
        public enum QualityStatusScript_Screens
        {
            ScanStringValueScreen1,
            ShowMessageScreen1,
            ShowMessageScreen2,
            ShowMessageScreen3,
            ShowMessageScreen4,
            ShowMessageScreen5,
            SelectLocationScreen1,
            SelectStockItemScreen1,
            SelectCodeNameScreen1,
            SelectReasonScreen1,
            EnterStringValueScreen1,
            DecisionScreen1
        }

        /// <summary>
        /// ReceiveFromWHSScript_Screens has 56 values. ShowMessageScreenN is N + 2 through
        /// ShowMessageScreen21 at 23, DecisionScreenN is N + 26, and
        /// EnterQuantityWithItemInfoScreen3 is last at 55.
        /// </summary>
        public enum ReceiveFromWHSScript_Screens
        {
            SelectLocationScreen1,
            SelectLocationScreen2,
            SelectWTRScreen1,
            ShowMessageScreen1,
            ShowMessageScreen2,
            ShowMessageScreen3,
            ShowMessageScreen4,
            ShowMessageScreen5,
            ShowMessageScreen6,
            ShowMessageScreen7,
            ShowMessageScreen8,
            ShowMessageScreen9,
            ShowMessageScreen10,
            ShowMessageScreen11,
            ShowMessageScreen12,
            ShowMessageScreen13,
            ShowMessageScreen14,
            ShowMessageScreen15,
            ShowMessageScreen16,
            ShowMessageScreen17,
            ShowMessageScreen18,
            ShowMessageScreen19,
            ShowMessageScreen20,
            ShowMessageScreen21,
            ShowRemarksScreen1,
            ShowRemarksScreen2,
            ShowReceivingItemsScreen1,
            DecisionScreen1,
            DecisionScreen2,
            DecisionScreen3,
            DecisionScreen4,
            DecisionScreen5,
            DecisionScreen6,
            DecisionScreen7,
            DecisionScreen8,
            DecisionScreen9,
            DecisionScreen10,
            DecisionScreen11,
            DecisionScreen12,
            DecisionScreen13,
            IdentifyGS1DataScreen1,
            IdentifyGS1DataScreen2,
            SelectButtonScreen1,
            SelectButtonScreen2,
            EnterQuantityScreen1,
            SelectPOLineScreen1,
            SelectProductScreen1,
            SelectBatchNumberScreen1,
            IdentifyBatchNumberScreen1,
            EnterBestBeforeDateScreen1,
            EnterPackagingQuantityScreen1,
            EnterPackagingQuantityScreen2,
            EnterPackagingQuantityScreen3,
            EnterQuantityWithItemInfoScreen1,
            EnterQuantityWithItemInfoScreen2,
            EnterQuantityWithItemInfoScreen3
        }

        /// <summary>
        /// Declaration order is interleaved and not numeric. DecisionScreen32 is declared before
        /// DecisionScreen31, so its implicit value is the smaller one. Any reordering changes
        /// values.
        /// </summary>
        public enum ReceptionScript_Screens
        {
            /// <summary>
            /// SelectLocationScreen1 is 0. Reception_SelectPOScreen1 is 5 while
            /// Reception_SelectPOScreen2 is 107, and DecisionScreen1 is 8, so numbered screens of
            /// one kind are scattered across the value range.
            /// </summary>
            SelectLocationScreen1,
            SelectButtonScreen1,
            /// <summary>
            /// Reception_EnterPOIScreen1 is 2. ASNReceptionScript_Screens and
            /// SalesReturnScript_Screens use the unprefixed name EnterPOIScreen1 instead.
            /// </summary>
            Reception_EnterPOIScreen1,
            Reception_SelectSupplierScreen1,
            IdentifyGS1DataScreen1,
            Reception_SelectPOScreen1,
            SelectContainerScreen1,
            ShowRemarksScreen1,
            DecisionScreen1,
            EnterStringValueScreen1,
            DecisionScreen2,
            ShowMessageScreen1,
            ShowMessageScreen2,
            EnterQuantityScreen1,
            IdentifyGS1DataScreen2,
            SelectProductScreen1,
            EnterStringValueScreen2,
            DecisionScreen3,
            DecisionScreen4,
            IdentifyGS1DataScreen3,
            ShowMessageScreen3,
            Reception_SelectZoneTypeScreen1,
            Reception_SelectPOLineScreen1,
            SelectProductScreen2,
            SelectReasonScreen1,
            EnterStringValueScreen3,
            ShowMessageScreen4,
            ShowRemarksScreen2,
            SelectReasonScreen2,
            DecisionScreen5,
            EnterStringValueScreen4,
            IdentifyBatchNumberScreen1,
            DecisionScreen6,
            DecisionScreen7,
            Reception_IdentifyBatchNumberScreen2,
            DecisionScreen8,
            DecisionScreen9,
            DecisionScreen10,
            DecisionScreen11,
            DecisionScreen12,
            DecisionScreen13,
            DecisionScreen14,
            DecisionScreen15,
            DecisionScreen16,
            DecisionScreen17,
            DecisionScreen18,
            DecisionScreen19,
            DecisionScreen20,
            DecisionScreen21,
            DecisionScreen22,
            DecisionScreen23,
            DecisionScreen24,
            DecisionScreen25,
            DecisionScreen26,
            DecisionScreen27,
            DecisionScreen28,
            DecisionScreen29,
            DecisionScreen30,
            /// <summary>
            /// ShowMessageScreen5 is 58, and ShowMessageScreen5 to 35 run contiguously up to 88.
            /// ShowMessageScreen1 to 4 sit earlier, at 11, 12, 20 and 26.
            /// </summary>
            ShowMessageScreen5,
            ShowMessageScreen6,
            ShowMessageScreen7,
            ShowMessageScreen8,
            ShowMessageScreen9,
            ShowMessageScreen10,
            ShowMessageScreen11,
            ShowMessageScreen12,
            ShowMessageScreen13,
            ShowMessageScreen14,
            ShowMessageScreen15,
            ShowMessageScreen16,
            ShowMessageScreen17,
            ShowMessageScreen18,
            ShowMessageScreen19,
            ShowMessageScreen20,
            ShowMessageScreen21,
            ShowMessageScreen22,
            ShowMessageScreen23,
            ShowMessageScreen24,
            ShowMessageScreen25,
            ShowMessageScreen26,
            ShowMessageScreen27,
            ShowMessageScreen28,
            ShowMessageScreen29,
            ShowMessageScreen30,
            ShowMessageScreen31,
            ShowMessageScreen32,
            ShowMessageScreen33,
            ShowMessageScreen34,
            ShowMessageScreen35,
            Reception_EnterBestBeforeDateScreen1,
            Reception_EnterBestBeforeDateScreen2,
            EnterPackagingQuantityScreen1,
            SelectButtonScreen2,
            EnterPackagingQuantityScreen2,
            EnterQuantityWithItemInfoScreen1,
            /// <summary>
            /// Weighing_EnterWeightWithItemInfoScreen1 is 95 and
            /// Weighing_EnterWeightWithItemInfoScreen2 is 98. The same names in
            /// EnterQuantityScript_Screens have values 29 and 30.
            /// </summary>
            Weighing_EnterWeightWithItemInfoScreen1,
            SelectCodeNameScreen1,
            EnterQuantityWithItemInfoScreen2,
            Weighing_EnterWeightWithItemInfoScreen2,
            SelectCodeNameScreen2,
            EnterPackagingQuantityScreen3,
            EnterQuantityWithItemInfoScreen3,
            /// <summary>
            /// MoveOrder_IdentifyLocationScreen1 is 102. The MoveOrder_ prefix is part of the name,
            /// like the Reception_ and Weighing_ prefixes in this enum.
            /// </summary>
            MoveOrder_IdentifyLocationScreen1,
            SelectLocationScreen2,
            SelectReasonScreen3,
            EnterStringValueScreen5,
            IdentifySSCCListScreen1,
            Reception_SelectPOScreen2,
            /// <summary>
            /// DecisionScreen32 is 108 and DecisionScreen31 is 109. SelectButtonScreen3 is 110, and
            /// DecisionScreen33, the last member, is 111, for 112 members in all.
            /// </summary>
            DecisionScreen32,
            DecisionScreen31,
            SelectButtonScreen3,
            DecisionScreen33
        }

        /// <summary>
        /// There are two values, ShowMessageScreen1 at 0 and ShowMessageScreen2 at 1, the same
        /// names and values as in GetInitialDataScript_Screens.
        /// </summary>
        public enum RedoSalesDeliveryCreatedHookScript_Screens
        {
            ShowMessageScreen1,
            ShowMessageScreen2
        }

        /// <summary>
        /// SelectSalesDeliveryNoteScreen2 is declared after the two message screens, so its value
        /// is 3, not 1.
        /// </summary>
        public enum RedoSalesInvoiceCreatedHookScript_Screens
        {
            SelectSalesDeliveryNoteScreen1,
            ShowMessageScreen1,
            ShowMessageScreen2,
            SelectSalesDeliveryNoteScreen2
        }

        /// <summary>
        /// ReplenishScript_Screens has 19 values. ShowMessageScreenN is N + 2, and DecisionScreen4
        /// is last at 18, followed by a trailing comma.
        /// </summary>
        public enum ReplenishScript_Screens
        {
            SelectLocationScreen1,
            SelectLocationScreen2,
            SelectLocationScreen3,
            ShowMessageScreen1,
            ShowMessageScreen2,
            ShowMessageScreen3,
            ShowMessageScreen4,
            ShowMessageScreen5,
            ShowMessageScreen6,
            ShowMessageScreen7,
            SelectMOScreen1,
            IdentifyFullPalletPickingScreen1,
            IdentifyLocationScreen1,
            SelectButtonScreen1,
            ScanStringValueScreen1,
            DecisionScreen1,
            DecisionScreen2,
            DecisionScreen3,
            DecisionScreen4,
        }

        /// <summary>
        /// There are four values: IdentifySSCCScreen1 is 0, ShowMessageScreen1 is 1,
        /// ShowMessageScreen2 is 2 and DecisionScreen1 is 3.
        /// </summary>
        public enum ReprintSchippingLabelScript_Screens
        {
            IdentifySSCCScreen1,
            ShowMessageScreen1,
            ShowMessageScreen2,
            DecisionScreen1,
        }

        public enum SalesMainFlowScript_Screens
        {
            SelectButtonScreen1,
            ShowMessageScreen1
        }

        /// <summary>
        /// SalesReturnScript_Screens has 34 values. ShowMessageScreenN is N + 7 through
        /// ShowMessageScreen11 at 18, and SelectLocationScreen1 is last at 33.
        /// </summary>
        public enum SalesReturnScript_Screens
        {
            SelectCustomerScreen1,
            SelectButtonScreen1,
            SelectButtonScreen2,
            SelectSalesDeliveryNoteScreen1,
            SelectSalesDeliveryNoteScreen2,
            EnterPOIScreen1,
            IdentifyGS1DataScreen1,
            IdentifyBarcodeScreen1,
            ShowMessageScreen1,
            ShowMessageScreen2,
            ShowMessageScreen3,
            ShowMessageScreen4,
            ShowMessageScreen5,
            ShowMessageScreen6,
            ShowMessageScreen7,
            ShowMessageScreen8,
            ShowMessageScreen9,
            ShowMessageScreen10,
            ShowMessageScreen11,
            SelectProductScreen1,
            SelectProductScreen2,
            SelectBatchNumberScreen1,
            SelectBatchNumberScreen2,
            IdentifyBatchNumberScreen1,
            IdentifyBatchNumberScreen2,
            EnterBestBeforeDateScreen1,
            SelectReasonScreen1,
            EnterStringValueScreen1,
            DecisionScreen1,
            DecisionScreen2,
            DecisionScreen3,
            DecisionScreen4,
            ScanStringValueScreen1,
            SelectLocationScreen1
        }

        /// <summary>
        /// There are three values: IdentifyGS1DataScreen1 is 0, SelectProductScreen1 is 1 and
        /// SelectBatchNumberScreen1 is 2.
        /// </summary>
        public enum SelectProductFromStockScript_Screens { IdentifyGS1DataScreen1, SelectProductScreen1, SelectBatchNumberScreen1 };

        /// <summary>
        /// ShippingScript_Screens has 48 values. DecisionScreenN is N + 6, ShowMessageScreenN is N
        /// + 20 through ShowMessageScreen26 at 46, and EnterQuantityWithItemInfoScreen1 is 47.
        /// </summary>
        public enum ShippingScript_Screens
        {
            SelectLocationScreen1,
            SelectButtonScreen1,
            SelectRouteScreen1,
            SelectWaveScreen1,
            SelectCustomerAddressScreen1,
            SelectPickListScreen1,
            IdentifySSCCScreen1,
            DecisionScreen1,
            DecisionScreen2,
            DecisionScreen3,
            DecisionScreen4,
            DecisionScreen5,
            DecisionScreen6,
            DecisionScreen7,
            DecisionScreen8,
            DecisionScreen9,
            DecisionScreen10,
            DecisionScreen11,
            SelectReasonScreen1,
            EnterStringValueScreen1,
            SelectAlternateItemScreen1,
            ShowMessageScreen1,
            ShowMessageScreen2,
            ShowMessageScreen3,
            ShowMessageScreen4,
            ShowMessageScreen5,
            ShowMessageScreen6,
            ShowMessageScreen7,
            ShowMessageScreen8,
            ShowMessageScreen9,
            ShowMessageScreen10,
            ShowMessageScreen11,
            ShowMessageScreen12,
            ShowMessageScreen13,
            ShowMessageScreen14,
            ShowMessageScreen15,
            ShowMessageScreen16,
            ShowMessageScreen17,
            ShowMessageScreen18,
            ShowMessageScreen19,
            ShowMessageScreen20,
            ShowMessageScreen21,
            ShowMessageScreen22,
            ShowMessageScreen23,
            ShowMessageScreen24,
            ShowMessageScreen25,
            ShowMessageScreen26,
            EnterQuantityWithItemInfoScreen1
        }

        /// <summary>
        /// TimeRegistrationScript_Screens has 28 values. ShowMessageScreenN is N - 1 through
        /// ShowMessageScreen14 at 13, and TimeRegistrationOverviewScreen1 is last at 27.
        /// </summary>
        public enum TimeRegistrationScript_Screens
        {
            ShowMessageScreen1,
            ShowMessageScreen2,
            ShowMessageScreen3,
            ShowMessageScreen4,
            ShowMessageScreen5,
            ShowMessageScreen6,
            ShowMessageScreen7,
            ShowMessageScreen8,
            ShowMessageScreen9,
            ShowMessageScreen10,
            ShowMessageScreen11,
            ShowMessageScreen12,
            ShowMessageScreen13,
            ShowMessageScreen14,
            SelectProductScreen1,
            SelectButtonScreen1,
            DecisionScreen1,
            DecisionScreen2,
            DecisionScreen3,
            DecisionScreen4,
            DecisionScreen5,
            DecisionScreen6,
            DecisionScreen7,
            SelectUserScreen1,
            SelectCodeNameScreen1,
            EnterQuantityWithItemInfoScreen1,
            EnterQuantityWithItemInfoScreen2,
            TimeRegistrationOverviewScreen1
        }

        /// <summary>
        /// UndoPickingScript_Screens has 27 values. SelectPickListScreen1 takes 0, so
        /// ShowMessageScreenN equals N through ShowMessageScreen13, and EnterStringValueScreen1 is
        /// 26.
        /// </summary>
        public enum UndoPickingScript_Screens
        {
            SelectPickListScreen1,
            ShowMessageScreen1,
            ShowMessageScreen2,
            ShowMessageScreen3,
            ShowMessageScreen4,
            ShowMessageScreen5,
            ShowMessageScreen6,
            ShowMessageScreen7,
            ShowMessageScreen8,
            ShowMessageScreen9,
            ShowMessageScreen10,
            ShowMessageScreen11,
            ShowMessageScreen12,
            ShowMessageScreen13,
            IdentifySSCCScreen1,
            IdentifyGS1DataScreen1,
            SelectProductScreen1,
            SelectProductScreen2,
            SelectBatchNumberScreen1,
            SelectButtonScreen1,
            ScanStringValueScreen1,
            SelectLocationScreen1,
            DecisionScreen1,
            DecisionScreen2,
            DecisionScreen3,
            SelectReasonScreen1,
            EnterStringValueScreen1,
        }

        /// <summary>
        /// ShowMessageScreen13 is declared before ShowMessageScreen12, so their implicit values are
        /// swapped relative to their suffixes.
        /// </summary>
        public enum UnloadMovableLocationsToDockScript_Screens
        {
            ShowMessageScreen1,
            ShowMessageScreen2,
            SelectLocationScreen1,
            SelectSSCCScreen1,
            /// <summary>
            /// The spelling here differs from SelectPickListScreen1 in the other enums. Lookups by
            /// name must match this casing exactly.
            /// </summary>
            SelectPicklistScreen1,
            /// <summary>
            /// SelectWaveScreen1 is 5, after SelectPicklistScreen1 at 4. ShowMessageScreen3 follows
            /// at 6.
            /// </summary>
            SelectWaveScreen1,
            ShowMessageScreen3,
            DecisionScreen1,
            ShowMessageScreen4,
            ShowMessageScreen5,
            ShowMessageScreen6,
            DecisionScreen2,
            ShowMessageScreen7,
            ShowMessageScreen8,
            ShowMessageScreen9,
            ShowMessageScreen10,
            ShowMessageScreen11,
            /// <summary>
            /// ShowMessageScreen13 is 17 and ShowMessageScreen12 is 18.
            /// </summary>
            ShowMessageScreen13,
            ShowMessageScreen12,
            ShowMessageScreen14,
            ShowMessageScreen15,
            ShowMessageScreen16,
            DecisionScreen3,
            ShowMessageScreen17,
            ShowMessageScreen18,
            ShowMessageScreen19,
            ShowMessageScreen20,
            ShowMessageScreen21,
            DecisionScreen4,
            ShowMessageScreen22,
            ShowMessageScreen23,
            ShowMessageScreen24,
            /// <summary>
            /// ShowMessageScreen25 is 32, the last value, so the enum has 33 members.
            /// </summary>
            ShowMessageScreen25,
        }

        /// <summary>
        /// WAMoveProcessingScript_Screens has seven values, from SelectButtonScreen1 at 0 to
        /// DecisionScreen1 at 6.
        /// </summary>
        public enum WAMoveProcessingScript_Screens
        {
            SelectButtonScreen1,
            IdentifyGS1DataScreen1,
            EnterQuantityScreen1,
            SelectProductScreen1,
            SelectBatchNumberScreen1,
            EnterQuantityWithItemInfoScreen1,
            DecisionScreen1
        }

        /// <summary>
        /// WeighingScript_Screens has 16 values. SelectLocationScreen1 is last at 15, followed by a
        /// trailing comma that has no effect.
        /// </summary>
        public enum WeighingScript_Screens
        {
            SelectItemToPrepareScreen1,
            ShowMessageScreen1,
            ShowMessageScreen2,
            ShowMessageScreen3,
            ShowMessageScreen4,
            ShowMessageScreen5,
            SelectCodeNameScreen1,
            SelectCodeNameScreen2,
            LogonScreen1,
            WeighCaptureWeighOrderScreen1,
            DecisionScreen1,
            DecisionScreen2,
            SelectWeighOrderLineScreen1,
            SelectProductScreen1,
            SelectWeighOrderScreen1,
            SelectLocationScreen1,
        }
        #endregion
    }
}
