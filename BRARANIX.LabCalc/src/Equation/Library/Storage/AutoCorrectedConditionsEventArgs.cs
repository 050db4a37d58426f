/*
 * Event data carrying an array of condition URIs, set only through the public constructor; the
 * parameterless constructor is private.
 */
using System;

namespace BRARANIX.LabCalc.Equation.Library.Storage
{
    public class AutoCorrectedConditionsEventArgs : EventArgs
    {
        #region Constructors

        public AutoCorrectedConditionsEventArgs(string[] conditionUris)
        {
            this.ConditionURIs = conditionUris;
        }

        private AutoCorrectedConditionsEventArgs() { }
        #endregion Constructors


        #region Property

        public string[] ConditionURIs { get; private set; }
        #endregion Property
    }
}
