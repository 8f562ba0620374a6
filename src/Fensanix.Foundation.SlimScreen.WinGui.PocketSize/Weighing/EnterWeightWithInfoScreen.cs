/*
 * Weight entry screen that adds three caption and value lines below the inherited weight input in
 * an InfoVisualizer panel. The caller sets Label1–Label3 as message keys and Info1–Info3 as the
 * text to show, both before the screen loads. Back, Forward and SelectScale each call
 * PrepareToSendReply and then the matching ReplyChannel method. Only Forward validates first, and
 * it sends the Weight of the base screen.
 */
#region using directives

using System;
using System.Reflection;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions;
using Fensanix.Foundation.SlimScreen.Interfaces.Weighing;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.PocketSize;

#endregion

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Weighing
{
    /// <summary>
    /// Fornecimento de peso numa tela c/ info adicional
    /// </summary>
    public class EnterWeightWithInfoScreen : EnterWeightBaseScreen, IEnterWeightWithInfoScreen
    {
        #region Private fields


        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private IContainer components = null;
        /// <summary>
        /// Panel at the bottom of the screen that shows the three caption and value pairs.
        /// </summary>
        InfoVisualizer m_infoVisualizer;


        #endregion
        #region Public properties


        ///<summary>
        /// Gets or sets the Label1
        ///</summary>
        public string Label1 { get; set; }
        ///<summary>
        /// Gets or sets the Info1
        ///</summary>
        public string Info1 { get; set; }
        ///<summary>
        /// Gets or sets the Label2
        ///</summary>
        public string Label2 { get; set; }
        ///<summary>
        /// Gets or sets the Info2
        ///</summary>
        public string Info2 { get; set; }
        ///<summary>
        /// Gets or sets the Label3
        ///</summary>
        public string Label3 { get; set; }
        ///<summary>
        /// Gets or sets the Info3
        ///</summary>
        public string Info3 { get; set; }
        /// <summary>
        /// Channel for replies 
        /// </summary>
        public IEnterWeightWithInfoScreenReply ReplyChannel { get; set; }

        #endregion
        #region Constructors


        /// <summary>
        /// Default screen constructor
        /// </summary>
        public EnterWeightWithInfoScreen( )
        {
            InitializeComponent();
            EnableToolBarButtons( ToolBarButtons.Back | ToolBarButtons.Forward );
        }


        #endregion
        #region Protected methods


        protected override void OnLoad( EventArgs e )
        {
            // Captions are passed through GetMessage, so Label1–Label3 hold message keys, while
            // Info1–Info3 are shown as given.
            m_infoVisualizer.Label1 = GetMessage( Label1 );
            m_infoVisualizer.Label2 = GetMessage( Label2 );
            m_infoVisualizer.Label3 = GetMessage( Label3 );
            m_infoVisualizer.Info1 = Info1;
            m_infoVisualizer.Info2 = Info2;
            m_infoVisualizer.Info3 = Info3;
            // The panel is filled before base.OnLoad runs, so it already holds its values when the
            // base load logic executes.
            base.OnLoad(e);
        }



        protected override void Forward()
        {
            // When validation fails, no reply is sent and the screen stays open for correction.
            if (!ForwardValidation())
                return;
            PrepareToSendReply();
            ReplyChannel.WeightEntered(Weight);
        }

        protected override void Back()
        {
            // Going back skips validation, so the user can leave with an invalid or empty weight.
            SendBackRequested();
        }

        private void SendBackRequested()
        {
            PrepareToSendReply();
            ReplyChannel.BackRequested();
        }


        protected override void SelectScale()
        {
            // Scale selection is forwarded to the reply channel without validating the current
            // weight.
            PrepareToSendReply();
            ReplyChannel.SelectScale();
        }

        #endregion
        #region Component Designer generated code


        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
		}


        #region Windows Form Designer generated code


		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent() {
            this.m_infoVisualizer = new Fensanix.Foundation.SlimScreen.WinGui.PocketSize.InfoVisualizer();
            this.SuspendLayout();
            // 
            // m_infoVisualizer
            // 
            this.m_infoVisualizer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_infoVisualizer.Location = new System.Drawing.Point(0, 218);
            this.m_infoVisualizer.Name = "m_infoVisualizer";
            this.m_infoVisualizer.Size = new System.Drawing.Size(239, 65);
            this.m_infoVisualizer.TabIndex = 1;
            // 
            // EnterWeightWithInfoScreen
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_infoVisualizer);
            this.Name = "EnterWeightWithInfoScreen";
            this.Controls.SetChildIndex(this.m_infoVisualizer, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
		#endregion
    }
}
