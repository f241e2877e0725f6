using System.Windows.Forms;
using Beldaza.Extension.Properties;

namespace Beldaza.Extension.Controls {
	using System.Runtime.InteropServices;

	/// <summary>
	/// Summary description for BeldazaShowManagerCommand.
	/// </summary>
	[ComVisible(true)]
	[Guid(BeldazaShowManagerCommand.GUID)]
	[ClassInterface(ClassInterfaceType.None)]
	[ProgId(PROG_ID)]
	public class BeldazaShowManagerCommand : BeldazaProjectDependentBeldazaCommand {

		#region COM guids and prog id

		/// <summary>
		/// Guid for this class.
		/// </summary>
		public const string GUID    = "78FD9146-BBAA-4050-8C6F-6CE1F5564EE6";

		/// <summary>
		/// ProgId for this class.
		/// </summary>
		public const string PROG_ID = "Beldaza.Extension.Controls.BeldazaShowManagerCommand";
		
		#endregion
		
		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
        public BeldazaShowManagerCommand()
        {
            // Command data
            BitmapName = GetType().Namespace + ".res.BeldazaShowManagerCommand.bmp";

			// Constant setting
			ResetCategory();
			// Called from the constructor so the caption, message and tooltip are set before the
			// command is first shown.
			ResetCaptionMessageTooltip();
			// Kept fixed so it stays the same however the caption text changes.
			Name = "Beldaza.ShowManagerCommand";
		}
		
		#endregion

		#region Overriden methods

		/// <summary>
		/// Set the caption, message and tooltip of this command.
		/// </summary>
		public override void ResetCaptionMessageTooltip() {
			string caption;
			// Caption, Tooltip and Message all take the one resource string, so changing the
			// resource updates all three. The chained assignment reads the value back through the
			// Caption getter into a local.
			Tooltip = caption = Caption = 
				Resources.BELDAZA_SHOW_MANAGER_COMMAND_CAPTION;
			Message = caption;
		}


		/// <summary>
		/// Event invoked when command is clicked.
		/// </summary>
		protected override void OnClicked() {}

		#endregion
	}
}
