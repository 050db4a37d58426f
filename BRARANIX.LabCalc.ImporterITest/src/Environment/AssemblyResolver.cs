namespace BRARANIX.LabCalc.Environment
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Reflection;

    /// <summary>
    /// Represents the class
    /// responsible for Assembly resolution at runtime.
    /// </summary>
    internal sealed class AssemblyResolver
    {
        /// <summary>
        /// The DLL Assembly file extension
        /// </summary>
        private const string AssemblyFileExtension = ".dll";

        /// <summary>
        /// The relative path to search.
        /// At runtime AssemblyResolver used to search
        /// the .dll in certain paths relative to the running Assembly
        /// </summary>
        private string pathToDeploymentRoot;

        /// <summary>
        /// Initializes a new instance of the <see cref="AssemblyResolver"/> class.
        /// </summary>
        /// <param name="pathToDeploymentRoot">The path to deployment root.</param>
        public AssemblyResolver(string pathToDeploymentRoot)
        {
            // The path is kept relative and combined with the base directory on each resolve call.
            this.pathToDeploymentRoot = pathToDeploymentRoot;
        }

        /// <summary>
        /// Gets paths in which assemblies will be searched while resolving.
        /// Be accurate because significantly affects performance.
        /// Instance explicitly inserted as the first location to ensure instance
        /// created for product installation will work.
        /// </summary>
        /// <value>Locations of assemblies</value>
        public static readonly List<string> PathsToAssemblies = new List<string>
        {
            Path.Combine("Binary", "Shared", "CustomMath") + Path.DirectorySeparatorChar,
            Path.Combine("Binary", "Shared") + Path.DirectorySeparatorChar,
            "Binary" + Path.DirectorySeparatorChar
        };

        /// <summary>
        /// Gets or sets loaded assembly. It is used
        /// to perform embedded assembly loading.
        /// </summary>
        /// <value>Assembly to use for resolving embedded assembly loading.</value>
        public static Assembly LoadedAssembly { private get; set; }

        /// <summary>
        /// Sets instance name. Needs for resolving issues on tasks with the instance feature.
        /// </summary>
        /// <value>Instance name</value>
        public static string InstanceName
        {
            set
            {
                lock (PathsToAssemblies)
                {
                    // Each assignment inserts another entry at the front, so the most recently set
                    // instance folder is searched first; setting it twice adds two entries.
                    PathsToAssemblies.Insert(0, Path.Combine("Data", value) + Path.DirectorySeparatorChar);
                }
            }
        }

        /// <summary>
        /// Occurs on CLR query for the assembly.
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">AssemblyResolve event parameters</param>
        /// <returns>The resolved assembly</returns>
        [SuppressMessage(
            "StyleCop.CSharp.ReadabilityRules",
            "SA1118:ParameterMustNotSpanMultipleLines",
            Justification = "Order value should be aligned to a delegate type.")]
        public Assembly OnAssemblyResolve(object sender, ResolveEventArgs e)
        {
            // Attempt to force-load the correct assembly.
            string fullDeploymentRootFolderName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, this.pathToDeploymentRoot);

            // Here we need the next checks to prevent the search for empty assembly files.
            // Check assembly name for invalid symbols.
            AssemblyName asmName;
            try
            {
                // Requests whose name cannot be parsed return null, which lets the runtime report
                // its usual load failure.
                asmName = new AssemblyName(e.Name);
            }
            catch
            {
                return null;
            }

            Assembly resolvedAssembly = null;

            // The assembly file name to search with.
            string searchPattern = string.Empty;
            // A name that already ends in .dll is used as the file pattern unchanged, so the
            // extension is never doubled.
            if (asmName.Name.EndsWith(AssemblyFileExtension))
            {
                searchPattern = asmName.Name;
            }
            else
            {
                searchPattern = asmName.Name + AssemblyFileExtension;
            }

            // Iterate for requested file in the following path list
            // and sublist if needed.
            foreach (string path in PathsToAssemblies)
            {
                // Folders are tried in list order, and for each existing folder four passes run:
                // top folder strict, subfolders strict, top folder relaxed, subfolders relaxed.
                // The first match stops the search.
                string fullAssemblyName = Path.Combine(fullDeploymentRootFolderName, path);
                fullAssemblyName = Path.GetFullPath(fullAssemblyName);

                // If given path exist interate in search for given search pattern.
                if (Directory.Exists(fullAssemblyName))
                {
                    // Search the top folder only with strict version comparing.
                    resolvedAssembly = GetResolvedAssembly(fullAssemblyName, searchPattern, false, true, asmName);
                    if (resolvedAssembly == null)
                    {
                        // Search in subfolders too with strict version comparing.
                        resolvedAssembly = GetResolvedAssembly(fullAssemblyName, searchPattern, true, true, asmName);
                    }
                    else
                    {
                        break;
                    }

                    if (resolvedAssembly == null)
                    {
                        // Search the top folder only with less restriction in version comparing.
                        resolvedAssembly = GetResolvedAssembly(fullAssemblyName, searchPattern, false, false, asmName);
                    }
                    else
                    {
                        break;
                    }

                    if (resolvedAssembly == null)
                    {
                        // Search in subfolders too with less restriction in version comparing.
                        resolvedAssembly = GetResolvedAssembly(fullAssemblyName, searchPattern, true, false, asmName);
                    }
                    else
                    {
                        // The fourth pass's result is checked just below, so a match found in the
                        // last pass also stops the search.
                        break;
                    }

                    if (resolvedAssembly != null)
                    {
                        break;
                    }
                }
            }

            return resolvedAssembly;
        }

        /// <summary>
        /// Occurs on embedded assembly reference
        /// </summary>
        /// <param name="sender">sender instance</param>
        /// <param name="e">event parameters</param>
        /// <returns>The resolved and loaded assembly</returns>
        public Assembly OnEmbeddedAssemblyResolve(object sender, ResolveEventArgs e)
        {
            Assembly resolvedAssembly = null;

            // Attempt to retrieve requested assembly from hosting exe assembly.
            resolvedAssembly = this.GetResolvedEmbeddedAssembly(sender, e);

            // If fails try default method to load assembly.
            if (resolvedAssembly == null)
            {
                resolvedAssembly = this.OnAssemblyResolve(sender, e);
            }

            return resolvedAssembly;
        }

        /// <summary>
        /// Gets the resolved assembly.
        /// </summary>
        /// <param name="path">Path to search for the requested assembly.</param>
        /// <param name="searchPattern">The search pattern to identify a certain assembly file.</param>
        /// <param name="allDirectories">If set to <c>true</c> then all subdirectories in the given path will be searched also.</param>
        /// <param name="versionStrict">If set to <c>true</c> then the version of a found assembly
        /// with the requested name is compared with the requested version.</param>
        /// <param name="asmName">Request.</param>
        /// <returns>Assembly if successfully resolved, otherwise <c>null</c>.</returns>
        private Assembly GetResolvedAssembly(string path, string searchPattern, bool allDirectories, bool versionStrict, AssemblyName asmName)
        {
            path = Path.GetFullPath(path);
            // With AllDirectories the matches include the top folder as well, so the subfolder
            // pass repeats the top-folder files first.
            string[] assemblies = Directory.GetFiles(path, searchPattern, allDirectories ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly);
            AssemblyName curr = null;

            foreach (string file in assemblies)
            {
                Assembly assembly;
                // Replace swaps every ".dll" in the full path, not only the extension, so a folder
                // name containing ".dll" changes the symbol path too.
                string pdbFile = file.Replace(AssemblyFileExtension, ".pdb");
                if (File.Exists(pdbFile))
                {
                    // Load the assembly together with its debug symbols.
                    byte[] assemblyBuffer = File.ReadAllBytes(file);
                    byte[] symbolsBuffer = File.ReadAllBytes(pdbFile);
                    // Loading from bytes keeps the file unlocked and attaches the symbols.
                    assembly = Assembly.Load(assemblyBuffer, symbolsBuffer);
                }
                else
                {
                    // Load the assembly from its file.
                    assembly = Assembly.LoadFrom(file);
                }

                // An exact full-name match, including version, culture and public key token, is
                // accepted at once.
                if (asmName.FullName.Equals(assembly.FullName))
                {
                    return assembly;
                }

                curr = new AssemblyName(assembly.FullName);

                // In strict mode a same-named assembly is accepted only when its version is not
                // higher than the requested one, e.g. a request for 2.0 accepts 1.5 but not 2.1.
                // In relaxed mode, or when the names differ, the first loaded file is accepted.
                if ((asmName.Name.Equals(curr.Name) & versionStrict) ? asmName.Version >= curr.Version : true)
                {
                    return assembly;
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the resolved embedded assembly.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="args">Event settings</param>
        /// <returns>Assembly if successfully loaded, otherwise <c>null</c>.</returns>
        private Assembly GetResolvedEmbeddedAssembly(object sender, ResolveEventArgs args)
        {
            // Embedded lookup is off until LoadedAssembly is set, and the caller then falls back
            // to the folder search.
            if (LoadedAssembly == null)
            {
                return null;
            }

            AssemblyName asmName = new AssemblyName(args.Name);
            string assemblyName = asmName.Name;
            string asmFileName = assemblyName + AssemblyFileExtension;

            // Following steps came from http://blogs.msdn.com/b/microsoft_press/archive/2010/02/03/jeffrey-richter-excerpt-2-from-clr-via-c-third-edition.aspx
            using (Stream assemblyEmbeddedResource = LoadedAssembly.GetManifestResourceStream(asmFileName))
            {
                if (assemblyEmbeddedResource == null)
                {
                    return null;
                }

                // A single Read call is relied on to fill the whole buffer.
                Byte[] assemblyData = new Byte[assemblyEmbeddedResource.Length];
                assemblyEmbeddedResource.Read(assemblyData, 0, assemblyData.Length);
                string pdbFile = assemblyName + ".pdb";
                using (Stream symbolsEmbeddedResource = LoadedAssembly.GetManifestResourceStream(pdbFile))
                {
                    if (symbolsEmbeddedResource != null)
                    {
                        Byte[] symbolsData = new Byte[symbolsEmbeddedResource.Length];
                        symbolsEmbeddedResource.Read(symbolsData, 0, symbolsData.Length);
                        return Assembly.Load(assemblyData, symbolsData);
                    }
                }

                // When no symbols resource exists the assembly is loaded without debug symbols.
                return Assembly.Load(assemblyData);
            }
        }
    }
}
