/*
 * Resolves assemblies the runtime fails to find, either by searching a list of folders below a
 * deployment root or by loading them from resources of a set assembly. OnAssemblyResolve walks
 * PathsToAssemblies in list order and, in each existing folder, runs up to four passes of
 * GetResolvedAssembly from strictest to loosest, returning the first assembly accepted.
 * OnEmbeddedAssemblyResolve first reads a resource from LoadedAssembly and falls back to that
 * folder search. PathsToAssemblies and LoadedAssembly are static, so every resolver instance
 * shares them, and setting InstanceName puts an instance folder at the front of the search.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Remoting;

namespace BRARANIX.LabCalc.Environment
{
    internal sealed class AssemblyResolver
    {
        private const string AssemblyFileExtension = ".dll";
        /// <summary>
        /// Relative path from the AppDomain base directory to the root that each PathsToAssemblies
        /// entry is combined with.
        /// </summary>
        private string pathToDeploymentRoot;
        public AssemblyResolver(string pathToDeploymentRoot)
        {
            this.pathToDeploymentRoot = pathToDeploymentRoot;
        }
        /// <summary>
        /// Source of embedded assembly resources; while it is null, embedded resolution returns
        /// null and only the folder search is used.
        /// </summary>
        public static Assembly LoadedAssembly { private get; set; }
        public static string InstanceName
        {
            set
            {
                // Each assignment adds a further entry at the front, so the most recently set
                // instance folder is probed first and earlier ones stay in the list.
                lock (PathsToAssemblies)
                {
                    //If instance path exists, be sure it is the first item in our paths, so the assembly is resolved from the instance path first.
                    PathsToAssemblies.Insert(0, Path.Combine("Data", value) + Path.DirectorySeparatorChar);
                }
            }
        }

        /// <summary>
        /// Searched in list order, most specific first, e.g. Binary/Shared/CustomMath/ is probed
        /// before Binary/; each entry ends with a directory separator.
        /// </summary>
        public static readonly List<string> PathsToAssemblies = new List<string>
        {
            Path.Combine("Binary", "Shared", "CustomMath") + Path.DirectorySeparatorChar,
            Path.Combine("Binary", "Shared") + Path.DirectorySeparatorChar,
            "Binary" + Path.DirectorySeparatorChar
        };

        public Assembly OnAssemblyResolve(object sender, ResolveEventArgs e)
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, pathToDeploymentRoot);

            AssemblyName asmName;
            try
            {
                // A name that cannot be parsed yields null, which leaves the runtime to report the
                // load failure.
                asmName = new AssemblyName(e.Name);
            }
            catch
            {
                return null;
            }


            Assembly asm = null;

            string searchPattern = string.Empty;
            // Requested names already ending in .dll are used as the file pattern unchanged;
            // otherwise .dll is appended, e.g. "Calc.Core" becomes "Calc.Core.dll".
            if (asmName.Name.EndsWith(AssemblyFileExtension))
            {
                searchPattern = asmName.Name;
            }
            else
            {
                searchPattern = asmName.Name + AssemblyFileExtension;
            }


            foreach (string pathToAsmInst in PathsToAssemblies)
            {
                string fullPath = Path.Combine(path, pathToAsmInst);
                fullPath = Path.GetFullPath(fullPath);

                // Missing folders are skipped, so Directory.GetFiles is never called on a path
                // that does not exist.
                if (Directory.Exists(fullPath))
                {
                    // Pass order: top folder with version check, then subfolders with version
                    // check, then top folder and subfolders without it; the first non-null result
                    // is returned.
                    asm = GetResolvedAssembly(fullPath, searchPattern, false, true, asmName);
                    if (asm == null)
                    {
                        asm = GetResolvedAssembly(fullPath, searchPattern, true, true, asmName);
                    }
                    else
                    {
                        return asm;
                    }

                    if (asm == null)
                    {
                        asm = GetResolvedAssembly(fullPath, searchPattern, false, false, asmName);
                    }
                    else
                    {
                        return asm;
                    }
                    if (asm == null)
                    {
                        asm = GetResolvedAssembly(fullPath, searchPattern, true, false, asmName);
                    }
                    else
                    {
                        return asm;
                    }
                    if (asm != null)
                    {
                        return asm;
                    }
                }

            }

            // Null when no folder held an acceptable file, so the runtime raises its usual load
            // error.
            return asm;
        }

        /// <summary>
        /// Embedded resources take priority; the folder search runs only when no resource produced
        /// an assembly.
        /// </summary>
        public Assembly OnEmbeddedAssemblyResolve(object sender, ResolveEventArgs e)
        {
            Assembly asm = null;
            asm = GetResolvedEmbeddedAssembly(sender, e);
            if (asm == null)
            {
                asm = OnAssemblyResolve(sender, e);
            }
            return asm;
        }

        private Assembly GetResolvedAssembly(string path, string searchPattern, bool allDirectories, bool versionStrict, AssemblyName asmName)
        {
            path = Path.GetFullPath(path);
            // Subfolder searches return files from every nested level; files are tried in the
            // order Directory.GetFiles returns them.
            var files = Directory.GetFiles(path, searchPattern, allDirectories ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly);
            AssemblyName availableAsm = null;
            foreach (string file in files)
            {
                Assembly resolvedAssembly;
                // A symbol file beside the assembly, e.g. Calc.pdb for Calc.dll, causes a
                // byte-array load with symbols; otherwise LoadFrom loads from the path.
                string pdbFileName = file.Replace(AssemblyFileExtension, ".pdb");
                if (File.Exists(pdbFileName))
                {
                    byte[] asmBytes = System.IO.File.ReadAllBytes(file);
                    byte[] pdbBytes = System.IO.File.ReadAllBytes(pdbFileName);
                    resolvedAssembly = Assembly.Load(asmBytes, pdbBytes);
                }
                else
                {
                    resolvedAssembly = Assembly.LoadFrom(file);
                }

                // An exact full-name match (name, version, culture, public key token) is accepted
                // at once.
                if (asmName.FullName.Equals(resolvedAssembly.FullName)) //Version matches.
                {
                    return resolvedAssembly;
                }

                availableAsm = new AssemblyName(resolvedAssembly.FullName);
                // Because && binds tighter than ?:, the version test runs only when simple names
                // match and versionStrict is set: e.g. requesting 2.0 accepts a file at 1.5 but
                // not one at 3.0. In every other case the condition is true and this file is
                // returned.
                if ((asmName.Name.Equals(availableAsm.Name) && versionStrict ? asmName.Version >= availableAsm.Version : true)) //Same or higher version or match is not required to be strict.
                {
                    return resolvedAssembly;
                }
            }

            // Null tells the caller to go on to the next, looser pass.
            return null;
        }

        /// <summary>
        /// Resolves embedded assembly.
        /// </summary>
        private Assembly GetResolvedEmbeddedAssembly(object sender, ResolveEventArgs args)
        {
            if (LoadedAssembly == null)
            {
                return null;
            }

            // Resources are looked up by simple name plus extension, e.g. "Calc.dll" with an
            // optional "Calc.pdb".
            string asmName = new AssemblyName(args.Name).Name;
            string resourceName = asmName + AssemblyFileExtension;
            using (Stream manifestResourceStream = LoadedAssembly.GetManifestResourceStream(resourceName))
            {
                if (manifestResourceStream == null)
                {
                    return null;
                }

                byte[] arr = new byte[manifestResourceStream.Length];
                manifestResourceStream.Read(arr, 0, arr.Length);

                string pdbName = asmName + ".pdb";
                using (Stream stream = LoadedAssembly.GetManifestResourceStream(pdbName))
                {
                    if (stream != null)
                    {
                        byte[] pdbArr = new byte[stream.Length];
                        stream.Read(pdbArr, 0, pdbArr.Length);
                        return Assembly.Load(arr, pdbArr);
                    }
                }

                // Without a symbol resource the assembly is loaded from its bytes alone.
                return Assembly.Load(arr);
            }
        }
    }
}
