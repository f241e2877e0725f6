/*
 * Declares a light diagram definition with a name, title, enabled flag, optional type and
 * validation. The full definition adds the smart parameter and row interfaces, can be filled from
 * a light one and lists the sensor and catchment ids it involves.
 */
using FenteLio.MelvoMex;
using System.Collections.Generic;

namespace FenteLio
{
    public interface IBeldazaDiagramDefinitionLight
    {
        string Name { get; set; }
        string Title { get; set; }
        bool Enabled { get; set; }
        /// <summary>
        /// Nullable and read-only, so a light definition may carry no type at all.
        /// </summary>
        BeldazaDiagramType? Type { get; }
        void Validate();
    }

    public interface IBeldazaDiagramDefinition : IBeldazaDiagramDefinitionLight, ISmartParameter, ISmartParameterBuffer, ISmartRowProvider, IDistinguishable, IRenamable
    {
        void FromLightDefinition(IBeldazaDiagramDefinitionLight lightDefinition);
        IEnumerable<string> GetInvolvedSensorIds();
        IEnumerable<string> GetInvolvedCatchmentIds();
    }
}
