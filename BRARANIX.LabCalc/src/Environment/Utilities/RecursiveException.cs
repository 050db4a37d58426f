using System;
using System.Collections.Generic;
using System.Runtime.Serialization;


namespace BRARANIX.LabCalc.Environment.Utilities
{
	[Serializable]
	public class RecursiveException : LabCalcException
	{
		/// <summary>
		/// Holds the chain of URIs that were visited, starting with the first one added.
		/// </summary>
		public List<string> RecursiveUriCollection { get; protected set; } = new List<string>();
		public string TargetUri { get; private set; } = string.Empty;
		bool CanAddNextUri { get; set; } = true;

		// Создает исключение без сообщения об ошибке или ссылки на внутреннее исключение.
		public RecursiveException (ConsoleExitCode ExitCode = ConsoleExitCode.UnknownException): base (ConsoleExitCode.UnknownException) {}

		// Создает исключение с заданным сообщением об ошибке.
		public RecursiveException(string message, ConsoleExitCode ExitCode = ConsoleExitCode.UnknownException) : base (message, ConsoleExitCode.UnknownException)
		{
		 this.ExitCode = ExitCode;
		}

		// Создает исключение с заданным сообщением об ошибке и ссылкой на внутреннее исключение, вызвавшее данное исключение.
		public RecursiveException (string message, Exception inner, ConsoleExitCode ExitCode = ConsoleExitCode.UnknownException)
			: base (message, inner, ConsoleExitCode.UnknownException)
		{
			this.ExitCode = ExitCode;
		}

		protected RecursiveException (SerializationInfo info, StreamingContext context) : base (ConsoleExitCode.UnknownException)
		{	}

		/// <summary>
		/// The first non-blank URI becomes TargetUri. Later URIs are appended until TargetUri is
		/// seen again, which closes the cycle; after that, all further calls are ignored. For
		/// example, adding A, B, C, A, D gives [A, B, C].
		/// </summary>
		public void AddUri(string uri)
		{
			if (!string.IsNullOrWhiteSpace(uri))
			{
				if(string.IsNullOrWhiteSpace(TargetUri))
				{
					TargetUri = uri;
					CanAddNextUri = true;
					RecursiveUriCollection.Add(uri);
				}
				else if (CanAddNextUri)
				{
					if (TargetUri.Equals(uri))
					{
						CanAddNextUri = false;
						return;
					}
					else
						RecursiveUriCollection.Add(uri);
				}
			}
		}

	}
}
