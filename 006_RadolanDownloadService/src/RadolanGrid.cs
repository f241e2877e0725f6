using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using Beldaza.Core.Framework;

namespace RadolanDownloadService
{
	/// <summary>
	/// Reads an RW product file: a text header ending at the first byte 3, then one 16-bit
	/// little-endian value per cell, row by row.
	/// </summary>
	public class RadolanGrid : IRadolanGrid, IRasterData
	{
		private byte B3      = 3;

		private short[,] m_rasterData;

		private string m_product;

		private DateTime m_time;

		double m_multiplicator = 1.0;
		short m_colCount;
		short m_rowCount;


		public string Filename { get; private set; }

		/// <summary>
		/// gets the value at the specified raster position,
		/// or null if the grid cell has no value
		/// </summary>
		public double? this[int col, int row]
		{
			get
			{
				if (IsError(col, row) || IsClutter(col, row)) return null;
				// The low 12 bits are scaled by the multiplicator, and the result is always
				// non-negative. For example, raw 25 with a header precision of "E-01" gives 1E-01
				// × 25 = 2.5. If bit 16384 is set, the value is 1.0 regardless.
				double temp = ((m_rasterData[col, row] & 16384) != 0) ? 1.0 : -1 * (m_rasterData[col, row] & 4095) * m_multiplicator;
				return (temp >= 0 ? temp : temp * -1 ) ;
			}
		}

		/// <summary>
		/// returns time (of UTC) from radolan header
		/// </summary>
		public DateTime Time
		{
			get { return m_time; }
		}

		public bool IsHail(int col, int row)
		{
			return ((m_rasterData[col, row] & 4096) != 0);
		}

		public bool IsError(int col, int row)
		{
			return ((m_rasterData[col, row] & 8192) != 0);
		}

		public bool IsClutter(int col, int row)
		{
			return ((m_rasterData[col, row] & 32768) != 0);
		}

		#region METHODS

		/// <summary>
		/// parses the radolan header
		/// </summary>
		/// <param name="header"></param>
		private void parseHeader(string header)
		{
			m_product = header.Substring(0, 2);
			if (m_product == "RW")
			{
				// parse date/time: "WFadhhmmMMyy",
				string time = header.Substring(2, 15);
				// Characters 6 to 10 of the 15-character field are removed, leaving day, hour,
				// minute, month and year. The resulting DateTime has an unspecified Kind.
				m_time = DateTime.ParseExact(time.Remove(6, 5), "ddHHmmMMyy", CultureInfo.InvariantCulture);

				// "1" is missing at the beginning!
				string precisionStr = "1" + header.Substring(44, 4);
				// Because of the prepended "1", an exponent field such as "E-01" parses as 0.1.
				m_multiplicator = Double.Parse(precisionStr,
					NumberStyles.Float, CultureInfo.InvariantCulture);

				// The header lists rows before columns, but the array is indexed [col, row].
				string[] rowsCols = header.Substring(57, 9).Split('x');
				m_rowCount = Convert.ToInt16(rowsCols[0]);
				m_colCount = Convert.ToInt16(rowsCols[1]);

				// Any prefix other than "RW" throws before the grid is allocated.
				m_rasterData = new short[m_colCount, m_rowCount];
			}
			else
			{
				throw new Exception("CORRUPTED_RADOLAN_HEADER");
			}
		}
		#endregion METHODS

		public RadolanGrid(string filename)
		{
			var s = new List<byte>();

			Filename = filename;

			// FileMode.Open throws if the file does not exist.
			using (FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read))
			{
				using (BinaryReader br = new BinaryReader(fs))
				{
					try
					{
						byte b = br.ReadByte();
						// The terminating byte 3 is consumed and is not part of the header.
						while (b != B3)
						{
							s.Add(b);
							b = br.ReadByte();
						}
					}
					catch (EndOfStreamException)
					{
						BeldazaLogManager.Current.GetLogger(typeof(FrmRadolanDownloader))
							.LogWarning("RadolanConverter: Corrupted Radolan Header in: \"" + filename + "\"");
						throw new Exception("CORRUPTED_RADOLAN_HEADER");
					}
					// Encoding.Default is the system ANSI code page, so the header must stay
					// within plain ASCII.
					string header = System.Text.Encoding.Default.GetString(s.ToArray());

					parseHeader(header);

					// get length of file
					long fs_length = fs.Length;

					// A cell gets the fixed fill value when fewer than two bytes remain, so a
					// short file still yields a full grid.
					for (int row = 0; row < m_rowCount; row++)
					{
						for (int col = 0; col < m_colCount; col++)
						{
							// prevent read out of stream boundary:
							// the last line of the radolan grid file may be corrupted
							if (fs.Position < fs_length && fs_length - fs.Position != 1)
								m_rasterData[col, row] = br.ReadInt16();
							else
								m_rasterData[col, row] = 10692;
						}
					}
				}
			}
		}
	}
}
