using System;

namespace BRARANIX.LabCalc.Environment.Utilities
{
    /// <summary>
    /// Provides consants commont for console entry points
    /// </summary>
    public static class ConsoleAppConstants
    {
        /// <summary>
        /// Common section key name
        /// </summary>
        public const String SectionKey = "Settings";

        /// <summary>
        /// Text template of screen at console applications starting
        /// </summary>
        public const String StartUpScreen = "********************************************************************************\r\n" +
           "{0}\r\n" +
           "********************************************************************************\r\n" +
           "*           COPYRIGHT (C) 2021 BY Example Corp Inc. – All Rights Reserved      *\r\n" +
           "*                                                                              *\r\n" +
           "*              This program is property of Example Corp Inc.                   *\r\n" +
           "********************************************************************************\r\nApplication is running under instance: {1}" +
           "\r\n********************************************************************************";

        /// <summary>
        /// Text template of screen at successful console application termination
        /// </summary>
        public const String ExitMessageSuccess = "{0} finished successfully";

        /// <summary>
        /// Text template of screen at failed console application termination
        /// </summary>
        public const String ExitMessageError = "{0} terminated with error code {1}.";

        /// <summary>
        /// Error code returned if utility was not found.
        /// </summary>
        public const Int32 AssemblyNotFoundErrorCode = -4;
    }
}
