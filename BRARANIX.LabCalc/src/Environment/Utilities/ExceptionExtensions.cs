/*
 * Flattens an exception and its whole inner-exception chain into one string, each inner message
 * added after a space and the localized inner-message prefix.
 */
using BRARANIX.LabCalc.Environment.Localizaton;
using System;

namespace BRARANIX.LabCalc.Environment.Utilities
{
    public static class ExceptionExtensions
    {
        public static string GetAllMessages(this Exception exception)
        {
            var retVal = exception.Message;
            if (exception.InnerException != null)
                retVal += " " + Strings.InnerMessage_ + GetAllMessages(exception.InnerException);

            return retVal;
        }
    }
}
