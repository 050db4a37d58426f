[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("LabCalc.Tests")]

namespace BRARANIX.LabCalc.Environment
{
    using System;
    using System.IO;
    using System.Reflection;

    using System.Collections.Generic;

    /// <summary>
    /// This class is responsible for resolving path of third party libraries
    /// </summary>
    internal sealed class AssemblyResolver
    {
        #region Fields
        private const string AssemblyFileExtension = ".dll";

        /// <summary>
        /// Holds the 'Root/' --- representing the sub-'root/' of path in which resides 'Binary/' and other deployed files
        /// </summary>
        private string pathToDeploymentRoot;

        /// <summary>
        /// Holds-on paths to assemblies.
        /// </summary>
        public static readonly List<string> PathsToAssemblies = new List<string> { Path.Combine("Binary", "Shared", "CustomMath") + Path.DirectorySeparatorChar, Path.Combine("Binary", "Shared") + Path.DirectorySeparatorChar, "Binary" + Path.DirectorySeparatorChar };
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="AssemblyResolver"/> class.
        /// </summary>
        /// <param name="pathToDeploymentRoot">
        /// This variable holds the relative 'root/' path of the application, combined with the application base directory.
        /// </param>
        public AssemblyResolver(string pathToDeploymentRoot)
        {
            this.pathToDeploymentRoot = pathToDeploymentRoot;
        }

        #region Public properties

        /// <summary>
        /// Gets or sets the loaded assembly.
        /// For resolving embedded assemblies.
        /// </summary>
        /// <value>The loaded assembly.</value>
        public static Assembly LoadedAssembly
        {
            private get;
            set;
        }

        /// <summary>
        /// Sets the name of the instance.
        /// Its data folder is searched first when resolving assemblies.
        /// </summary>
        /// <value>The name of the instance.</value>
        public static string InstanceName
        {
            set
            {
                // The list is shared by all resolver instances and may be read during resolution,
                // so inserts are serialized on the list itself.
                lock (PathsToAssemblies)
                {
                    // Each assignment inserts a new entry at the front; setting it twice leaves
                    // both folders in the list, the latest one searched first.
                    PathsToAssemblies.Insert(0, Path.Combine("Data", value) + Path.DirectorySeparatorChar);
                }
            }
        }

        #endregion

        #region Public methods
        /// <summary>
        /// Method responsible for resolving the assembly.
        /// Version strict: once version is respected, indexes in ascending order up to the first found assembly.
        /// </summary>
        /// <param name="sender">object is not used</param>
        /// <param name="e">object is not used</param>
        /// <returns>the resolved assembly, if any found, otherwise null</returns>
        public Assembly OnAssemblyResolve(object sender, ResolveEventArgs e)
        {
            // The deployment root is resolved against the application base directory on every
            // call, so a relative root keeps working whatever the current directory is.
            string absolutePathToDeploymentRoot = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, pathToDeploymentRoot);

            AssemblyName asmName;
            try
            {
                // A malformed requested name cannot be matched against any file, so null is
                // returned and the runtime continues with its other resolvers.
                asmName = new AssemblyName(e.Name);
            }
            catch
            {
                return null;
            }

            Assembly result = null;

            string searchPattern = string.Empty;

            // A request that already ends in ".dll" is used as the file pattern as is, so the
            // extension is never doubled.
            if (asmName.Name.EndsWith(AssemblyFileExtension))
            {
                searchPattern = asmName.Name;
            }
            else
            {
                searchPattern = asmName.Name + AssemblyFileExtension;
            }

            // Folders are tried in list order and the first folder yielding a match wins, so an
            // instance data folder inserted at the front overrides the shared ones.
            foreach (string iterdir in PathsToAssemblies)
            {
                string browseSubdirectory = Path.Combine(absolutePathToDeploymentRoot, iterdir);

                browseSubdirectory = Path.GetFullPath(browseSubdirectory);

                if (Directory.Exists(browseSubdirectory))
                {
                    // Four passes per folder, from strictest to loosest: top folder with version
                    // check, subfolders with version check, top folder without it, subfolders
                    // without it.
                    result = GetResolvedAssembly(browseSubdirectory, searchPattern, false, true, asmName);

                    if (result == null)
                    {
                        result = GetResolvedAssembly(browseSubdirectory, searchPattern, true, true, asmName);
                    }
                    else
                    {
                        return result;
                    }

                    if (result == null)
                    {
                        result = GetResolvedAssembly(browseSubdirectory, searchPattern, false, false, asmName);
                    }
                    else
                    {
                        return result;
                    }

                    if (result == null)
                    {
                        result = GetResolvedAssembly(browseSubdirectory, searchPattern, true, false, asmName);
                    }
                    else
                    {
                        return result;
                    }

                    if (result != null)
                    {
                        return result;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Called when [embedded assembly resolve].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ResolveEventArgs"/> instance containing the event data.</param>
        /// <returns>if resolved, return the assembly, otherwise null</returns>
        public Assembly OnEmbeddedAssemblyResolve(object sender, ResolveEventArgs e)
        {
            Assembly result = null;

            result = GetResolvedEmbeddedAssembly(sender, e);

            // if not embedded: go for the disk
            if (result == null)
            {
                result = OnAssemblyResolve(sender, e);
            }

            return result;
        }

        #endregion

        #region Private methods
        /// <summary>
        /// Gets the resolved assembly.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="searchPattern">The search pattern.</param>
        /// <param name="allDirectories">if set to <c>true</c> [all directories].</param>
        /// <param name="asmName">The ASM name.</param>
        /// <returns>Resolved assembly.</returns>
        private Assembly GetResolvedAssembly(string path, string searchPattern, bool allDirectories, bool versionStrict, AssemblyName asmName)
        {
            path = Path.GetFullPath(path);
            string[] assemblies = Directory.GetFiles(path, searchPattern, allDirectories == true ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly);
            AssemblyName assemblyName = null;
            foreach (string eachAssembly in assemblies)
            {
                Assembly assembly = null;
                // The replacement hits every ".dll" in the full path, not only the extension, so a
                // folder name containing ".dll" would change the symbols path too.
                string filePdb = eachAssembly.Replace(AssemblyFileExtension, ".pdb");
                if (File.Exists(filePdb))
                {
                    // Loading from bytes together with the symbols keeps line information in stack
                    // traces and does not lock the file on disk.
                    byte[] dllByteArray = File.ReadAllBytes(eachAssembly);
                    byte[] pdbByteArray = File.ReadAllBytes(filePdb);
                    assembly = Assembly.Load(dllByteArray, pdbByteArray);
                }
                else
                {
                    assembly = Assembly.LoadFrom(eachAssembly);
                }

                // An exact full-name match, version, culture and public key included, is accepted
                // at once.
                if (asmName.FullName.Equals(assembly.FullName))
                {
                    return assembly;
                }

                assemblyName = new AssemblyName(assembly.FullName);
                // With versionStrict, a file with the same simple name is accepted only if its
                // version is not higher than the requested one, e.g. request 2.1 accepts 2.0 but
                // not 3.0. Without versionStrict any file matched by the pattern is accepted.
                if ((((asmName.Name.Equals(assemblyName.Name)) & (versionStrict)) ? asmName.Version >= assemblyName.Version : true))
                {
                    return assembly;
                }
            }

            // Every candidate examined was already loaded into the domain, even when it is
            // rejected here.
            return null;
        }

        /// <summary>
        /// Gets the resolved embedded assembly.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="ResolveEventArgs"/> instance containing the event data.</param>
        /// <returns>if resolved, return the assembly, otherwise null</returns>
        private Assembly GetResolvedEmbeddedAssembly(object sender, ResolveEventArgs args)
        {
            // Embedded lookup needs the assembly holding the resources; until it is set this step
            // is skipped and disk resolution takes over.
            if (LoadedAssembly == null)
            {
                return null;
            }

            string name = new AssemblyName(args.Name).Name;

            // The manifest resource is expected to be named exactly as the simple assembly name
            // plus ".dll".
            string resource = name + AssemblyFileExtension;
            using (Stream stream = LoadedAssembly.GetManifestResourceStream(resource))
            {
                if (stream == null)
                {
                    return null;
                }

                byte[] data = new byte[stream.Length];
                // A single Read is relied on to fill the whole buffer sized from the stream
                // length.
                stream.Read(data, 0, data.Length);

                // Embedded symbols are optional; without them the assembly is loaded from its
                // bytes alone.
                string pdbFileName = name + ".pdb";
                using (Stream pdbFileStream = LoadedAssembly.GetManifestResourceStream(pdbFileName))
                {
                    if (pdbFileStream != null)
                    {
                        byte[] pdbData = new byte[pdbFileStream.Length];
                        pdbFileStream.Read(pdbData, 0, pdbData.Length);
                        return Assembly.Load(data, pdbData);
                    }
                }

                return Assembly.Load(data);
            }
        }
        #endregion
    }
}
