/*
 * Parses tab-separated text into rows keyed by the column names in a header line, and serves those
 * rows by index, by enumeration or by predicate. GetMatrixFromTSVText first cuts the text into a
 * rectangular grid of cells. GetDataFromTSVText then takes the header at a 1-based line number,
 * trims it, and builds one Row for each later line, skipping #IGNORE lines and stopping at #EOF.
 * Every parsed Row shares the table's key array and holds its own value array of the same length.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.Linq;

namespace MIVEFEN.GoogleDriveAccess
{
	public class TSVData : IEnumerable<TSVData.Row> 
	{
		public class Row : IEnumerable<KeyValuePair<string, string>>
		{
			/// <summary>
			/// Both arrays come from Init and match by position; the parser gives them equal
			/// lengths and passes the same keys array to every row.
			/// </summary>
			private string[] keys;
			private string[] values;

			public Row() 
			{

			}

			public string this[string key]
			{
				get
				{
					// An unknown key gives index -1, which makes the array read throw; TryGetValue
					// is the lookup that tolerates absent keys.
					var keyIndex = Array.IndexOf(keys, key);
					return values[keyIndex];
				}
			}

			public void Init(string[] keys, string[] values)
			{
				this.keys = keys;
				this.values = values;
			}

			public bool ContainsKey(string key)
			{
				return keys.Contains(key);
			}

			public bool TryGetValue(string key, out string val)
			{
				var keyIndex = Array.IndexOf(keys, key);
				if (keyIndex != -1)
				{
					val = values[keyIndex];
					return true;
				}

				val = null;
				return false;
			}

			public int Count
			{
				get
				{
					return values.Length;
				}
			}

			public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
			{
				for (int i = 0; i < keys.Length; i++)
				{
					yield return new KeyValuePair<string, string>(keys[i], values[i]);
				}
			}

			IEnumerator IEnumerable.GetEnumerator()
			{
				return this.GetEnumerator();
			}

            public string DebugKeysString()
			{
                return ToPrintableString(keys.ToList());
			}

            public string DebugValsString()
            {
                return ToPrintableString(values.ToList());
            }

			public string ToDebugString()
			{
				string val = "{";
				for (int i = 0; i < keys.Length; i++)
				{
					val = val + "\n\t" + keys[i] + ": " + values[i];
				}
				val = val + "\n}";
				return val;
			}

            /// <summary>
            /// Formats a list as "[a, b, c]", or as "[]" when it is empty.
            /// </summary>
            public static string ToPrintableString<T>(List<T> list)
			{
				if (list.Count > 0)
				{
					var stringBuilder = new StringBuilder();
                    stringBuilder.Append('[').Append(list[0]);
					for (int i = 1; i < list.Count; i++)
					{
                        stringBuilder.Append(',').Append(" ").Append(list[i]);
					}
                    stringBuilder.Append(']');

                    return stringBuilder.ToString();
				}

                return "[]";
			}
		}

		private string[] keys = new string[0];
		private List<Row> rows = new List<Row>();

		public TSVData()
		{
		}

		public Row this[int rowIndex]
		{
			get
			{
				return rows[rowIndex];
			}
		}

		public int Count
		{
			get
			{
				return rows.Count;
			}
		}

		private void Add(Row rowDict)
		{
			rows.Add(rowDict);
		}

		/// <summary>
		/// A linear scan returns the first matching row in file order, or null when none matches.
		/// </summary>
		public Row FindRow(Predicate<Row> predicate)
		{
			foreach (var candidate in rows)
			{
				if (predicate(candidate))
				{
					return candidate;
				}
			}
			return null;
		}

		public IEnumerator<Row> GetEnumerator()
		{
			return rows.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		#region Parsing

		/// <summary>
		/// This number is 1-based: with the default, keys come from the second line and data from
		/// the third line on, so the first line is never read.
		/// </summary>
		private const int DefaultDescriptorRowNumber = 2;

        public static TSVData GetDataFromTSVFile(string filePath, int descriptorRowNumber = -1)
		{
			using( StreamReader sr = File.OpenText(filePath) )
			{
                return GetDataFromTSVText(sr.ReadToEnd(), descriptorRowNumber);
			}
		}

        public static TSVData GetDataFromTSVText(string text, int descriptorRowNumber = -1)
        {
            int descriptorRowIdx = descriptorRowNumber == -1 ? DefaultDescriptorRowNumber : descriptorRowNumber;
			var data = new TSVData();
            var matrix = GetMatrixFromTSVText(text);

			// A table needs its header line and at least one line after it; with fewer lines the
			// result has no keys and no rows. With the default of 2, a two-line text returns
			// empty.
			if (matrix.Length < descriptorRowIdx)
			{
				return data;
			}
            else if (matrix.Length == descriptorRowIdx)
            {
                return data;
            }
			

			string[] keys = matrix[descriptorRowIdx - 1];
			for (int i = 0; i < keys.Length; i++)
			{
				// Trimming lets lookups ignore stray spaces around header cells; data cells are
				// kept exactly as they are.
				keys[i] = keys[i].Trim();
			}

			data.keys = keys;

			for (int i = descriptorRowIdx; i < matrix.Length; i++)
			{
				var matrixRow = matrix[i];
				// Markers are matched against the untrimmed first cell, so a marker with spaces
				// around it is treated as data.
				if (matrixRow[0] == "#IGNORE")
				{
					continue;
				}

				if (matrixRow[0] == "#EOF")
				{
					break;
				}

				// Cells beyond the key count are dropped. A shorter line's missing cells are empty.
				string[] currentRow = new string[keys.Length];
				for (int j = 0; j < keys.Length; j++)
				{
					currentRow[j] = matrixRow[j];
				}
                var rowDict = new Row();
                rowDict.Init(data.keys, currentRow);
				data.Add(rowDict);
			}

			return data;
		}

        public static string[][] GetMatrixFromTSVFile(string filePath)
		{
            using( StreamReader sr = File.OpenText(filePath) )
            {
                return GetMatrixFromTSVText(sr.ReadToEnd());
            }
		}

        private static string[] newlineChars = new string[] { "\r\n", "\n" };
		/// <summary>
		/// Splits on "\r\n" and "\n" only. Empty text still yields one line holding one empty cell, and
		/// a line with fewer cells than the first is filled with empty cells.
		/// </summary>
		public static string[][] GetMatrixFromTSVText(string text)
		{
			string[] rows = text.Split(newlineChars, StringSplitOptions.None);
			var matrix = new string[rows.Length][];
			if (rows.Length > 0)
			{
				// The first line fixes the width of every row: given "a\tb" followed by "c\td\te",
				// the grid is [[a,b],[c,d]] and "e" is dropped.
				int colCount = rows[0].Split('\t').Length;
				

				for (int i = 0; i < matrix.Length; i++)
				{
					matrix[i] = new string[colCount];
				}

				for (int i = 0; i < matrix.Length; i++)
				{
					var valuesRow = rows[i].Split('\t');
					for (int j = 0; j < colCount; j++)
					{
						matrix[i][j] = j < valuesRow.Length ? valuesRow[j] : string.Empty;
					}
				}
			}
			return matrix;
		}

		#endregion //parsing

        private static string GetTag()
		{
			return "[TSVData] ";
		}
	}
}
