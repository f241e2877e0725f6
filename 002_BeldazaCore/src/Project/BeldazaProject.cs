/*
 * Holds one project's database structure, location and map representation, and either creates or
 * opens that structure through the owning application. The constructor builds and initializes the
 * structure before the location and map representation exist. Application must be assigned before
 * DeployProject or Load is called, because both read its context. DeployProject copies the spatial
 * reference from the stored general settings onto the structure before creating it. Load opens a
 * structure that already exists.
 */
using System;
using FenteLio;
using FenteLio.License;
using FenteLio.MelvoMex;

namespace Beldaza.Core.Project
{

    /// <summary>
    /// Provides Functionalities to the Modelled Project Database.
    /// Deploy, Load and Create.
    /// </summary>
    public class BeldazaProject : IBeldazaProject, IBeldazaProjectLicense
    {        
        #region Constructor

        public BeldazaProject()
        {
            Structure = BeldazaApplicationItemFactory.Default.CreateStructure(this);
            Structure.Initialize();
            Location = new BeldazaProjectLocation();
            MapRepresentation = new Beldaza.Core.Structure.BeldazaProjectMapRepresentation { Project = this };
        }
        #endregion Constructor

        #region Properties

        public IBeldazaApplication Application{ get; set; }

        public IBeldazaProjectLocation Location { get; set; }
        public IBeldazaStructure Structure { get; private set; }
        public IBeldazaProjectMapRepresentation MapRepresentation { get; private set; }
        #endregion Properties

        #region Public Methods

        public void DeployProject()
        {
            // Only a null Location is rejected here; unlike Load, an empty database path still
            // gets through to Create.
            if (Location == null) throw new InvalidOperationException("Location is undefined");

            // The spatial reference has to be on the structure before Create runs so the new
            // database is built with it.
            Structure.SpatialReference = Application.Settings.StoredSettings.General.SpatialReference;
            Structure.Create(Application.ApplicationContext);
        }

        public void Load()
        {
            if (Location == null || Location.IsUndefined) throw new InvalidOperationException("Location is undefined");
            Structure.Open(Application.ApplicationContext);
        }

        public DemoModeUsage GetAccessForDemoMode()
        {
            // Returns the same value for every project.
            return DemoModeUsage.OpenExport;
        }

        #endregion Public Methods
    }
}
