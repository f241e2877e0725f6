/*
 * Adds catchments by showing the add dialog modally and, if the user confirms, running the import
 * task it returns against the application, then refreshing the map and table of contents.
 * DeleteSelected has an empty body.
 */
using Beldaza.Core.Help;
using Beldaza.Core.Model.Catchments;
using Beldaza.Core.Properties;
using ESRI.ArcGIS.CatalogUI;
using ESRI.ArcGIS.Catalog;
using ESRI.ArcGIS.Geodatabase;
using MelvoMex.Controls;
using MelvoMex.Utils;
using FenteLio;

namespace Beldaza.Core.Measurements.Catchment
{
	public class CatchmentsEditor
	{
		public IBeldazaApplication Application { get; set; }

		public void AddWithGui()
		{
			BeldazaCatchmentImportTask importTask;

			using (AddCatchmentDialog dialog = new AddCatchmentDialog())
			{
				if (dialog.ShowDialog(Application.ApplicationContext.ApplicationWnd) != System.Windows.Forms.DialogResult.OK)
					return;

				// The task is taken inside the using block because GetImportTask reads the
				// dialog's controls, which are gone after disposal.
				importTask = dialog.GetImportTask();
			}

			try
			{
				// The project check runs only after the dialog closes. Only
				// InvalidOperationException is caught and shown as a warning; any other exception
				// propagates.
				if (Application.ProjectRepository.CurrentProject == null)
					throw new System.InvalidOperationException("No project exists");

				importTask.Import(Application);
				
				Application.ApplicationContext.DefaultMapContext.Refresh();
				Application.ApplicationContext.RefreshToc();
			}
			catch (System.InvalidOperationException excetpion)
			{
				Application.ApplicationContext.ShowWarningMessage(excetpion.Message);
			}
		}

		public void DeleteSelected()
		{
		}
	}
}
