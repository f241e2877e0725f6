/*
 * Windows Forms control for editing one ground observation sensor. The constructor binds the
 * station code, X, Y, measurement type and sensor type through m_mediator. Each binding pairs a
 * read lambda (item to control) with a write lambda (control to item). Initialize loads the
 * combobox domains from the dataset's field definitions, picks default values, and only then
 * initializes the mediator. A nested receiver connects the select-on-map checkbox to nmX and nmY,
 * so a point picked on the map fills the coordinates.
 */
using System.Windows.Forms;
using FenteLio;

namespace Beldaza.Core.Model.PointSensors
{
    public partial class GroundObservationSensorControl : PointSensorControl
    {
        #region Constructor. Binding.

        public GroundObservationSensorControl()
        {
            InitializeComponent();

            m_mediator.BindTextBoxToProperty(txtStationCode, 
                                                (textbox, item) => textbox.Text = item.Station, 
                                                (textbox, item) => item.Station = textbox.Text);
            
            m_mediator.BindNumericControlToProperty(nmX, 
                                                (numericControl, item) => numericControl.Value = item.X, 
                                                (numericControl, item) => item.X = (double?)numericControl.Value);
            
            m_mediator.BindNumericControlToProperty(nmY, 
                                                (numericControl, item) => numericControl.Value = item.Y, 
                                                (numericControl, item) => item.Y = (double?)numericControl.Value);

            // With nothing selected, SelectedDomainValue is null and stays null through both
            // casts. The ?? then stores Rainfall.
            m_mediator.BindDomainComboboxToProperty(cmbGroundMeasurementType,
                                                (combo, item) => combo.SelectedDomainValue = (int?)item.MeasurementType, 
                                                (combo, item) => item.MeasurementType = (BeldazaGroundMeasurementType?)(int?)combo.SelectedDomainValue ?? BeldazaGroundMeasurementType.Rainfall
                                                );
            
            // The read lambda casts SensorType straight to int. The write lambda falls back to
            // RainGauge when the combo has no value.
            m_mediator.BindDomainComboboxToProperty(cmbSensorType, (combo, item) => combo.SelectedDomainValue = (int)item.SensorType,
                                                (combo, item) => item.SensorType = (BeldazaPointSensorType?)(int?)combo.SelectedDomainValue ?? BeldazaPointSensorType.RainGauge);

            m_coordinateReceiver = new MapCoordinateReciever(this) { ToolButton = chbSelectOnMap};
        }

        public override void Initialize()
        {
            base.Initialize();
            // Each domain comes from the dataset field of that name. Both domains are set before
            // the default values are selected.
            cmbGroundMeasurementType.Domain = DataDomain.Dataset.Element.Fields.FindEsriField("MeasurementType").Domain;
            cmbSensorType.Domain = DataDomain.Dataset.Element.Fields.FindEsriField("SensorType").Domain;
            cmbGroundMeasurementType.SelectedDomainValue = BeldazaGroundMeasurementType.Rainfall;
            cmbSensorType.SelectedDomainValue = BeldazaPointSensorType.RainGauge;            
            // The mediator is initialized last, once the domains and defaults are in place.
            m_mediator.Initialize();            

        }
        
        #endregion

        /// <summary>
        /// Hands nmX and nmY to the base receiver by casting m_owner back to this control type.
        /// </summary>
        private class MapCoordinateReciever : MapCoordinateRecieverForXyControl
        {
            public MapCoordinateReciever(GroundObservationSensorControl owner) : base(owner)
            {
            }

            protected override MelvoMex.Controls.SmartNumericControl XControl
            {
                get { return ((GroundObservationSensorControl)m_owner).nmX; }
            }

            protected override MelvoMex.Controls.SmartNumericControl YControl
            {
                get { return ((GroundObservationSensorControl)m_owner).nmY; }
            }
        }
     }
}
