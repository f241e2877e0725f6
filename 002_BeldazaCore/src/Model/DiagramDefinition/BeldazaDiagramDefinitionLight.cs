using System;
using System.Xml.Serialization;
using FenteLio;
using FenteLio.MelvoMex;
using MelvoMex.Gui;
using Beldaza.Core.Properties;

namespace Beldaza.Core.Model.DiagramDefinition
{
    /// <summary>
    /// Облегченное определение диаграммы - без определения, разворачивается в полное определение в методе BeldazaDiagramDefinitionDataDomain.CreateNewDiagram
    /// </summary>
    public abstract class BeldazaDiagramDefinitionLight : IBeldazaDiagramDefinitionLight
    {
        #region Implementation of IBeldazaDiagramDefinitionLight

        /// <summary>
        /// Enabled state
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// Diagram name. Used as unique identifier
        /// </summary>
        public String Name { get; set; }

        /// <summary>
        /// User defined diagram title
        /// </summary>
        public String Title { get; set; }

        /// <summary>
        /// Gets type of diagram.
        /// </summary>
        [XmlIgnore]
        public BeldazaDiagramType? Type { get; protected set; }

        /// <summary>
        /// Validates defined description
        /// </summary>
        /// <exception cref="ValidationException">Definition is not valid</exception>
        public virtual void Validate()
        {
            // Only the Name is checked here. A null or empty name is rejected because the name
            // serves as the diagram's unique ID; derived types may add their own checks.
            if (String.IsNullOrEmpty(Name))
            {
                throw new ValidationException(Resources.DIAGRAM_ID_IS_NULL);
            }
        }

        #endregion
    }
}
