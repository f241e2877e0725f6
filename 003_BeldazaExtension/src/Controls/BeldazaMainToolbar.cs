/*
 * Builds a COM-visible toolbar whose constructor registers its items by type through a fixed
 * sequence of AddItem calls separated by BeginGroup calls. The toolbar reports a caption built
 * from a resource string and a fixed name.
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
    public class BeldazaMainToolbar : BeldazaToolbar
	{
        public BeldazaMainToolbar()
		{
			AddItem(typeof(BeldazaMainMenu));
			BeginGroup();
			AddItem(typeof(BeldazaCreateProjectCommand));
            AddItem(typeof(BeldazaOpenProjectCommand));
			BeginGroup(); 
            AddItem(typeof(BeldazaChangeVisualizationModeCommand));
			BeginGroup();
            AddItem(typeof(BeldazaSettingsCommand));
			AddItem(typeof(BeldazaRasterDataSourceCombobox));
			AddItem(typeof(BeldazaStartAnimationCommand));
            BeginGroup();
            AddItem(typeof(BeldazaLicenseCommand));
		}

		#region ArcGIS Component Category Registration

		/// <summary>
		/// These constants supply the Guid and ProgId attributes above, so editing them changes the
		/// identity under which COM registers the toolbar.
		/// </summary>
		public const string GUID = "3F42A513-B298-4e07-9163-8AD2AA3697F9";
		public const string PROG_ID = "Beldaza.Extension.Controls.BeldazaMainToolbar";

		#endregion

		public override string Caption
		{
			get
			{
				return MakeFullToolbarCaption(Resources.BELDAZA_MAIN_TOOLBAR_NAME);
			}
		}

		public override string Name
		{
			get
			{
                return "Beldaza.MainToolbar";
			}
		}
	}
}
