/*
 * Builds a COM-visible menu whose constructor registers measurement, catchment and diagram
 * commands by type, separated by BeginGroup calls, and which exposes a resource caption and a
 * fixed name.
 */
using Beldaza.Extension.Prototypes;
using Beldaza.Extension.Properties;
using System.Runtime.InteropServices;

namespace Beldaza.Extension.Controls
{
	[Guid(GUID)]
	[ClassInterface(ClassInterfaceType.None)]
	[ComVisible(true)]
	[ProgId(PROG_ID)]
	public class BeldazaSensorsAndDiagramsMenu : BeldazaMenu
	{
		public BeldazaSensorsAndDiagramsMenu()
		{
			AddItem(typeof(BeldazaAddPointMeasurementCommand));
			AddItem(typeof(BeldazaAddPointMeasurementImportCommand));
			AddItem(typeof(BeldazaAddCatchmentsCommand));
			BeginGroup();
			AddItem(typeof(BeldazaDeletePointMeasurementCommand));
			BeginGroup();
			AddItem(typeof(BeldazaEditDiagramsCommand));
		}

		#region ArcGIS Component Category Registration

		/// <summary>
		/// GUID and PROG_ID feed the class attributes used for COM registration.
		/// </summary>
		public const string GUID = "BAD1734F-C404-469E-837A-935838327615";
		public const string PROG_ID = "Beldaza.Extension.Controls.BeldazaSensorsAndDiagramsMenu";

		#endregion

		public override string Caption
		{
			get
			{
				// Unlike the main toolbar, this caption is the resource string as is, without
				// going through MakeFullToolbarCaption.
				return Resources.BELDAZA_SENSORS_AND_DIAGRAMS_MENU;
			}
		}

		public override string Name
		{
			get
			{
				return "Beldaza.SensorsAndDiagramsMenu";
			}
		}
	}
}
