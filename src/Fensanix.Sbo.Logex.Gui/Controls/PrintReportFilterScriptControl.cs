/*
 * Lets a user edit a C# print filter script in a code editor, fill it from a template chosen by
 * event type, compile-check it, run it once against an open Sbo database connection, and search
 * its text. The event type in m_eventType is the only shared state: EventType writes it, the Empty
 * script handler reads it to pick a template, and the Test handler passes it to the script.
 * Validation compiles through CompileCodeWithRoslyn and deletes the output file. Test compiles
 * through CompileCode and invokes the script's int-key PrintReport overload by reflection. Both
 * paths first apply the same 4000-character limit, and the Ok button lets the host form close only
 * after validation succeeds.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.WinGui.Sbo;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Gui.Controls
{
    /// <summary>
    /// Editor panel for a print filter script: template insertion, compile check, a test run with a
    /// user-given key, and text search.
    /// </summary>
    public class PrintReportFilterScriptControl : BaseUserControl
    {
        /// <summary>
        /// Written only through EventType. It is read twice: when a template is chosen and when the
        /// test arguments are built. The test therefore uses whatever value is current at that
        /// moment, not necessarily the one that picked the template.
        /// </summary>
        private TordeniaPrintReportEventType m_eventType;

        /// <summary>
        /// Designer container that Dispose releases when it is set.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Public, so code outside the control can reach the editor directly. Every handler here
        /// reads or writes its Text.
        /// </summary>
        public CodeEditor m_txtFilterScript;
        /// <summary>
        /// Its DialogResult doubles as a flag in m_btnOk_Click: any value other than OK means the
        /// script has not yet passed validation.
        /// </summary>
        private Button m_btnOk;
        /// <summary>
        /// Has no Click handler. Its designer-set DialogResult of Cancel goes to the containing
        /// form with no length check and no compile step.
        /// </summary>
        private Button m_btnCancel;
        private Button m_btnEmptyScript;
        private Button m_btnValidateScript;
        private Button m_btnTestScript;
        private GroupBox grpTestParams;
        private Label lblTestParamKey;
        /// <summary>
        /// Integer input box whose Text becomes the key argument of the test run in PrintReport.
        /// </summary>
        private NumericEdit editTestParamKey;
        /// <summary>
        /// Shared search text for both find buttons. While it is empty, the buttons only move focus
        /// back to the editor.
        /// </summary>
        private TextBox m_txtFind;
        private Button m_btnFindNext;
        private Button m_btnFindPrevious;

        /// <summary>
        /// Only builds the child controls. m_eventType keeps its default until EventType is set.
        /// </summary>
        public PrintReportFilterScriptControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Write-only. It picks the template and is passed to the test run. If it is never set, it
        /// keeps the enum's default value, and the Empty script button falls to the default
        /// template.
        /// </summary>
        public TordeniaPrintReportEventType EventType
        {
            set
            {
                m_eventType = value;
            }
        }

        #region Control events

        /// <summary>
        /// Overwrites whatever the editor holds with the template for m_eventType, without asking
        /// first, then selects the first marker so the user's typing replaces it.
        /// </summary>
        private void m_btnEmptyScript_Click( object sender, EventArgs e )
        {
            // Two event types have their own template, and every other value uses the default
            // case.
            switch (m_eventType)
            {
                // Each template is built by plain string concatenation with \r\n line ends. Text
                // added to a template counts toward the 4000-character limit that Validate, Test
                // and Ok enforce.
                case TordeniaPrintReportEventType.WarehouseMoveAdded:
                    // The parameter overload reads each document entry under NAME and falls back
                    // to NAME_HANA. The Test button calls only the key overload, which here
                    // returns true for any key.
                    m_txtFilterScript.Text = "using System;\r\n" +
"using System.Collections.Generic;\r\nusing Fensanix.Foundation.Collections;\r\n" +
"using System.Reflection;\r\n" +
"using Fensanix.Foundation.Data.Sbo;\r\n" +
"using Fensanix.Foundation.Diagnostics;\r\n" +
"using Fensanix.Foundation.Data.Sbo.Providers;\r\n" +
"using Fensanix.Foundation.Data.Sbo.BusinessObjects;\r\n" +
"using Fensanix.Foundation.Data.Sbo.Utilities;\r\n" +
"using Fensanix.Sbo.Logex.Data;\r\n" +
"using Fensanix.Sbo.Logex.Data.BusinessObjects;\r\n" +
"using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;\r\n" +
"using Fensanix.Sbo.Logex.Data.Providers;\r\n\r\n" +
"public class Script\r\n" +
"{\r\n" +
"    private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);\r\n\r\n" +
"    public static bool PrintReport(TordeniaPrintReportEventType eventType, int key, TordeniaDbConnection dbConn)\r\n" +
"    {\r\n" +
"        //Not used\r\n" +
"        return true;\r\n" +
"    }\r\n\r\n" +
"    public static bool PrintReport(TordeniaPrintReportEventType eventType, IDictionary<string, object> parameters, TordeniaDbConnection dbConn)\r\n" +
"    {\r\n" +
"        int? moveDocentry = null;\r\n" +
"        int? stockTransferDocentry = null;\r\n\r\n" +
"        //Check if the event is supported\r\n" +
"        switch (eventType)\r\n" +
"        {\r\n" +
"            case TordeniaPrintReportEventType.WarehouseMoveAdded:\r\n" +
"                if (parameters != null)\r\n" +
"                {\r\n" +
"                        if (parameters.ContainsKey(Fensanix.Sbo.Logex.Data.Reports.Definitions.ReportTypeWarehouseMoveDefinition.Parameters.MoveDocentry.NAME))\r\n" +
"                        {\r\n" +
"                            moveDocentry = (int?)parameters[Fensanix.Sbo.Logex.Data.Reports.Definitions.ReportTypeWarehouseMoveDefinition.Parameters.MoveDocentry.NAME];\r\n" +
"                        }\r\n" +
"\t\t\t\t\t\telse if (parameters.ContainsKey(Fensanix.Sbo.Logex.Data.Reports.Definitions.ReportTypeWarehouseMoveDefinition.Parameters.MoveDocentry.NAME_HANA))\r\n" +
"\t\t\t\t\t\t{\r\n" +
"\t\t\t\t\t\t\tmoveDocentry = (int?)parameters[Fensanix.Sbo.Logex.Data.Reports.Definitions.ReportTypeWarehouseMoveDefinition.Parameters.MoveDocentry.NAME_HANA];\r\n" +
"\t\t\t\t\t\t}\r\n\r\n" +
"\t\t\t\t\t\tif (parameters.ContainsKey(Fensanix.Sbo.Logex.Data.Reports.Definitions.ReportTypeWarehouseMoveDefinition.Parameters.StockTransferDocEntry.NAME))\r\n" +
"                        {\r\n" +
"                            stockTransferDocentry = (int?)parameters[Fensanix.Sbo.Logex.Data.Reports.Definitions.ReportTypeWarehouseMoveDefinition.Parameters.StockTransferDocEntry.NAME];\r\n" +
"                        }\r\n" +
"\t\t\t\t\t\telse if (parameters.ContainsKey(Fensanix.Sbo.Logex.Data.Reports.Definitions.ReportTypeWarehouseMoveDefinition.Parameters.StockTransferDocEntry.NAME_HANA))\r\n" +
"\t\t\t\t\t\t{\r\n" +
"\t\t\t\t\t\t\tstockTransferDocentry = (int?)parameters[Fensanix.Sbo.Logex.Data.Reports.Definitions.ReportTypeWarehouseMoveDefinition.Parameters.StockTransferDocEntry.NAME_HANA];\r\n" +
"\t\t\t\t\t\t}\r\n" +
"                }\r\n" +
"                break;\r\n" +
"            default:\r\n" +
"                s_log.WarnFormat(\"The event type {0} is not supported by this report filter. Therefore the report will not be printed.\", eventType);\r\n" +
"                return false;\r\n" +
"        }\r\n\r\n" +
"        if (moveDocentry.HasValue && moveDocentry.Value > 0)\r\n" +
"        {\r\n" +
"            // To get the value : moveDocentry.Value\r\n" +
"            // *** Your script goes here when a move is booked ***\r\n" +
"            return false;\r\n" +
"        }\r\n\r\n" +
"        if (stockTransferDocentry.HasValue)\r\n" +
"        {\r\n" +
"            //To get the value: stockTransferDocentry.Value\r\n" +
"            // *** Your script goes here when a warehouse transfer is booked ***\r\n" +
"            return false;\r\n\r\n" +
"        }\r\n\r\n" +
"        return false;\r\n\r\n" +
"    }\r\n" +
"}";
                    break;

                case TordeniaPrintReportEventType.ReceptionNewLogisticUnitIdentified:
                    // Here the key overload checks the event type and is the one the Test button
                    // runs. The parameter overload reads the logistic unit id under NAME, then
                    // NAME_HANA.
                    m_txtFilterScript.Text = "using System.Collections.Generic;\r\n" +
"using Fensanix.Foundation.Collections;\r\n" +
"using System.Reflection;\r\n" +
"using Fensanix.Foundation.Data.Sbo;\r\n" +
"using Fensanix.Foundation.Data.Sbo.Providers;\r\n" +
"using Fensanix.Foundation.Diagnostics;\r\n" +
"using Fensanix.Sbo.Logex.Data.BusinessObjects;\r\n\r\n" +
"public class Script\r\n" +
"{\r\n" +
"    private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);\r\n\r\n" +
"    public static bool PrintReport(TordeniaPrintReportEventType eventType, int key, TordeniaDbConnection dbConn)\r\n" +
"    {\r\n" + 
"\t\t//***REMARK: This is the method that is being tested on the print filter form***\r\n" + 
"        switch (eventType)\r\n" +
"        {\r\n" +
"            case TordeniaPrintReportEventType.ReceptionNewLogisticUnitIdentified:\r\n" +
"                break;\r\n" +
"            default:\r\n" +
"                s_log.WarnFormat(\"The event type {0} is not supported by this report filter for key '{1}' and value '{2}'. Therefore the report will not be printed.\", eventType, key);\r\n" +
"                return false;\r\n" +
"        }\r\n\r\n" +
"        // *** Your script goes here ***\r\n\r\n" +
"        return false;\r\n" +
"    }\r\n\r\n" +
"    public static bool PrintReport(TordeniaPrintReportEventType eventType, TordeniaDictionary<string, object> parameters, TordeniaDbConnection dbConn)\r\n" +
"    {\r\n" +
"        int? key = null;\r\n" +
"        switch (eventType)\r\n" +
"        {\r\n" +
"            case TordeniaPrintReportEventType.ReceptionNewLogisticUnitIdentified:\r\n" +
"                if (parameters != null)\r\n" +
"                {\r\n" +
"                    if (parameters.ContainsKey(Fensanix.Sbo.Logex.Data.Reports.Definitions.ReportTypeLogisticUnitDefinition.Parameters.LUID.NAME))\r\n" +
"                    {\r\n" + 
"                        key = (int?)parameters[Fensanix.Sbo.Logex.Data.Reports.Definitions.ReportTypeLogisticUnitDefinition.Parameters.LUID.NAME];\r\n" +
"                    }\r\n" +
"                    else if (parameters.ContainsKey(Fensanix.Sbo.Logex.Data.Reports.Definitions.ReportTypeLogisticUnitDefinition.Parameters.LUID.NAME_HANA))\r\n" +
"                    {\r\n" + 
"                        key = (int?)parameters[Fensanix.Sbo.Logex.Data.Reports.Definitions.ReportTypeLogisticUnitDefinition.Parameters.LUID.NAME_HANA];\r\n" +
"                    }\r\n" +
                "                }\r\n" +
                "                break;\r\n" +
                "            default:\r\n" +
"                s_log.WarnFormat(\"The event type {0} is not supported by this report filter for key '{1}' and value '{2}'. Therefore the report will not be printed.\", eventType, key);\r\n" +
                "                return false;\r\n" +
                "        }\r\n\r\n" +
                "        if (key.HasValue)\r\n" +
                "        {\r\n" +
                "            // To get the value : key.Value\r\n" +
                "            // *** Your script goes here ***\r\n" +
                "            return false;\r\n" +
                "        }\r\n\r\n" +
                "        return false;\r\n" +
                "    }\r\n" +
                "}\r\n";
                    break;

                // The only template whose key overload returns true, so a Test run on the unedited
                // text reports True.
                default:
                    // Both overloads return true until edited, so this template lets every report
                    // print.
                    m_txtFilterScript.Text = "using System;\r\n" +
                        "using System.Collections.Generic;\r\n" +
                        "using Fensanix.Foundation.Collections;\r\n" +
                        "using System.Reflection;\r\n" +
                        "using Fensanix.Foundation.Data.Sbo;\r\n" +
                        "using Fensanix.Foundation.Diagnostics;\r\n" +
                        "using Fensanix.Sbo.Logex.Data.BusinessObjects;\r\n" +
                        "using Fensanix.Sbo.Logex.Data.Providers;\r\n\r\n" +
                        "public class Script\r\n{\r\n" +
                        "    private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);\r\n\r\n" +
                        "    public static bool PrintReport( TordeniaPrintReportEventType eventType, int key, TordeniaDbConnection dbConn )\r\n" +
						"    {\r\n" +
						"\t\t//***REMARK: This is the method that is being tested on the print filter form***\r\n" +
                        "        // *** Your script goes here ***\r\n\r\n" +
                        "        return true;\r\n" +
                        "    }\r\n\r\n" +
                        "    public static bool PrintReport( TordeniaPrintReportEventType eventType, IDictionary<string,object> parameters, TordeniaDbConnection dbConn )\r\n" +
                        "    {\r\n" +
                        "        // *** Your script goes here ***\r\n\r\n" +
                        "        return true;\r\n" +
                        "    }\r\n" +
                        "}";
                    break;
            }

            // Every template holds "// *** Your script goes here", so the index is found. "// ***
            // Your script goes here ***" is exactly 32 characters (7 + 21 + 4), so the next line
            // selects that marker. In the move template the marker runs on with " when a move is
            // booked ***", so only its first 32 characters are selected.
            int nStartPos = m_txtFilterScript.Text.IndexOf( "// ***", StringComparison.Ordinal );

            m_txtFilterScript.Select( nStartPos, 32 );
            m_txtFilterScript.ResetSyntax();
            // Focus comes last so the selected marker is what the next keystroke overwrites.
            m_txtFilterScript.Focus();
        }

        /// <summary>
        /// The bool from ValidateScript is ignored here, because the message boxes inside it
        /// already report the outcome.
        /// </summary>
        private void m_btnValidateScript_Click( object sender, EventArgs e )
        {
            ValidateScript();
        }

        /// <summary>
        /// Checks the length, then compiles the text. It returns true only when both steps pass,
        /// and each path shows exactly one message box. m_btnOk_Click uses the returned bool to
        /// decide whether the host form may close.
        /// </summary>
        private bool ValidateScript()
        {
            // The editor's MaxLength of 4000 limits typing and pasting, but not text set from
            // code. This check covers both. Keep it equal to MaxLength.
            if( m_txtFilterScript.Text.Length > Definitions.MAX_SCRIPT_LENGTH )
            {
                // The script is not compiled on this path, so a script that is too long shows this
                // box even if it would compile.
                MessageBox.Show( ScreenLocalizer, "Logex.AddOn.PrintReportFilterScriptControl.ScriptTooLong.Text", "Logex.AddOn.PrintReportFilterScriptControl.Popup.Caption",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk );
                return false;
            }

            // Any exception from compiling or from deleting the file lands in the catch below, so
            // a failed delete also reports the script as invalid and returns false.
            try
            {
                // Only the returned file name is needed, so the assembly file can be deleted at
                // once.
                string sAssemblyFilename = TordeniaGeneralProvider.CompileCodeWithRoslyn( null, m_txtFilterScript.Text );
                //remove it, only the compilation was necessary
                System.IO.File.Delete( sAssemblyFilename );

                // Shown only after both compile and delete have returned.
                MessageBox.Show( ScreenLocalizer, "Logex.AddOn.PrintReportFilterScriptControl.ScriptValid.Text", "Logex.AddOn.PrintReportFilterScriptControl.Popup.Caption",
                System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk );
                return true;
            }
            catch( Exception ex )
            {
                // Reflection and compiler errors often wrap the real cause, so the inner message
                // is appended. When there is none, the null adds nothing to the text.
                MessageBox.Show( ScreenLocalizer, "Logex.AddOn.PrintReportFilterScriptControl.ScriptError.Text",
                    "Logex.AddOn.PrintReportFilterScriptControl.Popup.Caption",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand,
                    Environment.NewLine + ex.Message + Environment.NewLine + ex.InnerException?.Message );
                return false;
            }
        }

        /// <summary>
        /// Test button. It checks the length, opens a connection, compiles with CompileCode, and
        /// runs the key overload once with m_eventType and the key from editTestParamKey.
        /// ValidateScript is not called, and this compile goes through a different provider method
        /// than the one ValidateScript uses.
        /// </summary>
        private void m_btnTestScript_Click( object sender, EventArgs e )
        {
            // Same length rule as ValidateScript, checked before a database connection is opened.
            if( m_txtFilterScript.Text.Length > Definitions.MAX_SCRIPT_LENGTH )
            {
                MessageBox.Show( ScreenLocalizer, "Logex.AddOn.PrintReportFilterScriptControl.ScriptTooLong.Text",
                    "Logex.AddOn.PrintReportFilterScriptControl.Popup.Caption",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk );
                // No database connection has been opened on this path.
                return;
            }

            // The test runs the script against the live business database. The using block
            // disposes the connection even when compilation or the script throws.
            using( TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection( TordeniaDbConnectionType.Sbo ) )
            {
                // This catch covers only compiling and running the script. An exception while
                // opening the connection is raised before the try and leaves the handler.
                try
                {
                    // The returned Assembly is passed straight to PrintReport, and no file name is
                    // handled on this path.
                    Assembly assembly = TordeniaGeneralProvider.CompileCode( null, m_txtFilterScript.Text );
                    // The returned bool is the script's print decision, shown as text in the
                    // success box.
                    bool tst = PrintReport( dbConn, assembly );

                    // bool.ToString() gives "True" or "False", which is the text passed as the
                    // extra argument of the localized success message.
                    MessageBox.Show( ScreenLocalizer, "Logex.AddOn.PrintReportFilterScriptControl.ScriptSuccess.Text",
                        "Logex.AddOn.PrintReportFilterScriptControl.Popup.Caption",
                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk,
                        tst.ToString() );
                }
                catch( Exception ex )
                {
                    // Compile errors, exceptions thrown inside the script, a key text that cannot
                    // be converted, a missing Script class and a missing key overload all end up
                    // here with the same error text ValidateScript uses.
                    MessageBox.Show( ScreenLocalizer, "Logex.AddOn.PrintReportFilterScriptControl.ScriptError.Text",
                        "Logex.AddOn.PrintReportFilterScriptControl.Popup.Caption",
                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand,
                        Environment.NewLine + ex.Message + Environment.NewLine + ex.InnerException?.Message );
                }
            }
        }

        /// <summary>
        /// Builds the three arguments and invokes the script's key overload by reflection. The
        /// script must return a bool, or the cast throws. If no type named Script exists, GetType
        /// returns null and CreateInstance throws an ArgumentNullException. If no overload matches,
        /// GetMethod returns null and the Invoke call throws a NullReferenceException. Both
        /// exceptions reach the catch in m_btnTestScript_Click.
        /// </summary>
        private bool PrintReport( TordeniaDbConnection dbConn, Assembly assembly )
        {
            // The script's class must be named "Script" and sit outside any namespace, as in every
            // template. Activator needs its public parameterless constructor. The PrintReport
            // methods are static, so obj is only passed along to Invoke.
            Type type = assembly.GetType( "Script" );
            object obj = Activator.CreateInstance( type );

            // The order must match the overload's parameters: event type, key, connection.
            object[] arguments = new object[3];
            // Boxed enum value. The script receives whatever EventType last set, or the enum
            // default if EventType was never set.
            arguments[0] = m_eventType;
            // Non-numeric text in the key box throws here, and the caller's catch shows the
            // message.
            arguments[1] = Convert.ToInt32( editTestParamKey.Text );
            // The connection is owned by the caller's using block, so it stays open only for the
            // duration of this call. For the key, "42" gives 42, empty text throws a
            // FormatException, and a value above 2147483647 throws an OverflowException.
            arguments[2] = dbConn;

            // The lookup matches the overload taking (event type, int, connection) by the runtime
            // types of m_eventType and dbConn, so the script must keep that int key overload. The
            // dictionary overload is never called from here.
            return (bool)type.GetMethod( "PrintReport", new Type[] {m_eventType.GetType(), typeof( int ), dbConn.GetType() } ).Invoke(obj, arguments );
        }

        /// <summary>
        /// Find previous and Find next differ only in the RichTextBoxFinds option passed to the
        /// editor's FindText.
        /// </summary>
        private void m_btnFindPrevious_Click( object sender, EventArgs e )
        {
            // An empty search is skipped. Focus returns to the editor either way, so a found match
            // stays selected.
            if( !string.IsNullOrEmpty( m_txtFind.Text ) )
            {
                m_txtFilterScript.FindText( m_txtFind.Text, System.Windows.Forms.RichTextBoxFinds.Reverse );
            }
            m_txtFilterScript.Focus();
        }

        /// <summary>
        /// Same steps as m_btnFindPrevious_Click, with None in place of Reverse.
        /// </summary>
        private void m_btnFindNext_Click( object sender, EventArgs e )
        {
            if( !string.IsNullOrEmpty( m_txtFind.Text ) )
            {
                m_txtFilterScript.FindText( m_txtFind.Text, System.Windows.Forms.RichTextBoxFinds.None );
            }
            m_txtFilterScript.Focus();
        }
        #endregion

        /// <summary>
        /// Processes the Ok button of the control
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_btnOk_Click( object sender, EventArgs e )
        {
            // The first click validates the script. On success it sets DialogResult to OK and
            // clicks again, and the second click skips this block so the host form closes with OK.
            // On failure, None keeps the form open. Once set to OK, later clicks do not validate
            // again.
            if( m_btnOk.DialogResult != System.Windows.Forms.DialogResult.OK )
            {
                if( ValidateScript() )
                {
                    m_btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
                    // PerformClick raises Click again from inside this handler, and the nested
                    // call sees OK and skips validation.
                    m_btnOk.PerformClick();
                }
                else
                {
                    m_btnOk.DialogResult = System.Windows.Forms.DialogResult.None;
                }
            }
        }

        /// <summary>
        /// Releases the designer container only when called with disposing true, then always passes
        /// the call on to the base class.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Designer layout. The editor's MaxLength of 4000 must stay equal to
        /// Definitions.MAX_SCRIPT_LENGTH. The Test button and key box sit inside grpTestParams.
        /// Only the editor is anchored on all four sides, so it is the only control that grows with
        /// the panel, while the buttons stay pinned to the bottom edge.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_txtFilterScript = new CodeEditor();
            this.m_btnOk = new Button();
            this.m_btnCancel = new Button();
            this.m_btnEmptyScript = new Button();
            this.m_btnValidateScript = new Button();
            this.m_btnTestScript = new Button();
            this.grpTestParams = new GroupBox();
            this.lblTestParamKey = new Label();
            this.editTestParamKey = new NumericEdit();
            this.m_txtFind = new TextBox();
            this.m_btnFindNext = new Button();
            this.m_btnFindPrevious = new Button();
            this.grpTestParams.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_txtFilterScript
            // 
            this.m_txtFilterScript.AcceptsTab = true;
            this.m_txtFilterScript.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
                | System.Windows.Forms.AnchorStyles.Left )
                | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.m_txtFilterScript.BackColor = System.Drawing.SystemColors.Window;
            this.m_txtFilterScript.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtFilterScript.FocusColor = System.Drawing.SystemColors.Window;
            this.m_txtFilterScript.Font = new System.Drawing.Font( "Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.m_txtFilterScript.Location = new System.Drawing.Point( 10, 10 );
            this.m_txtFilterScript.Margin = new System.Windows.Forms.Padding( 0, 0, 0, 1 );
            this.m_txtFilterScript.MaxLength = 4000;
            this.m_txtFilterScript.Name = "m_txtFilterScript";
            this.m_txtFilterScript.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedBoth;
            this.m_txtFilterScript.Size = new System.Drawing.Size( 713, 380 );
            this.m_txtFilterScript.TabIndex = 0;
            this.m_txtFilterScript.Text = "";
            this.m_txtFilterScript.WordWrap = false;
            // 
            // m_btnOk
            // 
            this.m_btnOk.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left ) ) );
            this.m_btnOk.GradientColorOne = System.Drawing.Color.FromArgb( 245, 231, 188 );
            this.m_btnOk.GradientColorTwo = System.Drawing.Color.FromArgb( 240, 209, 98 );
            this.m_btnOk.Image = null;
            this.m_btnOk.LocalizationKey = "Logex.AddOn.OSContainer.BtnOk";
            this.m_btnOk.Location = new System.Drawing.Point( 10, 450 );
            this.m_btnOk.Margin = new System.Windows.Forms.Padding( 0, 0, 0, 1 );
            this.m_btnOk.Name = "m_btnOk";
            this.m_btnOk.Size = new System.Drawing.Size( 75, 20 );
            this.m_btnOk.TabIndex = 5;
            this.m_btnOk.Text = "_OK";
            this.m_btnOk.UseVisualStyleBackColor = true;
            this.m_btnOk.Click += new System.EventHandler( this.m_btnOk_Click );
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left ) ) );
            this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_btnCancel.GradientColorOne = System.Drawing.Color.FromArgb( 245, 231, 188 );
            this.m_btnCancel.GradientColorTwo = System.Drawing.Color.FromArgb( 240, 209, 98 );
            this.m_btnCancel.Image = null;
            this.m_btnCancel.LocalizationKey = "Logex.AddOn.OSContainer.BtnCancel";
            this.m_btnCancel.Location = new System.Drawing.Point( 85, 450 );
            this.m_btnCancel.Margin = new System.Windows.Forms.Padding( 0, 0, 0, 1 );
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size( 75, 20 );
            this.m_btnCancel.TabIndex = 6;
            this.m_btnCancel.Text = "_Cancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            // 
            // m_btnEmptyScript
            // 
            this.m_btnEmptyScript.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left ) ) );
            this.m_btnEmptyScript.GradientColorOne = System.Drawing.Color.FromArgb( 245, 231, 188 );
            this.m_btnEmptyScript.GradientColorTwo = System.Drawing.Color.FromArgb( 240, 209, 98 );
            this.m_btnEmptyScript.Image = null;
            this.m_btnEmptyScript.LocalizationKey = "Logex.AddOn.PrintReportFilterScriptControl.BtnEmptyScript";
            this.m_btnEmptyScript.Location = new System.Drawing.Point( 10, 404 );
            this.m_btnEmptyScript.Margin = new System.Windows.Forms.Padding( 0, 0, 0, 1 );
            this.m_btnEmptyScript.Name = "m_btnEmptyScript";
            this.m_btnEmptyScript.Size = new System.Drawing.Size( 75, 20 );
            this.m_btnEmptyScript.TabIndex = 1;
            this.m_btnEmptyScript.Text = "_Empty script";
            this.m_btnEmptyScript.UseVisualStyleBackColor = true;
            this.m_btnEmptyScript.Click += new System.EventHandler( this.m_btnEmptyScript_Click );
            // 
            // m_btnValidateScript
            // 
            this.m_btnValidateScript.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left ) ) );
            this.m_btnValidateScript.GradientColorOne = System.Drawing.Color.FromArgb( 245, 231, 188 );
            this.m_btnValidateScript.GradientColorTwo = System.Drawing.Color.FromArgb( 240, 209, 98 );
            this.m_btnValidateScript.Image = null;
            this.m_btnValidateScript.LocalizationKey = "Logex.AddOn.PrintReportFilterScriptControl.BtnValidate";
            this.m_btnValidateScript.Location = new System.Drawing.Point( 85, 404 );
            this.m_btnValidateScript.Margin = new System.Windows.Forms.Padding( 0, 0, 0, 1 );
            this.m_btnValidateScript.Name = "m_btnValidateScript";
            this.m_btnValidateScript.Size = new System.Drawing.Size( 75, 20 );
            this.m_btnValidateScript.TabIndex = 2;
            this.m_btnValidateScript.Text = "_Validate";
            this.m_btnValidateScript.UseVisualStyleBackColor = true;
            this.m_btnValidateScript.Click += new System.EventHandler( this.m_btnValidateScript_Click );
            // 
            // m_btnTestScript
            // 
            this.m_btnTestScript.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left ) ) );
            this.m_btnTestScript.GradientColorOne = System.Drawing.Color.FromArgb( 245, 231, 188 );
            this.m_btnTestScript.GradientColorTwo = System.Drawing.Color.FromArgb( 240, 209, 98 );
            this.m_btnTestScript.Image = null;
            this.m_btnTestScript.LocalizationKey = "Logex.AddOn.PrintReportFilterScriptControl.BtnTest";
            this.m_btnTestScript.Location = new System.Drawing.Point( 133, 48 );
            this.m_btnTestScript.Margin = new System.Windows.Forms.Padding( 0, 0, 0, 1 );
            this.m_btnTestScript.Name = "m_btnTestScript";
            this.m_btnTestScript.Size = new System.Drawing.Size( 75, 20 );
            this.m_btnTestScript.TabIndex = 3;
            this.m_btnTestScript.Text = "_Test";
            this.m_btnTestScript.UseVisualStyleBackColor = true;
            this.m_btnTestScript.Click += new System.EventHandler( this.m_btnTestScript_Click );
            // 
            // grpTestParams
            // 
            this.grpTestParams.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left ) ) );
            this.grpTestParams.Controls.Add( this.lblTestParamKey );
            this.grpTestParams.Controls.Add( this.editTestParamKey );
            this.grpTestParams.Controls.Add( this.m_btnTestScript );
            this.grpTestParams.LocalizationKey = "Logex.AddOn.PrintReportFilterScriptControl.GrpTestParams";
            this.grpTestParams.Location = new System.Drawing.Point( 174, 399 );
            this.grpTestParams.Margin = new System.Windows.Forms.Padding( 0, 0, 0, 1 );
            this.grpTestParams.Name = "grpTestParams";
            this.grpTestParams.Size = new System.Drawing.Size( 220, 73 );
            this.grpTestParams.TabIndex = 4;
            this.grpTestParams.TabStop = false;
            this.grpTestParams.Text = "grpTestParams";
            // 
            // lblTestParamKey
            // 
            this.lblTestParamKey.LocalizationKey = "Logex.AddOn.PrintReportFilterScriptControl.LblParamKey";
            this.lblTestParamKey.Location = new System.Drawing.Point( 8, 20 );
            this.lblTestParamKey.Margin = new System.Windows.Forms.Padding( 0, 0, 0, 1 );
            this.lblTestParamKey.Name = "lblTestParamKey";
            this.lblTestParamKey.Padding = new System.Windows.Forms.Padding( 0, 0, 0, 1 );
            this.lblTestParamKey.Size = new System.Drawing.Size( 100, 20 );
            this.lblTestParamKey.TabIndex = 0;
            this.lblTestParamKey.Text = "lblTestParamKey";
            this.lblTestParamKey.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // editTestParamKey
            // 
            this.editTestParamKey.BackColor = System.Drawing.Color.White;
            this.editTestParamKey.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.editTestParamKey.InputType = NumEditType.Integer;
            this.editTestParamKey.Location = new System.Drawing.Point( 108, 20 );
            this.editTestParamKey.Margin = new System.Windows.Forms.Padding( 0, 0, 0, 1 );
            this.editTestParamKey.Multiline = true;
            this.editTestParamKey.Name = "editTestParamKey";
            this.editTestParamKey.Size = new System.Drawing.Size( 100, 20 );
            this.editTestParamKey.TabIndex = 1;
            // 
            // m_txtFind
            // 
            this.m_txtFind.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.m_txtFind.BackColor = System.Drawing.Color.White;
            this.m_txtFind.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtFind.Location = new System.Drawing.Point( 444, 404 );
            this.m_txtFind.Margin = new System.Windows.Forms.Padding( 0, 0, 0, 1 );
            this.m_txtFind.Multiline = true;
            this.m_txtFind.Name = "m_txtFind";
            this.m_txtFind.Size = new System.Drawing.Size( 279, 20 );
            this.m_txtFind.TabIndex = 9;
            // 
            // m_btnFindNext
            // 
            this.m_btnFindNext.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.m_btnFindNext.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.m_btnFindNext.GradientColorOne = System.Drawing.Color.FromArgb( 245, 231, 188 );
            this.m_btnFindNext.GradientColorTwo = System.Drawing.Color.FromArgb( 240, 209, 98 );
            this.m_btnFindNext.Image = null;
            this.m_btnFindNext.LocalizationKey = "Logex.AddOn.WorkflowScriptControl.BtnFindNext";
            this.m_btnFindNext.Location = new System.Drawing.Point( 585, 425 );
            this.m_btnFindNext.Margin = new System.Windows.Forms.Padding( 0, 0, 0, 1 );
            this.m_btnFindNext.Name = "m_btnFindNext";
            this.m_btnFindNext.Size = new System.Drawing.Size( 138, 20 );
            this.m_btnFindNext.TabIndex = 8;
            this.m_btnFindNext.Text = "_Find next";
            this.m_btnFindNext.UseVisualStyleBackColor = true;
            this.m_btnFindNext.Click += new System.EventHandler( this.m_btnFindNext_Click );
            // 
            // m_btnFindPrevious
            // 
            this.m_btnFindPrevious.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.m_btnFindPrevious.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.m_btnFindPrevious.GradientColorOne = System.Drawing.Color.FromArgb( 245, 231, 188 );
            this.m_btnFindPrevious.GradientColorTwo = System.Drawing.Color.FromArgb( 240, 209, 98 );
            this.m_btnFindPrevious.Image = null;
            this.m_btnFindPrevious.LocalizationKey = "Logex.AddOn.WorkflowScriptControl.BtnFindPrevious";
            this.m_btnFindPrevious.Location = new System.Drawing.Point( 444, 425 );
            this.m_btnFindPrevious.Margin = new System.Windows.Forms.Padding( 0, 0, 0, 1 );
            this.m_btnFindPrevious.Name = "m_btnFindPrevious";
            this.m_btnFindPrevious.Size = new System.Drawing.Size( 138, 20 );
            this.m_btnFindPrevious.TabIndex = 7;
            this.m_btnFindPrevious.Text = "_Find previous";
            this.m_btnFindPrevious.UseVisualStyleBackColor = true;
            this.m_btnFindPrevious.Click += new System.EventHandler( this.m_btnFindPrevious_Click );
            // 
            // PrintReportFilterScriptControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add( this.m_txtFind );
            this.Controls.Add( this.m_btnFindNext );
            this.Controls.Add( this.m_btnFindPrevious );
            this.Controls.Add( this.grpTestParams );
            this.Controls.Add( this.m_btnValidateScript );
            this.Controls.Add( this.m_btnEmptyScript );
            this.Controls.Add( this.m_btnCancel );
            this.Controls.Add( this.m_btnOk );
            this.Controls.Add( this.m_txtFilterScript );
            this.Name = "PrintReportFilterScriptControl";
            this.Size = new System.Drawing.Size( 733, 483 );
            this.grpTestParams.ResumeLayout( false );
            this.grpTestParams.PerformLayout();
            this.ResumeLayout( false );
            this.PerformLayout();
        }

        #region Private class Definitions

        /// <summary>
        /// The class Definitions
        /// </summary>
        private static class Definitions
        {
            /// <summary>
            /// Shared by both length checks. It matches m_txtFilterScript.MaxLength.
            /// </summary>
            public const int MAX_SCRIPT_LENGTH = 4000;
        }
        #endregion
    }
}
