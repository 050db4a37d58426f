/*
 * Provides shared console and path support for utility kernels. SetHeader builds a banner that is
 * printed once, just before the first console output, and every non-blank message goes both to the
 * logger's standard-info output and to the console. The class also resolves a short
 * calculation-set name (-cs) to the full path of a library under the instance's calculation-set
 * folder, falling back to the folder's only library.
 */
namespace BRARANIX.LabCalc.Environment.Utilities
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;
	using System.IO;
	using System.Reflection;
		
	using BRARANIX.LabCalc.Environment.Localizaton;
	using BRARANIX.LabCalc.Environment.Logging;
	using BRARANIX.LabCalc.Environment.Settings;		
	using System.Security.Principal;

	public class KernelBase
	{
		#region --- Properties that refer to data in ApplicationAssembly ---

		/// <summary>
		/// Set on the first OutputToConsole call. Once it is true, the header is never printed
		/// again, so a later SetHeader changes output only if nothing has been written yet.
		/// </summary>
		private bool _isShowHeader = false;
		private string _header = string.Empty;

		#endregion --- Properties that refer to data in ApplicationAssembly ---

		public KernelBase()
		{
			// Gives a default header with the entry assembly's name and "NoInstance" until
			// SetHeader is called with arguments.
			SetHeader(Assembly.GetEntryAssembly().GetName().Name);
		}

		public void OutputToConsole(string msg = null)
		{
			if (!_isShowHeader)
			{
				Console.WriteLine(_header);
			} 
			_isShowHeader = true;

			// Null or whitespace messages print nothing, though they still trigger the header.
			if (!string.IsNullOrWhiteSpace(msg))
			{				
				Core.Instance.Logger.WriteStdInfo(msg);
				Console.WriteLine(msg);
			}
		}

		protected void OutputToConsole(string format, params object[] arg)
		{
			var msg = string.Format(format, arg);
			OutputToConsole(msg);
		}

		#region Set Header

		protected void SetHeader(string AssemblyName, IDictionary<string, string> arguments = null)
		{
			string instanceName = "NoInstance";
			if (arguments != null)
			{
			    // The instance name is the -i value, looked up first by the Constants.Uri key and
			    // then by the literal "-i"; otherwise it stays "NoInstance".
			    if (arguments.ContainsKey(Constants.Uri.KeyI))
			    {
			        instanceName = arguments[Constants.Uri.KeyI];
			    }
			    else if (arguments.ContainsKey("-i"))
			    {
			        instanceName = arguments["-i"];
			    }
			}
			_header = string.Format(@"********************************************************************************
{0}
********************************************************************************
*           COPYRIGHT (C) 2021 BY Sample Corp, Ltd. – All Rights Reserved      *
*                                                                              *
*              This program is property of Sample Corp, Ltd.                   *
********************************************************************************
Application is running under instance: {1}
********************************************************************************", AssemblyName, instanceName);
		}

		#endregion Set Header

		/// <summary>
		/// Resolves a -cs calculation-set name to a library path. Blank input returns NoError and
		/// leaves the value unchanged.
		/// </summary>
		protected ConsoleExitCode ResolveShortPathKeyCS(string instanceName, ref string valueCS)
		{
			var result = ConsoleExitCode.NoError;
			if (string.IsNullOrWhiteSpace(instanceName) || string.IsNullOrWhiteSpace(valueCS))
			{
				return result;
			}

			// Only a bare file name is accepted. Any directory or path-list separator, or a value
			// made only of dots and spaces such as "..", is rejected.
			if (valueCS.IndexOfAny(new[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar, Path.PathSeparator }) >= 0 || valueCS.Trim('.', ' ').Length == 0)
			{
				var message = string.Format(Strings.RelativePathNotAllowedForParameter0, "-cs");
				OutputToConsole(message);
				Core.Instance.Logger.WriteLogMessage(LogMessageType.Error, LogLevel.StandardLocalAndCalculationTracker, message);
				return ConsoleExitCode.RelativePathIsNotAllowedForParameter;
			}

			// The comparison is ordinal, so both "Calc" and "Calc.DLL" get ".dll" appended.
			if (!Path.GetExtension(valueCS).Equals(".dll", StringComparison.Ordinal))
			{
				valueCS = valueCS + ".dll";
			}

			// The folder format receives the instance name and the name without extension, so
			// "Calc" is looked for as Calc.dll inside the folder built for Calc.
			var relativeFolder = string.Format(Deployment.LocationCalcSetBinaryFolder, instanceName, Path.GetFileNameWithoutExtension(valueCS));
			valueCS = Path.Combine(Deployment.PathToRootFolderLabCalc + relativeFolder, valueCS);

			var folder = Path.GetDirectoryName(valueCS);
			if (!Directory.Exists(folder))
			{
				var message = string.Format(Strings.Path0ObtaindedFromCalcSetNameDoesNotExist, folder);
				OutputToConsole(message);
				Core.Instance.Logger.WriteLogMessage(LogMessageType.Error, LogLevel.StandardLocalAndCalculationTracker, message);
				return ConsoleExitCode.NotFoundCalcSetAssembly;
			}

			if (!File.Exists(valueCS))
			{
				Core.Instance.Logger.WriteLogMessage(LogMessageType.Info, LogLevel.StandardLocalAndCalculationTracker, "Calculation set library doesn`t exist by expected path: " + valueCS);
				Core.Instance.Logger.WriteLogMessage(LogMessageType.Info, LogLevel.StandardLocalAndCalculationTracker, "Try to find calculation set library in folder: " + folder);

				// If the expected file is missing, the folder's single .dll is used instead; zero
				// or several candidates fail with NotFoundCalcSetAssembly.
				var libraries = Directory.GetFiles(folder, "*.dll");
				if (libraries.Length != 1)
				{
					var message = string.Format(Strings.FoundFiles0Extension1ByPath2, libraries.Length, ".dll", folder);
					OutputToConsole(message);
					Core.Instance.Logger.WriteLogMessage(LogMessageType.Error, LogLevel.StandardLocalAndCalculationTracker, message);
					return ConsoleExitCode.NotFoundCalcSetAssembly;
				}

				valueCS = libraries[0];
				Core.Instance.Logger.WriteLogMessage(LogMessageType.Info, LogLevel.StandardLocalAndCalculationTracker, "Chosen calculation set library: " + valueCS);
			}

			return result;
		}
	}
}
