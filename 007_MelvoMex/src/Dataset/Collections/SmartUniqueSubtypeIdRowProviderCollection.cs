/*
 * Restricts a unique-ID collection to rows of one subtype. BindToSubtype empties the collection
 * and stores the subtype field and value. Every newly registered row is stamped with that value,
 * and the standard where clause is combined with a subtype condition. Collections made by
 * MakeNewCollection are bound to the same subtype.
 */
using System;
using FenteLio.MelvoMex;
using MelvoMex.Utils;

namespace MelvoMex.Dataset.Collections
{
  public class SmartUniqueSubtypeIdRowProviderCollection<T> : SmartUniqueIdRowProviderCollection<T>
      where T : ISmartRowProvider
  {
    public SmartUniqueSubtypeIdRowProviderCollection(IDatabaseElement element)
      : base(element)
    { }
    public string SubtypeFieldName { get; private set; }
    public object SubtypeFieldValue { get; private set; }

    public void BindToSubtype(string fieldName, object value)
    {
      // Clearing first keeps rows from a previous subtype from staying in the collection.
      Clear();

      SubtypeFieldName = fieldName;
      SubtypeFieldValue = value;
    }

    protected override void RegisterNewRowAction(T rowProvider)
    {
      base.RegisterNewRowAction(rowProvider);
      // Stamped after the base registration, so the row is already in the ID dictionary.
      rowProvider.Row[SubtypeFieldName] = SubtypeFieldValue;
    }

    /// <summary>
    /// An enum value is converted to its underlying integer, so a numeric field gives "FIELD = 3".
    /// A text field is quoted, with single quotes doubled: a'b becomes 'a''b'.
    /// </summary>
    private string GetSubtypeWhereClause()
    {
      if (string.IsNullOrEmpty(SubtypeFieldName) || (SubtypeFieldValue == null))
      {
        throw new InvalidOperationException("Subtype is not properly specified");
      }

      bool isText = Element.Fields.FindEsriField(SubtypeFieldName).Type == ESRI.ArcGIS.Geodatabase.esriFieldType.esriFieldTypeString;

      object textValue = SubtypeFieldValue;
      if (SubtypeFieldValue.GetType().IsEnum)
      {
        Type integralType = Enum.GetUnderlyingType(SubtypeFieldValue.GetType());
        textValue = Convert.ChangeType(textValue, integralType);
      }

      if (!isText)
      {
        return string.Format("{0} = {1}", Element.Fields.FindEsriName(SubtypeFieldName), textValue);
      }

      return string.Format("{0} = '{1}'", Element.Fields.FindEsriName(SubtypeFieldName), Convert.ToString(textValue).Replace("'", "''"));
    }

    /// <summary>
    /// When the base gives no clause, null is returned without a subtype check. A missing subtype
    /// binding therefore throws only when there is a base clause.
    /// </summary>
    protected override string CreateStandardWhereClause()
    {
      string standardClause = base.CreateStandardWhereClause();
      if (string.IsNullOrEmpty(standardClause))
      {
        return null;
      }

      string subtypeClause = GetSubtypeWhereClause();

      return string.Format("({0}) AND ({1})", subtypeClause, standardClause);
    }

    protected override ISmartRowProviderCollection<T> MakeNewCollection()
    {
      var newCollection = new SmartUniqueSubtypeIdRowProviderCollection<T>(Element);
      newCollection.BindToSubtype(SubtypeFieldName, SubtypeFieldValue);

      return newCollection;
    }
  }
}
