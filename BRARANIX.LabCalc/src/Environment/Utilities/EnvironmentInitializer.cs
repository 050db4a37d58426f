using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using BRARANIX.LabCalc.Environment.Localizaton;

namespace BRARANIX.LabCalc.Environment.Utilities
{
/// <summary>
/// Utilities for handling plugin- and archiver-related instantiation and initialization.
/// </summary>
	public static class EnvironmentInitializer
	{
	 /// <summary>
	 /// Instantiates descendant type.
	 /// </summary>
	 /// <typeparam name="TBase">The base type, specified as a parameter to be instantiated.</typeparam>
	 /// <param name="assembly">An assembly to inspect.</param>
	 /// <param name="typeName">Name of the type to instantiate, specified in the constructor. If the type name is not specified, the first available class that implements <typeparamref name="TBase"/> type or interface, will be instantiated.</param>
	 /// <param name="ctorArgs">An array of objects that contains the constructor arguments.</param>
	 /// <returns>An instance of the specified type.</returns>
		public static TBase InstantiateDescendant<TBase>(
			Assembly assembly, string typeName = null, params object[] ctorArgs)
			where TBase : class
		{
			// Only the assembly is checked here; a null or missing type name is resolved by
			// FindConcreteDescendant.
			if (assembly == null)
				throw new ArgumentNullException("assembly");
			// Throws InvalidOperationException when no type matches and AmbiguousMatchException
			// when more than one does, before any instance is created.
			var type = FindConcreteDescendant<TBase>(assembly, typeName);
			object instance;
			try
			{
				// The constructor is picked from ctorArgs at run time, so the argument count and
				// types must match a public constructor of the found type.
				instance = Activator.CreateInstance(type, ctorArgs);
			}
			catch (Exception ce)
			{
				var msg = string.Format(
					LabCalc.Environment.Localizaton.Strings.CreateInstanceFailed, type.FullName);
				// Any failure, including a missing constructor or an exception thrown inside it,
				// is wrapped so callers can catch one exception type carrying the type name.
				throw new TypeInstantiationException(type.FullName, msg, ce);
			}
			return (TBase)instance;
		}
	 /// <summary>
	 /// Instantiates descendant type.
	 /// </summary>
	 /// <typeparam name="TBase">The base type, specified as a parameter to be instantiated.</typeparam>
	 /// <param name="assemblyFile">File..NET assembly file to load.</param>
	 /// <param name="typeName">Name of the type to instantiate, specified in the constructor. If the type name is not specified, the first available class that implements <typeparamref name="TBase"/> type or interface, will be instantiated.</param>
	 /// <param name="ctorArgs">An array of objects that contains the constructor arguments.</param>
	 /// <returns>An instance of the specified type.</returns>
		public static TBase InstantiateDescendant<TBase>(
			string assemblyFile, string typeName, params object[] ctorArgs)
			where TBase : class
		{
			if (string.IsNullOrEmpty(assemblyFile))
				throw new ArgumentNullException("assemblyFile", LabCalc.Environment.Localizaton.Strings.AssemblyNameIsEmpty);
			Assembly asm;
			try {
				// A rooted path is loaded from that exact file. Otherwise only the file name
				// without extension is used as the assembly name, so any folder part is dropped
				// and the normal probing rules find the file.
				if (System.IO.Path.IsPathRooted(assemblyFile))
					asm = Assembly.LoadFrom(assemblyFile);
				else
					asm = Assembly.Load(System.IO.Path.GetFileNameWithoutExtension(assemblyFile));
			}
			catch (Exception e) {
				throw new AssemblyLoadException(
					assemblyFile, BRARANIX.LabCalc.Environment.Localizaton.Strings.AssemblyLoadFailed, e);
			}
			return InstantiateDescendant<TBase>(asm, typeName, ctorArgs);
		}

        /// <summary>
        /// Returns the single public, non-abstract, non-generic-definition type assignable to
        /// TBase. When typeName is given, it must match FullName exactly, including case and
        /// namespace.
        /// </summary>
        static Type FindConcreteDescendant<TBase>(Assembly targetAssembly, string typeName)
		{
			IEnumerable<Type> exportedTypes = targetAssembly.GetExportedTypes();
			var types = exportedTypes.ToArray();

			if (!string.IsNullOrEmpty(typeName))
			{
				exportedTypes = exportedTypes.Where(t => string.Equals(t.FullName, typeName, StringComparison.Ordinal));
				types = exportedTypes.ToArray();
			}

			var baseType = typeof(TBase);
			// TBase may be a class or an interface; IsAssignableFrom covers both, and TBase itself
			// qualifies if it is concrete.
			exportedTypes = exportedTypes.Where(
				t => baseType.IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericTypeDefinition);
			var descendants = exportedTypes.ToArray();

			if (descendants.Length == 0)
				throw new InvalidOperationException(string.Format
					(LabCalc.Environment.Localizaton.Strings.NoDerivedTypes,
					baseType.FullName));
			
			// More than one candidate is an error rather than a choice, so a plugin assembly must
			// export exactly one implementation unless typeName is passed.
			if(descendants.Length > 1)
				throw new AmbiguousMatchException(string.Format(
				  LabCalc.Environment.Localizaton.Strings.DescendantAmbiguity, baseType.FullName));

			return descendants[0];
		}
		
	}
}
