/*
 * Owns the live diagrams of the current project and keeps three things in step: the diagram
 * dataset, the definition domain that is saved and loaded with the project, and the windows of the
 * ESRI diagram context. Assigning Application subscribes to project change and closing events and
 * loads definitions. Each project change rebuilds the domain and the diagram list, and project
 * closing clears everything and drops the domain. Diagrams are built from a definition by a
 * constructor factory. Removal goes through the dataset, whose relayed events close windows, drop
 * definitions and dispose diagrams.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Beldaza.Core.Diagrams.Construction;
using Beldaza.Core.Model.DiagramDefinition;
using FenteLio;
using FenteLio.MelvoMex;
using MelvoMex.Dataset.Collections;

namespace Beldaza.Core.Model.Diagram
{
    /// <summary>
    /// Набор всех диаграмм приложения
    /// </summary>
    public class BeldazaDiagrams : IBeldazaDiagrams
    {
        /// <summary>
        /// Backing field for Application; ProjectRepository yields null while it is unset.
        /// </summary>
        private IBeldazaApplication m_application;

        /// <summary>
        /// Префикс имени диаграммы
        /// </summary>
        private const string DIAGRAM_NAME_PREFIX = "d_";

        /// <summary>
        ///  Инициализирует новый экземпляр класса <see cref="BeldazaDiagrams"/>.
        /// </summary>
        public BeldazaDiagrams()
        {
            DiagramConstructorFactory = new BeldazaDiagramConstructorFactory();
            DiagramDataset = new BeldazaDiagramDataset();

            // Removal work lives in these handlers rather than in Remove and Clear: OnItemRemoved
            // closes the window, drops the definition and disposes the diagram.
            DiagramDataset.AllItemsRemoved += OnAllItemsRemoved;
            DiagramDataset.ItemRemoved += OnItemRemoved;
        }

        /// <summary>
        /// Финализатор <see cref="BeldazaDiagrams"/> класса.
        /// </summary>
        ~BeldazaDiagrams()
        {
            // The finalizer passes false, so only the project repository events are unsubscribed
            // and the dataset is left alone.
            Dispose(false);
        }

        /// <summary>
        /// Свойство для доступа к текущему приложению.
        /// </summary>
        public IBeldazaApplication Application
        {
            get { return m_application; }
            set
            {
                // The value must be non-null: ProjectRepository returns null for a null
                // application, and the subscriptions below would then throw.
                m_application = value;

                ProjectRepository.ProjectChanged += ProjectRepositoryOnProjectChanged;
                ProjectRepository.ProjectClosing += ProjectRepositoryOnProjectClosing;
 
                // Loads at once if a project is already open; otherwise loading waits for
                // ProjectChanged.
                LoadDigramDefinitions();
            }
        }

        private BeldazaDiagramDataset DiagramDataset { get; set; }

        private IBeldazaApplicationContext ApplicationContext
        {
            // Member access on a null Application throws NullReferenceException here.
            get { return Application.ApplicationContext; }
        }

        private IBeldazaProjectRepository ProjectRepository
        {
            get
            {
                if (Application == null)
                    return null;
                return Application.ProjectRepository;
            }
        }

        private IEsriDiagramContext DiagramContext
        {
            // Throws InvalidCastException if the application context does not implement
            // IEsriDiagramContext.
            get { return (IEsriDiagramContext) ApplicationContext; }
        }

        private IBeldazaDiagramConstructorFactory DiagramConstructorFactory { get; set; }

        /// <summary>
        /// Null until a project is loaded and again after ProjectClosing, so Add, AddFromLight,
        /// Save, Load and the CreateNew methods need an open project.
        /// </summary>
        private IBeldazaDiagramDefinitionDataDomain DiagramDefinitionDomain { get; set; }

        private void ProjectRepositoryOnProjectClosing(object sender, EventArgs eventArgs)
        {
            UnloadDiagramDefinitions();
        }

        private void UnloadDiagramDefinitions()
        {
            // Clear must run before the domain is nulled, because the dataset removal handlers
            // call DiagramDefinitionDomain.
            Clear();
            DiagramDefinitionDomain = null;
        }

        private void ProjectRepositoryOnProjectChanged(object sender, EventArgs eventArgs)
        {
            LoadDigramDefinitions();
        }

        private void LoadDigramDefinitions()
        {
            // Если проект вдруг закрылся, то выходим из этого метода
            if (ProjectRepository.CurrentProject == null)
                return;

            // A fresh domain is created per project, so definitions of the previous project are
            // not carried over.
            DiagramDefinitionDomain = new BeldazaDiagramDefinitionDataDomain();
            DiagramDefinitionDomain.Initialize(ProjectRepository.CurrentProject.Structure);
            // Load clears the old diagrams and reads this project's definitions into the new
            // domain.
            Load();
        }

        internal void SetDiagramConstructorFactoryForTest(IBeldazaDiagramConstructorFactory factory)
        {
            // Only the factory is swapped; ConstructDiagram still sets its Structure from the
            // current project before each use.
            DiagramConstructorFactory = factory;
        }

        #region Реализация IBeldazaDiagrams

        /// <summary>
        /// Проверяет, присутствует ли в ДИАНА диаграмма с указанным ID в наборе
        /// </summary>
        public bool Exists(String id)
        {
            return DiagramDataset.Exists(id);
        }

        #endregion

        #region Реализация INamedItemDataset<IBeldazaDiagram>

        /// <summary>
        /// Gets collection of items
        /// </summary>
        ISmartList<IBeldazaDiagram> INamedItemDataset<IBeldazaDiagram>.Items
        {
            get { return ((INamedItemDataset<IBeldazaDiagram>)DiagramDataset).Items; }
        }

        /// <summary>
        /// True - если набор диаграмм пустой, иначе - False
        /// </summary>
        public bool IsEmpty
        {
            get { return DiagramDataset.IsEmpty; }
        }

        #endregion

        /// <summary>
        /// Позволяет получить свободное имя для новой диаграммы.
        /// </summary>
        public string GetFreeName()
        {
            // Tries d_0, d_1 and so on in order and returns the first unused ID; with d_0 and d_2
            // present the result is d_1. InvariantCulture keeps the digits the same in every
            // locale.
            for (int i = 0; i < Int32.MaxValue; i++)
            {
                var item = DIAGRAM_NAME_PREFIX + i.ToString(CultureInfo.InvariantCulture);
                if (!Exists(item))
                    return item;
            }
            // Reached only when every ID from d_0 to d_2147483646 is taken.
            throw new Exception("Failed to find free name");
        }

        /// <summary>
        /// Создает диаграмму на основе определения диаграммы, добавляет её в общий список
        /// </summary>
        public IBeldazaDiagram Add(IBeldazaDiagramDefinition diagramDefinition)
        {
            // Builds the diagram, stores it in the dataset and registers its definition; an
            // exception from construction propagates before either is stored.
            IBeldazaDiagram diagram = ConstructAndAdd(diagramDefinition);

            if (diagram != null)
            {
                // New diagrams start enabled; for BeldazaDiagram this writes through to the
                // definition, so the state is saved with it.
                diagram.Enabled = true;
                // show is left false, so the chart is redrawn but no window is opened.
                ShowUpdatedDiagram(diagram);
            }

            return diagram;
        }

        /// <summary>
        /// Создает диаграмму на основе облегченного определения диаграммы, добавляет её в общий список
        /// </summary>
        public IBeldazaDiagram AddFromLight(IBeldazaDiagramDefinitionLight diagramDefinitionLight)
        {
            // The domain expands the light definition into a full one, which Add then builds and
            // registers.
            var diagramDefinition = DiagramDefinitionDomain.CreateNewDiagram(diagramDefinitionLight);
            return Add(diagramDefinition);
        }

        private void ShowUpdatedDiagram(IBeldazaDiagram diagram, bool show = false)
        {
            // Redraws without the Reload that BeldazaDiagram.Update performs first.
            diagram.EsriDiagram.Update(null);
            if (show)
                DiagramContext.OpenDiagramInNewWindow(diagram.EsriDiagram);
        }

        internal IBeldazaDiagram AddForTest(IBeldazaDiagramDefinitionLight diagramDefinitionLight)
        {
            // Same as AddFromLight except that the diagram is neither enabled nor redrawn.
            var diagramDefinition = DiagramDefinitionDomain.CreateNewDiagram(diagramDefinitionLight);
            return ConstructAndAdd(diagramDefinition);
        }

        private IBeldazaDiagram ConstructAndAdd(IBeldazaDiagramDefinition diagramDefinition)
        {
            // The dataset gets the diagram before the domain gets the definition. Load calls
            // ConstructAndAddDiagram alone because its definitions are already in the domain.
            IBeldazaDiagram diagram = ConstructAndAddDiagram(diagramDefinition);

            if (diagram != null)
                AddDefinition(diagramDefinition);

            return diagram;
        }

        private IBeldazaDiagram ConstructAndAddDiagram(IBeldazaDiagramDefinition diagramDefinition)
        {
            IBeldazaDiagram diagram = ConstructDiagram(diagramDefinition);

            if (diagram != null)
                DiagramDataset.Add(diagram);

            return diagram;
        }

        private void AddDefinition(IBeldazaDiagramDefinition diagramDefinition)
        {
            DiagramDefinitionDomain.Add(diagramDefinition);
        }

        private IBeldazaDiagram ConstructDiagram(IBeldazaDiagramDefinition diagramDefinition)
        {
            // Structure is refreshed on every call so the constructor works on the current
            // project; CurrentProject must not be null here.
            DiagramConstructorFactory.Structure = ProjectRepository.CurrentProject.Structure;

            IBeldazaDiagramConstructor constructor = DiagramConstructorFactory
                .CreateConstructorForDefinition(diagramDefinition);

            var diagram = constructor.CreateDiagram();


            // A diagram without an ESRI graph is rejected before it reaches the dataset, since
            // ShowUpdatedDiagram, CloseDiagram and the dialog's show and hide use EsriDiagram
            // directly.
            if (diagram.EsriDiagram == null)
                throw new Exception("Esri diagram is not instantiated");

            return diagram;
        }

        /// <summary>
        /// Удаляет диаграмму из набора
        /// </summary>
        public void Remove(IBeldazaDiagram diagram)
        {
            // Only the dataset is touched here; the relayed ItemRemoved event runs OnItemRemoved,
            // which does the window, definition and dispose work.
            DiagramDataset.Remove(diagram);
        }

        /// <summary>
        /// Удаляет все диаграмы из набора и освобождает выделенные ресурсы.
        /// </summary>
        public void Clear()
        {
            // Windows are closed before DiagramDataset.Clear disposes the diagrams and releases
            // their ESRI objects.
            CloseAllDiagrams();

            DiagramDataset.Clear();
        }

        private void CloseAllDiagrams()
        {
            if (ApplicationContext != null)
                DiagramContext.CloseAllDiagrams();
        }

        /// <summary>
        /// Gets enumerator for collection of diagrams
        /// </summary>
        public IEnumerator<IBeldazaDiagram> GetEnumerator()
        {
            return DiagramDataset.Items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Обновляет графики всех диаграм.
        /// </summary>
        public void Update()
        {
            DiagramDataset.Update();
        }

        private void OnItemRemoved(object sender, EventArgs eventArgs)
        {
            // Relies on the list raising RowProviderItemDeleteEventArgs that carry the removed
            // diagram; any other argument type throws InvalidCastException.
            var removeArgs = (RowProviderItemDeleteEventArgs<IBeldazaDiagram>)eventArgs;
            var diagram = removeArgs.Item;

            // The window is closed and the definition removed while the diagram still holds both;
            // Dispose then releases the ESRI object.
            DiagramContext.CloseDiagram(diagram.EsriDiagram);
            DiagramDefinitionDomain.Remove(diagram.DiagramDefinition);

            diagram.Dispose();
        }

        private void OnAllItemsRemoved(object sender, EventArgs eventArgs)
        {
            // Drops every window and every definition in one step instead of diagram by diagram.
            CloseAllDiagrams();
            DiagramDefinitionDomain.RemoveAll();
        }

        /// <summary>
        /// Сохраняет настройки диаграмм в файл.
        /// </summary>
        public void Save()
        {
            DiagramDefinitionDomain.Save();
        }

        /// <summary>
        /// загружает настройки диаграмм из файла и создает новый список диаграм.
        /// </summary>
        public void Load()
        {
            // Clear comes before Domain.Load, so a RemoveAll relayed from the dataset empties the
            // domain before definitions are read, not after.
            Clear();

            DiagramDefinitionDomain.Load();

            foreach (var diagramDefinition in DiagramDefinitionDomain.GetDefinitions())
            {
                // Update reloads data and redraws each rebuilt diagram.
                ConstructAndAddDiagram(diagramDefinition).Update();
            }
        }

        /// <summary>
        /// Создает новое определение точечной диаграммы данные датчика - облако
        /// </summary>
        /// <returns>Определение диаграммы</returns>
        public IScatterDisdrometerDiagramDefinition CreateNewScatterDisdrometerDiagramDefinition()
        {
            return DiagramDefinitionDomain.CreateNewScatterDisdrometerDiagram();
        }

        /// <summary>
        /// Создает новое определение точечной диаграммы данные наземки - сетка
        /// </summary>
        /// <returns>Определение диаграммы</returns>
        public IScatterGroundVsRasterDiagramDefinition CreateNewScatterGroundVsRasterDiagramDefinition()
        {
            return DiagramDefinitionDomain.CreateNewScatterGroundVsRasterDiagram();
        }

        /// <summary>
        /// Создает новое определение временной диаграммы
        /// </summary>
        /// <returns>Определение диаграммы</returns>
        public ITimeDiagramDefinition CreateNewTimeDiagramDefinition()
        {
            return DiagramDefinitionDomain.CreateNewTimeDiagram();
        }

        #region Implements IDisposeable

        /// <summary>
        /// Выполняет определяемые приложением задачи, связанные с удалением, высвобождением или сбросом неуправляемых ресурсов.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Диспоузит ресурсы
        /// </summary>
        /// <param name="disposing">true - если необходимо освободить и управляемые ресурсы</param>
        private void Dispose(bool disposing)
        {
            // Managed cleanup runs only on explicit Dispose: it clears remaining diagrams, unhooks
            // the relays, disposes the dataset and suppresses the finalizer.
            if (disposing)
            {
                if (!DiagramDataset.IsEmpty)
                    Clear();

                DiagramDataset.AllItemsRemoved -= OnAllItemsRemoved;
                DiagramDataset.ItemRemoved -= OnItemRemoved;

                DiagramDataset.Dispose();
                DiagramDataset = null;

                GC.SuppressFinalize(this);
            }

            // Runs on both paths; with no Application there is nothing to unsubscribe.
            IBeldazaProjectRepository repository = ProjectRepository;
            if (repository != null)
            {
                repository.ProjectChanged -= ProjectRepositoryOnProjectChanged;
                repository.ProjectClosing -= ProjectRepositoryOnProjectClosing;
            }
        }

        #endregion
    }
}
