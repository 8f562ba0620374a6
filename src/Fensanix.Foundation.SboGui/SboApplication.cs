/*
 * Wraps the SBO UI Application together with a localizer. It creates status bar progress bars,
 * with messages optionally looked up by localization key, and turns COM progress bar events into
 * three .NET events. GenerateProgressBarEvents is the entry point for those COM events, and its
 * boolean result tells whether the raised event went uncancelled.
 */
using System;
using System.Windows.Forms;
using Fensanix.Foundation.SboGui.Globalization;
using Fensanix.Foundation.Diagnostics;
using System.Security.Permissions;
using Fensanix.Foundation.Utilities;

namespace Fensanix.Foundation.SboGui {
	public class SboApplication{
		#region fields
		private SAPbouiCOM.Application m_application;
		private SboLocalizer m_sboLocalizer;
		#endregion

		#region constructors
		
        [System.CLSCompliant(false)]
        public SboApplication(SAPbouiCOM.Application application, SboLocalizer localizer) {
		    m_application = application;
		    m_sboLocalizer = localizer;
		}
		#endregion

		#region properties
        [System.CLSCompliant(false)]
        protected internal SAPbouiCOM.Application InternalSboApplicationObject { get {	return m_application; } }
		
		public SboLocalizer ScreenLocalizer {
		    get { return m_sboLocalizer; }
		}
        #endregion

   		#region events

		public event System.EventHandler<SboProgressBarEventArgs> ProgressBarCreated;
   		public event System.EventHandler<SboProgressBarEventArgs> ProgressBarStopped;
   		public event System.EventHandler<SboProgressBarEventArgs> ProgressBarReleased;
		
		#endregion

		#region methods

        public SboProgressBar CreateProgressBar(string message, int maximum, bool stoppable) {
		    // The COM progress bar is wrapped in an SboProgressBar right away; maximum and
		    // stoppable are passed to the status bar as given.
		    return new SboProgressBar(m_application.StatusBar.CreateProgressBar(message, maximum, stoppable));
		}

	    public SboProgressBar CreateProgressBarLocalized(string localizationKey, int maximum, bool stoppable = false, params object[] args) {
		    // The localized text is used as a format string. For example, a message "Copying {0}
		    // of {1}" with args 3 and 10 shows "Copying 3 of 10". Placeholders in the text must
		    // have matching args or string.Format throws.
		    var message = string.Format(LocalizerHelper.GetMessage(ScreenLocalizer, localizationKey), args);
		    return CreateProgressBar(message, maximum, stoppable);
		}

	    public SboProgressBar CreateProgressBarLocalized(string localizationKey, string defaultMessage, int maximum, bool stoppable, params object[] args) {
	        // Without a localizer the default message is shown exactly as given; args are not
	        // formatted into it in this branch.
	        if (ScreenLocalizer == null) {
	            return CreateProgressBar(defaultMessage, maximum, stoppable);
	        }

	        return CreateProgressBarLocalized(localizationKey, maximum, stoppable, args);
	    }

	    
		#endregion


        #region protected methods

        [System.CLSCompliant(false)]
        protected internal bool GenerateProgressBarEvents(SAPbouiCOM.ProgressBarEvent e) {
            Boolean result = true;

            switch(e.EventType) {
				case SAPbouiCOM.BoProgressBarEventTypes.pbet_ProgressBarCreate:
					SboProgressBarEventArgs eventArgs = new SboProgressBarEventArgs(e);
					OnProgressBarCreated(eventArgs);
					result = !eventArgs.Cancel;
					break;
					
				case SAPbouiCOM.BoProgressBarEventTypes.pbet_ProgressBarRelease:
					SboProgressBarEventArgs releaseEventArgs = new SboProgressBarEventArgs(e);
					OnProgressBarReleased(releaseEventArgs);
					result = !releaseEventArgs.Cancel;
					break;

				case SAPbouiCOM.BoProgressBarEventTypes.pbet_ProgressBarStop:
					SboProgressBarEventArgs stopEventArgs = new SboProgressBarEventArgs(e);
					OnProgressBarStopped(stopEventArgs);
					result = !stopEventArgs.Cancel;
					break;

                // Any other event type raises nothing and reports true.
                default:
                    break;
			}

            return result;
        }

        protected virtual void OnProgressBarCreated(SboProgressBarEventArgs e) {
			// The null check skips raising when nobody is subscribed; subclasses overriding these
			// methods must call the base method to keep the events firing.
			if (ProgressBarCreated != null) {
				ProgressBarCreated(this, e);
			}
		}

		protected virtual void OnProgressBarStopped(SboProgressBarEventArgs e) {
			if (ProgressBarStopped != null) {
				ProgressBarStopped(this, e);
			}
		}

		protected virtual void OnProgressBarReleased(SboProgressBarEventArgs e) {
			if (ProgressBarReleased != null) {
				ProgressBarReleased(this, e);
			}
		}
		#endregion

        
        public  void SendKeys(string keys)
        {
            m_application.SendKeys(keys);
        }
    }
}
