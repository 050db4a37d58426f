/*
 * Resolves assemblies the runtime cannot find, either from resources embedded in a previously
 * loaded assembly or from a list of directories under a deployment root. OnEmbeddedAssemblyResolve
 * tries the embedded resource first and falls back to OnAssemblyResolve, which walks
 * PathsToAssemblies in order and has GetResolvedAssembly scan each directory. The search list and
 * LoadedAssembly are static and shared by every instance, so InstanceName and LoadedAssembly must
 * be set before a resolve for the instance folder or the embedded lookup to take part.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace BRARANIX.LabCalc.Environment
{
    /// <summary>
    /// Hook to AppDomain's Resolve event
    /// </summary>
    internal sealed class AssemblyResolver
    {
        /// <summary>
        /// Path to assemblies
        /// </summary>
        public static readonly List<string> PathsToAssemblies = new List<string>
        {
            Path.Combine("Binary", "Shared", "CustomMath") + Path.DirectorySeparatorChar,
            Path.Combine("Binary", "Shared") + Path.DirectorySeparatorChar,
            "Binary" + Path.DirectorySeparatorChar,
        };

        /// <summary>
        /// The extension of assembly files.
        /// </summary>
        private const string AssemblyFileExtension = ".dll";

        /// <summary>
        /// Path to deployment root
        /// </summary>
        private readonly string pathToDeploymentRoot;

        /// <summary>
        /// The root is not resolved here; each lookup combines it with the application base
        /// directory, so a relative root such as three parent steps points above that directory.
        /// </summary>
        public AssemblyResolver(string pathToDeploymentRoot)
        {
            this.pathToDeploymentRoot = pathToDeploymentRoot;
        }

        /// <summary>
        /// Assembly that has been dynamically loaded.
        /// </summary>
        public static Assembly LoadedAssembly { private get; set; }

        /// <summary>
        /// Instance name
        /// </summary>
        public static string InstanceName
        {
            set
            {
                lock (PathsToAssemblies)
                {
                    // Inserting at index 0 makes the instance folder win over the shared folders,
                    // e.g. value "Lab1" puts "Data/Lab1/" ahead of "Binary/Shared/CustomMath/".
                    PathsToAssemblies.Insert(0, Path.Combine("Data", value) + Path.DirectorySeparatorChar);
                }
            }
        }

        //-----------------Disk load resolve events handlers
        public Assembly OnAssemblyResolve(System.Object sender, ResolveEventArgs e)
        {
            string dllDir;
            string path;
            Assembly resolvedAssembly = null;

            // Path to deployment
            path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, pathToDeploymentRoot);

            string searchPattern;

            AssemblyName asmName;
            // A malformed requested name yields null, so this handler declines instead of throwing
            // inside the runtime's resolve event.
            try
            {
                asmName = new AssemblyName(e.Name);
            }
            catch
            {
                return null;
            }

            // Both "Foo" and "Foo.dll" become the pattern "Foo.dll", which also matches only that
            // exact file name.
            if (asmName.Name.EndsWith(AssemblyFileExtension))
            {
                searchPattern = asmName.Name;
            }
            else
            {
                searchPattern = asmName.Name + AssemblyFileExtension;
            }

            // Directories are tried in list order, and within each one four passes run: top folder
            // strict, subfolders strict, top folder loose, subfolders loose; the first hit wins
            // and missing directories are skipped.
            foreach (string pathToAssemblies in PathsToAssemblies)
            {
                dllDir = Path.Combine(path, pathToAssemblies);

                dllDir = Path.GetFullPath(dllDir);

                if (Directory.Exists(dllDir))
                {
                    resolvedAssembly = GetResolvedAssembly(dllDir, searchPattern, allDirectories: false, versionStrict: true, asmName: asmName);

                    if (resolvedAssembly != null)
                    {
                        return resolvedAssembly;
                    }

                    resolvedAssembly = GetResolvedAssembly(dllDir, searchPattern, allDirectories: true, versionStrict: true, asmName: asmName);

                    if (resolvedAssembly != null)
                    {
                        return resolvedAssembly;
                    }

                    resolvedAssembly = GetResolvedAssembly(dllDir, searchPattern, allDirectories: false, versionStrict: false, asmName: asmName);

                    if (resolvedAssembly != null)
                    {
                        return resolvedAssembly;
                    }

                    resolvedAssembly = GetResolvedAssembly(dllDir, searchPattern, allDirectories: true, versionStrict: false, asmName: asmName);

                    if (resolvedAssembly != null)
                    {
                        return resolvedAssembly;
                    }
                }
            }

            // Reached only when no directory produced a match, so this is null.
            return resolvedAssembly;
        }

        //-----------------Embedded resource resolve events handlers
        public Assembly OnEmbeddedAssemblyResolve(System.Object sender, ResolveEventArgs e)
        {
            Assembly resolvedAssembly = null;

            // Embedded resources take priority; disk lookup runs only when no resource matches or
            // LoadedAssembly is unset.
            resolvedAssembly = GetResolvedEmbeddedAssembly(sender, e);

            if (resolvedAssembly == null)
            {
                resolvedAssembly = OnAssemblyResolve(sender, e);
            }

            return resolvedAssembly;
        }

        // -----------
        private Assembly GetResolvedAssembly(string path, 
            string searchPattern, 
            bool allDirectories, 
            bool versionStrict,
            AssemblyName asmName)
        {
            path = Path.GetFullPath(path);

            string[] assemblyPaths = Directory.GetFiles(path, searchPattern, allDirectories ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly);

            AssemblyName assemblyName = null;
            Assembly assembly;

            foreach (string dll in assemblyPaths)
            {
                assembly = null;

                // When a symbol file sits next to the library, both are read as bytes and loaded
                // together; otherwise the library is loaded from its path.
                var pdbPath = dll.Replace(AssemblyFileExtension, ".pdb");
                if (File.Exists(pdbPath))
                {
                    var dllBytes = File.ReadAllBytes(dll);
                    var pdbBytes = File.ReadAllBytes(pdbPath);
                    assembly = Assembly.Load(dllBytes, pdbBytes);
                }
                else
                {
                    assembly = Assembly.LoadFrom(dll);
                }

                // An exact full-name match, including version, culture and public key token, is
                // returned at once.
                if (asmName.FullName.Equals(assembly.FullName))
                {
                    return assembly;
                }

                assemblyName = new AssemblyName(assembly.FullName);

                // Remember that version number must be greater or minor or be revision number must be greater or equal
                if ((asmName.Name.Equals(assemblyName.Name) & versionStrict) ? (asmName.Version >= assemblyName.Version) : true)
                {
                    // With versionStrict, a file whose simple name matches is accepted only if its
                    // version does not exceed the requested one, e.g. request 2.1 accepts 2.0 but
                    // not 3.0; in every other case the first file loaded is returned.
                    return assembly;
                }
            }

            return null;
        }

        private Assembly GetResolvedEmbeddedAssembly(System.Object sender, ResolveEventArgs args)
        {
            // Embedded lookup needs the host assembly to be assigned first; until then every
            // request falls through.
            if (LoadedAssembly == null)
            {
                return null;
            }

            var assemblyName = new AssemblyName(args.Name).Name;
            var assemblyFileName = assemblyName + AssemblyFileExtension;

            using (var stream = LoadedAssembly.GetManifestResourceStream(assemblyFileName))
            {
                if (stream == null)
                {
                    return null;
                }

                var assemblyRawBytes = new byte[stream.Length];
                stream.Read(assemblyRawBytes, 0, assemblyRawBytes.Length);

                var pdbFileName = assemblyName + ".pdb";

                // A matching "Foo.pdb" resource is loaded alongside the library so symbols are
                // available; without it the raw library bytes alone are loaded.
                using (var pdbStream = LoadedAssembly.GetManifestResourceStream(pdbFileName))
                {
                    if (pdbStream != null)
                    {
                        var pdbRawBytes = new byte[pdbStream.Length];
                        pdbStream.Read(pdbRawBytes, 0, pdbRawBytes.Length);
                        return Assembly.Load(assemblyRawBytes, pdbRawBytes);
                    }
                }

                return Assembly.Load(assemblyRawBytes);
            }

        }
    }
}
