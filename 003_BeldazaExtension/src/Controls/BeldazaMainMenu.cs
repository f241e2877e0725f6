/*
 * Builds the extension's top-level menu from two submenus and two commands, in the order they are
 * added. A separator is placed between each of them. The caption comes from resources, while Name
 * stays fixed.
 */
using System.Runtime.InteropServices;
using Beldaza.Extension.Prototypes;
using Beldaza.Extension.Properties;

namespace Beldaza.Extension.Controls
{
  [ComVisible(true)]
  [ClassInterface(ClassInterfaceType.None)]
  [Guid("DEC50C96-F0AF-4acf-8B1D-5F884B69B9F7")]
  [ProgId("Beldaza.Extension.Controls.BeldazaMainMenu")]
  public class BeldazaMainMenu : BeldazaMenu
  {

    public const string GUID = "DEC50C96-F0AF-4acf-8B1D-5F884B69B9F7";
    public const string PROG_ID = "Beldaza.Extension.Controls.BeldazaMainMenu";

    public BeldazaMainMenu()
    {
      // Items are added by type, and their position on screen follows the order of these calls.
      base.AddItem(typeof(BeldazaSensorsAndDiagramsMenu));
      base.BeginGroup(); //Separator line
      base.AddItem(typeof(BeldazaRasterToolsMenu));
      base.BeginGroup(); //Separator line
      base.AddItem(typeof(BeldazaExternalCummulativeRasterGenerationCommand));
      base.BeginGroup(); //Separator line
      base.AddItem(typeof(BeldazaExportRainSeriesCommand));
    }

    public override string Caption
    {
        get { return Resources.BELDAZA_MAIN_MENU_NAME; }
    }

    /// <summary>
    /// A fixed, non-localized identifier.
    /// </summary>
    public override string Name
    {
        get { return "Beldaza.MainMenu"; }
    }

  }
}
