/*
 * Holds a project's database path; a null or empty path counts as undefined, and Load in the
 * project refuses to open such a location.
 */
using FenteLio;

namespace Beldaza.Core.Project
{
    public class BeldazaProjectLocation : IBeldazaProjectLocation
    {
        #region Fields
        private string _databasePath;

        #endregion

        #region Properties
        
        public string DatabasePath
        {
            get { return _databasePath; }
            set { _databasePath = value; }
        }

        public bool IsUndefined
        {
            get { return string.IsNullOrEmpty(DatabasePath); }
        }
        #endregion
    }
}
