/*
 * A CalculationTrackerBase subclass whose overrides all have empty bodies. Messages, channel value
 * dumps, dependencies and context changes passed to it have no effect. Its only work is passing
 * the application type and log level to the base constructor.
 */
using BRARANIX.LabCalc.Calculation.Tracker;
using BRARANIX.LabCalc.Environment.Logging;
using BRARANIX.LabCalc.TestData.DataModel;

namespace BRARANIX.LabCalc
{
    public class ProxyCalculationTrackerClient : CalculationTrackerBase
    {
        /// <summary>
        /// The log level defaults to LogLevel.Off when the caller leaves it out.
        /// </summary>
        public ProxyCalculationTrackerClient(ApplicationType environment, LogLevel systemLogLevel = LogLevel.Off)
            : base(environment, systemLogLevel)
        { }
        /// <summary>
        /// Only appType and systemLogLevel reach the base. The instance name, ssid, test name, host
        /// and port are accepted and not stored.
        /// </summary>
        public ProxyCalculationTrackerClient(ApplicationType appType, string instanceName,
            string ssid, string testName, string hostServer, string portServer, LogLevel systemLogLevel = LogLevel.Off)
            : base(appType, systemLogLevel)
        { }

        public override void AddMessage(string tag, string message, string messageContextPath = "")
        {

        }

        public override void AddMessage(MessageTag tag, string message, string messageContextPath = "")
        {

        }

        /// <summary>
        /// The body is empty, so any faultyIndex or neighbor count is accepted without a range
        /// check.
        /// </summary>
        public override void DumpChannelValueError(Channel channel, int faultyIndex, int numOfNeighbors, string userMessage, ContextResult newContextResult = ContextResult.Failed)
        {

        }

        public override void DumpChannelValues(Channel channel, int startIndex, int length, string userMessage = null, ContextResult newContextResult = ContextResult.Undefined)
        {

        }

        public override void DumpChannelValues(Channel channel, string userMessage = null, ContextResult newContextResult = ContextResult.Undefined)
        {

        }

        public override void Framework_AddDependency(string dependencyExpression, params DataModelBase[] children)
        {

        }

        public override void Framework_AddDependency(string dependencyExpression, params string[] children)
        {

        }

        /// <summary>
        /// Setting a context records nothing, so no later call on this object sees it.
        /// </summary>
        public override void Framework_SetContext(string contextURI, ContextType typeOfContext, ContextResult initialResult = ContextResult.Undefined)
        {

        }
    }
}
