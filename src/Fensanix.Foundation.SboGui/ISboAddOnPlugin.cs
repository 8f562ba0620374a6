using SAPbouiCOM;
using System;

namespace Fensanix.Foundation.SboGui
{
    /// <summary>
    /// Interface responsible for creating plugins in SBO ADDON.
    /// </summary>
    [CLSCompliant(false)]
    public interface ISboAddOnPlugin
    {
        /// <summary>
        /// Gets the order of menu items.
        /// </summary>
        SboAddOnPlugin.MenuCreatorPriority AddOnMenuCreatorPriority
        {
            get;
        }

        /// <summary>
        /// Adds the menu items to the menu.
        /// </summary>
        [CLSCompliant(false)]
        void AddMenuItems(Application application, MenuItem rootMenuItem, MenuItem addOnMenuItem);

        /// <summary>
        /// Initializes the plugin.
        /// </summary>
        void InitializePlugin();

        /// <summary>
        /// Removes the menu items.
        /// </summary>
        [CLSCompliant(false)]
        void RemoveMenuItems(MenuItem rootMenuItem);

        /// <summary>
        /// Receives right-click events routed to this plugin.
        /// </summary>
        void OnRightClick(SboRightClickEventArgs e);

        /// <summary>
        /// Receives application-level item events.
        /// </summary>
        void OnItemEvent(ApplicationItemEventArgs e);

        /// <summary>
        /// Receives menu events.
        /// </summary>
        void OnMenuEvent(MenuEventArgs e);

        /// <summary>
        /// Receives form data events such as add, update, delete and load.
        /// </summary>
        void OnFormDataEvent(FormDataEventArgs e);

        /// <summary>
        /// Adds the menu to the application.
        /// </summary>
        [CLSCompliant(false)]
        void CreateAddOnMenu(Application application, MenuItem rootMenuItem, ref MenuItem addOnMenuItem);

        /// <summary>
        /// Writes feedback data collected by the plugin to the database.
        /// </summary>
        void SaveFeedbackDataToDatabase();
    }
}
