/*
 * Drives a grid that lists and edits the catchments linked to one point sensor. Assigning
 * PointSensor reloads the grid from Dataset for that sensor's ID. The Add button creates a new
 * link from the catchment chosen in CatchmentNameCombo, and the Delete button removes the selected
 * rows. Initialize hooks both buttons, and DoCustomDispose unhooks them.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Beldaza.Core.Model.PointMeasurementCatchment;
using Beldaza.Core.Properties;
using FenteLio;
using FenteLio.MelvoMex;
using MelvoMex.Controls;
using MelvoMex.Gui.Grid;
using MelvoMex.Utils;

namespace Beldaza.Core.Model.PointSensors
{
    internal class PointSensorCatchmentGridStrategy : SimpleRowProvidersGridStrategy<IBeldazaPointMeasurementCatchment>
    {
        public Button AddButton { get; set; }
        public Button DeleteButton { get; set; }
        public TableContentCombobox CatchmentNameCombo { get; set; }
        public ISmartDependentSpecificObjectDataset<IBeldazaPointMeasurementCatchment> Dataset { get; set; }

        private IBeldazaPointSensor m_pointSensor;
        public IBeldazaPointSensor PointSensor
        {
            get
            {
                return m_pointSensor;
            }
            set
            {
                // Dataset and DataGrid must already be set, because the setter reloads at once and
                // UpdateValues reads PointSensor.ID without a null check.
                m_pointSensor = value;
                UpdateValues();
            }
        }

        public override void Initialize()
        {
            base.Initialize();
            AddButton.Click += AddButtonOnClick;
            DeleteButton.Click += DeleteButtonOnClick;
        }

        private void DeleteButtonOnClick(object sender, EventArgs eventArgs)
        {
            RemoveSelected();
        }

        private void AddButtonOnClick(object sender, EventArgs eventArgs)
        {
            if (PointSensor == null)
            {
                return;
            }
            string catchmentId = CatchmentNameCombo.SelectedID;
            // An empty id or the combo's null entry means no catchment was chosen.
            if (String.IsNullOrEmpty(catchmentId) || catchmentId == CatchmentNameCombo.NullValue)
            {
                CommonUtils.ShowWarningMessage(DataGrid.FindForm(), Resources.CATCHMENT_NAME_IS_NOT_SPECIFIED);
                return;
            }
            // Rows marked Deleted are ignored, so a catchment removed in this edit session can be
            // added again; any other duplicate is refused.
            if (EditableItems.Any(c => c.Row.RowStatus != SmartRowStatus.Deleted && c.CatchmentId == catchmentId))
            {
                CommonUtils.ShowWarningMessage(DataGrid.FindForm(), Resources.CATCHMENT_ID_IS_ALREADY_SELECTED);
                return;
            }

            var catchment = Dataset.CreateNewItem();
            catchment.CatchmentId = catchmentId;
            catchment.PointMeasurementId = PointSensor.ID;
            Dataset.AddToCurrentlyEditable(catchment);
        }

        public override void UpdateValues()
        {
            // The grid is detached before the editable items are reconciled and reloaded for the
            // sensor, then bound to a fresh source.
            DataGrid.DataSource = null;
            Dataset.ReconcileEditableItems();
            Dataset.InitializeEditableItemsForParent(PointSensor.ID);
            AssignNewDataSource();
        }

        /// <summary>
        /// The copy is a new catchment object built over the same Row.
        /// </summary>
        protected override IBeldazaPointMeasurementCatchment CreateCopy(IBeldazaPointMeasurementCatchment item)
        {
            return new BeldazaPointMeasurementCatchment(item.Row);
        }

        protected override ISmartRowProviderCollection<IBeldazaPointMeasurementCatchment> EditableItems
        {
            get
            {
                return Dataset.EditableItems;
            }
        }

        protected override IBeldazaPointMeasurementCatchment CreateNewItem()
        {
            return Dataset.CreateNewItem();
        }

        public void RemoveSelected()
        {
            Remove(SelectedIndices);
        }

        protected override void DoCustomDispose(bool disposing)
        {
            base.DoCustomDispose(disposing);
            // The null checks let disposal run even when the buttons were never assigned.
            if (AddButton != null)
            {
                AddButton.Click -= AddButtonOnClick;
            }
            if (DeleteButton != null)
            {
                DeleteButton.Click -= DeleteButtonOnClick;
            }
            AddButton = null;
            DeleteButton = null;
        }
    }
}
