using System;
using System.IO;
using UnityEngine;

namespace MIVEFEN.GoogleDriveAccess.Internal
{
	/// <summary>
	/// File access for TSVManager.
	/// </summary>
	public static class FileHelper
	{
		public static bool IsEditor()
		{
			return Application.isEditor;
		}

		/// <summary>
		/// Creates the folder when needed. refreshAsset re-imports the written file in the editor.
		/// </summary>
		public static void WriteAllText(string path, string text, bool refreshAsset)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllText(path, text);
			if (refreshAsset)
			{
				RefreshIfEditor(path);
			}
		}

		public static bool DoesFileExist(string path)
		{
			return !string.IsNullOrEmpty(path) && File.Exists(path);
		}

		public static string ReadAllText(string path)
		{
			return File.ReadAllText(path);
		}

		/// <summary>
		/// Deletes every file and folder inside path; the folder itself stays.
		/// </summary>
		public static void ClearDirectory(string path)
		{
			var dir = new DirectoryInfo(path);
			if (!dir.Exists)
			{
				return;
			}

			foreach (var file in dir.GetFiles())
			{
				file.Delete();
			}

			foreach (var sub in dir.GetDirectories())
			{
				sub.Delete(true);
			}
		}

		/// <summary>
		/// Re-imports a written file into the editor's asset database. This build has no asset
		/// database: Resources.Load reads the files from disk each time, so a written file is seen
		/// at once and nothing needs refreshing.
		/// </summary>
		public static void RefreshIfEditor(string path)
		{
		}

		public static DateTime ReadModifiedTime(string path)
		{
			return File.GetLastWriteTime(path);
		}

		/// <summary>
		/// The project path of an asset comes from the editor's asset database, which this build
		/// does not have: the answer is null, and the callers then use their default paths.
		/// </summary>
		public static string GetEditorAssetPath(TextAsset asset)
		{
			return null;
		}
	}
}
