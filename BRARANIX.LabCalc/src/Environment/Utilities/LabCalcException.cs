/*
 * Exception that carries the ConsoleExitCode a utility should end with. RunImplement prints its
 * message and returns ExitCode, which is UnknownException unless a constructor is given another
 * code.
 */
using BRARANIX.LabCalc.Environment.Localizaton;
using System;

using System.Security.Permissions;

namespace BRARANIX.LabCalc.Environment.Utilities
{
	[Serializable]  
	public class LabCalcException : ApplicationException
	{
		public ConsoleExitCode ExitCode { get; protected set; } = ConsoleExitCode.UnknownException;


		public LabCalcException(ConsoleExitCode ExitCode = ConsoleExitCode.UnknownException) : base()
		{
			this.ExitCode = ExitCode;
		}

		public LabCalcException(string message, ConsoleExitCode ExitCode = ConsoleExitCode.UnknownException) : base(message)
		{
			this.ExitCode = ExitCode;
		}

		public LabCalcException(string message, Exception inner, ConsoleExitCode ExitCode = ConsoleExitCode.UnknownException) : base(message, inner)
		{
			this.ExitCode = ExitCode;
		}

		/// <summary>
		/// This constructor sets nothing itself, so ExitCode keeps its initializer value,
		/// UnknownException.
		/// </summary>
		protected LabCalcException(System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context) { }
	}
}
