/*
 * Keeps a list of spreadsheet-backed TSV files, downloads each one as a Google Sheets TSV export,
 * caches it on disk and parses it into TSVData on request. The list itself is JSON. Load reads it
 * at startup from a device copy or a Resources asset, and Save writes it back after each download.
 * In the editor, files live beside the config asset in the project. On a device, downloads go to a
 * folder under persistentDataPath, and reads fall back to copies built into Resources when nothing
 * is cached. Each file carries a status and a modified date, which the download callbacks and
 * RefreshFileTimes keep current.
 */
using System;
using UnityEngine;

namespace MIVEFEN.GoogleDriveAccess
{
	public class TSVManager : Internal.MonoSingleton<TSVManager>
	{
		// The name of the config JSON resource
		private static readonly string ResourcesConfigPath = "tsvcfg";

		// All TSV files will have this extension
		private static readonly string TSVFileExtension = ".txt";


		[SerializeField]
		private TSVFileList files = new TSVFileList();

		private static string externalTSVPath;

		private static string DefaultEditorConfigPath
		{
			get
			{
				return Application.dataPath + "/MIVEFEN/GoogleDriveAccess/Resources/tsvcfg.json";
			}
		}

		private static string DefaultEditorTSVPath
		{
			get
			{
				return Application.dataPath + "/Resources/Data/";
			}
		}

		private static string DefaultExternalTSVPath
		{
			get
			{
                return Application.persistentDataPath + "/MIVEFEN/GoogleDriveAccess/TSV/";
			}
		}

        public static string ExternalTSVPath
        {
            get
            {
                return string.IsNullOrEmpty(externalTSVPath) ? DefaultExternalTSVPath : externalTSVPath;
            }

            private set
            {
                externalTSVPath = value;
            }
        }

        private static string ExternalConfigPath
        {
            get
            {
                return ExternalTSVPath + "tsvcfg.json";
            }
        }

        public bool infoLogsEnabled = false;

		#region Startup 

		protected override void Init()
		{
			// The file list is read first, so Files and LoadTSV work once the singleton is set up;
			// the auth and request helpers are then moved under this object.
			base.Init();
    
            Load();

			Internal.AuthManager.Instance.SetParent(transform);
            Internal.Requester.Instance.SetParent(transform);
		}

		#endregion //Startup

		#region Public

		public TSVFileList Files
		{
			get
			{
				return this.files;
			}
		}

		public void SaveTSV(string internalName, string tsvText)
		{
            bool storeInExternalDirectory = !Internal.FileHelper.IsEditor();
            Internal.FileHelper.WriteAllText(GetTSVPath(internalName, storeInExternalDirectory), tsvText, true);

			// This stamps the entry and saves the list. The indexer result is used unchecked, so
			// internalName must already be in the list.
			files[internalName].modifiedDate = DateTime.Now;

            Save();
		}

		public MIVEFEN.GoogleDriveAccess.TSVData LoadTSV(string internalName)
		{
			var file = files[internalName];

			if (file != null)
			{
                // On a device, a downloaded copy wins; without one, a built-in copy under a
                // Resources folder is used. In the editor, and for internal paths outside
                // Resources, the file is read straight from the internal path.
                bool shouldLoadFromExternal = !Internal.FileHelper.IsEditor() && Internal.FileHelper.DoesFileExist(GetTSVPath(internalName, true));
                bool shouldLoadFromResources = !shouldLoadFromExternal && !Internal.FileHelper.IsEditor() && GetTSVPath(internalName, false).Contains("Resources/");
                
				string tsv = null;

                if (shouldLoadFromResources)
                {
                    string internalPath = GetResourcesTSVPath(internalName);
                    
                    // A missing asset makes LoadTSV return null rather than an empty table.
                    TextAsset txt = Resources.Load<TextAsset>(internalPath);

                    if (txt)
                    {
                        tsv = txt.text;
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    tsv = Internal.FileHelper.ReadAllText(GetTSVPath(internalName, shouldLoadFromExternal));
                }

				// The entry's descriptorRow picks the header line; a value of -1 gives TSVData's
				// default of the second line.
				return TSVData.GetDataFromTSVText(tsv, file.descriptorRow);
			}

			return null;
		}

		#endregion //Public

		public void DownloadTSV(string internalName, Action onSuccess, Action<string> onFailure)
		{
			TSVFile file;
			// An unknown name does nothing and calls neither callback.
			if (Files.TryGetValue(internalName, out file))
			{
				file.status = FileUpdateStatus.Working;

				// A file without its own id uses the list's shared spreadsheetId, and gid picks
				// the sheet tab within it.
				string id = String.IsNullOrEmpty(file.id) ? files.spreadsheetId : file.id;

                Internal.Requester.Instance.StartRequest<Internal.AuthorizedRequest>(GetUrlForTSV(id, file.gid),
					(data) => { OnDownloadSuccess(internalName, data, onSuccess); },
					(reason) => { OnDownloadFailure(internalName, reason, onFailure); },
					(progress) => { OnDownloadProgressChange(internalName, progress); });
            }
		}

		private void OnDownloadProgressChange(string internalName, float progress)
		{
			Files[internalName].progress = progress;
		}
			
		private void OnDownloadSuccess(string internalName, string data, Action finishAction)
		{
			// The data is cached and the list saved before Ready is set and the caller is told, so
			// onSuccess can call LoadTSV at once.
			SaveTSV(internalName, data);
			Files[internalName].status = FileUpdateStatus.Ready;
				
			if (finishAction != null)
			{
				finishAction();
			}
		}

		private void OnDownloadFailure(string internalName, string reason, Action<string> finishAction)
		{
			Files[internalName].status = FileUpdateStatus.Error;

            if (finishAction != null)
			{
				finishAction(reason);
			}
		}

		public void ClearCache()
		{
			if (Internal.FileHelper.IsEditor()) //If we are in editor external path is persistentDataPath
			{
				return; //We don't want to clear editor files
			}

			if (!ExternalTSVPath.Contains(Application.persistentDataPath))
			{
				return; //We don't want to delete files that don't belong to us for sure.
			}
				
            // Load reads the list again from wherever it finds it now, and RefreshFileTimes
            // re-checks each file's cache.
            Internal.FileHelper.ClearDirectory(ExternalTSVPath);
			Load(); //Reset files dictionary
		}

		public void Save()
		{
            bool storeExternal = !Internal.FileHelper.IsEditor();
			if (storeExternal)
			{
                // On a device the list is written next to the cached TSVs. In the editor it
                // overwrites the config asset found in Resources, or the default project path if
                // none is found.
                Internal.FileHelper.WriteAllText(ExternalConfigPath, files.ToJson(), false);
			}
            else if(Internal.FileHelper.IsEditor())
            {
                string path = FindEditorConfigPath() ?? DefaultEditorConfigPath;
                Internal.FileHelper.WriteAllText(path, files.ToJson(), false);
            }
		}

		public void Load()
		{
			// A device prefers its saved copy of the list; otherwise the tsvcfg asset built into
			// Resources is read.
			bool loadExternal = !Internal.FileHelper.IsEditor() && Internal.FileHelper.DoesFileExist(ExternalConfigPath);

			string json = String.Empty;
			if (loadExternal)
			{
				json = Internal.FileHelper.ReadAllText(ExternalConfigPath);
			}
			else
			{
				TextAsset txt = Resources.Load<TextAsset>(ResourcesConfigPath);
				if (!txt)
				{
					// With no asset, an empty list is saved and the asset is loaded again. If it
					// still cannot be loaded, Load returns with that empty list and skips
					// RefreshFileTimes.
					this.files = new TSVFileList();
					Save();

                    Internal.FileHelper.RefreshIfEditor(FindEditorConfigPath()); //If in editor, refresh the AssetDatabase
					txt = Resources.Load<TextAsset>(ResourcesConfigPath);
					if (!txt)
					{
						return;
					}
				}
				json = txt.text;
			}

			this.files = TSVFileList.FromJson(json);
			RefreshFileTimes();
		}

		private void RefreshFileTimes()
		{
			foreach (var pair in files)
			{
				// Checks where SaveTSV writes: the download cache on device, the project copy in the editor.
				var path = GetTSVPath(pair.Key, !Internal.FileHelper.IsEditor());
                if (Internal.FileHelper.DoesFileExist(path))
				{
					pair.Value.modifiedDate = Internal.FileHelper.ReadModifiedTime(path);
				}
				else
				{
					pair.Value.status = FileUpdateStatus.Missing;
				}
			}
		}

		public string FindEditorConfigPath()
		{
			string path = null;
			TextAsset txt = UnityEngine.Resources.Load<TextAsset>(ResourcesConfigPath);
			if (!txt)
			{
				path = null;
			}
			else
			{
                path = Internal.FileHelper.GetEditorAssetPath(txt);
			}

			return path;
		}

		public string FindEditorTSVPath()
		{
			if (string.IsNullOrEmpty(files.editorTSVStorageOverride))
            {
                string path = FindEditorConfigPath();

                if (path != null)
                {
                    // A config asset at X/tsvcfg.json gives X/TSV/ as the folder for the TSV
                    // files; null is returned when no config asset is found.
                    path = path.Replace(ResourcesConfigPath + ".json", string.Empty) + "TSV/";
                }

                return path;
            }
            else
            {
                return files.editorTSVStorageOverride;
            }
		}

		public string GetTSVPath(string name, bool external)
		{
			if (external)
			{
				return ExternalTSVPath + name + TSVFileExtension;
            }
            else
            {
                string editorPath = 
                Internal.FileHelper.IsEditor()
                ? FindEditorTSVPath()
                : null;

				// Outside the editor, or when no editor folder is found, the path falls back to
				// Resources/Data/ under Application.dataPath.
				string path = editorPath ?? DefaultEditorTSVPath;
                path = path + name + TSVFileExtension;
                return path;
			}
		}

        private string GetResourcesTSVPath(string internalName)
        {
            const string resources = "Resources/";

            string path = GetTSVPath(internalName, false);
            // Worked example: ".../Resources/Data/Items.txt" is cut after the last "Resources/"
            // and loses ".txt", giving "Data/Items", the form Resources.Load expects.
            int start = path.LastIndexOf(resources) + resources.Length;
            int length = path.Length - start;

            if(path.EndsWith(TSVFileExtension))
            {
                length -= TSVFileExtension.Length;
            }

            path = path.Substring(start, length);

            return path;
        }

		private string GetUrlForTSV(string id, string gid)
		{
			// Builds the Google Sheets export link that returns the sheet with this gid as TSV.
			return "https://docs.google.com/spreadsheets/export?id=" + id + "&gid=" + gid + "&exportFormat=tsv";
        }
	}
}
