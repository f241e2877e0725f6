/*
 * User control that lists a point sensor's linked catchments in a grid and lets the user add or
 * remove links, picking catchments by name from a combobox filled from the catchment table. A grid
 * strategy object holds the editing logic. The constructor wires the strategy to the grid, buttons
 * and combobox. DataDomain and PointSensor must be set before the control loads, because the Load
 * handler reads DataDomain.
 */
using System;
using ESRI.ArcGIS.Geodatabase;
using MelvoMex.Gui.Grid;
using System.Windows.Forms;
using Beldaza.Core.Properties;
using FenteLio;
using FenteLio.MelvoMex;
using MelvoMex.Dataset.Parameters;

namespace Beldaza.Core.Model.PointSensors
{
    public partial class CatchmentLinkControl : UserControl
    {
        #region Constructors

        public CatchmentLinkControl()
        {
            InitializeComponent();
            m_catchmentGridStrategy = new PointSensorCatchmentGridStrategy
                                  {
                                      DataGrid = dgvCatchments,
                                      AddButton = btnAdd,
                                      DeleteButton = btnDelete,
                                      CatchmentNameCombo = cmbCatchments
                                  };
            // The single grid column shows each link's CatchmentId as text.
            m_catchmentGridStrategy.BindToColumn(colCatchments, listItem => listItem.CatchmentId, new SmartTableStringColumn());
        }

        #endregion Constructors

        #region public properties

        public BeldazaPointSensorDataDomain DataDomain { get; set; }

        public IBeldazaPointSensor PointSensor
        {
            get { return m_catchmentGridStrategy.PointSensor; }
            // The sensor is kept only in the strategy; the control holds no copy of its own.
            set { m_catchmentGridStrategy.PointSensor = value; }
        }
        #endregion public properties

        private readonly PointSensorCatchmentGridStrategy m_catchmentGridStrategy;

        #region control methods

        private void CatchmentLinkControl_Load(object sender, EventArgs e)
        {
            // A null DataDomain makes this handler throw when the control loads.
            InitializeCatchmentCombobox();
            m_catchmentGridStrategy.Dataset = DataDomain.CatchmentAssociationDataset;
            m_catchmentGridStrategy.Initialize();
        }

        #endregion control methods

        #region Private methods

        private void InitializeCatchmentCombobox()
        {
            IDatabaseElement element = DataDomain.CatchmentDataset.Element;
            cmbCatchments.CanNullValue = true;
            // Name is both the stored value and the shown caption, and CanNullValue permits an
            // empty choice.
            cmbCatchments.ValueFieldIndex = element.Fields.FindEsriIndex("Name");
            cmbCatchments.CaptionFieldIndex = element.Fields.FindEsriIndex("Name");
            cmbCatchments.Table = element.EsriTable;
        }

        #endregion
    }
}
