/*
 * Finds assemblies the runtime fails to load on its own, for use as AppDomain resolve handlers.
 * OnAssemblyResolve searches a deployment folder below the application base directory. It tries
 * each relative folder of the shared PathsToAssemblies list in order, with several search passes
 * per folder. OnEmbeddedAssemblyResolve first looks for the assembly as a manifest resource of
 * LoadedAssembly and falls back to the folder search. The folder list and LoadedAssembly are
 * static, so every resolver instance shares them.
 */
#pragma warning disable 1591
namespace BRARANIX.LabCalc.Environment
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;

    internal sealed class AssemblyResolver
    {
        /// <summary>
        /// Appended to simple names to form both the file search pattern and the embedded resource
        /// name, e.g. Foo becomes Foo.dll.
        /// </summary>
        private const string AssemblyFileExtension = ".dll";
        private string pathToDeploymentRoot;

        public AssemblyResolver(string pathToDeploymentRoot)
        {
            this.pathToDeploymentRoot = pathToDeploymentRoot;
        }

        /// <summary>
        /// Folders are searched in list order, relative to the deployment root: the CustomMath
        /// folder first, then Shared, then Binary itself. The trailing separator marks each entry
        /// as a folder.
        /// </summary>
        public static readonly List<string> PathsToAssemblies = new List<string> { Path.Combine("Binary", "Shared", "CustomMath") + Path.DirectorySeparatorChar, Path.Combine("Binary", "Shared") + Path.DirectorySeparatorChar, "Binary" + Path.DirectorySeparatorChar };

        public static Assembly LoadedAssembly { private get; set; }

        /// <summary>
        /// Write-only. Each assignment inserts Data/&lt;value&gt;/ at the front of the list, so the
        /// instance folder is searched before every Binary folder. Setting it twice leaves both
        /// entries, the latest first.
        /// </summary>
        public static string InstanceName
        {
            set
            {
                lock (PathsToAssemblies)
                {
                    var path = Path.Combine("Data", value) + Path.DirectorySeparatorChar;
                    PathsToAssemblies.Insert(0, path);
                }
            }
        }

        public Assembly OnAssemblyResolve(object sender, ResolveEventArgs e)
        {
            string managementDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, this.pathToDeploymentRoot);
            AssemblyName asmName;
            try
            {
                // A malformed requested name cannot be searched for, so null is returned and the
                // runtime reports the load failure itself.
                asmName = new AssemblyName(e.Name);
            }
            catch
            {
                return null;
            }

            Assembly resolved = null;
            string assemblyName = string.Empty;
            // The search pattern always ends in .dll: Foo gives Foo.dll, and a name already ending
            // in .dll is used as it is.
            if (asmName.Name.EndsWith(AssemblyFileExtension))
            {
                assemblyName = asmName.Name;
            }
            else
            {
                assemblyName = asmName.Name + AssemblyFileExtension;
            }

            foreach (var path in PathsToAssemblies)
            {
                var fullPath = Path.Combine(managementDir, path);
                fullPath = Path.GetFullPath(fullPath);

                // Directory.GetFiles throws on a missing folder, so absent entries of the list are
                // skipped.
                if (!Directory.Exists(fullPath))
                {
                    continue;
                }

                // Each folder gets four passes, stopping at the first hit: the top folder with
                // versionStrict set, all subfolders with it set, then the same two with it
                // cleared. The next list folder is tried only when all four return null.
                resolved = this.GetResolvedAssembly(fullPath, assemblyName, false, true, asmName);
                if (resolved == null)
                {
                    resolved = this.GetResolvedAssembly(fullPath, assemblyName, true, true, asmName);
                }
                else
                {
                    return resolved;
                }

                if (resolved == null)
                {
                    resolved = this.GetResolvedAssembly(fullPath, assemblyName, false, false, asmName);
                }
                else
                {
                    return resolved;
                }

                if (resolved == null)
                {
                    resolved = this.GetResolvedAssembly(fullPath, assemblyName, true, false, asmName);
                }
                else
                {
                    return resolved;
                }

                if (resolved != null)
                {
                    return resolved;
                }
            }

            return resolved;
        }

        public Assembly OnEmbeddedAssemblyResolve(object sender, ResolveEventArgs e)
        {
            Assembly resolved = null;

            resolved = this.GetResolvedEmbeddedAssembly(sender, e);

            if (resolved == null)
            {
                resolved = this.OnAssemblyResolve(sender, e);
            }

            return resolved;
        }

        private Assembly GetResolvedAssembly(string path, string searchPattern, bool allDirectories, bool versionStrict, AssemblyName asmName)
        {
            path = Path.GetFullPath(path);
            // Every file matching the pattern is loaded before its name is compared. With a .pdb
            // beside it, the DLL and its symbols are loaded from bytes; otherwise the DLL is
            // loaded by path via LoadFrom.
            string[] DLLs = Directory.GetFiles(path, searchPattern, allDirectories ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly);

            foreach (var file in DLLs)
            {
                Assembly assembly;
                AssemblyName fileAsmName = null;

                var pdbFilePath = Path.ChangeExtension(file, ".pdb");

                if (File.Exists(pdbFilePath))
                {
                    byte[] dllBytes = File.ReadAllBytes(file);
                    byte[] pdbBytes = File.ReadAllBytes(pdbFilePath);
                    assembly = Assembly.Load(dllBytes, pdbBytes);
                }
                else
                {
                    assembly = Assembly.LoadFrom(file);
                }

                if (asmName.FullName.Equals(assembly.FullName))
                {
                    return assembly;
                }

                fileAsmName = new AssemblyName(assembly.FullName);

                if (asmName.Name.Equals(fileAsmName.Name) && versionStrict ? asmName.Version >= fileAsmName.Version : true)
                {
                    return assembly;
                }
            }

            return null;
        }

        private Assembly GetResolvedEmbeddedAssembly(object sender, ResolveEventArgs args)
        {
            // Without LoadedAssembly set, the embedded lookup is skipped and
            // OnEmbeddedAssemblyResolve goes straight to the folder search.
            if (LoadedAssembly == null)
            {
                return null;
            }

            var assemblyName = new AssemblyName(args.Name).Name;

            // Resources are looked up by simple name plus .dll and symbols by simple name plus
            // .pdb, e.g. Foo.dll and Foo.pdb. A missing symbol resource still yields the assembly,
            // loaded from its bytes alone.
            var resourceName = assemblyName + AssemblyFileExtension;

            using (Stream stream = LoadedAssembly.GetManifestResourceStream(resourceName))
            {
                if (stream == null)
                {
                    return null;
                }

                byte[] assemblyData = new byte[stream.Length];

                stream.Read(assemblyData, 0, assemblyData.Length);

                var pdbFile = assemblyName + ".pdb";

                using (Stream pdbstream = LoadedAssembly.GetManifestResourceStream(pdbFile))
                {
                    if (pdbstream != null)
                    {
                        byte[] debugFileBytes = new byte[pdbstream.Length];

                        pdbstream.Read(debugFileBytes, 0, debugFileBytes.Length);

                        return Assembly.Load(assemblyData, debugFileBytes);
                    }
                }

                return Assembly.Load(assemblyData);
            }
        }
    }
}
