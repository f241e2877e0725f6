/*
 * Shows an open dialog filtered to file geodatabases and records the full path of the selected
 * item as the project location. ProjectLocation stays null if the user cancels or the selection is
 * empty. Exceptions are shown as error messages and not rethrown. The dialog and the returned
 * enumeration are released in the finally block on every path.
 */
using System;
using System.Windows.Forms;
using Beldaza.Core.Project;
using Beldaza.Core.Properties;
using Beldaza.Core.Utils;
using ESRI.ArcGIS.CatalogUI;
using FenteLio;
using MelvoMex.Utils;

namespace Beldaza.Core.Project
{
    internal class SelectProjectDatabaseToOpenStrategy
    {
        #region Properties
        public IBeldazaProjectLocation ProjectLocation { get; private set; }

        #endregion

        #region Public Methods

        public void ShowDialog(IWin32Window ownerWindow)
        {
            if (ownerWindow == null) throw new ArgumentNullException(nameof(ownerWindow));
            var openDialog = GetOpenDialog();
            ESRI.ArcGIS.Catalog.IEnumGxObject enumGxObjects = null;
            try
            {
                if (openDialog.DoModalOpen(ownerWindow.Handle.ToInt32(), out enumGxObjects))
                {
                    // Only the first selected item is used; any further selections are ignored.
                    var gxObject = enumGxObjects.Next();
                    if (gxObject == null) return;
                    ProjectLocation = new BeldazaProjectLocation
                    {
                        DatabasePath = gxObject.FullName,
                    };
                }
            }
            catch (Exception ex)
            {
                CommonUtils.ShowErrorMessage(ownerWindow, ex.ToString());
            }
            finally
            {
                CommonUtils.ReleaseComObject(openDialog);
                // The enumeration comes back through the out parameter, so it stays null if
                // DoModalOpen threw before setting it.
                if (enumGxObjects != null) CommonUtils.ReleaseComObject(enumGxObjects);
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Gets the open dialog.
        /// </summary>
        private IGxDialog GetOpenDialog()
        {
            var openDialog = new GxDialogClass
            {
                Title = Properties.Resources.CHOOSE_PROJECT_DATABASE_FILE_LOCATION
            };
            openDialog.AddFilter(new ESRI.ArcGIS.Catalog.GxFilterFileGeodatabasesClass(), true);
            return openDialog;
        }
        #endregion

    }
}
