/*
 * Resolves assemblies the runtime cannot find on its own by probing folders under a deployment
 * root, and can first try to read them from the manifest resources of a host assembly. Each
 * instance holds its own root, taken relative to the application base directory, while the probe
 * folder list and the host assembly are static and shared by all instances. OnAssemblyResolve
 * walks the folder list in order and, for each folder that exists, calls GetResolvedAssembly up to
 * four times, widening first the search depth and then the version rule. OnEmbeddedAssemblyResolve
 * tries GetResolvedEmbeddedAssembly first and falls back to the folder search when that yields
 * nothing.
 */
namespace BRARANIX.LabCalc.Environment
{
    using System;
    using System.IO;
    using System.Reflection;
    using System.Collections.Generic;

    internal sealed class AssemblyResolver
    {
        private const string AssemblyFileExtension = ".dll";
        /// <summary>
        /// Root relative to the application base directory; it is combined with the base directory
        /// on every resolve call.
        /// </summary>
        private string pathToDeploymentRoot;

        public AssemblyResolver(string pathToDeploymentRoot)
        {
            this.pathToDeploymentRoot = pathToDeploymentRoot;
        }

        /// <summary>
        /// Probe folders relative to the deployment root, tried front to back, so the deepest
        /// shared folder comes before its parent and the bare Binary folder comes last; each entry
        /// ends with a directory separator.
        /// </summary>
        public static readonly List<string> PathsToAssemblies =
            new List<string>() { Path.Combine("Binary", "Shared", "CustomMath") + Path.DirectorySeparatorChar, Path.Combine("Binary", "Shared") + Path.DirectorySeparatorChar, "Binary" + Path.DirectorySeparatorChar };

        /// <summary>
        /// Host whose manifest resources GetResolvedEmbeddedAssembly reads; while it is null that
        /// lookup returns null and OnEmbeddedAssemblyResolve goes straight to the folder search.
        /// Only this class can read the value.
        /// </summary>
        public static Assembly LoadedAssembly { private get; set; }

        /// <summary>
        /// Each assignment inserts Data/&lt;value&gt;/ at the front of the shared folder list, so
        /// instance folders are probed before the Binary ones; assigning twice leaves two such
        /// entries, the latest first.
        /// </summary>
        public static String InstanceName
        {
            set
            {
                lock (PathsToAssemblies)
                {
                    PathsToAssemblies.Insert(0, Path.Combine("Data", value) + Path.DirectorySeparatorChar);
                }
            }
        }
       
        /// <summary>
        /// Handler for AppDomain.AssemblyResolve. The root path is taken relative to the
        /// application base directory; for the executor's ".." twice that is two levels up.
        /// </summary>
        public Assembly OnAssemblyResolve(object sender, ResolveEventArgs e)
            {
                // Recomputed on each call, so the search root always follows the current base
                // directory.
                string absolutePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, this.pathToDeploymentRoot);

                AssemblyName asmName;
                // A requested name that AssemblyName cannot parse yields null, and the runtime
                // then reports the load failure itself.
                try
                {
                    asmName = new AssemblyName(e.Name);
                }
                catch
                {
                    return null;
                }

                Assembly assembly = null;
                string fileName = string.Empty;
                // Builds the file pattern: a request for Foo gives Foo.dll, while a name that
                // already ends in .dll is used unchanged.
                if (asmName.Name.EndsWith(AssemblyFileExtension))
                {
                    fileName = asmName.Name;
                }
                else
                {
                    fileName = asmName.Name + AssemblyFileExtension;
                }

                // Folders are tried in list order, folders missing on disk are skipped, and the
                // first folder that yields any assembly wins.
                foreach (string path in PathsToAssemblies)
                {
                    string pathToSearch = Path.Combine(absolutePath, path);
                    pathToSearch = Path.GetFullPath(pathToSearch);

                    if (Directory.Exists(pathToSearch))
                    {
                        // Four passes per folder, stopping at the first hit: top level with the
                        // version check, all subfolders with it, then the same two without it.
                        assembly = GetResolvedAssembly(pathToSearch, fileName, allDirectories: false, versionStrict: true, asmName: asmName);
                        if (assembly == null)
                        {
                            assembly = GetResolvedAssembly(pathToSearch, fileName, allDirectories: true, versionStrict: true, asmName: asmName);
                        }
                        else
                        {
                            return assembly;
                        }

                        if (assembly == null)
                        {
                            assembly = GetResolvedAssembly(pathToSearch, fileName, allDirectories: false, versionStrict: false, asmName: asmName);
                        }
                        else
                        {
                            return assembly;
                        }

                        if (assembly == null)
                        {
                            assembly = GetResolvedAssembly(pathToSearch, fileName, allDirectories: true, versionStrict: false, asmName: asmName);
                        }
                        else
                        {
                            return assembly;
                        }

                        if (assembly != null)
                        {
                            return assembly;
                        }
                    }
                }

                // Null here means no folder produced a match.
                return assembly;
            }

        public Assembly OnEmbeddedAssemblyResolve(object sender, ResolveEventArgs e)
        {
            Assembly assembly = null;

            assembly = this.GetResolvedEmbeddedAssembly(sender, e);

            if (assembly == null)
            {
                assembly = this.OnAssemblyResolve(sender, e);
            }
            return assembly;
        }

        private Assembly GetResolvedAssembly(string path, string searchPattern, bool allDirectories, bool versionStrict, AssemblyName asmName)
        {
            path = Path.GetFullPath(path);
            // Matches the pattern in this folder only, or in all its subfolders when
            // allDirectories is set.
            var files = System.IO.Directory.GetFiles(path, searchPattern, allDirectories ? System.IO.SearchOption.AllDirectories : System.IO.SearchOption.TopDirectoryOnly);
            AssemblyName receivedASMName = null;

            foreach (var filePath in files)
            {
                Assembly retVal;
                // When a .pdb sits beside the .dll, both are read into memory and loaded from
                // bytes so symbols come along; otherwise the file is loaded by path.
                string pdbFileName = filePath.Replace(AssemblyFileExtension, ".pdb");
                if (File.Exists(pdbFileName))
                {
                    byte[] assemblyBytes = File.ReadAllBytes(filePath);
                    byte[] symbolsBytes = File.ReadAllBytes(pdbFileName);

                    retVal = Assembly.Load(assemblyBytes, symbolsBytes);
                }
                else
                {
                    retVal = Assembly.LoadFrom(filePath);
                }

                // Each candidate is loaded before its identity is compared, and an exact full-name
                // match returns at once.
                if (asmName.FullName.Equals(retVal.FullName))
                {
                    return retVal;
                }

                receivedASMName = new AssemblyName(retVal.FullName);
                if (asmName.Name.Equals(receivedASMName.Name) & versionStrict ? (asmName.Version >= receivedASMName.Version) : true)
                {
                    return retVal;
                }
            }
            // Reached when no file matches the pattern or no loaded candidate is accepted.
            return null;
        }

        private Assembly GetResolvedEmbeddedAssembly(object sender, ResolveEventArgs args)
        {
            if (LoadedAssembly == null)
            {
                return null; 
            }

            // Only the simple name is used, so a resource named Foo.dll answers a request for Foo
            // at any version.
            AssemblyName assemblyName = new AssemblyName(args.Name);
            string name = assemblyName.Name;

            string fileName = name + AssemblyFileExtension;
            using (Stream manifestResourceStream = LoadedAssembly.GetManifestResourceStream(fileName))
            {
                if (manifestResourceStream == null)
                {
                    return null;
                }

                // The resource is read into a buffer sized to the stream length; a Foo.pdb
                // resource, when present, is loaded with it as symbols.
                byte[] rawAssembly = new byte[manifestResourceStream.Length];
                manifestResourceStream.Read(rawAssembly, 0, rawAssembly.Length);
                string pdbfile = name + ".pdb";
                using (Stream manifestResourceStreamPdb = LoadedAssembly.GetManifestResourceStream(pdbfile))
                {
                    if (manifestResourceStreamPdb != null)
                    {
                        byte[] rawSymbolStore = new byte[manifestResourceStreamPdb.Length];
                        manifestResourceStreamPdb.Read(rawSymbolStore, 0, rawSymbolStore.Length);
                        return Assembly.Load(rawAssembly, rawSymbolStore);
                    }
                }
                return Assembly.Load(rawAssembly);
            }
        }
    }
}
