/*
 * Base for creating an object class in a geodatabase as a template step: Create checks the
 * workspace and element description, then hands off to the subclass's DoCreate. The path overload
 * first makes a new file geodatabase and then follows the same route. CreateFields builds the
 * field set that subclasses pass on. It starts from the required fields of the subclass's class
 * description and adds one field per element field.
 */
using System;
using ESRI.ArcGIS.Geodatabase;
using FenteLio.MelvoMex;

namespace MelvoMex.Dataset
{
    public abstract class ObjectClassConstructor
    {
        /// <summary>
        /// Create
        /// </summary>
        protected abstract void DoCreate(IWorkspace geodatabase, IDatabaseElement databaseElement);



        /// <summary>
        /// Validate always runs before DoCreate, so subclasses can rely on a feature workspace and
        /// a named element.
        /// </summary>
        public void Create(IWorkspace geodatabase, IDatabaseElement databaseElement)
        {
            Validate(geodatabase, databaseElement);
            DoCreate(geodatabase, databaseElement);
        }

        public void Create(string newGeodatabasePath, IDatabaseElement databaseElement)
        {
            var fileGeodatabaseAccesser = new FileGeodatabaseAccesser();

            // The new workspace comes from FileGeodatabaseAccesser.Create and is then validated
            // like any other workspace.
            IWorkspace workspace = fileGeodatabaseAccesser.Create(newGeodatabasePath);

            Create(workspace, databaseElement);
        }

        /// <summary>
        /// Checks run in order: the workspace must implement IFeatureWorkspace, then the element
        /// must be non-null, then its DatabaseName must be non-empty. Each failure throws before
        /// DoCreate runs. Overrides can add checks.
        /// </summary>
        protected virtual void Validate(IWorkspace geodatabase, IDatabaseElement databaseElement)
        {
            if (!(geodatabase is IFeatureWorkspace))
            {
                throw new ArgumentException(MelvoMex.Properties.Resources.WORKSPACE_CANT_CONTAIN_FEATURE_DATASETS, "geodatabase");
            }

            if (databaseElement == null)
                throw new ArgumentNullException("databaseElement");

            if (string.IsNullOrEmpty(databaseElement.DatabaseName))
            {
                throw new ArgumentException(MelvoMex.Properties.Resources.EMPTY_DATASET_NAME_IS_SPECIFIED,
                                            "databaseElement");
            }
        }

        protected abstract IObjectClassDescription GetObjectClassDescription();

        protected virtual IFields CreateFields(IWorkspace geodatabase, IDatabaseElement databaseElement)
        {
            // The base field set comes from GetObjectClassDescription, so each subclass decides
            // which required fields are present before the element's own fields are appended.
            IFields fields = GetObjectClassDescription().RequiredFields;

            foreach (IElementField elemField in databaseElement.Fields)
            {
                // по умолчанию все поля, указанные в описании таблицы становятся полями в класса объектов
                // однако возможно указание, что данное поле не требуется в БД (MustNotCreate)
                if (elemField.FieldDescription.MustNotCreate)
                    continue;
                IFieldEdit interField = new FieldClass();
                interField.Name = elemField.DatabaseName;
                interField.AliasName = elemField.FieldDescription.DatabaseAlias;
                // Declared element types are mapped to ESRI field types through GetFieldType.
                interField.Type = GetFieldType(elemField.FieldDescription.FieldType);
                // Length is set only for string fields with a positive declared length; other
                // fields keep the default length.
                if (elemField.FieldDescription.Length > 0 && elemField.FieldDescription.FieldType == ElementFieldType.String)
                    interField.Length = (int)elemField.FieldDescription.Length;
                if (!string.IsNullOrEmpty(elemField.FieldDescription.Domain))
                {
                    // Domains are looked up by name in the target workspace, so each one must
                    // already exist there before the class is created. A missing domain throws
                    // InvalidOperationException.
                    IDomain domain = ((IWorkspaceDomains)geodatabase).get_DomainByName(elemField.FieldDescription.Domain);
                    if (domain == null)
                    {
                        throw new InvalidOperationException(string.Format("Can't find domain {0}", elemField.FieldDescription.Domain));
                    }
                    interField.Domain = domain;
                }
                ((IFieldsEdit)fields).AddField(interField);
            }
            
            return fields;
        }
        
        protected esriFieldType GetFieldType(ElementFieldType declaredInternalType)
        {
            // The mapping itself is delegated to FieldTypeDecoder.
            return FieldTypeDecoder.GetEsriFieldType(declaredInternalType);
        }

    }
}
