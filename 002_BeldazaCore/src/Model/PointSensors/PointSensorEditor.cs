/*
 * Entry points for point sensors. AddWithGui and ImportFromCvsFile each build a data domain from
 * the current project's structure, load it, and hand it to a dialog or an importer. A missing
 * project raises InvalidOperationException there, which is shown as a warning.
 */
using Beldaza.Core.Model.PointSensors;
using FenteLio;

namespace Beldaza.Core.Model.PointSensors
{
	public class PointSensorEditor
	{
		public IBeldazaApplication Application { get; set; }

		public void AddWithGui()
		{
			try
			{
				BeldazaPointSensorDataDomain dataDomain = GetPointSensorDataDomain();
				// The map and table of contents are refreshed after Show returns.
				new PointSensorDialog
					{
						DataDomain = dataDomain,
						ApplicationContext = Application.ApplicationContext
					}.Show(Application.ApplicationContext.ApplicationWnd);
				Application.ApplicationContext.DefaultMapContext.Refresh();
				Application.ApplicationContext.RefreshToc();
			}
			catch (System.InvalidOperationException exception)
			{
				Application.ApplicationContext.ShowWarningMessage(exception.Message);
			}
		}

		public void ImportFromCvsFile()
		{
			try
			{
				BeldazaPointSensorDataDomain dataDomain = GetPointSensorDataDomain();
				new BeldazaPointSensorImporter
					{
						DataDomain = dataDomain,
						ApplicationContext = Application.ApplicationContext
					}.Import();
			}
			catch (System.InvalidOperationException exception)
			{
				Application.ApplicationContext.ShowWarningMessage(exception.Message);
			}
		}

		public void DeleteSelected()
		{
			BeldazaPointSensorDataDomain dataDomain = new BeldazaPointSensorDataDomain();
			// Unlike the other two methods, this one has no project check and no try/catch, and it
			// does not call Load before deleting.
			dataDomain.Initialize(Application.ProjectRepository.CurrentProject.Structure);
			dataDomain.DeleteSelected();
		}

		private BeldazaPointSensorDataDomain GetPointSensorDataDomain()
		{
			if (Application.ProjectRepository.CurrentProject == null)
				throw new System.InvalidOperationException("No project exists");

			BeldazaPointSensorDataDomain result = new BeldazaPointSensorDataDomain();
			result.Initialize(Application.ProjectRepository.CurrentProject.Structure);
			// Initialize has to run before Load, because it supplies the project structure.
			result.Load();
			return result;
		}
	}
}
