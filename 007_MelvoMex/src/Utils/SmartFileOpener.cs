/*
 * Shows a single-selection open-file dialog and keeps the chosen path in FilePath. The properties
 * set before OpenFile control whether the file must exist, the default extension and the filter
 * entries. A previous FilePath picks the start folder. GetDocumentFilter builds the filter string
 * through FileDialogFilterManager.
 */
#region Using

using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

#endregion



namespace MelvoMex.Utils
{
    public class SmartFileOpener
    {        
        /// <summary>
        /// By default the extension is ".*", there is no type name, and only existing files can be
        /// picked. With these defaults the dialog shows the all-files filter.
        /// </summary>
        public SmartFileOpener()
        {
            DefaultExtension = ".*";
            FileTypeName = string.Empty;
            AllowNotExistingFiles = false;
        }

        public bool AllowNotExistingFiles { get; set; }
        public string DefaultExtension { get; set; }
        public string FileTypeName { get; set; }
        public IList<FileDialogFilter> AdditionalFilters { get; set; }
        public string FilePath { get; set; }

        public bool OpenFile(IWin32Window parent)
        {
            using (var dialog = new OpenFileDialog())
            {
                dialog.CheckFileExists = !AllowNotExistingFiles;

                // The dialog expects an extension without a dot, so ".xml" becomes "xml" and the
                // default ".*" becomes "*".
                if (DefaultExtension.StartsWith("."))
                {
                    dialog.DefaultExt = DefaultExtension.Substring(1);
                }
                else
                {
                    dialog.DefaultExt = DefaultExtension;
                }

                dialog.DereferenceLinks = true;

                dialog.Filter = GetDocumentFilter();

                dialog.Multiselect = false;
                dialog.ValidateNames = true;
                dialog.ShowHelp = false;

                string initialDir = string.Empty;

                // The dialog starts in the folder of the previous file only if that file still
                // exists. Errors from a malformed path are swallowed and the fallback folder is
                // used instead.
                if (!string.IsNullOrEmpty(FilePath))
                {
                    try
                    {
                        if (File.Exists(FilePath))
                        {
                            initialDir = Path.GetDirectoryName(FilePath);
                        }
                    }
                    catch
                    {
                    }
                }

                // An empty or missing folder falls back to the user's Personal (documents) folder.
                dialog.InitialDirectory = Directory.Exists(initialDir)
                                              ? initialDir
                                              : Environment.GetFolderPath(
                                                  Environment.SpecialFolder.Personal);

                if (dialog.ShowDialog(parent) != DialogResult.OK)
                {
                    return false;
                }

                // FilePath is changed only when the user confirms; on cancel the previous path
                // stays.
                FilePath = dialog.FileName;
                return true;
            }
        }

        private string GetDocumentFilter()
        {            
            // The type name and the default extension are both needed for a named filter. Without
            // either, only the all-files filter is used and AdditionalFilters are ignored.
            bool useComplexFilter = !string.IsNullOrEmpty(FileTypeName) && !string.IsNullOrEmpty(DefaultExtension);

            if (!useComplexFilter)
            {
                return FileDialogFilterManager.AllFilesFilter;
            }
            
            var filterManager = new FileDialogFilterManager();
            // The main filter is added first, so it comes before the additional filters in the
            // dialog list.
            filterManager.AddFilter(FileTypeName, DefaultExtension);

            if (AdditionalFilters != null)
            {
                foreach (var flt in AdditionalFilters)
                {
                    filterManager.AddFilter(flt);
                }
            }

            return filterManager.MakeFilters();
        }
    }
}
