namespace LabCalc.Tests.Equation
{
    using System.Collections.Generic;
    using BRARANIX.LabCalc.Calculation.Tracker;
    using BRARANIX.LabCalc.TestData.DataModel;

    /// <summary>
    /// The calculation tracker of the equation tests: keeps what the math functions report in
    /// memory instead of sending it to a tracker server.
    /// </summary>
    internal sealed class RecordingTracker : CalculationTrackerBase
    {
        /// <summary>
        /// Filled under a lock on the list itself; the tests read it once the calls have returned.
        /// </summary>
        internal readonly List<string> Messages = new List<string>();

        internal RecordingTracker() : base(ApplicationType.Undefined) { }

        public override void Framework_SetContext(string contextURI, ContextType typeOfContext, ContextResult initialResult = ContextResult.Undefined) { }

        public override void Framework_AddDependency(string dependencyExpression, params string[] children) { }

        public override void AddMessage(string tag, string message, string messageContextPath = null)
        {
            // Every entry is "tag: message", which is how Native_String finds "Error: " entries.
            lock (Messages) Messages.Add(tag + ": " + message);
        }

        public override void DumpChannelValues(Channel channel, int startIndex, int length, string userMessage = null, ContextResult newContextResult = ContextResult.Undefined) { }

        public override void DumpChannelValueError(Channel channel, int faultyIndex, int numOfNeighbors, string userMessage, ContextResult newContextResult = ContextResult.Failed)
        {
            // A value error is kept as "ValueError: index message"; the neighbours and the context
            // result are dropped.
            AddMessage("ValueError", faultyIndex + " " + userMessage);
        }
    }
}
