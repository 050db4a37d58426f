/*
 * Reads the DescriptionAttribute text attached to a ConsoleExitCode member and can use it as a
 * composite format string. A value with no named member, or a member without the attribute, throws
 * ArgumentException.
 */
using BRARANIX.LabCalc.Environment.Localizaton;
using System;
using System.ComponentModel;
using System.Reflection;

namespace BRARANIX.LabCalc.Environment.Utilities
{
    public static class ConsoleExitCodeExtensions
    {
        public static string GetDescription(this ConsoleExitCode exitCode)
        {
			// ToString of an undefined value is its number, so GetField finds no field.
			FieldInfo field = typeof(ConsoleExitCode).GetField(exitCode.ToString());

            if (field == null)
                throw new ArgumentException(String.Format("Illegal enum value: {0}", exitCode.ToString()), "exitCode");

            var attributes = Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) as DescriptionAttribute;

            if (attributes == null)
				throw new ArgumentException(String.Format("Specified enum value {0} is not decorated with attribute '{1}'.", exitCode.ToString(), nameof(DescriptionAttribute)));

            return attributes.Description;
        }

        public static string GetFormattedDescription(this ConsoleExitCode exitCode, params object[] args)
        {
            // The description serves as the format string, so its placeholders must fit args.
            return string.Format(exitCode.GetDescription(), args);
        }
    }
}
