/*
 * Looks up Windows special folder paths through the shell's SHGetFolderPath. It uses the Fonts
 * folder to resolve a file by name, first from a value under the registry's Explorer Shell Folders
 * key and, failing that, by scanning the folder's files.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.IO;

namespace SystemPaths
{
	class FolderLocator
	{
		/// <summary>
		/// Each member's number is passed unchanged to SHGetFolderPath as the folder identifier.
		/// </summary>
		public enum SpecialFolder { Fonts = 20, Templates = 21, CommonStartMenu = 22, CommonPrograms = 23, CommonStartup = 24, CommonDesktopDirectory = 25, ApplicationData = 26, PrintHood = 27, LocalApplicationData = 28, CommonAltStartup = 30, CommonFavorites = 31, InternetCache = 32, Cookies = 33, CommonApplicationData = 35, SystemDirectory = 37, ProgramFiles = 38, Profile = 40, ProgramFilesCommon = 43, CommonDocuments = 46, CommonAdminTools = 47, AdminTools = 48, Connections = 49, CommonMusic = 53 }

		[DllImport("shfolder.dll", EntryPoint = "SHGetFolderPath", CharSet = CharSet.Auto)]

		private static extern int SHGetFolderPath([In]IntPtr hwndOwner, [In]int nFolder, [In]IntPtr hToken, [In]int dwFlags, [Out]StringBuilder pszPath);

		public static string GetFolderPath(SpecialFolder folder)

		{
			const int MAX_PATH = 260;

			// The buffer holds up to MAX_PATH characters; if the call writes nothing, an empty
			// string comes back.
			StringBuilder sbPath = new StringBuilder(MAX_PATH);

			SHGetFolderPath(IntPtr.Zero, (int)folder, IntPtr.Zero, 0, sbPath);

			return sbPath.ToString();
		}
		public static string FindInstallPath(string name)
		{
			string strFolder = GetFolderPath(SpecialFolder.Fonts);
			RegistryKey key = Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Explorer\\Shell Folders");
			string strValue;
			if (key != null)
			{
				//指定的名称存在，则返回对应的值
				strValue = name;
				// strValue keeps the name as given for the file scan; only the registry lookup
				// uses the suffixed name.
				name += "_T6F9D";
				object value = key.GetValue(name);
				key.Close();
				if (value != null)
				{
					// A stored value that is already a rooted path comes back as is, since
					// Path.Combine drops the first part in that case.
					string strPath = Path.Combine(strFolder, value.ToString());
					return strPath;
				}
				else
				{
					strValue = strValue.ToLower();
					//指定的名称不存在，则遍历指定文件夹下的所有文件
					string[] filelist = Directory.GetFiles(strFolder);
					for (int i = 0; i < filelist.Length; i++)
					{
						// This is a case-insensitive substring test, and the first match in
						// GetFiles order wins. GetFiles returns full paths, which Path.Combine
						// returns unchanged.
						if (filelist[i].ToLower().Contains(strValue))
						{
							string strTemp = Path.Combine(strFolder, filelist[i]);
							return strTemp;
						}
					}
					return "";
				}
			}
			else
			{
				return "";
			}
		}
	}
}
