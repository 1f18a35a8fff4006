using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace MIVEFEN.GoogleDriveAccess
{
	public enum FileUpdateStatus
	{
		Working,
		Ready,
		Error,
		Missing
	}

	/// <summary>
	/// One table of the spreadsheet. status and progress describe the current session's download
	/// and are not saved.
	/// </summary>
	[Serializable]
	public class TSVFile
	{
		public string id;
		public string gid;
		/// <summary>
		/// One-based header line; -1 means the default (line 2).
		/// </summary>
		public int descriptorRow = -1;
		public DateTime modifiedDate;

		[JsonIgnore]
		public FileUpdateStatus status = FileUpdateStatus.Ready;
		[JsonIgnore]
		public float progress;
	}

	/// <summary>
	/// The tsvcfg list: table name to TSVFile, plus the spreadsheet shared by every entry without
	/// its own id. Stored as JSON:
	/// {"spreadsheetId":"…","editorTSVStorageOverride":"","files":{"SHOP":{"id":"","gid":"0","descriptorRow":1}}}
	/// </summary>
	[Serializable]
	public class TSVFileList : IEnumerable<KeyValuePair<string, TSVFile>>
	{
		public string spreadsheetId = string.Empty;
		public string editorTSVStorageOverride = string.Empty;

		private Dictionary<string, TSVFile> files = new Dictionary<string, TSVFile>();

		private class Stored
		{
			public string spreadsheetId;
			public string editorTSVStorageOverride;
			public Dictionary<string, TSVFile> files;
		}

		private static readonly JsonSerializerOptions Options = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };

		/// <summary>
		/// Null for a name that is not in the list.
		/// </summary>
		public TSVFile this[string name]
		{
			get
			{
				TSVFile file;
				return files.TryGetValue(name, out file) ? file : null;
			}
		}

		public bool TryGetValue(string name, out TSVFile file)
		{
			return files.TryGetValue(name, out file);
		}

		public IEnumerator<KeyValuePair<string, TSVFile>> GetEnumerator()
		{
			return files.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public string ToJson()
		{
			return JsonSerializer.Serialize(new Stored { spreadsheetId = spreadsheetId, editorTSVStorageOverride = editorTSVStorageOverride, files = files }, Options);
		}

		public static TSVFileList FromJson(string json)
		{
			var list = new TSVFileList();
			var stored = JsonSerializer.Deserialize<Stored>(json, Options);
			if (stored != null)
			{
				list.spreadsheetId = stored.spreadsheetId ?? string.Empty;
				list.editorTSVStorageOverride = stored.editorTSVStorageOverride ?? string.Empty;
				if (stored.files != null)
				{
					list.files = stored.files;
				}
			}
			return list;
		}
	}
}
