/*
 * Stores a mask's weighted cells in a sparse lookup, first by column and then by row, and keeps a
 * running sum of their weights for averaging.
 */
using System.Collections.Generic;

namespace Beldaza.Core.Raster.Average
{
    internal class RasterMask
    {
        /// <summary>
        /// Outer key is the column (X); the inner key is the row (Y).
        /// </summary>
        private readonly Dictionary<int, Dictionary<int, RasterWeightedCell>> m_cellsByXy = new Dictionary<int, Dictionary<int, RasterWeightedCell>>();

        public void Add(RasterWeightedCell cell)
        {
            Dictionary<int, RasterWeightedCell> yCells;
            if (!m_cellsByXy.TryGetValue(cell.X, out yCells))
            {
                m_cellsByXy[cell.X] = yCells = new Dictionary<int, RasterWeightedCell>();
            }
            yCells[cell.Y] = cell;
            // The sum grows with each Add and is never reduced.
            TotalWeight += cell.Weight;
        }

        public bool ContainsCell(int x, int y)
        {
            Dictionary<int, RasterWeightedCell> yCells;
            if (!m_cellsByXy.TryGetValue(x, out yCells))
            {
                return false;
            }
            return yCells.ContainsKey(y);
        }

        /// <summary>
        /// Callers check ContainsCell first. An unknown column throws Exception, and a known column
        /// with an unknown row throws KeyNotFoundException.
        /// </summary>
        public double GetWeight(int x, int y)
        {
            Dictionary<int, RasterWeightedCell> yCells;
            if (!m_cellsByXy.TryGetValue(x, out yCells))
            {
                throw new System.Exception("Invalid cell is requested");
            }
            return yCells[y].Weight;
        }

        /// <summary>
        /// Stays 0 for an empty mask, which callers treat as "no contribution".
        /// </summary>
        public double TotalWeight { get; set; }
    }
}
