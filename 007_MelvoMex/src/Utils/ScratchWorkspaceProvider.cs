using System; 
using ESRI.ArcGIS.DataSourcesGDB;
using ESRI.ArcGIS.Geodatabase; 

namespace MelvoMex.Utils
{
	/// <summary>
	/// It is a wrapper around IScratchWorkspaceFactory
	/// </summary>
	public class ScratchWorkspaceProvider : IDisposable
	{ 
		protected IScratchWorkspaceFactory m_scratchWorkspaceFactory;

		/// <summary>
		/// Initializes a new instance of the <see cref="ScratchWorkspaceProvider"/> class.
		/// </summary>
		public ScratchWorkspaceProvider()
		{
			// The base provider uses the shared factory from WorkspaceFactoryContext, and
			// subclasses replace it in their constructor.
			m_scratchWorkspaceFactory = WorkspaceFactoryContext.Default.GetOrCreateScratchWorkspaceFactory();
		}

		~ScratchWorkspaceProvider()
		{
			Dispose(false);
		}
		
		public IWorkspace CreateWorkspace()
		{
			return (IWorkspace)m_scratchWorkspaceFactory.CreateNewScratchWorkspace();	
		}

		public void Dispose()
		{
			Dispose(true);
		}

		private void Dispose(bool disposing)
		{
			if (disposing)
				GC.SuppressFinalize(this);

			// Only drops the reference. No workspace created by this provider is deleted here.
			m_scratchWorkspaceFactory = null;
		}
	}

	public class FileScratchWorkspaceProvider : ScratchWorkspaceProvider
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="FileScratchWorkspaceProvider"/> class.
		/// </summary>
		public FileScratchWorkspaceProvider()
		{
			// Creates the file-geodatabase scratch factory, replacing the factory the base
			// constructor already obtained.
			m_scratchWorkspaceFactory = new FileGDBScratchWorkspaceFactoryClass();
		}
	}
}
