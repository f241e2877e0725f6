using System; 
using System.Collections.Generic;
using System.Linq; 

using ESRI.ArcGIS.Carto; 
using ESRI.ArcGIS.Geodatabase; 
using ESRI.ArcGIS.Geometry; 

using FenteLio.MelvoMex;

namespace MelvoMex.Utils
{ 
	/// <summary>
	/// Provides featurelayer and features selection services.
	/// </summary>
	public class LayerFeatureSelector
	{
		/// <summary> 
		/// Класс, содержащий информацию о карте и видимой области.
		/// </summary> 
		public ISmartMapContext MapContext { get; set; } 

		#region SelectFeatures

		/// <summary> 
		/// Создает множество выделенных объектов заданного слоя, заданного критериями.
		/// </summary> 
		/// <param name="featureLayer">Слой объектов, в котором производится выделение.</param> 
		/// <param name="queryFilter">Критерий выделения объектов.</param> 
		/// <param name="combinationMethod">Способ объединения нескольких множеств выделенных объектов.</param> 
		/// <param name="justOne"><c>true</c>, для выделения первого объекта справа угла, иначе выделяются все объекты.</param> 
		public void SelectFeatures(IFeatureLayer featureLayer, IQueryFilter queryFilter, esriSelectionResultEnum combinationMethod, bool justOne) 
		{ 
			CartoUtils.SelectFeatures(featureLayer, queryFilter, combinationMethod, justOne); 
			FireSelectionChangedEvent();
		}

		/// <summary>
		/// Создает или добавляет к существующим множество выделенных объектов заданного слоя.
		/// </summary>
		/// <param name="featureLayer">Слой объектов, в котором производится выделение.</param>
		/// <param name="features">Выбранные объекты.</param>
		/// <param name="addToExist">Если добавить к существующим</param>
		public void SelectFeatures(IFeatureLayer featureLayer, IEnumerable<IFeature> features, bool addToExist)
		{
			if (featureLayer == null) throw new ArgumentNullException("featureLayer");
			if (features == null) throw new ArgumentNullException("features");

			// Features without an OID are skipped without an error.
			var oids = from feature in features
					   where feature.HasOID
					   select feature.OID;
			SelectFeatures(featureLayer, oids, addToExist);
		}

		/// <summary>
		/// Создает или добавляет к существующим множество выделенных объектов заданного слоя.
		/// </summary>
		/// <param name="featureLayer">Слой объектов, в котором производится выделение.</param>
		/// <param name="featureOids">Номера объектов, которые следует выделить.</param>
		/// <param name="addToExist">Если добавить к существующим</param>
		public void SelectFeatures(IFeatureLayer featureLayer, IEnumerable<int> featureOids, bool addToExist)
		{
			if (featureLayer == null) throw new ArgumentNullException("featureLayer");
			if (featureOids == null) throw new ArgumentNullException("featureOids");

			var selection = ((IFeatureSelection)featureLayer);
			
			// The counts before and after are compared so an added selection raises the event
			// only when the selection size changes. A replaced selection always raises it.
			var prevSelectedFeaturesCount = selection.SelectionSet.Count;

			CartoUtils.SelectFeatures(featureLayer, featureOids, addToExist);

			var newSelectedFeaturesCount = selection.SelectionSet.Count;
			if (!addToExist || prevSelectedFeaturesCount != newSelectedFeaturesCount)
				FireSelectionChangedEvent();
		}

		/// <summary>
		/// Создает или добавляет к существующим множество выделенных объектов заданного слоя.
		/// </summary>
		/// <param name="featureLayer">Слой объектов, в котором производится выделение.</param>
		/// <param name="idFieldName">Имя поля с уникальным идентификатором фитчи.</param>
		/// <param name="featureIds">Идентификаторы объектов, которые следует выделить.</param>
		/// <param name="addToExist">Если добавить к существующим</param>
		public void SelectFeatures(IFeatureLayer featureLayer, string idFieldName, IEnumerable<string> featureIds, bool addToExist)
		{
			if (featureLayer == null) throw new ArgumentNullException("featureLayer");
			if (idFieldName == null) throw new ArgumentNullException("idFieldName");
			if (featureIds == null) throw new ArgumentNullException("featureIds");

			var selection = ((IFeatureSelection)featureLayer);

			var prevSelectedFeaturesCount = selection.SelectionSet.Count;

			CartoUtils.SelectFeatures(featureLayer, idFieldName, featureIds, addToExist);

			var newSelectedFeaturesCount = selection.SelectionSet.Count;
			if (!addToExist || prevSelectedFeaturesCount != newSelectedFeaturesCount)
				FireSelectionChangedEvent();
		}

		/// <summary> 
		/// Создает или добавляет к существующим множество выделенных объектов заданного слоя.
		/// </summary> 
		/// <param name="featureLayer">Слой объектов, в котором производится выделение.</param> 
		/// <param name="geometry">Геометрия объекта выделения.</param> 
		/// <param name="addToExist"> Если добавить к существующим</param> 
		public void SelectFeatures(IFeatureLayer featureLayer, IGeometry geometry, bool addToExist)
		{
			if (featureLayer == null) throw new ArgumentNullException("featureLayer");

			var selection = ((IFeatureSelection)featureLayer);

			var prevSelectedFeaturesCount = selection.SelectionSet.Count;

			CartoUtils.SelectFeatures(featureLayer, geometry, addToExist);

			var newSelectedFeaturesCount = selection.SelectionSet.Count;
			if (!addToExist || prevSelectedFeaturesCount != newSelectedFeaturesCount)
				FireSelectionChangedEvent();
		}

		/// <summary> 
		/// Создает множество выделенных объектов заданного слоя по геометрии и способу объединения множеств выделения. 
		/// </summary> 
		/// <param name="featureLayer">Слой объектов, в котором производится выделение.</param> 
		/// <param name="geometry">Геометрия объекта выделения.</param> 
		/// <param name="combinationMethod">Способ объединения нескольких множеств выделенных объектов.</param> 
		/// <exception cref="ArgumentNullException"><paramref name="featureLayer"/> is null.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="geometry"/> is null.</exception>
		public void SelectFeatures(IFeatureLayer featureLayer, IGeometry geometry, esriSelectionResultEnum combinationMethod)
		{
			if (featureLayer == null) throw new ArgumentNullException("featureLayer");
			if (geometry == null) throw new ArgumentNullException("geometry");

			var selection = ((IFeatureSelection)featureLayer);

			var prevSelectedFeaturesCount = selection.SelectionSet.Count;
			CartoUtils.SelectFeatures(featureLayer, geometry, combinationMethod);
			var newSelectedFeaturesCount = selection.SelectionSet.Count;

			if (combinationMethod == esriSelectionResultEnum.esriSelectionResultNew || prevSelectedFeaturesCount != newSelectedFeaturesCount)
				FireSelectionChangedEvent();
		}

		/// <summary>
		/// Создает или добавляет к существующим множество выделенных объектов с заданным номером. 
		/// </summary>
		/// <param name="featureLayer">Слой объектов, в котором производится выделение.</param>
		/// <param name="feature">Объект, выделение которого следует добавить.</param>
		/// <param name="addToExist">Если добавить к существующим.</param>
		public void SelectFeature(IFeatureLayer featureLayer, IFeature feature, bool addToExist)
		{
			if (featureLayer == null) throw new ArgumentNullException("featureLayer");
			if (feature == null) throw new ArgumentNullException("feature");

			// Uses the OID even when HasOID is false, unlike the collection overload.
			SelectFeature(featureLayer, feature.OID, addToExist);
		}

		/// <summary>
		/// Создает или добавляет к существующим множество выделенных объектов с заданным номером. 
		/// </summary>
		/// <param name="featureLayer">Слой объектов, в котором производится выделение.</param>
		/// <param name="oid">Номер объекта, выделение которого следует добавить.</param>
		/// <param name="addToExist">Если добавить к существующим.</param>
		public void SelectFeature(IFeatureLayer featureLayer, int oid, bool addToExist)
		{
			if (featureLayer == null) throw new ArgumentNullException("featureLayer");

			SelectFeatures(featureLayer, new[] {oid}, addToExist);
		}

		#endregion

		/// <summary> 
		/// Удаляет выделенные объекты у заданного слоя.
		/// </summary> 
		/// <param name="featureLayer">Слой объектов, в котором производится снятие выделения.</param> 
		/// <exception cref="ArgumentNullException"><paramref name="featureLayer"/> is null.</exception> 
		public void ClearSelection(IFeatureLayer featureLayer)
		{
			if (featureLayer == null) throw new ArgumentNullException("featureLayer");

			CartoUtils.ClearSelection(featureLayer);

			// Always fires, even when nothing was selected.
			FireSelectionChangedEvent();
		}

		/// <summary> 
		/// Отменяет выделение для заданного слоя объектов. 
		/// </summary> 
		/// <param name="featureLayer">Слой объектов, в котором производится снятие выделения.</param> 
		/// <param name="features"> Ссылки на объекты. Их выделение удаляется.</param> 
		public void DeselectFeatures(IFeatureLayer featureLayer, IEnumerable<IFeature> features)
		{
			if (featureLayer == null) throw new ArgumentNullException("featureLayer");
			if (features == null) throw new ArgumentNullException("features");

			var selection = ((IFeatureSelection)featureLayer);

			var prevSelectedFeaturesCount = selection.SelectionSet.Count;
			CartoUtils.DeselectFeatures(featureLayer, features);

			var newSelectedFeaturesCount = selection.SelectionSet.Count;
			if (prevSelectedFeaturesCount != newSelectedFeaturesCount)
				FireSelectionChangedEvent();
		}
	
		/// <summary> 
		/// Отменяет выделение для заданного слоя объектов. 
		/// </summary> 
		/// <param name="featureLayer">Слой объектов, в котором производится снятие выделения.</param>
		/// <param name="featureOids">Номера объектов. Их выделение удаляется.</param>
		public void DeselectFeatures(IFeatureLayer featureLayer, IEnumerable<int> featureOids)
		{
			if (featureLayer == null) throw new ArgumentNullException("featureLayer");
			if (featureOids == null) throw new ArgumentNullException("featureOids");

			var selection = ((IFeatureSelection)featureLayer);

			var prevSelectedFeaturesCount = selection.SelectionSet.Count;

			CartoUtils.DeselectFeatures(featureLayer, featureOids);

			var newSelectedFeaturesCount = selection.SelectionSet.Count;
			if (prevSelectedFeaturesCount != newSelectedFeaturesCount)
				FireSelectionChangedEvent();
		}

		/// <summary>
		/// Отменяет выделение для заданного слоя объекта. 
		/// </summary>
		/// <param name="featureLayer">Слой объектов, в котором производится снятие выделения.</param>
		/// <param name="oid">Номер объекта. Выделение этого объекта удаляется.</param>
		public void DeselectFeature(IFeatureLayer featureLayer, int oid)
		{
			if (featureLayer == null) throw new ArgumentNullException("featureLayer");

			var selection = ((IFeatureSelection)featureLayer);

			var prevSelectedFeaturesCount = selection.SelectionSet.Count;

			CartoUtils.DeselectFeature(featureLayer, oid);

			var newSelectedFeaturesCount = selection.SelectionSet.Count;
			if (prevSelectedFeaturesCount != newSelectedFeaturesCount)
				FireSelectionChangedEvent();
		}

		/// <summary>
		/// Event is fired when feature selection changes.
		/// </summary>
		public void FireSelectionChangedEvent()
		{
			// Without a MapContext, selection changes are not reported.
			if (MapContext == null)
				return;
			MapContext.FireSelectionChangedEvent();
		}
	}
}
