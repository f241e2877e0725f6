/*
 * Builds file dialog filter strings in the Name|pattern format. Each FileDialogFilter holds a
 * display name and a set of extensions and renders itself as one such pair.
 * FileDialogFilterManager keeps filters in insertion order, joins their strings with a pipe and
 * can append a shared all-files filter last.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using MelvoMex.Properties;

namespace MelvoMex.Utils {
	public class FileDialogFilter {
		private const char EXTENSION_SEPARATOR = ';';

		/// <summary>
		/// Extensions compare case-insensitively, so adding "TXT" after "txt" keeps one entry.
		/// </summary>
		private readonly HashSet<string> m_extensions = new HashSet<string>(StringComparer.CurrentCultureIgnoreCase);

		private string m_name;

		#region public properties

		public string Name {
			get {
				return m_name;
			}
			set {
				if (value == null) {
					throw new ArgumentNullException("value");
				}

				m_name = value;
			}
		}

		public IEnumerable<string> Extensions {
			get {
				return m_extensions;
			}
		}

		#endregion

		#region public methods

		public void AddExtension(string extension) {
			if (extension == null) {
				throw new ArgumentNullException("extension");
			}

			// Every dot is removed, so ".txt" is stored as "txt"; ToString adds the "*." prefix
			// back.
			extension = extension.Replace(".", string.Empty);
			m_extensions.Add(extension);
		}

		public void RemoveExtension(string extension) {
			// No dots are stripped here, so pass the stored form, "txt" rather than ".txt".
			m_extensions.Remove(extension);
		}

		public void Clear() {
			m_extensions.Clear();
		}

		#endregion

		#region ToString

		public override string ToString() {
			string extensions = string.Empty;

			foreach (string extension in m_extensions) {
				if (extensions.Length > 0) {
					extensions += EXTENSION_SEPARATOR;
				}

				extensions += string.Format("*.{0}", extension);
			}
			// With name Text and extensions txt and log this gives "Text
			// (*.txt;*.log)|*.txt;*.log"; with no extensions the pattern part is empty.
			return Name + " (" + extensions + ")" + "|" + extensions;
		}

		#endregion
	}

	public class FileDialogFilterManager {
		private const string FilterSeparator = "|";
		private static readonly FileDialogFilter m_allFilesFilter;

		readonly List<FileDialogFilter> m_filters = new List<FileDialogFilter>();

		#region static constructors

		static FileDialogFilterManager() {
			m_allFilesFilter = new FileDialogFilter {
				Name = Resources.ALL_FILES_FILTER_NAME
			};
			// Stored as "*", this renders as "*.*".
			m_allFilesFilter.AddExtension("*");
		}

		#endregion

		#region public properties

		public bool AddAllFilesFilterToTheEnd {
			get;
			set;
		}

		public IEnumerable<FileDialogFilter> Filters {
			get {
				return m_filters;
			}
		}

		#endregion

		#region public methods

		#region AddFilter

		public void AddFilter(FileDialogFilter filter) {
			if (filter == null) {
				throw new ArgumentNullException("filter");
			}
			m_filters.Add(filter);
		}

		public void AddFilter(string name, string extension) {
			var newFilter = new FileDialogFilter {
				Name = name
			};
			newFilter.AddExtension(extension);
			m_filters.Add(newFilter);
		}

		public void AddFilter(string name, params string[] extensions) {
			var newFilter = new FileDialogFilter {
				Name = name
			};

			foreach (string extension in extensions) {
				newFilter.AddExtension(extension);
			}

			m_filters.Add(newFilter);
		}

		#endregion

		#region RemoveFilter

		public void RemoveFilter(string name) {
			// Removes every filter whose name matches, ignoring case.
			m_filters.RemoveAll(filter => (string.Equals(filter.Name, name, StringComparison.CurrentCultureIgnoreCase)));
		}

		#endregion

		#region Clear

		public void Clear() {
			m_filters.Clear();
		}

		#endregion

		#region MakeFilters

		public string MakeFilters() {
			IEnumerable<FileDialogFilter> filterCollection;

			if (AddAllFilesFilterToTheEnd) {
				// The all-files filter is appended only to the sequence being rendered, never to
				// m_filters.
				filterCollection = m_filters.Concat(new FileDialogFilter[] { m_allFilesFilter });
			} else {
				filterCollection = m_filters;
			}
			var filters = filterCollection.Select(filter => filter.ToString()).ToArray();
			// Two filters "A (*.a)|*.a" and "B (*.b)|*.b" join into "A (*.a)|*.a|B (*.b)|*.b";
			// with no filters and no all-files option the result is empty.
			return string.Join(FilterSeparator, filters);
		}

		#endregion

		public static string AllFilesFilter {
			get {
				return m_allFilesFilter.ToString();
			}
		}
		#endregion
	}
}
