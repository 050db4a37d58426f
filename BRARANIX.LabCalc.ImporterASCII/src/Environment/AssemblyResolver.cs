using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;

namespace BRARANIX.LabCalc.Environment
{
    /// <summary>
    /// Registration of required assembly loading paths previously loaded or not through application</summary>
    internal sealed class AssemblyResolver
    {
        /// <summary>
        /// Searched in this order; InstanceName puts an instance folder before all of them.
        /// </summary>
        public readonly static List<string> PathsToAssemblies = new List<string>()
            {
                Path.Combine("Binary", "Shared", "CustomMath") + Path.DirectorySeparatorChar,
                Path.Combine("Binary", "Shared") + Path.DirectorySeparatorChar,
                "Binary" + Path.DirectorySeparatorChar
            };

        private const string AssemblyFileExtension = ".dll";
        private string pathToDeploymentRoot;
        public AssemblyResolver(string pathToDeploymentRoot)
        {
            this.pathToDeploymentRoot = pathToDeploymentRoot;
        }

        /// <summary>
        /// Contains the last loaded assembly
        /// </summary>
        public static System.Reflection.Assembly LoadedAssembly { private get; set; }

        /// <summary>
        /// Sets active instance
        /// </summary>
        public static string InstanceName
        {
            set
            {
                // Each set inserts a new entry at the front; setting it twice leaves both folders
                // in the list.
                lock (PathsToAssemblies)
                {
                    PathsToAssemblies.Insert(0, Path.Combine("Data", value) + Path.DirectorySeparatorChar);
                }
            }
        }

        /// <summary>
        /// Resolves reference to unreferenced assembly
        /// </summary>
        public System.Reflection.Assembly OnAssemblyResolve(object sender, ResolveEventArgs e)
        {
            // The root is relative to the application base folder, not to the current directory.
            string absolutePathToDeploymentRoot = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, pathToDeploymentRoot);

            AssemblyName asmName;
            try
            {
                asmName = new System.Reflection.AssemblyName(e.Name);
            }
            catch
            {
                return null; //the assembly name wasn't properly formatted
            }

            System.Reflection.Assembly resolvedAssembly = null;
            string searchPattern = string.Empty;

            // Names already ending in ".dll" are used as the search pattern as they are.
            if (asmName.Name.EndsWith(AssemblyFileExtension))
                searchPattern = asmName.Name;
            else
                searchPattern = asmName.Name + AssemblyFileExtension;

            // For each folder four passes run: top level with version check, all subfolders with
            // version check, then both again without it.
            foreach (var pathToAssembly in PathsToAssemblies)
            {
                string path = Path.Combine(absolutePathToDeploymentRoot, pathToAssembly);
                path = Path.GetFullPath(path);
                if (Directory.Exists(path))
                {
                    //Try in current dir with version check
                    resolvedAssembly = GetResolvedAssembly(path, searchPattern, false, true, asmName);

                    //Try recursively checks with version check 
                    if (resolvedAssembly == null)
                        resolvedAssembly = GetResolvedAssembly(path, searchPattern, true, true, asmName);
                    else
                        return resolvedAssembly;

                    // Try in current dir without version check 
                    if (resolvedAssembly == null)
                        resolvedAssembly = GetResolvedAssembly(path, searchPattern, false, false, asmName);
                    else
                        return resolvedAssembly;

                    // Try recursively in current dir without version check 
                    if (resolvedAssembly == null)
                        resolvedAssembly = GetResolvedAssembly(path, searchPattern, true, false, asmName);
                    else
                        return resolvedAssembly;

                    if (resolvedAssembly != null)
                        return resolvedAssembly;
                }
            }

            return resolvedAssembly;
        }

        /// <summary>
        /// Embedded resources are tried first, then the folders on disk.
        /// </summary>
        public System.Reflection.Assembly OnEmbeddedAssemblyResolve(object sender, ResolveEventArgs e)
        {
            System.Reflection.Assembly resolvedAssembly = null;

            //Try resolve embedded assembly
            resolvedAssembly = GetResolvedEmbeddedAssembly(sender, e);

            //If resolved assembly is null try to find file assembly
            if (resolvedAssembly == null)
                resolvedAssembly = OnAssemblyResolve(sender, e);

            return resolvedAssembly;
        }

        /// <summary>
        /// This method loops through given path and try to load assembly
        /// merge with version intent (higher version) and without.
        /// </summary>
        private System.Reflection.Assembly GetResolvedAssembly(
            string path,
            string searchPattern,
            bool allDirectories,
            bool versionStrict,
            System.Reflection.AssemblyName asmName)
        {
            path = System.IO.Path.GetFullPath(path);
            string[] possibleFiles = System.IO.Directory.GetFiles(
                path,
                searchPattern,
                allDirectories ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly);

            System.Reflection.AssemblyName resolvedAssemblyName = null;

            foreach (string item in possibleFiles)
            {
                #region create current path to possible assembly file
                string file = item;
                #endregion

                System.Reflection.Assembly resolvedAssembly;
                #region create assembly file

                // When a matching .pdb sits beside the file, both are loaded from bytes so symbols
                // come along.
                string pdbFile = file.Replace(AssemblyFileExtension, ".pdb");
                if (File.Exists(pdbFile))
                {
                    byte[] fileData = File.ReadAllBytes(file);
                    byte[] symbolData = File.ReadAllBytes(pdbFile);
                    resolvedAssembly = System.Reflection.Assembly.Load(fileData, symbolData);
                }
                else
                {
                    resolvedAssembly = System.Reflection.Assembly.LoadFrom(file);
                }

                #endregion

                #region check version

                // An exact full-name match is returned at once.
                if (asmName.FullName.Equals(resolvedAssembly.FullName))
                    return resolvedAssembly;

                resolvedAssemblyName = new System.Reflection.AssemblyName(resolvedAssembly.FullName);

                // The conditional binds looser than &: a strict check requires same name and a
                // requested version at least the found one; a non-strict pass accepts any file
                // found.
                if (asmName.Name.Equals(resolvedAssemblyName.Name) & versionStrict
                        ? asmName.Version >= resolvedAssemblyName.Version
                        : true)
                    return resolvedAssembly;
                #endregion
            }
            return null;
        }

        /// <summary>
        /// This method load assembly from stream, which is embedded within application resources
        /// </summary>
        private System.Reflection.Assembly GetResolvedEmbeddedAssembly(object sender, ResolveEventArgs args)
        {
            // Without a LoadedAssembly there are no embedded resources to search.
            if (LoadedAssembly == null)
                return null;

            #region Borrowed Implementation

            // Get the name of the DLL containing the AssemblyRef: MyTypes.dll
            string assemblyName = new AssemblyName(args.Name).Name;

            // Get the name of the embedded resource containing the DLL
            string resource = assemblyName + AssemblyFileExtension;

            // Load the DLL from the embedded resource
            using (Stream assemblyStream = LoadedAssembly.GetManifestResourceStream(resource))
            {
                // It is possible for assemblyStream to be null if the .dll isn't an embedded resource
                if (assemblyStream == null) return null;

                // Read the dll's bytes from the stream
                Byte[] assemblyBytes = new Byte[assemblyStream.Length];
                assemblyStream.Read(assemblyBytes, 0, assemblyBytes.Length);

                //check for pdb, then check from embedded resource (if exists)
                string pdbResource = assemblyName + ".pdb";
                using (Stream symbolStream = LoadedAssembly.GetManifestResourceStream(pdbResource))
                {
                    if (symbolStream != null)
                    {
                        Byte[] symbolBytes = new Byte[symbolStream.Length];
                        symbolStream.Read(symbolBytes, 0, symbolBytes.Length);
                        return System.Reflection.Assembly.Load(assemblyBytes, symbolBytes);
                    }
                }

                // don't load any debug symbols
                return System.Reflection.Assembly.Load(assemblyBytes);
            }

            #endregion
        }
    }

}
