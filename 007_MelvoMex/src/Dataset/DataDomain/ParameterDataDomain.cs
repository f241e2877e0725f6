/*
 * Stores the database structure and then runs two overridable hooks in a fixed order,
 * CreateEssentialComponents before OnInitialized, so both hooks can read Structure; subclasses
 * supply Load and Save.
 */
using FenteLio.MelvoMex;
using MelvoMex.Properties;

namespace MelvoMex.Dataset.DataDomain
{
    public abstract class ParameterDataDomain
    {
		protected IDatabaseStructure Structure { get; private set; }

        public void Initialize(IDatabaseStructure structure)
        {
            Structure = structure;
            CreateEssentialComponents();
            OnInitialized();
        }

        protected virtual void CreateEssentialComponents()
        {}

        protected virtual void OnInitialized()
        {}

        public abstract void Load();

        public abstract void Save();
    }
}
