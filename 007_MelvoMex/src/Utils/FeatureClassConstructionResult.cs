/*
 * Holds a created feature class and the field names before and after validation, paired by
 * position, with a forward-only lookup cursor that ResetSearch rewinds.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ESRI.ArcGIS.Geodatabase;

using MelvoMex.Properties;

namespace MelvoMex.Utils {
	public class FeatureClassConstructionResult {
		private readonly List<string> m_originalNames = new List<string>();
		private readonly List<string> m_validatedNames = new List<string>();

		private int m_searchIndex = -1;

		#region public properties

		public IFeatureClass FeatureClass {
			get;
			set;
		}

		#endregion

		#region public methods

		public void AddRenamings(IFields originalFields, IFields validatedFields) {
			if (originalFields.FieldCount != validatedFields.FieldCount) {
				throw new ArgumentException(Resources.VALIDATED_AND_ORIGINAL_FIELD_COUNT_DIFFERS, "validatedFields");
			}

			for (int i = 0; i < originalFields.FieldCount; i++) {
				m_originalNames.Add(originalFields.get_Field(i).Name);
				m_validatedNames.Add(validatedFields.get_Field(i).Name);
			}
		}

		/// <summary>
		/// Resumes after the previous match, so repeated names map in order: with originals A, B, A
		/// and validated A, B, A_1, two calls for A return A then A_1, a third returns null, and B
		/// is no longer found until ResetSearch.
		/// </summary>
		public string FindNextValidatedName(string originalName) {
			while (++m_searchIndex < m_originalNames.Count) {
				if (m_originalNames[m_searchIndex] == originalName) {
					return m_validatedNames[m_searchIndex];
				}
			}
			return null;
		}

		public void ResetSearch() {
			m_searchIndex = -1;
		}

		#endregion
	}
}
