/*
 * A row provider collection restricted to one subtype. BindToSubtype clears the collection and
 * stores a field name and value. Each newly registered row gets that value written into the field,
 * and the standard query ANDs a subtype condition with the OID list. Copies made through
 * MakeNewCollection keep the same binding.
 */
using System;
using FenteLio.MelvoMex;

namespace MelvoMex.Dataset.Collections
{
	public class SimpleSubtypeRowProviderCollection<T> : SimpleRowProviderCollection<T>
		where T : ISmartRowProvider
	{
		#region Construction and destruction

		public SimpleSubtypeRowProviderCollection(IDatabaseElement element)
			: base(element)
		{
		} 

		#endregion

		#region Public members

		public string SubtypeFieldName
		{
			get; private set;
		}

		public object SubtypeFieldValue
		{
			get; private set;
		}

		public void BindToSubtype(string fieldName, object value)
		{
			Clear();
			SubtypeFieldName = fieldName;
			SubtypeFieldValue = value;
		}

		#endregion
		
		#region Protected members

		protected override void RegisterNewRowAction(T rowProvider)
		{
			base.RegisterNewRowAction(rowProvider);
			// Stamps each new row with the bound subtype value so that it matches the subtype
			// filter.
			rowProvider.Row[SubtypeFieldName] = SubtypeFieldValue;
		}

		private string GetSubtypeWhereClause()
		{
			if (string.IsNullOrEmpty(SubtypeFieldName) || SubtypeFieldValue == null)
			{
				throw new InvalidOperationException("Subtype is not properly specified");
			}

			bool needQuotes = Element.Fields.FindEsriField(SubtypeFieldName).Type == ESRI.ArcGIS.Geodatabase.esriFieldType.esriFieldTypeString;

			// convert to underlying values - otherwise there's an error
			object value = SubtypeFieldValue;
			// Enum values are converted to their underlying integer, e.g. a member with value 3
			// formats as 3 rather than as its name.
			if (SubtypeFieldValue.GetType().IsEnum)
			{
				Type underlyingType = Enum.GetUnderlyingType(SubtypeFieldValue.GetType());
				value = Convert.ChangeType(value, underlyingType);
			}

			if (!needQuotes)
			{
				return string.Format("{0} = {1}", Element.Fields.FindEsriName(SubtypeFieldName), value);
			}
			// String fields are quoted with embedded single quotes doubled, e.g. it's becomes
			// 'it''s'.
			return string.Format("{0} = '{1}'", Element.Fields.FindEsriName(SubtypeFieldName), Convert.ToString(value).Replace("'", "''"));
		}

		protected override string CreateStandardWhereClause()
		{
			string standard = base.CreateStandardWhereClause();
			// With no OID list there is nothing to query, so the subtype check, which throws when
			// unbound, is not reached.
			if (string.IsNullOrEmpty(standard))
			{
				return null;
			}

			string subtype = GetSubtypeWhereClause();
			return string.Format("({0}) AND ({1})", subtype, standard);
		}

		protected override ISmartRowProviderCollection<T> MakeNewCollection()
		{
			var result = new SimpleSubtypeRowProviderCollection<T>(Element);
			result.BindToSubtype(SubtypeFieldName, SubtypeFieldValue);
			return result;
		} 

		#endregion
	}
}
