/*
 * Base class for add-on plugins. SboAddOnMaster creates each plugin with the add-on as the only
 * constructor argument and calls InitializePlugin. It then lets one plugin build the root menu
 * through CreateAddOnMenu, calls AddMenuItems on every plugin, and calls RemoveMenuItems on
 * disposal. The virtual members do nothing unless overridden.
 */
using System;


namespace Fensanix.Foundation.SboGui {
	public abstract class SboAddOnPlugin : ISboAddOnPlugin, IDisposable
	{
		#region Constructor

        /// <summary>
        /// This single-argument signature is what the master's Activator.CreateInstance(type, this)
        /// call needs; a subclass without a matching constructor is recorded as a plugin load
        /// failure.
        /// </summary>
        public SboAddOnPlugin(SboAddOn addOn) {
		    AddOn = addOn;
		}

        #endregion

        #region Destructor
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        public void Dispose() {
            AddOn.RemovePlugin(this);
        }
        #endregion

		#region Properties
		
		protected SboAddOn AddOn { get; }
        public virtual MenuCreatorPriority AddOnMenuCreatorPriority => MenuCreatorPriority.NoMenu;

        #endregion

        #region Methods

	    /// <summary>
	    /// The master replaces its chosen menu creator only on a strictly higher value. On a tie
	    /// the first plugin loaded wins, and if every plugin reports NoMenu no menu is built at
	    /// all.
	    /// </summary>
	    public enum MenuCreatorPriority
	    {
	        NoMenu = 0,
	        Fallback = 1,
	        Standard = 2,
            Mandatory = 3
	    }

        /// <summary>
        /// Create Fensanix Add-On menu... Method is called only for plugin with highest AddOnMenuCreatorPriority
        /// </summary>
        [System.CLSCompliant(false)]
    	public virtual void CreateAddOnMenu(SAPbouiCOM.Application application, SAPbouiCOM.MenuItem rootMenuItem, ref SAPbouiCOM.MenuItem addOnMenuItem) {
        }

        [System.CLSCompliant(false)]
		public virtual void AddMenuItems(SAPbouiCOM.Application application, SAPbouiCOM.MenuItem rootMenuItem, SAPbouiCOM.MenuItem addOnMenuItem) {
        }

        [System.CLSCompliant(false)]
		public virtual void RemoveMenuItems(SAPbouiCOM.MenuItem rootMenuItem) {
		}

		public virtual void InitializePlugin() {
		}

		public virtual void OnItemEvent(ApplicationItemEventArgs e) {
		}

		public virtual void OnMenuEvent(MenuEventArgs e) {
		}

		public virtual void OnRightClick(SboRightClickEventArgs e) {
		}

		/// <summary>
		/// Subclasses override this method to handle form data events.
		/// </summary>
		public virtual void OnFormDataEvent(FormDataEventArgs e) {
		}

        public abstract void SaveFeedbackDataToDatabase();
        
		#endregion
	}
}
