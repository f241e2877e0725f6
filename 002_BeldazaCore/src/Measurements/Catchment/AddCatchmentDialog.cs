/*
 * Lets the user pick a polygon feature class through an ArcGIS catalog open dialog and choose how
 * catchments are named, then packs those choices into an import task. Picking a dataset goes
 * through the CatchmentClass setter, which passes the class to the field combobox as its table, so
 * the field list always follows the chosen class. Both name radio buttons share one handler that
 * enables either the field combobox or the manual-name text box. GetImportTask reads the controls'
 * current state, so it has to be called before the dialog is disposed.
 */
using System;
using Beldaza.Core.Help;
using ESRI.ArcGIS.CatalogUI;
using ESRI.ArcGIS.Catalog;
using ESRI.ArcGIS.Geodatabase;
using Beldaza.Core.Model.Catchments;
using Beldaza.Core.Properties;
using MelvoMex.Controls;
using MelvoMex.Utils;
using FenteLio;

namespace Beldaza.Core.Measurements.Catchment
{
	internal partial class AddCatchmentDialog : StandardApplicationDialog
	{
		private IFeatureClass m_catchmentClass;

		public AddCatchmentDialog()
		{
			InitializeComponent();
			// Run the enable logic once so the initial state matches the radio checked by default
			// (the field radio), leaving the manual-name box disabled.
			OnCatchmentNameSpecificationWayChanged(null, System.EventArgs.Empty);
			// This replaces the All filter set in InitializeComponent, so only text and number
			// fields can be chosen as the name source.
			cmbCatchmentFields.Filter = TableFieldTypeFilter.TextAndNumbers;
		}

		protected override BeldazaHelpCode HelpCode
		{
			get { return BeldazaHelpCode.AddCatchments; }
		}

		/// <summary>
		/// calls only when the user clicks 'OK'
		/// </summary>
		public BeldazaCatchmentImportTask GetImportTask()
		{
			// Both NameField and ManualName are copied whichever radio is checked; UseNameField
			// tells which one applies. If no class was picked, CatchmentClass is null.
			return new BeldazaCatchmentImportTask
			       	{
			       		CatchmentClass = CatchmentClass,
			       		UseNameField = rbChooseNameFromField.Checked,
			       		NameField = cmbCatchmentFields.SelectedFieldName,
			       		ManualName = txtCatchmentManualName.Text,
			       	};
		}

		private IFeatureClass CatchmentClass
		{
			get { return m_catchmentClass; }
			set
			{
				m_catchmentClass = value;
				// Every assignment refreshes the combobox, so it never lists fields of a class
				// other than the current one.
				OnCatchmentClassChanged();
			}
		}

		private void OnCatchmentClassChanged()
		{
			// A feature class is also a table here; a null class gives a null table.
			cmbCatchmentFields.Table = (ITable) CatchmentClass;
		}

		private void btnOpenFromDialog_Click(object sender, System.EventArgs e)
		{
			var openDialog = GetOpenDialog();
			IEnumGxObject selectedObjects = null;

			try
			{
				// The dialog is shown modally with this form's handle as owner; a false result
				// means the user cancelled and nothing changes.
				if (openDialog.DoModalOpen(this.Handle.ToInt32(), out selectedObjects))
				{
					// Only the first selected object is used.
					var gxObj = selectedObjects.Next();

					if (gxObj == null)
						return;

					// The polygon filter from GetOpenDialog limits what can be chosen; if the cast
					// still fails, the catch below shows the error and the path text stays
					// unchanged.
					CatchmentClass = (IFeatureClass) ((IGxDataset) gxObj).Dataset;
					txtCatchmentFilePath.Text = gxObj.FullName;
				}
			}
			catch (System.Exception exception)
			{
				CommonUtils.ShowErrorMessage(this, exception.ToString());
			}
			finally
			{
				// The COM objects are released whether the dialog succeeded, was cancelled or
				// threw.
				CommonUtils.ReleaseComObject(openDialog);
				
				if (selectedObjects != null)
					CommonUtils.ReleaseComObject(selectedObjects);
			}
		}

		private IGxDialog GetOpenDialog()
		{
			GxDialogClass openDialog = new GxDialogClass
			                           	{
			                           		Title = Resources.CHOOSE_CATCHMENT_FEATURE_CLASS
			                           	};
			// Only polygon feature classes are offered for selection.
			openDialog.AddFilter(new GxFilterPolygonFeatureClassesClass(), false);

			return openDialog;
		}

		private void OnCatchmentNameSpecificationWayChanged(object sender, System.EventArgs e)
		{
			RefreshEnabledStatuses();
		}

		private void RefreshEnabledStatuses()
		{
			// Both radios call this on every change, so exactly one input is enabled at a time.
			cmbCatchmentFields.Enabled = rbChooseNameFromField.Checked;
			txtCatchmentManualName.Enabled = rbSpecifyNameManually.Checked;
		}

		private void btnHelp_Click(object sender, System.EventArgs e)
		{
			ShowHelp();
		}
	}
}
