using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using WelveDex.Forms;
using Teigha.Core;

namespace WelveDex.Helpers
{
	/// <summary>
	/// The point and matrix properties are plain static state shared by the whole process.
	/// </summary>
	public static class SystemHelper
	{
		public static OdGeMatrix3d BlkInsertionMatrix { get; set; }
		public static OdGePoint3d LastPoint { get; set; }
		public static OdGePoint3d StartPoint { get; set; }

		public static string ApplicationPath
		{
			get
			{
				// Folder of the assembly holding this code, not the current working directory.
				var appCodeBase = Assembly.GetExecutingAssembly().Location;
				return Path.GetDirectoryName(appCodeBase);
			}
		}

		public static string ApplicationDataPath
		{
			get
			{
				var appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
				return Path.Combine(appDataPath, "Example Software\\TopDwgViewer");
			}
		}

		public static MainViewerForm MainForm()
		{
			if (Application.OpenForms.Count == 0)
				return null;

			// Returns the first open MainViewerForm, or null when none is open.
			for (var ic = 0; ic < Application.OpenForms.Count; ic++)
			{
				if (Application.OpenForms[ic] is MainViewerForm) return (MainViewerForm)Application.OpenForms[ic];
			}
			return null;
		}

		/// <summary>
		/// Gets the Application data path 
		/// </summary>
		/// <returns></returns>
		public static string GetApplicationDataPath(string subPath)
		{
			var appDataPath = ApplicationDataPath;
			// A null or empty subPath returns the base data folder itself.
			if(!string.IsNullOrEmpty(subPath))
				appDataPath = Path.Combine(appDataPath, subPath);
			return appDataPath;
		}

		/// <summary>
		/// Gets the current user.
		/// </summary>
		/// <returns>The current user.</returns>
		public static string GetCurrentUser()
		{
			return Environment.UserName;
		}

		/// <summary>
		/// Gets the file in the folder according to the search option, applying the filters.
		/// </summary>
		/// <param name="sourceFolder">The source folder.</param>
		/// <param name="filters">The filters.</param>
		/// <param name="searchOption">The search option.</param>
		/// <returns>The files.</returns>
		/// <remarks>Microsoft does not support multiple filters, so for simplicity using pipe will allow you do support multiple filters</remarks>
		public static IEnumerable<string> GetFilesEx(string sourceFolder, string filters, SearchOption searchOption)
		{
			// Each pipe-separated pattern is searched separately and Distinct lists a file matched
			// by several patterns once. ToArray runs the search here, so a missing folder throws
			// in this call.
			return filters.Split('|').SelectMany(filter => Directory.GetFiles(sourceFolder, filter, searchOption)).Distinct().ToArray();
		}

		/// <summary>
		/// Expands environment variables in a path using <see cref="!:Environment.ExpandEnvironmentVariables"/>
		/// as well as the variables %appdir% and ${basedir} which are substituted with the folder of 
		/// the application executable. and makes sure the path is absolute. 
		/// </summary>
		/// <param name="path">Path to expand.</param>
		/// <returns>Expanded path</returns>
		public static string ExpandPath(string path)
		{
			if (String.IsNullOrEmpty(path))
				return path;

			// Environment variables expand first, so a variable named appdir would replace
			// %appdir% before the application folder does.
			path = Environment.ExpandEnvironmentVariables(path);
			if (path.Contains("%appdir%"))
			{
				var appCodeBase = Assembly.GetExecutingAssembly().Location;
				var appPath = Path.GetDirectoryName(appCodeBase);
				if (appPath == null)
					return path;
				path = path.Replace("%appdir%", appPath);
			}
			if (path.Contains("${basedir}"))
			{
				var appCodeBase = Assembly.GetExecutingAssembly().Location;
				var appPath = Path.GetDirectoryName(appCodeBase);
				if (appPath == null)
					return path;
				path = path.Replace("${basedir}", appPath);
			}
			// A path that is still relative resolves against the current working directory.
			path = Path.GetFullPath(path);

			return path;
		}


		public static string ExpandPath(string path, string customdir)
		{
			if (String.IsNullOrEmpty(path))
				return path;
			// %dir% is replaced first, so customdir may itself contain environment variables or
			// %appdir%.
			if (path.Contains("%dir%"))
				path = path.Replace("%dir%", customdir);
			path = ExpandPath(path);
			return path;
		}

		public static string CreateTempFileWithExtension(string ext)
		{
			if (ext == null) ext = ".tmp";
			// Only a name is built; no file is created. The temp path already ends with a
			// separator, and ext must carry its own leading dot.
			return Path.GetTempPath() + Guid.NewGuid().ToString() + ext;
		}

		public static bool EnsureFolder(string folder)
		{
			if(Directory.Exists(folder))
				return true;

			var folderInfo = Directory.CreateDirectory(folder);
			// CreateDirectory throws on access or path errors rather than returning false.
			return folderInfo.Exists;
		}

		public static string GetRelativePath(string filespec, string folder)
		{
			// Both arguments must be absolute; Uri throws on a relative path.
			Uri pathUri = new Uri(filespec);
			// Folders must end in a slash
			if (!folder.EndsWith(Path.DirectorySeparatorChar.ToString()))
			{
				folder += Path.DirectorySeparatorChar;
			}
			Uri folderUri = new Uri(folder);
			// E.g. "C:\a\b\c.dwg" against "C:\a" gives "b\c.dwg". Unescaping turns "%20" back into
			// spaces.
			return Uri.UnescapeDataString(folderUri.MakeRelativeUri(pathUri).ToString().Replace('/', Path.DirectorySeparatorChar));
		}

		public static string GetAbsolutePath(string relativePath, string basePath)
		{
			if (relativePath == null)
				return null;

			// A null base means the current working directory; a relative base is first resolved
			// against it.
			basePath = basePath == null ? Path.GetFullPath(@".") : GetAbsolutePath(basePath, null);
			var path = string.Empty;

			// Unrooted paths are joined to basePath, e.g. "..\x" with "C:\a\b" becomes "C:\a\x"
			// after GetFullPath; other rooted paths are used as given.
			if (!Path.IsPathRooted(relativePath) || "\\\\".Equals(Path.GetPathRoot(relativePath))) // Handles paths that do not start from a rooted disk path
			{
				if (relativePath.StartsWith(Path.DirectorySeparatorChar.ToString()))
				{
					var pathRoot = Path.GetPathRoot(basePath);
					if (pathRoot != null)
						path = Path.Combine(pathRoot, relativePath.TrimStart(Path.DirectorySeparatorChar));
				}
				else
					path = Path.Combine(basePath, relativePath);
			}
			else
				path = relativePath;

			// GetFullPath collapses "." and ".." segments and throws on invalid characters.
			return Path.GetFullPath(path);
		}

		public static void OpenFolder(string folderPath)
		{
			// The shell opens the folder; null or empty input does nothing.
			if(!String.IsNullOrEmpty(folderPath))
				System.Diagnostics.Process.Start(folderPath);
		}
	}
}
