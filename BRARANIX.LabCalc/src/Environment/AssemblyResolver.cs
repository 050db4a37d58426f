[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("BRARANIX.LabCalc.Cache")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("LabCalc.Tests")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("BRARANIX.LabCalc.Unit.Tests")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("BRARANIX.LabCalc.Integration.Tests")]

namespace BRARANIX.LabCalc.Environment
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Resolves assemblies based on registered paths. Is sensitive to whether the assembly is deployed or not.
    /// </summary>
    internal sealed class AssemblyResolver
    {
        /// <summary>
        /// A default list of all the paths where an assembly can be found in.
        /// </summary>
        public static readonly List<string> PathsToAssemblies = new List<string>
        {
            { Path.Combine("Binary", "Shared", "CustomMath") + Path.DirectorySeparatorChar },
            { Path.Combine("Binary", "Shared") + Path.DirectorySeparatorChar },
            { "Binary" + Path.DirectorySeparatorChar }
        };

        /// <summary>
        /// The assembly file extension.
        /// </summary>
        private const string AssemblyFileExtension = ".dll";

        /// <summary>
        /// The path to the deployment root.
        /// </summary>
        private string pathToDeploymentRoot;

        /// <summary>
        /// Initializes a new instance of the <see cref="AssemblyResolver"/> class.
        /// </summary>
        /// <param name="pathToDeploymentRoot">The path to the deployment root.</param>
        public AssemblyResolver(string pathToDeploymentRoot)
        {
            this.pathToDeploymentRoot = pathToDeploymentRoot;
        }

        /// <summary>
        /// Sets the assembly whose embedded resources are searched for assemblies.
        /// </summary>
        public static Assembly LoadedAssembly { private get; set; }

        /// <summary>
        /// Sets the instance name; its data folder is searched first.
        /// </summary>
        public static string InstanceName
        {
            set
            {
                // Every assignment inserts another entry at the front, so the last instance folder
                // set is searched first; earlier entries stay in the list. The lock only guards
                // this insert; OnAssemblyResolve iterates the list without it.
                lock (PathsToAssemblies)
                {
                    PathsToAssemblies.Insert(0, Path.Combine("Data", value) + Path.DirectorySeparatorChar);
                }
            }
        }

        /// <summary>
        /// Called when [assembly resolve].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ResolveEventArgs"/> instance containing the event data.</param>
        /// <returns>The assemably that was resolved</returns>
        public Assembly OnAssemblyResolve(object sender, ResolveEventArgs e)
        {
            // Deployment paths are relative to the AppDomain base directory, not the current
            // working directory.
            var deploymentRoot = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, this.pathToDeploymentRoot);

            AssemblyName assemblyName;

            try
            {
                // A name that cannot be parsed returns null so the runtime can try other resolvers
                // instead of failing inside the handler.
                assemblyName = new AssemblyName(e.Name);
            }
            catch
            {
                return null;
            }

            Assembly resolvedAssembly = null;

            string searchPattern = string.Empty;
            // Requests sometimes carry the ".dll" suffix in the simple name; it is appended only
            // when missing, so the file pattern never becomes "x.dll.dll".
            if (assemblyName.Name.EndsWith(AssemblyFileExtension))
            {
                searchPattern = assemblyName.Name;
            }
            else
            {
                searchPattern = assemblyName.Name + AssemblyFileExtension;
            }

            // Search order per folder: exact or older-or-equal version in that folder, then the
            // same in subfolders, then any version in that folder, then any in subfolders. The
            // first hit wins, and earlier folders in PathsToAssemblies take priority over later
            // ones.
            foreach (string pathToAssembly in PathsToAssemblies)
            {
                // get the assembly with version strictness in the folder
                var path = Path.Combine(deploymentRoot, pathToAssembly);
                path = Path.GetFullPath(path);
                if (Directory.Exists(path))
                {
                    resolvedAssembly = this.GetResolvedAssembly(path, searchPattern, false, true, assemblyName);

                    // get the assembly with version strictness in sub folders (recursive)
                    if (resolvedAssembly == null)
                    {
                        resolvedAssembly = this.GetResolvedAssembly(path, searchPattern, true, true, assemblyName);
                    }
                    else
                    {
                        return resolvedAssembly;
                    }

                    // get the assembly without version strictness in the folder
                    if (resolvedAssembly == null)
                    {
                        resolvedAssembly = this.GetResolvedAssembly(path, searchPattern, false, false, assemblyName);
                    }
                    else
                    {
                        return resolvedAssembly;
                    }

                    // get the assembly without version strictness in sub folders (recursive)
                    if (resolvedAssembly == null)
                    {
                        resolvedAssembly = this.GetResolvedAssembly(path, searchPattern, true, false, assemblyName);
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
        /// Called when an embedded assembly needs to be resolved.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="ResolveEventArgs" /> instance containing the event data.</param>
        /// <returns>The resolved embedded assembly</returns>
        public Assembly OnEmbeddedAssemblyResolve(object sender, ResolveEventArgs args)
        {
            Assembly resolvedAssembly = null;

            resolvedAssembly = this.GetResolvedEmbeddedAssembly(sender, args);

            if (resolvedAssembly == null)
            {
                resolvedAssembly = this.OnAssemblyResolve(sender, args);
            }

            return resolvedAssembly;
        }

        /// <summary>
        /// Gets an assembly that matches the search criteria (path version strictness, folder recursion).
        /// </summary>
        /// <param name="path">The path starting folder.</param>
        /// <param name="searchPattern">The search pattern.</param>
        /// <param name="allDirectories">if set to <c>true</c> all sub directories from the path are taken into account.</param>
        /// <param name="versionStrict">if set to <c>true</c> a match only occurs if the found assembly version is the same or older than the requested one.</param>
        /// <param name="asmName">Name of the asm.</param>
        /// <returns>The found assembly.</returns>
        private Assembly GetResolvedAssembly(string path, string searchPattern, bool allDirectories, bool versionStrict, AssemblyName asmName)
        {
            path = Path.GetFullPath(path);
            var dllFiles = Directory.GetFiles(path, searchPattern, allDirectories ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly);

            AssemblyName foundAssemblyName = null;

            foreach (var dllFile in dllFiles)
            {
                // Load the assembly to determine the version resource
                Assembly tempAssemblyAssembly;

                // When a matching .pdb sits next to the dll, both are loaded from bytes so symbols
                // are present and the file is not locked. Without one, LoadFrom loads from the
                // path in the load-from context.
                var pdbFile = dllFile.Replace(AssemblyFileExtension, ".pdb");
                if (File.Exists(pdbFile))
                {
                    var dllByte = File.ReadAllBytes(dllFile);
                    var pdbByte = File.ReadAllBytes(pdbFile);
                    // Every candidate file is loaded to read its version, even if it is then
                    // rejected. Loaded assemblies cannot be unloaded from the AppDomain, so a
                    // rejected candidate stays in memory.
                    tempAssemblyAssembly = Assembly.Load(dllByte, pdbByte);
                }
                else
                {
                    tempAssemblyAssembly = Assembly.LoadFrom(dllFile);
                }

                if (asmName.FullName.Equals(tempAssemblyAssembly.FullName))
                {
                    return tempAssemblyAssembly;
                }

                foundAssemblyName = new AssemblyName(tempAssemblyAssembly.FullName);

                // With versionStrict, a found version equal to or older than the requested one
                // counts as a match; for example, a request for 2.1 accepts 2.0 but not 2.2.
                // Without it, only the simple name has to match.
                bool result = asmName.Name.Equals(foundAssemblyName.Name) &
                    (versionStrict ? asmName.Version >= foundAssemblyName.Version : true);

                if (result)
                {
                    return tempAssemblyAssembly;
                }
            }

            return null;
        }

        /// <summary>
        /// Gets an embedded resolved assembly.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="ResolveEventArgs" /> instance containing the event data.</param>
        /// <returns>The loaded assembly.</returns>
        private Assembly GetResolvedEmbeddedAssembly(object sender, ResolveEventArgs args)
        {
            // Embedded lookup is off until LoadedAssembly is set; then the caller falls back to
            // the folder search.
            if (LoadedAssembly == null)
            {
                return null;
            }

            AssemblyName asmName = new AssemblyName(args.Name);
            var resName = asmName.Name;

            var dllResName = resName + AssemblyFileExtension;
            using (Stream stream = LoadedAssembly.GetManifestResourceStream(dllResName))
            {
                if (stream == null)
                {
                    return null;
                }

                var dllData = new byte[stream.Length];
                // A single Read fills the buffer. A shorter read would leave the tail as zeros.
                stream.Read(dllData, 0, dllData.Length);

                var pdbResName = resName + ".pdb";
                using (Stream pdbStream = LoadedAssembly.GetManifestResourceStream(pdbResName))
                {
                    if (pdbStream != null)
                    {
                        var pdbData = new byte[pdbStream.Length];
                        pdbStream.Read(pdbData, 0, pdbData.Length);
                        // The .pdb is optional; without it the assembly is loaded from the raw
                        // bytes alone.
                        return Assembly.Load(dllData, pdbData);
                    }
                }

                return Assembly.Load(dllData);
            }
        }
    }
}
