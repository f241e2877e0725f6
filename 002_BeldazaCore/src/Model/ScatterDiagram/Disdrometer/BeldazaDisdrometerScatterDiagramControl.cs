/*
 * Editor panel for a disdrometer scatter diagram. A mediator binds four input controls to the
 * definition being edited. Initialize fills both sensor lists from the structure's point sensors,
 * filtered by measurement type, and then starts a new definition from Diagrams. Structure and
 * Diagrams must therefore be set before Initialize is called.
 */
using System;
using Beldaza.Core.Model.Diagram;
using FenteLio;
using FenteLio.MelvoMex;
using MelvoMex.Controls;
using MelvoMex.Gui;

namespace Beldaza.Core.Model.ScatterDiagram.Disdrometer
{
    public partial class BeldazaDisdrometerScatterDiagramControl : BeldazaDiagramControl, IItemPresentingControl<IScatterDisdrometerDiagramDefinition>
    {
        private readonly DataItemControlMediator<IScatterDisdrometerDiagramDefinition> m_mediator = new DataItemControlMediator<IScatterDisdrometerDiagramDefinition>();

        #region Public methods

        public BeldazaDisdrometerScatterDiagramControl()
        {
            InitializeComponent();

            // In each binding, the first lambda copies a value from the definition into the
            // control and the second writes the control's value back to it. A combobox with no
            // selection writes null.
            m_mediator.BindTextBoxToProperty(txtDiagramId, 
                (textbox, item) => textbox.Text = item.Name, 
                (textbox, item) => item.Name = textbox.Text);

            m_mediator.BindTextBoxToProperty(txtDiagramTitle, 
                (textbox, item) => textbox.Text = item.Title, 
                (textbox, item) => item.Title = textbox.Text);

            m_mediator.BindTableContentComboboxToProperty(cmbIntensitySensor, 
                (combobox, item) => combobox.SelectedValue = item.IntensitySensorId, 
                (combobox, item) => item.IntensitySensorId = (String) combobox.SelectedValue);

            m_mediator.BindTableContentComboboxToProperty(cmbReflectivitySensor, 
                (combobox, item) => combobox.SelectedValue = item.ReflectivitySensorId, 
                (combobox, item) => item.ReflectivitySensorId = (String)combobox.SelectedValue);
        }

        #region IItemPresentingControl<IScatterDisdrometerDiagramDefinition> Members

        public IScatterDisdrometerDiagramDefinition CurrentItem
        {
            get { return m_mediator.CurrentItem; }
            set { m_mediator.CurrentItem = value; }
        }

        #endregion

        #endregion

        #region Overriden methods

        public override IBeldazaDiagramDefinition CurrentDefinition
        {
            get { return CurrentItem; }
        }

        /// <summary>
        /// The sensor lists are set up before the mediator starts and before a new definition is
        /// assigned, so the combos already have their tables when CurrentItem changes.
        /// </summary>
        public override void Initialize()
        {
            InitializeIntensitySensorList();
            InitializeReflectivitySensorList();

            m_mediator.Initialize();
            CurrentItem = Diagrams.CreateNewScatterDisdrometerDiagramDefinition();
        }


        #endregion

        #region Private  method

        private void InitializeIntensitySensorList()
        {
            InitializePointSensorList(cmbIntensitySensor, BeldazaGroundMeasurementType.Intensity);
        }

        private void InitializeReflectivitySensorList()
        {
            InitializePointSensorList(cmbReflectivitySensor, BeldazaGroundMeasurementType.Reflectivity);
        }

        /// <summary>
        /// The Name field is used as both caption and value, so the chosen sensor's name becomes
        /// the stored sensor id. Only rows whose MeasurementType equals measurementType are listed.
        /// </summary>
        private void InitializePointSensorList(TableContentCombobox combobox, BeldazaGroundMeasurementType measurementType)
        {
            IDatabaseElement element = ((IDatabaseStructure) Structure)["PointSensors"];
            combobox.CaptionFieldIndex = element.Fields.FindEsriIndex("Name");
            combobox.ValueFieldIndex = element.Fields.FindEsriIndex("Name");
            combobox.AddSimpleFilter(element.Fields.FindEsriIndex("MeasurementType"), measurementType);
            combobox.Table = element.EsriTable;
        }

        #endregion
    }

}
