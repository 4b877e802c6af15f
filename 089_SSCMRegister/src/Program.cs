/*
 * Command-line registration tool that adds and removes components, systems, pages and suppress
 * commands through an SSCM interface that Main loads once from a factory. Each verb handler calls
 * a Start method on that interface and then passes the returned command id to ActionDone, or else
 * prints the error description and sets exit code 1. The interface and the args file path are held
 * in static fields that every handler shares, so -i has to come before any verb that reads the
 * args file. With no verb at all, the work is handed to an installed copy found through the
 * registry, or InstallComponent runs in this process. When no interface could be loaded, a
 * component that has a plugin configuration is registered through the plugin install helper.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Xml;
using System.Windows.Forms;
using SSCM.Interface;
using Microsoft.Win32;
using System.Globalization;


namespace SSCMRegister
{
	static class Program
	{
		/// <summary>
		/// Relative default name; -i replaces it. Main's no-verb branch compares against this exact
		/// literal to decide whether to resolve the name against the startup directory.
		/// </summary>
		static string argsfile   = "args.xml";
		/// <summary>
		/// Stays null if the factory throws or returns null for both versions; UnInstallSystem and
		/// InstallComponent test for null, and the page handlers test for ISSCM_1_1 and do nothing
		/// otherwise.
		/// </summary>
		static SSCM.Interface.ISSCM_1_0 sscmInterface = null;
		///<summary>
		///The main entry point for the application.
		///</summary>
		[STAThread]
		static internal void Main(string[] args)
		{
			try
			{
				// The 1.1 interface is tried first and stored through its 1.0 type; the later "is
				// ISSCM_1_1" tests recover the newer methods.
				sscmInterface = SSCM.Interface.Factory.Retrieve11Interface(Resource.ApplicationName);
				if (sscmInterface == null)
				{
					sscmInterface = SSCM.Interface.Factory.Retrieve10Interface(Resource.ApplicationName);
				}
			}
			// Don't do anything - failure in loading the assembly just force us to the pre RegisterSSCM solution which still works
			catch { }
			// Any exception from a verb handler ends up in the outer catch, which prints the
			// InternalError text and the stack trace and sets exit code 1.
			try
			{
				// i is the read cursor and each case consumes its own operands by advancing it;
				// cnt counts recognised verbs. Unknown words are skipped without counting.
				// Example: "-i a.xml installcomponent" reads -i (i=1), takes a.xml (i=2), then
				// runs installcomponent with cnt=1.
				int i = 0;
				int cnt = 0;
				while (i < args.Length)
				{
					string arg = args[i++];
					switch (arg)
					{
					    case "-i":
                            // -i does not count as a verb, so "-i file" on its own still reaches
                            // the no-verb branch, which uses that file.
                            if (i >= args.Length)
                            {
                                ShowHelp();
                            }
                            argsfile = args[i++];
                            break;
						case "startsuppress":
							cnt++;
							if (i>=args.Length)
							{
								ShowHelp();
							}
							// The command id is written to the file named by the next operand, so
							// a later stopsuppress call, possibly in a separate run, can read it
							// back.
							ISSCMResult1_0 result = sscmInterface.StartSuppress();
							if (result.Success)
							{
								FileStream fs = new FileStream(args[i++],FileMode.Create);
								StreamWriter sw = new StreamWriter(fs);
								sw.WriteLine(result.CommandId);
								sw.Close();
							}
							else
							{
								Console.WriteLine(result.ErrorDescription);
								Environment.ExitCode = 1;
							}
							break;
						case "stopsuppress" :
						case "stopsuppresssilent" :
							cnt++;
							if (i>=args.Length)
							{
								ShowHelp();
							}
							string filename = args[i++];
							using (FileStream fs1 = new FileStream(filename,FileMode.Open))
							{
								using (StreamReader sr1 = new StreamReader(fs1))
								{
									// The first line of the file is the command id from
									// startsuppress; the silent verb sends "silent" instead of
									// "ok".
									ISSCMResult1_0 result1 = sscmInterface.ActionDone(sr1.ReadLine(), (arg == "stopsuppresssilent") ? "silent" : "ok");
									if (!result1.Success)
									{
									    Console.WriteLine(result1.ErrorDescription);
										Environment.ExitCode = 1;
									}
								}
							}
							// The file is deleted once the using blocks close, whether ActionDone
							// reported success or not.
							File.Delete(filename);
							break;
						case "installcomponent":
							cnt++;
							InstallComponent();
							break;
                        case "removecomponent":
                            cnt++;
                            // Five operands are expected: installer path, group name, version,
                            // language and platform.
                            if (i + 4 >= args.Length)
                            {
                                ShowHelp();
                            }
                            RemoveComponent(args[i], args[i+1], args[i+2], args[i+3], args[i+4]);
                            i = i + 5;
                            break;
                        case "removegroup":
                            cnt++;
                            if (i >= args.Length)
                            {
                                ShowHelp();
                            }
                            // Blank installer path, version and language send RemoveComponent into
                            // its group-only branch.
                            RemoveComponent("", args[i], "", "");
                            i = i + 1;
                            break;
                        case "uninstallcomponent":
							cnt++;
							if ((i+1)>=args.Length)
							{
								ShowHelp();
							}
							UnInstallComponent(args[i],args[i+1]);
							i = i + 2;
							break;
                        // the syntax is either
                        // installsystem \path\to\file".htm\" "52312FE8-8B93-4d32-AB82-222632C7EE27" "Download Page"
                        // for backwards compatibility use
                        // installsystem \path\to\file".htm\" "Download Page"
						case "installsystem":
							{
								cnt++;
								if ((i+1)>=args.Length)
								{
									ShowHelp();
								}
                                // Empty when no other installed copy of the tool is found;
                                // otherwise the work below is forwarded to that copy and is not
                                // waited for.
                                string ssclesslocation = FindInstalledSSCM(); 

                                // The operand count is taken from the whole argument array, so
                                // these forms apply when installsystem is the first word. Three
                                // words is the old form (page path, name), which is forwarded with
                                // an empty id; four words carries page path, id and name, e.g.
                                // {installsystem, p.htm, id, Name} uses args[1], args[2] and
                                // args[3].
                                if (args.Length == 3)
                                {
                                    string id = string.Empty;
                                    // handle old invokations
                                    if (ssclesslocation != string.Empty)
                                    {
                                        string paramBuilder = string.Format(@"installsystem ""{0}"" ""{1}"" ""{2}""", args[i], "", args[i + 1]);
                                        System.Diagnostics.Process.Start(ssclesslocation, paramBuilder);
                                    }
                                    else
                                        InstallSystem(args[i], id, args[i + 1]);
                                }
                                else if (args.Length == 4)
                                {
                                    if (ssclesslocation != string.Empty)
                                    {
                                        string paramBuilder = string.Format(@"installsystem ""{0}"" ""{1}"" ""{2}""", args[i],  args[i + 1], args[i + 2]);
                                        System.Diagnostics.Process.Start(ssclesslocation, paramBuilder);
                                    }
                                    else
                                        InstallSystem(args[i], args[i + 1], args[i + 2]);
                                }
                                // don't stop here for empty new invokations
                                i = i + args.Length;
							}
							break;
						case "uninstallsystem":
							cnt++;
							if (i>=args.Length)
							{
								ShowHelp();
							}
							UnInstallSystem(args[i++]);
							break;
						case "installpage":
							cnt++;
							// Operands are system name, system id, page name, file name and
							// download page path.
							if ((i+4)>=args.Length)
							{
								ShowHelp();
							}
							InstallPage(args[i],args[i+1],args[i+2],args[i+3],args[i+4]);
							i = i + 5;
							break;
						case "uninstallpage":
							cnt++;
							if ((i+1)>=args.Length)
							{
								ShowHelp();
							}
							UnInstallPage(args[i],args[i+1]);
							i = i + 2;
							break;
					} 
    			}
	
				// No verb was given. An installed copy is preferred and is passed the args file
				// named with -i, or else the args.xml that sits beside this executable. This
				// process waits for it, so the exit order is kept.
				if (cnt==0)
				{
					cnt++;
					try
					{
						string SSCMLocation = string.Empty;


						using (RegistryKey basekey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
						{
							// If the key is missing, OpenSubKey gives null and the GetValue call
							// throws, which the catch below turns into a local InstallComponent.
							using (RegistryKey keyV1 = basekey.OpenSubKey(@"SOFTWARE\VideoOS\SSCM"))
							{
								SSCMLocation = (string)keyV1.GetValue("InstalledPath");
								// The stored path is joined to the file name with no separator
								// added, so it only matches when the registry value already ends
								// in one.
								SSCMLocation = SSCMLocation + "SSCMRegister.exe";
							}
						}

						string startupPath = Application.StartupPath;
						if (File.Exists(SSCMLocation))
						{
							// The default name is resolved against the startup directory, and a
							// name given with -i is made absolute, so the child process receives a
							// full path either way.
							string argsPath = (argsfile == "args.xml") ? Path.Combine(startupPath, argsfile) : Path.GetFullPath(argsfile);
							string paramBuilder = string.Format(@"-i ""{0}"" installcomponent", argsPath);
							// Example: with C:\tool\args.xml the child gets -i "C:\tool\args.xml"
							// installcomponent.
							System.Diagnostics.Process process = System.Diagnostics.Process.Start(SSCMLocation, paramBuilder);
							process.WaitForExit();
						}
						else
							InstallComponent();
					}
					catch
					{
						InstallComponent();
					}
				}
			}
			catch (System.Exception ex)
			{
				Console.WriteLine(string.Format(Resource.InternalError, ex.Message));
				Console.WriteLine(ex.StackTrace);
				Environment.ExitCode = 1;
			}
		}

		/// <summary>
		/// Reads InstalledPath from the 32-bit view of HKLM and returns the installed
		/// SSCMRegister.exe only when that file exists and is not, ignoring case, the running
		/// executable, so the tool never forwards work to itself. A missing key or any other
		/// exception yields an empty string.
		/// </summary>
		private static string FindInstalledSSCM()
		{
			try
			{
				string SSCMLocation = string.Empty;
				string SSCMV2Location = string.Empty;


				using (RegistryKey basekey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
				{
					using (RegistryKey keyV1 = basekey.OpenSubKey(@"SOFTWARE\VideoOS\SSCM"))
					{
						SSCMLocation = (string)keyV1.GetValue("InstalledPath");
						SSCMV2Location = SSCMLocation + "SSCMRegister.exe";
					}
				}

				// The null test stops a missing value from reducing the check to a bare relative
				// "SSCMRegister.exe".
				if (SSCMLocation != null && File.Exists(SSCMV2Location) &&
					SSCMV2Location.ToUpper() != System.Reflection.Assembly.GetEntryAssembly().Location.ToUpper())
					return SSCMV2Location;
			}
			catch
			{
				return string.Empty;
			}
			return string.Empty;
		}

		/// <summary>
		/// Localises the group name for the given language and removes either the whole group or
		/// one versioned element. Version is given a localised platform suffix, taken from the
		/// platform argument if one is set, or otherwise from text in the installer path. Example:
		/// path C:\x64\setup.exe, version 1.0 and no platform give "1.0 " plus the x64 string.
		/// </summary>
		private static void RemoveComponent(string installerPath, string groupName, string version, string language, string platform = "")
	    {
            string group = SSCMStringLibrary.SSCMStringLibrary.GetGroupStringSingle(groupName, language, new System.Globalization.CultureInfo(language));
            // An empty language makes CultureInfo the invariant culture, which is the case on the
            // removegroup path.
            if (String.IsNullOrWhiteSpace(installerPath) && string.IsNullOrWhiteSpace(version) && string.IsNullOrWhiteSpace(language))
            {
                ISSCMResult1_0 res = sscmInterface.StartRemoveElement("", group, "", "");
                if (res.Success)
                {
                    sscmInterface.ActionDone(res.CommandId, "ok");
                }
                else
                {
                    Console.WriteLine(res.ErrorDescription);
                    Environment.ExitCode = 1;
                }
                return;
            }
            if (string.IsNullOrWhiteSpace(platform))
            {
                // The two path tests are independent, so a path that contains both X86 and X64
                // receives both suffixes; the platform branch below picks only one.
                if (installerPath.ToUpperInvariant().Contains("X86"))
                {
                    version = version + " " + SSCMStringLibrary.SSCMStringLibrary.GetPlatformString("x86", new System.Globalization.CultureInfo(language));
                }
                if (installerPath.ToUpperInvariant().Contains("X64"))
                {
                    version = version + " " + SSCMStringLibrary.SSCMStringLibrary.GetPlatformString("x64", new System.Globalization.CultureInfo(language));
                }
            }
            else
            {
                if (platform.ToUpperInvariant().Contains("X86"))
                {
                    version = version + " " + SSCMStringLibrary.SSCMStringLibrary.GetPlatformString("x86", new System.Globalization.CultureInfo(language));
                }
                else if (platform.ToUpperInvariant().Contains("X64"))
                {
                    version = version + " " + SSCMStringLibrary.SSCMStringLibrary.GetPlatformString("x64", new System.Globalization.CultureInfo(language));
                }
            }

            // twice, this is for temporary compatibility, to install X64 websites using an installer in a X86 program folder
            ISSCMResult1_0 result = sscmInterface.StartRemoveElement(installerPath, group, version, language);
            if (result.Success)
            {
                sscmInterface.ActionDone(result.CommandId, "ok");
                return;
            }

            // The retry adds an x86 suffix to the version that already carries a suffix, e.g. "1.0
            // <x64> <x86>"; if the retry fails too, its error is the one printed.
            version = version + " " + SSCMStringLibrary.SSCMStringLibrary.GetPlatformString("x86", new System.Globalization.CultureInfo(language));
            result = sscmInterface.StartRemoveElement(installerPath, group, version, language);
            if (result.Success)
            {
                sscmInterface.ActionDone(result.CommandId, "ok");
                return;
            }


            Console.WriteLine(result.ErrorDescription);
            Environment.ExitCode = 1;
            return;
        }

        /// <summary>
        /// Does nothing when no interface was loaded, and the exit code stays unchanged.
        /// </summary>
        private static void UnInstallSystem(string Name)
		{
			if (sscmInterface != null)
			{
				ISSCMResult1_0 result = sscmInterface.StartRemoveSystem(Name);
				if (result.Success)
				{
					sscmInterface.ActionDone(result.CommandId, "ok");
				}
				else
				{
				    Console.WriteLine(result.ErrorDescription);
					Environment.ExitCode = 1;
				}
			}
		}

		private static void UnInstallPage(string SystemName, string Name)
		{
			// Page removal needs the 1.1 interface; with 1.0 or none the call silently does
			// nothing.
			if (sscmInterface is ISSCM_1_1)
			{
				ISSCMResult1_0 result = ((ISSCM_1_1)sscmInterface).StartRemovePage(SystemName, Name);
				if (result.Success)
				{
					sscmInterface.ActionDone(result.CommandId, "ok");
				}
				else
				{
                    Console.WriteLine(result.ErrorDescription);
					Environment.ExitCode = 1;
				}
			}
		}

		private static void InstallPage(string SystemName, string SystemId, string Name, string FileName, string DownloadpagePath)
		{
			if (sscmInterface is ISSCM_1_1)
			{
				// Pages maps culture names to localised page headers. en-US goes in first, then
				// each top-level folder under the startup directory whose name is listed in
				// OemResources.Languages; the en-US folder is skipped so the key is not added
				// twice.
				DirectoryInfo di = new DirectoryInfo(Application.StartupPath);
				Dictionary<string,string> Pages = new Dictionary<string, string>();
				string enCulture = "en-US";
				// always add default culture first after that add the rest the user have
				Pages.Add(enCulture, SSCMStringLibrary.SSCMStringLibrary.GetPageHeaderString(SystemId, Name, enCulture, new System.Globalization.CultureInfo(enCulture)));
				foreach (DirectoryInfo diInfo in di.GetDirectories("*", SearchOption.TopDirectoryOnly))
				{
					if (diInfo.Name != enCulture)
					{
						string culture = diInfo.Name;
						if (SSCMStringLibrary.OemResources.Languages.Contains(culture))
						{
							Pages.Add(culture, SSCMStringLibrary.SSCMStringLibrary.GetPageHeaderString(SystemId, Name, culture, new System.Globalization.CultureInfo(culture)));
						}
					}
				}
				string PageType = string.Empty;
				// Only the names "Default" and "Admin" are mapped to resource page-type names; any
				// other name is used as its own type.
				if (Name == "Default")
				{
					PageType = Resource.DefaultPageName;
				}
				else if (Name == "Admin")
				{
					PageType = Resource.AdminPageName;
				}
				else
				{
					PageType = Name;
				}
				ISSCMResult1_0 result = ((ISSCM_1_1)sscmInterface).StartAddPage(SystemName, Name, FileName, DownloadpagePath, Pages, PageType);
				if (result.Success)
				{
					sscmInterface.ActionDone(result.CommandId, "ok");
				}
				else
				{
				    Console.WriteLine(result.ErrorDescription);
					Environment.ExitCode = 1;
				}
			}
		}

		/// <summary>
		/// With the 1.1 interface the id is passed on; the 1.0 call has no id parameter, so the id
		/// is dropped.
		/// </summary>
		private static void InstallSystem(string DownloadpagePath, string Id, string Name )
		{
			ISSCMResult1_0 result;
			if (sscmInterface is ISSCM_1_1)
			{
				result = ((ISSCM_1_1)sscmInterface).StartAddSystem(Id, DownloadpagePath, Name);
			}
			else
			{
				result = sscmInterface.StartAddSystem(DownloadpagePath,Name);
			}
			if (result.Success)
			{
				sscmInterface.ActionDone(result.CommandId, "ok");
			}
			else
			{
				Console.WriteLine(result.ErrorDescription);
				Environment.ExitCode = 1;
			}
			// The Default page is requested whatever the system result was, and InstallPage does
			// nothing unless the 1.1 interface is loaded. The file name pattern is passed
			// unchanged.
			InstallPage(Name, Id, "Default", "default-{0}.htm", DownloadpagePath);
		}

		private static void UnInstallComponent(string id, string name)
		{
			// The configuration file name is the name plus ".xml", the same pattern
			// InstallComponentSSCMLessSystem builds from the product name.
			SSCMPluginInstallHelper.SSCMPluginInstallHelper.UnInstallPlugin(id, name, name + ".xml");
		}

		private static void InstallComponent()
		{
            string Downloadpage = "";
            string argGroup = "";
            string argproduct = "";
            string argLanguage = "";
            string argversion = "";
            string argReferencedfile = "";
            string argSourcefiles = "";
            string argPluginconfiguration = "";
            string argPlatform = "";
            string argDisplayName = "";
            bool ArgShowWithAllLanguage = true;

            try
            {
                // Resolving is turned off, so loading does not fetch external resources named in
                // the args file.
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(argsfile);
                try	// for backwards compatibility
                {
                    Downloadpage = doc.SelectSingleNode("args/downloadpage").InnerText;
					// An empty element becomes "Default", but a missing element throws before the
					// assignment and leaves the value empty.
					if(Downloadpage == string.Empty)
					{
						Downloadpage = "Default";
					}

                }
                catch {}
                // These six elements are required: a missing one returns null, reading InnerText
                // then throws, and the catch below reports it and ends the install with exit code
                // 1.
                argGroup = doc.SelectSingleNode("args/group").InnerText;
                argproduct = doc.SelectSingleNode("args/product").InnerText;
                argLanguage = doc.SelectSingleNode("args/language").InnerText;
                argversion = doc.SelectSingleNode("args/version").InnerText;
                argReferencedfile = doc.SelectSingleNode("args/referencedfile").InnerText;
                argSourcefiles = doc.SelectSingleNode("args/sourcefiles").InnerText;
                try	// for backwards compatibility
                {
                    argPlatform = doc.SelectSingleNode("args/platform").InnerText;
                }
                catch {}

                XmlNode displayName = doc.SelectSingleNode("args/displayname");
                if(displayName != null)
                {
                    argDisplayName = displayName.InnerText;
                }

                XmlNode config = doc.SelectSingleNode("args/pluginconfiguration");
				if (config != null)
				{
					argPluginconfiguration = config.InnerText;
				}

                XmlNode showWithAll = doc.SelectSingleNode("args/showwithalllanguages");
                if (showWithAll != null)
                {
                    // bool.Parse accepts "true" or "false" in any letter case; any other text
                    // throws into the same catch. The default when the element is absent is true.
                    ArgShowWithAllLanguage = bool.Parse(showWithAll.InnerText);
                }
            }
            catch (System.Exception ex)
            {
				Console.WriteLine("Error handling argument xml: " + ex.Message);
				Environment.ExitCode = 1;
				return;
            }
            if (sscmInterface != null)
            {
				InstallComponentSSCMSystem(Downloadpage, argGroup, argproduct, argLanguage, argversion, argReferencedfile, argSourcefiles, argPluginconfiguration, ArgShowWithAllLanguage, argPlatform, argDisplayName);
            }
            else
            {
                // Without an interface, only a component that has a plugin configuration can still
                // be registered.
                if (argPluginconfiguration == "")
                {
                    Console.WriteLine("Download Manager interface not found.");
					Environment.ExitCode = 1;
					return;
                }
                InstallComponentSSCMLessSystem(argGroup, argproduct, argLanguage, argversion, argReferencedfile, argSourcefiles, argPluginconfiguration);
            }
            
		}
        /// <summary>
        /// Only prints a message and sets exit code 1; control goes back to the calling case, which
        /// goes on reading its operands.
        /// </summary>
        private static void ShowHelp()
        {
            Console.WriteLine("Incorrect Parameters");
			Environment.ExitCode = 1;
		}

		/// <summary>
		/// Builds per-culture dictionaries keyed by culture name for every startup subfolder listed
		/// in OemResources.Languages, starts the element registration, copies the source files into
		/// the path returned by the interface, and then confirms with "ok". If the copy fails, the
		/// command is closed with "cancel". The primary group and product names are taken in en-US.
		/// </summary>
		private static void InstallComponentSSCMSystem(string argPages, string argGroup, string argproduct, string argLanguage, string argversion, string argReferencedfile, string argSourcefiles, string argPluginconfiguration, bool argShowWithAllLanguages, string argPlatform, string argDisplayName)
		{
			Dictionary<string,string> groupNames = new Dictionary<string, string>();
			Dictionary<string,string> displyNames = new Dictionary<string, string>();
			Dictionary<string,string> groupDescription = new Dictionary<string, string>();
			Dictionary<string,string> localizedLanguage = new Dictionary<string, string>();
			Dictionary<string,string> versions = new Dictionary<string, string>();
            CultureInfo info = new CultureInfo(argLanguage);
            CultureInfo enUSCulture = new CultureInfo("en-US");
            string versionPlatform = "";
            if (argPlatform != "")
            {
                versionPlatform = argversion + " " + SSCMStringLibrary.SSCMStringLibrary.GetPlatformString(argPlatform, enUSCulture);
            }
            else
            {
                versionPlatform = argversion;
            }
            string StrGroup = SSCMStringLibrary.SSCMStringLibrary.GetGroupStringSingle(argGroup, argLanguage, enUSCulture);
            string StrproductName = SSCMStringLibrary.SSCMStringLibrary.GetProductString(argGroup, argproduct, argLanguage, argDisplayName, enUSCulture);
            
			DirectoryInfo di = new DirectoryInfo(Application.StartupPath);
			
			foreach(DirectoryInfo diInfo in di.GetDirectories("*", SearchOption.TopDirectoryOnly))
			{
				string culture = diInfo.Name;
				try
				{
					// A folder name that is not a culture throws an ArgumentException and is
					// skipped, and so is a duplicate key from Add.
					CultureInfo cult = new System.Globalization.CultureInfo(culture);
                    if (SSCMStringLibrary.OemResources.Languages.Contains(culture))
                    {
                        SSCMStringLibrary.SSCMStringLibrary.GetGroupStringSingle(argGroup, culture, cult);
                        groupNames.Add(cult.Name, SSCMStringLibrary.SSCMStringLibrary.GetGroupStringSingle(argGroup, culture, cult));
                        displyNames.Add(cult.Name, SSCMStringLibrary.SSCMStringLibrary.GetProductString(argGroup, argproduct, argLanguage, argDisplayName, cult));
                        groupDescription.Add(cult.Name, SSCMStringLibrary.SSCMStringLibrary.GetGroupDescriptionString(argGroup, culture, cult));
                        localizedLanguage.Add(cult.Name, SSCMStringLibrary.SSCMStringLibrary.GetLocalizedLanguage(argGroup, argLanguage, cult));
                        if (argPlatform != "")
                        {
                            versions.Add(cult.Name, argversion + " " + SSCMStringLibrary.SSCMStringLibrary.GetPlatformString(argPlatform, cult));
                        }
                        else
                        {
                            versions.Add(cult.Name, argversion);
                        }
                    }
                }
				catch(ArgumentException){}
			}
            // Any exception in this block is swallowed, so registration goes on with whatever
            // entries were already added.
            try
            {
                // When the language is en-US, those two names are filled by the ContainsKey
                // branches below, using info, which is then en-US as well.
                if (argLanguage != "en-US")
                {
                    groupNames.Add("en-US", SSCMStringLibrary.SSCMStringLibrary.GetGroupStringSingle(argGroup, argLanguage, enUSCulture));
                    displyNames.Add("en-US", SSCMStringLibrary.SSCMStringLibrary.GetProductString(argGroup, argproduct, argLanguage, argDisplayName, enUSCulture));
                }
                groupDescription.Add("en-US", SSCMStringLibrary.SSCMStringLibrary.GetGroupDescriptionString(argGroup, "en-US", enUSCulture));

                string strProductName = SSCMStringLibrary.SSCMStringLibrary.GetProductString(argGroup, argproduct, argLanguage, argDisplayName, info);
                string strGroup = SSCMStringLibrary.SSCMStringLibrary.GetGroupStringSingle(argGroup, argLanguage, info);

                if (!groupNames.ContainsKey(argLanguage))
                {
                    groupNames.Add(argLanguage, strGroup);
                }
                if (!displyNames.ContainsKey(argLanguage))
                {
                    displyNames.Add(argLanguage, strProductName);
                }
            }
            catch
            {
            }


            ISSCMResult1_0 result;
            // The 1.1 overload also receives the download page, the version with its platform
            // suffix and the per-culture versions; the 1.0 call gets the plain version.
            if (sscmInterface is ISSCM_1_1)
            {
                result = ((ISSCM_1_1)sscmInterface).StartAddElement(argReferencedfile, "", StrproductName, argPages, StrGroup, versionPlatform,
                    argLanguage, groupNames, versions, displyNames, groupDescription, argShowWithAllLanguages);
            }
            else
			{
                result = sscmInterface.StartAddElement(argReferencedfile, "",StrproductName,StrGroup,argversion, argLanguage, groupNames, null, displyNames, argShowWithAllLanguages);
            }
			if (result.Success)
			{	
				try
				{
					string path = Path.GetDirectoryName(argsfile);
					Directory.CreateDirectory(result.Path);
					string src = Path.Combine(path, argSourcefiles);
					if(File.Exists(src))
					{
						CopyFile(src, Path.Combine(result.Path, argSourcefiles));
					}
					else
					{
						CopyDirectory(src, result.Path);
					}
				}
				catch (System.Exception ex)
				{
					// The started command is closed with "cancel" instead of "ok", so a failed
					// copy is not confirmed.
					sscmInterface.ActionDone(result.CommandId, "cancel");
					Console.WriteLine(string.Format(Resource.InternalError, ex.Message));
					Environment.ExitCode = 1;
					return ;
				}
				ISSCMResult1_0 done = sscmInterface.ActionDone(result.CommandId, "ok");
				if (!done.Success)
				{
                    Console.WriteLine(done.ErrorDescription);
					Environment.ExitCode = 1;
					return;
				}
			}
            else if(result.ErrorDescription != "")
            {
                Console.WriteLine(result.ErrorDescription);
                MessageBox.Show(result.ErrorDescription, "Error");
                Environment.ExitCode = 1;
            }
		}

		/// <summary>
		/// Recursively mirrors src under dst, creating each directory and overwriting existing
		/// files through CopyFile.
		/// </summary>
		public static void CopyDirectory(string src, string dst)
		{
			if (!Directory.Exists(dst)) Directory.CreateDirectory(dst);
			
			foreach (string file in Directory.GetFileSystemEntries(src))
			{
				if (Directory.Exists(file))
				{
					CopyDirectory(file, Path.Combine(dst, Path.GetFileName(file)));
				}
				else
				{
					CopyFile(file, Path.Combine(dst, Path.GetFileName(file)));
				}
			}
		}

		public static void CopyFile(string src, string dst)
		{
			if (System.IO.File.Exists(dst))
			{
				// Clears read-only and other attributes first, because File.Copy with overwrite
				// fails on a read-only target.
				File.SetAttributes(dst, FileAttributes.Normal);
			}
			File.Copy(src, dst, true);
		}

		private static void InstallComponentSSCMLessSystem(string argGroup, string argproduct, string argLanguage, string argversion, string argReferencedfile, string argSourcefiles, string argPluginconfiguration)
		{
			if (argPluginconfiguration != "")
			{
				// The id is the four values joined with no separator, e.g. G, P, en-US, 1.0 give
				// "GPen-US1.0".
				string Id = argGroup+argproduct+argLanguage+argversion;
				XmlDocument sscmXml = new XmlDocument();
				// Builds plugins/plugin[@id] with name, subtitle, an empty tooltip and path in
				// memory; only the plugin element is handed to the helper.
				XmlNode plugins =  sscmXml.CreateElement("plugins");
				sscmXml.AppendChild(plugins);
				XmlNode plugin = sscmXml.CreateElement("plugin");
				plugins.AppendChild(plugin);

				XmlAttribute idAttribute = sscmXml.CreateAttribute("id");
				idAttribute.Value = Id;
				plugin.Attributes.Append(idAttribute);
				
				XmlNode name = sscmXml.CreateElement("name");
				name.InnerText = argGroup + " " + argversion;
				plugin.AppendChild(name);
				
				XmlNode subtitle = sscmXml.CreateElement("subtitle");
				subtitle.InnerText = argproduct;
				plugin.AppendChild(subtitle);
				
				XmlNode toolTip = sscmXml.CreateElement("tooltip");
				plugin.AppendChild(toolTip);
				
				XmlNode path = sscmXml.CreateElement("path");
				path.InnerText = argReferencedfile;
				plugin.AppendChild(path);

				SSCMPluginInstallHelper.SSCMPluginInstallHelper.InstallPlugin(plugin, Id, argReferencedfile, argPluginconfiguration, argproduct, argproduct + @".xml");
			}
		}		
	}
}
