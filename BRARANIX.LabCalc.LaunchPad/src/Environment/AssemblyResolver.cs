#region Class Information
//==============================================================================================
// Class:		AssemblyResolver --> AssemblyResover.cs (10.2)
//
// Description: This is a helper class for AppDomain.CurrentDomain.AssemblyResolve Event for all
//              platforms. This does a case-insensitive lookup of assembly in sub directories.
//
//==============================================================================================
#endregion

using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace BRARANIX.LabCalc.Environment
{
    /// <summary>
    /// This is a helper class for AppDomain.CurrentDomain.AssemblyResolve Event for all platforms.
    /// This does a case-insensitive lookup of assembly in sub directories.
    /// <para>
    /// - subscribe to AppDomain.CurrentDomain.AssemblyResolve
    /// - get the assembly full name
    /// - parse out just the assembly version and name
    /// - search sub directories for any dlls that might match
    /// - if successful, return the assembly, otherwise NULL is returned and resolution from the default path must be used
    /// </para>
    /// <para>
    /// This will be hooked up to the AppDomain.CurrentDomain.AssemblyResolve event and
    /// called anytime an assembly load fails.
    /// </para>
    /// </summary>
    internal sealed class AssemblyResolver
    {
        #region Constructor
        /// <summary>
        /// Sets the Path to Deployment Root for the AssemblyResolver
        /// </summary>
        /// <param name="pathToDeploymentRoot">The Path to the Deployment Root</param>
        public AssemblyResolver(string pathToDeploymentRoot)
        {
            this.pathToDeploymentRoot = pathToDeploymentRoot;
        }

        #endregion Constructor
        #region Methods

        public System.Reflection.Assembly OnAssemblyResolve(object sender, ResolveEventArgs e)
        {
            // The configured root is taken relative to the application base directory at every
            // resolve call, not when the resolver is constructed.
            string pathToDeploymentRoot = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, this.pathToDeploymentRoot);

            // get assembly name without version information
            AssemblyName asmName;

            // A malformed requested name cannot be matched, so null lets the runtime fail the load
            // normally.
            try
            {
                asmName = new AssemblyName(e.Name);
            }
            catch
            {
                return null;
            }

            Assembly resolvedAssembly = null;
            string dllName = string.Empty;
            // Some requests already carry the .dll suffix in the simple name, so it is not
            // appended twice.
            if (asmName.Name.EndsWith(AssemblyFileExtension))
            {
                dllName = asmName.Name;
            }
            else
            {
                dllName = asmName.Name + AssemblyFileExtension;
            }

            // Folders are searched in list order and the first match wins, so an instance folder
            // inserted at the front takes priority over shared ones.
            foreach (string relativePath in PathsToAssemblies)
            {
                string path = Path.Combine(pathToDeploymentRoot, relativePath);
                path = Path.GetFullPath(path);
                if (Directory.Exists(path))
                {
                    // Four passes per folder, loosest last: top folder with version check,
                    // subfolders with version check, then top folder and subfolders with no
                    // version check.
                    resolvedAssembly = GetResolvedAssembly(path, dllName, false, true, asmName);
                    if (resolvedAssembly == null)
                    {
                        resolvedAssembly = GetResolvedAssembly(path, dllName, true, true, asmName);
                    }
                    else
                    {
                        return resolvedAssembly;
                    }

                    if (resolvedAssembly == null)
                    {
                        resolvedAssembly = GetResolvedAssembly(path, dllName, false, false, asmName);
                    }
                    else
                    {
                        return resolvedAssembly;
                    }

                    if (resolvedAssembly == null)
                    {
                        resolvedAssembly = GetResolvedAssembly(path, dllName, true, false, asmName);
                    }
                    else
                    {
                        return resolvedAssembly;
                    }

                    if (resolvedAssembly != null)
                    {
                        return resolvedAssembly;
                    }
                }
            }
            return resolvedAssembly;
        }

        /// <summary>
        /// Resources embedded in LoadedAssembly are tried before the deployment folders.
        /// </summary>
        public System.Reflection.Assembly OnEmbeddedAssemblyResolve(object sender, ResolveEventArgs e)
        {
            Assembly resolvedAssembly = null;

            // Resolve Embedded Assembly if LoadedAssembly is Set
            resolvedAssembly = GetResolvedEmbeddedAssembly(sender, e);

            // If Embedded Assembly is not found, Resolve Asssembly to Default Path
            if (resolvedAssembly == null)
            {
                resolvedAssembly = OnAssemblyResolve(sender, e);
            }

            return resolvedAssembly;
        }

        ///<summary>
        /// Get the assembly for the path specified.
        ///</summary>
        ///<param name="path">The path to search.</param>
        ///<param name="searchPattern">dll file name to search for.</param>
        ///<param name="allDirectories">Whether to search all sub directoris.</param>
        ///<param name="versionStrict">Whether to strictly compare version numbers.</param>
        ///<param name="asmName">The assembly name to search for.</param>
        ///<returns>An assembly object or null.</returns>
        private Assembly GetResolvedAssembly(string path, string searchPattern, bool allDirectories, bool versionStrict, AssemblyName asmName)
        {
            path = Path.GetFullPath(path);
            // Every file with a matching name is loaded as it is tested, so rejected candidates
            // still remain loaded in the domain.
            string[] files = Directory.GetFiles(path, searchPattern, allDirectories ? SearchOption.AllDirectories :
                   SearchOption.TopDirectoryOnly);

            AssemblyName found = null;

            foreach (string s in files)
            {
                Assembly asm;
                string pdbFile = Path.ChangeExtension(s, ".pdb");
                if (File.Exists(pdbFile))
                {
                    byte[] asmData = File.ReadAllBytes(s);
                    byte[] pdbData = File.ReadAllBytes(pdbFile);
                    asm = Assembly.Load(asmData, pdbData);
                }
                else
                {
                    // Without a pdb, LoadFrom uses the file's own load context, unlike the byte
                    // loads used when symbols exist.
                    asm = Assembly.LoadFrom(s);
                }

                // if full name is a match, return the assembly.
                if (asmName.FullName.Equals(asm.FullName))
                {
                    return asm;
                }

                found = new AssemblyName(asm.FullName);
                // Because & binds tighter than ?:, the name comparison is only the condition of
                // the ternary. When versionStrict is false the expression is always true, so any
                // candidate passes. When versionStrict is true it checks requested >= found only
                // if the names are equal; otherwise it is false.
                if (asmName.Name.Equals(found.Name) & versionStrict ? asmName.Version >= found.Version : true)
                {
                    return asm;
                }
            }
            return null;
        }

        private Assembly GetResolvedEmbeddedAssembly(object sender, ResolveEventArgs args)
        {
            if (LoadedAssembly == null)
            {
                return null;
            }

            // Resource names are the simple name plus .dll, with no namespace prefix.
            string assemblyName = new AssemblyName(args.Name).Name;

            string dllName = assemblyName + AssemblyFileExtension;

            using (Stream stream = LoadedAssembly.GetManifestResourceStream(dllName))
            {
                if (stream == null)
                {
                    return null;
                }

                byte[] assemblyData = new byte[stream.Length];
                // A single Read is relied on to fill the whole buffer.
                stream.Read(assemblyData, 0, assemblyData.Length);
                string pdbName = assemblyName + ".pdb";
                using (Stream pdbStream = LoadedAssembly.GetManifestResourceStream(pdbName))
                {
                    if (pdbStream != null)
                    {
                        byte[] pdbData = new byte[pdbStream.Length];
                        pdbStream.Read(pdbData, 0, pdbData.Length);

                        return Assembly.Load(assemblyData, pdbData);
                    }
                    else
                    {
                        return Assembly.Load(assemblyData);
                    }
                }
            }
        }
        #endregion Methods
        #region Private Class Data

        /// <summary>   The custom assembly search paths. </summary>
        public static readonly List<string> PathsToAssemblies =
            new List<string>()
            {
                // Used by CalculationManager
                Path.Combine("Binary", "Shared", "CustomMath") + Path.DirectorySeparatorChar,

                // For other anomalies. etc.
                Path.Combine("Binary", "Shared") + Path.DirectorySeparatorChar,

                // For exe's, MTP2, etc.
                "Binary" + Path.DirectorySeparatorChar
            };

		/// <summary>   (Immutable) pathname of the assembly file extension. </summary>
		private const string AssemblyFileExtension = ".dll";

        private string pathToDeploymentRoot;

        /// <summary>
        /// The loaded assembly to search for Embedded resoures.
        /// </summary>
		public static Assembly LoadedAssembly { private get; set; }

        /// <summary>
        /// Each assignment adds another Data\&lt;instance&gt;\ folder at the front, so the newest
        /// instance is searched first and earlier ones stay in the list.
        /// </summary>
        public static string InstanceName
        {
            set
            {
                // The list is shared static state, so the insert is locked.
                lock (PathsToAssemblies)
                {
                    PathsToAssemblies.Insert(0, Path.Combine("Data", value) + Path.DirectorySeparatorChar);
                }
            }
        }
        #endregion
    }

}
