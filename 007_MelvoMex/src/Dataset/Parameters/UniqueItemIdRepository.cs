/*
 * Hands out unique IDs in batches. GenerateFreeIDs fills a cache with names made from Prefix plus
 * a counter padded to three digits, starting at StartSuffix and skipping existing IDs.
 * GenerateNewUniqueId serves from that cache and rechecks each cached name against the current
 * IDs, since a name may have been taken in the meantime.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenteLio.MelvoMex;

namespace MelvoMex.Dataset.Parameters
{
	public abstract class UniqueItemIdRepository<T>
		where T : ISmartRowProvider, IRenamable
	{
		protected const int SAFETY_THRESHOLD = 100000;
		protected const int NAMES_TO_GENERATE_AT_ONCE = 15;
		private readonly IList<string> m_generatedNames = new List<string>();

		#region Public members

		public abstract bool IsNameDuplicated(T item);

		public string GenerateNewUniqueId()
		{
			if (m_generatedNames.Count > 0)
			{
				HashSet<string> existingIds = CollectExistingIds();
				for (int i = 0; i < m_generatedNames.Count; i++)
				{
					string newName = m_generatedNames[i];
					if (String.IsNullOrEmpty(newName))
						continue;

					// Each cached name examined is blanked, so a name found taken is never offered
					// again, and a free one is removed from the list.
					m_generatedNames[i] = null;
					if (!existingIds.Contains(newName))
					{
						m_generatedNames.RemoveAt(i);
						return newName;
					}
				}
			}

			// Reached when the cache is empty or all its names are taken, and the batch is then
			// rebuilt from scratch.
			GenerateFreeIDs();
			string result = m_generatedNames[0];
			m_generatedNames.RemoveAt(0);
			return result;
		}

		public string GenerateNewUniqueIdForDynamicPrefix(string dynamicPrefix)
		{
			HashSet<string> existingIds = CollectExistingIds();
			if (!existingIds.Contains(dynamicPrefix))
				return dynamicPrefix;

			for (int index = 1; index < SAFETY_THRESHOLD; index++)
			{
				// Tries the prefix itself, then the prefix plus 1, 2 and so on, e.g. "Pipe" taken
				// gives "Pipe1".
				string newName = dynamicPrefix + index.ToString("D");
				if (!existingIds.Contains(newName))
					return newName;
			}

			throw new InvalidOperationException("Threshold exceeded generating new name");
		}

		public ISmartUniqueIdRowProviderDataset<T> Dataset
		{
			get;
			set;
		}

		#endregion

		#region Protected members

		protected abstract HashSet<string> CollectExistingIds();

		protected abstract void GenerateFreeIDs();

		public string Prefix
		{
			get; set;
		}
		public int StartSuffix
		{
			get; set;
		}

		protected void GenerateFreeIDs(int idsCount)
		{
			m_generatedNames.Clear ();
			HashSet<string> existingNames = CollectExistingIds();

			for (int index = StartSuffix; index < SAFETY_THRESHOLD; index++)
			{
				// Format "000" pads to three digits only, e.g. 7 becomes "007" and 1234 stays
				// "1234".
				string newName = Prefix + index.ToString("000");
				if (!existingNames.Contains(newName))
				{
					m_generatedNames.Add(newName);
					if (m_generatedNames.Count >= idsCount)
					{
						return;
					}
				}
			}

			throw new InvalidOperationException("Threshold exceeded generating new name");
		}

		#endregion

	}
}
