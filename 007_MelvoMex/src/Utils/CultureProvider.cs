using System;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.SystemUI;
using FenteLio.MelvoMex;

namespace MelvoMex.Utils
{
    /// <summary>
    /// Default implementation to provide information in which language and region
    /// the current Smart Application is running in.
    /// </summary>
    public class CultureProvider : ICultureProvider
    {
        #region Members

        private static ICultureProvider m_default;
        #endregion // Members

        #region Properties

        /// <summary>
        /// Gets or sets cultrure provider singleton
        /// </summary>
        public static ICultureProvider Default
        {
            // The default instance is created lazily and the check is not locked, so two threads
            // could each create one; the setter replaces it for everyone.
            get { return m_default ?? (m_default = new CultureProvider()); }
            set { m_default = value; }
        }

        #endregion // Properties

        #region Methods

        /// <summary>
        /// Get the UI culture currently used within the Smart Application.
        /// </summary>
        /// <returns>The UI culture used by the Smart Application</returns>
        public CultureInfo GetUiCulture()
        {
            // A new "de" culture is returned on every call, whatever the thread culture is.
            return new CultureInfo("de");
        }

        /// <summary>
        /// Updates commands on command bar with approriate UI culture
        /// Iterates GalroVelCommandBase-based commmands and all sub-commands. Cannot be excluded.
        /// </summary>
        /// <param name="appContext">Application context</param>
        /// <param name="commandBarGuids">array of command bar guids</param>
        public void UpdateCommandsOnCommandBars(ISmartApplicationContext appContext, string[] commandBarGuids)
        {
            foreach (string commandBarGuid in commandBarGuids)
            {
                string guid = commandBarGuid;
                // GUIDs without braces are wrapped, because the lookup and the CLSID parse below
                // use the braced form.
                if(!guid.StartsWith("{"))
                    guid = "{"+commandBarGuid+"}";

                UpdateCommandsOnCommandBars(appContext, guid);
            }
        }

        /// <summary>
        /// Updates commands on a single command bar.
        /// </summary>
        /// <param name="appContext">Application context</param>
        /// <param name="commandBarGuid">GUID of one command bar to update</param>
        public void UpdateCommandsOnCommandBars(ISmartApplicationContext appContext, string commandBarGuid) {
            var cbar = appContext.GetCommandItem(commandBarGuid) as ICommandBar;
            if(cbar == null)
                throw new ArgumentOutOfRangeException("commandBarGuid", "Command bar not found for Guid specified");

            // The toolbar or menu definition class is created again to read its caption in the
            // current UI culture.
            var obj = Activator.CreateInstance(AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes()).First(t => t.GUID == new Guid(commandBarGuid)));

            if(obj == null)
                throw new InvalidOperationException("Can't create underlying prototype object");
            
            var cbarDef = obj as IToolBarDef;
            var menuBartDef = obj as IMenuDef;

            if (cbarDef == null && menuBartDef == null)
                throw new InvalidOperationException("Can't create underlying toolbar or menu definition");

            ((ICommandItem)cbar).Caption = cbarDef != null? cbarDef.Caption : menuBartDef.Caption;

            for (int i = 0; i < cbar.Count; ++i)
            {
                var subCommand = cbar[i];
                // exclude popup menus which are command bars by themselves
                // and will pick up different UI anyway
                if (!(subCommand is ICommandBar)) 
                {
                    UpdateCommmand(subCommand);    
                }
            }
        }

        /// <summary>
        /// Updates commmand in GalroVel application using current UI culture. To be used with
        /// GalroVelCommandBase-based commands only.
        /// </summary>
        /// <param name="appContext">aplication context</param>
        /// <param name="commandGuid">GUID of the command</param>
        public void UpdateCommmand(ISmartApplicationContext appContext, string commandGuid)
        {
            var commmandItem = appContext.GetCommandItem(commandGuid);
            UpdateCommmand(commmandItem);
        }

        /// <summary>
        /// Updates particular command using current UI culture. To be used with
        /// GalroVelCommandBase-based commands only.
        /// </summary>
        /// <param name="commandItem">Command item to update</param>
        public void UpdateCommmand(ICommandItem commandItem)
        {
            if (commandItem == null || commandItem.Command == null)
            {
                return;
            }

            // Reset on the command item lets it pick up its caption and other text again.
            commandItem.Reset();
        }

        #endregion // Methods
    }

}
