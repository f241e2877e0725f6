using System;

namespace FenteLio.MelvoMex
{
    /// <summary>
    /// Describes one column of a table view and parses its cell text.
    /// </summary>
    public interface ISmartTableColumn
    {
        /// <summary>
        /// Gets the internal name of a column. 
        /// Either it is a name of a database field or name of a seccondary info (e.g. layer file path) that this collection contains for each row
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Text shown in the column header.
        /// </summary>
        string Caption { get; }
        /// <summary>
        /// Units of the column values.
        /// </summary>
        string Units { get; }
        bool IsReadOnly { get; }

        /// <summary>
        /// Gets the type of a value represented with the column
        /// </summary>
        Type ValueType { get; }

        /// <summary>
        /// Tries to parse a value represented as sting as a typed value. Returns false if it is corrupted
        /// </summary>
        bool TryParse(string cellValue, out object parsedValue);
    }

    /// <summary>
    /// Points to a field of another dataset element from which column values are looked up.
    /// </summary>
    public interface ISmartTableColumnLookup
    {
        /// <summary>
        /// Name of the element to look values up in.
        /// </summary>
        string ElementName { get; set; }
        string FieldName { get; set; }
    }

    /// <summary>
    /// Represents a column that is a value of dataset element field
    /// </summary>
    public interface ISmartTableColumnWithLookup
    {
        /// <summary>
        /// Where this column's values are looked up.
        /// </summary>
        ISmartTableColumnLookup Lookup { get; set; }
    }
}
