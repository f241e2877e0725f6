using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using FenteLio;

namespace Beldaza.Core.Raster.Radolan
{
    /// <summary>
    /// A raster in DWD's radolan format.
    /// </summary>
    internal class RadolanRaster : IRadolanRaster
    {
        #region Private members

        private short[,] rasterData;

        private string product;

        private DateTime time;

        // cols and rows from header
        private short colCount;
        private short rowCount;

        // corresponding to header information
        private string location;

        private double multiplicator = 1.0;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="RadolanRaster"/> class.
        /// </summary>
        /// <param name="filename">The filename.</param>
        public RadolanRaster(string filename)
        {
            using (var fileReader = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                using (var reader = new BinaryReader(fileReader))
                {
                    string header = string.Empty;

                    // The header is read one character at a time up to the 0x03 byte; the binary
                    // cell data starts right after it, so reading must stop there.
                    var nextChar = reader.ReadChar();
                    while (nextChar != 0x03)
                    {
                        header += nextChar.ToString();
                        nextChar = reader.ReadChar();
                    }

                    // Header parsing has to run before the cell loop, because it sets the row and
                    // column counts and allocates the array.
                    parseHeader(header);

                    // Cells are stored row by row in the file but indexed as [col, row] in memory;
                    // each cell is one little-endian 16-bit value.
                    for (int row = 0; row < rowCount; ++row)
                    {
                        for (int col = 0; col < colCount; ++col)
                        {
                            rasterData[col, row] = reader.ReadInt16();
                        }
                    }
                }
            }
        }
        #endregion

        #region Public properties

        /// <summary>
        /// Gets the rainfall value with supposed location at the given coordinates.
        /// </summary>
        /// <param name="col">The column.</param>
        /// <param name="row">The row.</param>
        /// <returns>Rainfall value</returns>
        public double this[int col, int row]
        {
            get
            {
                // anticipate that bits 15 and (!) 14 are set
                if ((rasterData[col, row] & 0x4000) == 0)
                {
                    return (rasterData[col, row] & 0xFFF) * multiplicator;
                }
                
                // Any cell with bit 14 set returns the fixed value 1.0 whatever its low bits hold.
                return 1.0;
            }
        }

        /// <summary>
        /// The timestamp of raster.
        /// </summary>
        public DateTime Time
        {
            get { return time; }
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Determines whether the point at the given coordinates is a hail detection.
        /// </summary>
        /// <param name="col">The column.</param>
        /// <param name="row">The row.</param>
        /// <returns>
        /// 	<c>TRUE</c> if is hail detection; otherwise, <c>FALSE</c>.
        /// </returns>
        public bool IsHail(int col, int row)
        {
            return (rasterData[col, row] & 0x1000) != 0;
        }

        /// <summary>
        /// Determines whether there was an error at the radar sensor.
        /// </summary>
        /// <param name="col">The column.</param>
        /// <param name="row">The row.</param>
        /// <returns>
        /// 	<c>TRUE</c> if there was an error during measurements; otherwise, <c>FALSE</c>.
        /// </returns>
        public bool IsError(int col, int row)
        {
            return (rasterData[col, row] & 0x2000) != 0;
        }

        /// <summary>
        /// Determines whether this instance is clutter.
        /// </summary>
        /// <param name="col">The col.</param>
        /// <param name="row">The row.</param>
        /// <returns>
        /// 	<c>true</c> if the given cell is clutter; otherwise, <c>false</c>.
        /// </returns>
        public bool IsClutter(int col, int row)
        {
            return (rasterData[col, row] & 0x8000) != 0;
        }
        #endregion

        #region Implementation

        /// <summary>
        /// Parses the header.
        /// </summary>
        /// <param name="header">The header.</param>
        private void parseHeader(string header)
        {
            product = header.Substring(0, 2);

            // Only "RW" products are parsed; for any other product the array stays unallocated and
            // the constructor's loop reads no cells.
            if (product == "RW")
            {
                // parse out information about location
                var elements = header.Substring(2, 15);
                // Characters 6 to 10 of the 15-character block are the location; the remaining ten
                // characters make up the timestamp.
                location = elements.Substring(6,5);

                // With the location removed the remaining text reads day, hour, minute, month,
                // two-digit year; for example "3107501210" parses as 31 Jul 2010 07:50.
                time = DateTime.ParseExact(elements.Remove(6, 5), "ddHHmmMMyy", CultureInfo.InvariantCulture);

                // The result of this conversion is discarded; it only throws if those seven
                // characters are not an integer.
                Convert.ToInt32(header.Substring(19, 7));

                // 1.000e-03
                string shift = "1" + header.Substring(44, 4);

                multiplicator = double.Parse(shift, NumberStyles.Float,
                                             CultureInfo.InvariantCulture);

                // The dimension field reads rows first, then columns, separated by 'x'; for
                // example "900x900".
                string[] rowCol = header.Substring(57, 9).Split('x');

                rowCount = Convert.ToInt16(rowCol[0]);
                colCount = Convert.ToInt16(rowCol[1]);

                rasterData = new short[colCount, rowCount];
            }


        }
        #endregion
    }
}
