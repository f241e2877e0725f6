/*
 * Edits a time-diagram definition: its name, title, and the catchment and point-sensor selections.
 * Each field is bound to the definition through a mediator. Initialize must run before use. It
 * prepares the mediator, installs a new definition from Diagrams, and then points the two
 * selection lists at the Catchments and PointSensors elements.
 */
using Beldaza.Core.Model.Diagram;
using Beldaza.Core.Properties;
using FenteLio;
using FenteLio.MelvoMex;
using MelvoMex.Controls;
using MelvoMex.Dataset.Parameters;
using MelvoMex.Gui;
using System.ComponentModel;
using System.Windows.Forms;

namespace Beldaza.Core.Model.TimeDiagram
{
	public partial class BeldazaTimeDiagramControl : BeldazaDiagramControl, IItemPresentingControl<ITimeDiagramDefinition>
	{
		private readonly DataItemControlMediator<ITimeDiagramDefinition> m_mediator = new DataItemControlMediator<ITimeDiagramDefinition>();

		public BeldazaTimeDiagramControl()
		{
			InitializeComponent();

		    // The first delegate copies the item's value into the control; the second copies the
		    // control's value back to the item.
		    m_mediator.BindTextBoxToProperty(txtDiagramId,
			                                 (textbox, item) => { textbox.Text = item.Name; },
			                                 (textbox, item) => { item.Name = textbox.Text; });
		    m_mediator.BindTextBoxToProperty(txtDiagramTitle,
			                                 (textbox, item) => { textbox.Text = item.Title; },
			                                 (textbox, item) => { item.Title = textbox.Text; });

			// The write-back delegate does nothing. Instead, the control is given the definition's
			// own list object as SelectedItems, so any change the control makes to that list is a
			// change to the definition. The cast throws if DataSource is not a
			// BindingList<string>.
			m_mediator.BindListSelectorToProperty(ctrlCatchmentIds, 
				(list, item) => list.SelectedItems = (BindingList<string>) item.CatchmentIds.DataSource, (list, item) => {});
			m_mediator.BindListSelectorToProperty(ctrlPointSensorIds, 
				(list, item) => list.SelectedItems = (BindingList<string>) item.PointSensorIds.DataSource, (list, item) => {});

		}

        public ITimeDiagramDefinition CurrentItem
        {
            get { return m_mediator.CurrentItem; }
            set { m_mediator.CurrentItem = value; }
        }

        public override IBeldazaDiagramDefinition CurrentDefinition
        {
            get { return CurrentItem; }
        }


        /// <summary>
        /// The mediator is initialized before CurrentItem is assigned, so the bindings exist when
        /// the new definition is displayed.
        /// </summary>
        public override void Initialize()
        {
            m_mediator.Initialize();
            this.CurrentItem = this.Diagrams.CreateNewTimeDiagramDefinition();
            InitializeCatchmentList();
            InitializePointSensorList();
        }

        private void InitializeCatchmentList()
        {
            // The caption and value both come from Name. Because a catchment's ID is its Name, the
            // selected values are catchment IDs.
            ctrlCatchmentIds.Element = Structure["Catchments"];
            ctrlCatchmentIds.CaptionFieldName = "Name";
			ctrlCatchmentIds.ValueFieldName = "Name";
            ctrlCatchmentIds.Initialize();
        }
        private void InitializePointSensorList()
        {
			ctrlPointSensorIds.Element = Structure["PointSensors"];
			ctrlPointSensorIds.CaptionFieldName = "Name";
			ctrlPointSensorIds.ValueFieldName = "Name";
			ctrlPointSensorIds.Initialize();
        }

	}
}
