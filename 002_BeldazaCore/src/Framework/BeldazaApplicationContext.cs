using System;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Framework;
using FenteLio;
using MelvoMex;
using FenteLio.MelvoMex;

namespace Beldaza.Core.Framework
{
    /// <summary>
    /// Application context for the add-in, built on the host IApplication handed to the base class.
    /// </summary>
    public class BeldazaApplicationContext : SmartApplicationContext, IBeldazaApplicationContext
    {
        //
        // Constants that are commonly used in the BeldazaExtension context
        //
        public const string BELDAZA_EXTENSION_PROG_ID = "Beldaza.Extension.BeldazaExtension";

        public BeldazaApplicationContext(IApplication app)
            : base(app) { }

        /// <summary>
        /// Looks the extension up by its ProgID in the host; returns null when it is not loaded or
        /// does not implement IBeldazaExtension.
        /// </summary>
        public IBeldazaExtension GetBeldazaExtension()
        {
            UID uid = new UIDClass()
                           {
                               Value = BELDAZA_EXTENSION_PROG_ID
                           };
            return this.Application.FindExtensionByCLSID(uid) as IBeldazaExtension;
        }

        /// <summary>
        /// Return an existing command item.
        /// </summary>
        /// <param name="guid">GUID of the command item e.g. {5ffff2bc-ace2-4950-9b81-8f3786201bce}
        /// Note: leading and trailing brackets are optional</param>
        /// <param name="noRecurse">True=Do not search recursively.
        /// False=Search recursively if necessary to find )</param>
        /// <param name="noCreate">True if not to create the commandbar, false otherwise</param>
        /// <param name="subtype"> The subtype of the commandbar. Default is 0</param>
        /// <returns>A command item or null if object could not be found</returns>
        public ICommandItem GetCommandItem(string guid, bool noRecurse, bool noCreate, int subtype)
        {
            if (guid == null)
            {
                throw new ArgumentNullException("guid");
            }

            guid = guid.Trim();
            if (guid.Length == 0)
            {
                throw new ArgumentException("Argument cannot be empty string", "guid");
            }
            // Only a string that contains a dash is treated as a GUID and braced, so "abc-def"
            // becomes "{abc-def}"; a ProgID without dashes is passed to the UID unchanged.
            if (guid.Contains("-"))
            {
                if (!guid.StartsWith("{"))
                {
                    guid = "{" + guid;
                }
                if (!guid.EndsWith("}"))
                {
                    guid += "}";
                }
            }

            ICommandBars commandBars = Document.CommandBars;
            // Any failure, such as a value the UID rejects or a failing Find, is swallowed and
            // reported as null, the same result as "not found".
            try
            {
                IUID uid = new UIDClass { Value = guid };
                // A negative subtype leaves the UID's subtype unset.
                if (subtype >= 0) uid.SubType = subtype;
                return commandBars.Find(uid, noRecurse, noCreate);
            }
            catch { }
            return null;
        }
    }
}
