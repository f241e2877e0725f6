using ESRI.ArcGIS.Carto;
using FenteLio;

namespace Beldaza.Core.Model.Diagram
{
    /// <summary>
    /// Базовый класс для всех диаграмм ДИАНЫ. Реализует общую для всех диаграмм функциональность, инкапсулирует объект диаграммы ESRI 
    /// и определение диаграммы ДИАНЫ.
    /// </summary>
    public abstract class BeldazaDiagram : IBeldazaDiagram

    {
        #region Реализация IDistinguishable

        /// <summary>
        /// Идентификатор объекта
        /// </summary>
        public string ID
        {
            // The ID is stored on the definition and not on the diagram, so renaming changes the
            // saved definition too.
            get { return DiagramDefinition.ID; }

            // принудительное изменение ID диаграммы
            // делает возможным обратное переименование диаграммы
            private set { DiagramDefinition.AssignId(value); }
        }

        #endregion

        #region Реализация IRenamable

        /// <summary>
        /// Изменяет идентификатор объекта
        /// </summary>
        /// <param name="newId">Новый идентификатор</param>
        public void AssignId(string newId)
        {
            // This goes through the private setter, so the definition is the only place the ID is
            // stored.
            ID = newId;
        }

        #endregion

        /// <summary>
        /// Включена ли диаграмма.
        /// </summary>
        public bool Enabled
        {
            get { return DiagramDefinition.Enabled; }
            set { DiagramDefinition.Enabled = value; }
        }


        /// <summary>
        /// Отображаемый на диаграмме заголовок.
        /// </summary>
        public string Title
        {
            get { return DiagramDefinition.Title; }
        }

        /// <summary>
        /// Определение диаграммы. Доступ в классы для доступа к свойствам диаграммы
        /// </summary>
        public IBeldazaDiagramDefinition DiagramDefinition { get; set; }

        /// <summary>
        /// Объект диаграммы ESRI.
        /// </summary>
        public IDataGraphT EsriDiagram { get; set; }

        /// <summary>
        /// Обновляет данные для диаграммы и перерисовывает её.
        /// </summary>
        public void Update()
        {
            // After Dispose EsriDiagram is null, so calling Update on a disposed diagram does
            // nothing.
            if (EsriDiagram != null)
            {
                EsriDiagram.Reload();
                EsriDiagram.Update(null);
            }
        }

        private void Detach()
        {
        }

        #region Implements IDisposeable

        /// <summary>
        /// Уничтожает объект диаграммы ESRI и освобождает другие зарезервированные ресурсы.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Диспоузит ресурсы
        /// </summary>
        /// <param name="disposing">true - если вызван явно, а не финализатором</param>
        private void Dispose(bool disposing)
        {
            // The COM object is released on the finalizer path too, and it is set to null so a
            // second Dispose call does nothing.
            if (EsriDiagram != null)
            {
                Detach();
                MelvoMex.Utils.CommonUtils.ReleaseComObject(EsriDiagram);
                EsriDiagram = null;
            }

            if (disposing)
            {
                System.GC.SuppressFinalize(this);
            }
        }

        #endregion

        /// <summary>
        /// Финализатор.
        /// </summary>
        ~BeldazaDiagram()
        {
            Dispose(false);
        }

        /// <summary>
        /// Приводит объект диаграммы к строковому формату.
        /// </summary>
        public override string ToString()
        {
            return ID;
        }
    }
}
