/*
 * Returns a coded-value domain from a workspace. It reuses any domain already registered under the
 * definition's database name; otherwise it builds, registers and re-reads a new one.
 */
using System;
using ESRI.ArcGIS.Geodatabase;
using MelvoMex.Structure.Description;

namespace MelvoMex.Dataset
{
    public class DomainConstructor
    {
        public IDomain Create(IWorkspace geodatabase, DomainDefinition domainDefinition)
        {
            var workspaceDomains = (IWorkspaceDomains)geodatabase;

            // An existing domain with the same name is returned as is, even if its field type or
            // codes differ from the definition.
            var wanted = workspaceDomains.get_DomainByName(domainDefinition.DatabaseName);
            if (wanted != null)
            {
                return wanted;
            }

            var codedValueDomain = new CodedValueDomain();
            var domain = (IDomain)codedValueDomain;
            domain.FieldType = domainDefinition.FieldType.GetEsriFieldType();
            domain.Name = domainDefinition.DatabaseName;
            domain.Description = domainDefinition.DatabaseName;
            foreach (DomainValue value in domainDefinition.Values)
            {
                codedValueDomain.AddCode(value.Value, value.Name);
            }
            workspaceDomains.AddDomain(domain);

            // The domain is looked up by name again after AddDomain, and a null result is reported
            // as an exception.
            var result = workspaceDomains.get_DomainByName(domainDefinition.DatabaseName);
            if (result == null)
            {
                throw new Exception("Domain is not accessible");
            }
            return result;
        }
    }
}
