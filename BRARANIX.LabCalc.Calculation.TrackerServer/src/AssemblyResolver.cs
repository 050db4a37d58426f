namespace BRARANIX.LabCalc.Environment
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;

    /// <summary>
    /// Finds assemblies that normal probing misses in the deployment's shared folders.
    /// </summary>
    internal sealed class AssemblyResolver
    {
        private const string AssemblyFileExtension = ".dll";
        private readonly string pathToDeploymentRoot;

        // List of paths where following assemblies must be found.
        public static readonly List<string> PathsToAssemblies = new List<string>
        {
            Path.Combine("Binary", "Shared", "CustomMath") + Path.DirectorySeparatorChar,
            Path.Combine("Binary", "Shared") + Path.DirectorySeparatorChar,
            "Binary" + Path.DirectorySeparatorChar,
        };

        /// <param name="pathToDeploymentRoot">The deployment root, relative to the application base.</param>
        public AssemblyResolver(string pathToDeploymentRoot)
        {
            this.pathToDeploymentRoot = pathToDeploymentRoot;
        }

        public Assembly OnAssemblyResolve(object sender, ResolveEventArgs e)
        {
            string baseDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, this.pathToDeploymentRoot);
            AssemblyName assemblyName;
            try
            {
                assemblyName = new AssemblyName(e.Name);
            }
            catch
            {
                return null;
            }

            string fileName = assemblyName.Name.EndsWith(AssemblyFileExtension) ? assemblyName.Name : assemblyName.Name + AssemblyFileExtension;
            foreach (string path in PathsToAssemblies)
            {
                string candidate = Path.GetFullPath(Path.Combine(baseDirectory, path, fileName));
                if (File.Exists(candidate))
                {
                    return Assembly.LoadFrom(candidate);
                }
            }

            return null;
        }
    }
}
