/*
 * Resolves assemblies the runtime cannot find, either by searching folders under a deployment root
 * or by reading them from the resources of a chosen assembly. OnAssemblyResolve combines the
 * application base directory with the constructor's path, then walks the static PathsToAssemblies
 * list in order, calling GetResolvedAssembly with looser options at each step for each folder.
 * OnEmbeddedAssemblyResolve first tries GetResolvedEmbeddedAssembly, which works only once
 * LoadedAssembly is set, and falls back to the folder search. The search list and LoadedAssembly
 * are static, so every instance shares them, and setting InstanceName changes the folders used by
 * later searches.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace BRARANIX.LabCalc.Environment {
    internal sealed class AssemblyResolver {

        #region Fields

        private const string AssemblyFileExtension = ".dll";
        /// <summary>
        /// Relative search folders, tried in list order from the most specific to the plain Binary
        /// folder; each entry ends with a directory separator.
        /// </summary>
        public static readonly List<string> PathsToAssemblies = new List<string>() { Path.Combine("Binary", "Shared", "CustomMath") + Path.DirectorySeparatorChar, Path.Combine("Binary", "Shared") + Path.DirectorySeparatorChar, "Binary" + Path.DirectorySeparatorChar };
        /// <summary>
        /// Relative to the AppDomain base directory; it is combined with that directory again on
        /// every resolve.
        /// </summary>
        private string pathToDeploymentRoot;

        #endregion Fields

        #region Constructors

        public AssemblyResolver(string pathToDeploymentRoot) {
            this.pathToDeploymentRoot = pathToDeploymentRoot;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Only the embedded lookup reads this; while it is null, embedded resolution returns null
        /// at once.
        /// </summary>
        public static Assembly LoadedAssembly {
            private get;
            set;
        }

        /// <summary>
        /// Each assignment inserts at index 0, so the instance's Data folder is searched before all
        /// others; for a value X the entry is "Data/X/", and setting it twice leaves both entries
        /// with the latest first.
        /// </summary>
        public static string InstanceName {
            set {
                lock (PathsToAssemblies) {
                    PathsToAssemblies.Insert(0, Path.Combine("Data", value) + Path.DirectorySeparatorChar);
                }
            }
        }

        #endregion Properties

        #region Methods

        #region Internal

        public Assembly OnAssemblyResolve(object sender, ResolveEventArgs e) {
            // For a base of "C:\app\bin\" and a root of "..\..", later GetFullPath calls turn this
            // into folders under "C:\".
            string absolutePathToDeploymentRoot = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, pathToDeploymentRoot);
            AssemblyName askedAsmName = null;

            // A display name that cannot be parsed yields null, so the runtime carries on as if
            // unresolved.
            try {
                askedAsmName = new AssemblyName(e.Name);
            }
            catch {
                return null;
            }

            Assembly resolvedAssembly = null;
            string assemblyFilter;
            // Used as the file search pattern: a requested name "Foo" becomes "Foo.dll", while a
            // name already ending in ".dll" is used unchanged.
            if (askedAsmName.Name.EndsWith(AssemblyFileExtension)) {
                assemblyFilter = askedAsmName.Name;
            }
            else {
                assemblyFilter = askedAsmName.Name + AssemblyFileExtension;
            }

            // The first folder that yields an assembly wins; folders that do not exist are
            // skipped.
            foreach (string path in PathsToAssemblies) {
                string absoluteExtendedPath = Path.Combine(absolutePathToDeploymentRoot, path);
                absoluteExtendedPath = Path.GetFullPath(absoluteExtendedPath);

                // Up to four passes per folder: top level version-strict, recursive
                // version-strict, top level loose, recursive loose, returning on the first hit.
                if (Directory.Exists(absoluteExtendedPath)) {
                    // search for matches in directory only
                    resolvedAssembly = GetResolvedAssembly(absoluteExtendedPath, assemblyFilter, false, true, askedAsmName);

                    // search for matches in directory and all subdirectories
                    if (resolvedAssembly == null) {
                        resolvedAssembly = GetResolvedAssembly(absoluteExtendedPath, assemblyFilter, true, true, askedAsmName);
                    } else {
                        return resolvedAssembly;
                    }

                    // search for matches in directory only (not version strict)
                    if (resolvedAssembly == null) {
                        resolvedAssembly = GetResolvedAssembly(absoluteExtendedPath, assemblyFilter, false, false, askedAsmName);
                    } else {
                        return resolvedAssembly;
                    }

                    if (resolvedAssembly == null) {
                        resolvedAssembly = GetResolvedAssembly(absoluteExtendedPath, assemblyFilter, true, false, askedAsmName);
                    } else {
                        return resolvedAssembly;
                    }

                    if (resolvedAssembly != null) {
                        return resolvedAssembly;
                    }
                }
            }

            // Null here means no folder produced a match.
            return resolvedAssembly;
        }

        /// <summary>
        /// Resources inside LoadedAssembly take precedence over files on disk.
        /// </summary>
        public Assembly OnEmbeddedAssemblyResolve(object sender, ResolveEventArgs e) {
            Assembly asm = null;
            asm = GetResolvedEmbeddedAssembly(sender, e);
            if (asm == null) {
                asm = OnAssemblyResolve(sender, e);
            }
            return asm;
        }

        #endregion Internal

        #region Private

        /// <summary>
        /// Each matching file is loaded in turn and then checked against the requested name, so
        /// candidates that are rejected have still been loaded into the domain.
        /// </summary>
        private Assembly GetResolvedAssembly(string path, string searchPattern, bool allDirectories, bool versionStrict, AssemblyName asmName) {
            path = Path.GetFullPath(path);
            string[] assemblyBinaries = Directory.GetFiles(path, searchPattern, allDirectories ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly);
            AssemblyName testAssemblyName = null;

            foreach (string assemblyBinary in assemblyBinaries) {
                Assembly asm;
                
                // When a symbol file sits next to the binary, both are loaded from bytes so debug
                // information is available; otherwise LoadFrom loads the file by path.
                string assemblyDebugInfo = assemblyBinary.Replace(AssemblyFileExtension, ".pdb");
                if(File.Exists(assemblyDebugInfo)) {
                    byte[] assemblyData = File.ReadAllBytes(assemblyBinary);
                    byte[] assemblyDebugData = File.ReadAllBytes(assemblyDebugInfo);
                    asm = Assembly.Load(assemblyData, assemblyDebugData);
                } else {
                    asm = Assembly.LoadFrom(assemblyBinary);
                }

                // An exact full-name match (name, version, culture, public key token) is accepted
                // first.
                if (asmName.FullName.Equals(asm.FullName)) {
                    return asm;
                }

                testAssemblyName = new AssemblyName(asm.FullName);

                if ((asmName.Name.Equals(testAssemblyName.Name) & versionStrict ? asmName.Version >= testAssemblyName.Version : true)) {
                    return asm;
                }
            }
            return null;
        }

        /// <summary>
        /// Looks for a resource named after the simple assembly name plus ".dll", with optional
        /// symbols under the same name plus ".pdb".
        /// </summary>
        private Assembly GetResolvedEmbeddedAssembly(object sender, ResolveEventArgs args) {
            if (LoadedAssembly == null) {
                return null;
            }

            string resourceName = new AssemblyName(args.Name).Name;
            string assemblyResourceName = resourceName + AssemblyFileExtension;
            using (Stream resourceStream = LoadedAssembly.GetManifestResourceStream(assemblyResourceName)) {
                if (resourceStream == null) {
                    return null;
                }
                // The buffer is sized to the stream length and filled with a single Read call.
                byte[] assemblyData = new byte[resourceStream.Length];
                resourceStream.Read(assemblyData, 0, assemblyData.Length);
                
                string assemblydebugResourceName = resourceName + ".pdb";
                using (Stream debugResourceStream = LoadedAssembly.GetManifestResourceStream(assemblydebugResourceName)) {
                    if(debugResourceStream != null) {
                        byte[] assemblyDebugData = new byte[debugResourceStream.Length];
                        debugResourceStream.Read(assemblyDebugData, 0, assemblyDebugData.Length);
                        return Assembly.Load(assemblyData, assemblyDebugData);
                    }
                }
                // No symbol resource was found, so only the assembly bytes are loaded.
                return Assembly.Load(assemblyData);
            }
        }

        #endregion Private

        #endregion Methods
    }
}
