namespace BRARANIX.LabCalc.Calculation.Tracker
{
    using System.Collections.Generic;

    using BRARANIX.LabCalc.Environment.Utilities;

    /// <summary>
    /// Local data model of RAM for importer, calculator and exporter (localization and debug data model)
    /// </summary>
    internal class ConditionRamModel
    {
        /// <summary>
        /// Reference to the parent RAM channel.
        /// </summary>
        private ChannelRamModel parentChannel;

        /// <summary>
        /// The name of the RAM condition. For predefined conditions this value must match <see cref="EquationCondition"/> field name.
        /// </summary>
        private string nameValue;

        /// <summary>
        /// The URI of the RAM condition. Starts with URI of the parent RAM channel followed by URI of the condition.
        /// </summary>
        private UriHandler uriValue;

        /// <summary>
        /// Logical expression of the RAM channel.
        /// </summary>
        private string logicalExpressionValue;

        /// <summary>
        /// The name of the condition this condition is linked to, or null if it is not linked.
        /// </summary>
        private string linkedToValue;

        /// <summary>
        /// List of equations of the equation condition.
        /// </summary>
        private List<string> equationsValue;

        /// <summary>
        /// Value indicating whether the condition type is Vector or not.
        /// </summary>
        private bool isVectorTypeValue;

        /// <summary>
        /// The description of the condition
        /// </summary>
        private string descriptionValue;

        /// <summary>
        /// The URI of the scaled vector (if any) of the condition
        /// </summary>
        private string scvUriValue;

        /// <summary>
        /// The context result.
        /// </summary>
        private ContextResult contextResultValue;

        /// <summary>
        /// Initializes a new instance of the <see cref="ConditionRamModel"/> class.
        /// </summary>
        /// <param name="parentChannel">The parent channel of the condition.</param>
        public ConditionRamModel(ChannelRamModel parentChannel)
        {
            // The parent must not be null: the Name and ContextResult setters both dereference it.
            this.parentChannel = parentChannel;
            this.isVectorTypeValue = false;
            this.equationsValue = new List<string>();
            this.contextResultValue = ContextResult.Ok;
        }

        /// <summary>
        /// Gets or sets the name of the RAM condition.
        /// </summary>
        public string Name
        {
            get
            {
                return this.nameValue;
            }

            set
            {
                if (this.nameValue != value)
                {
                    this.nameValue = value;
                    // The URI is derived again on every name change, as the parent URI plus the
                    // name as a child; it cannot be set from outside. Changing the parent Uri
                    // later does not update this value.
                    this.Uri = this.parentChannel.Uri.AddChild(this.nameValue);
                }
            }
        }

        /// <summary>
        /// Gets URI of the RAM condition.
        /// </summary>
        public UriHandler Uri
        {
            get
            {
                return this.uriValue;
            }

            private set
            {
                if (this.uriValue != value)
                {
                    this.uriValue = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the logical expression of the RAM channel.
        /// </summary>
        public string LogicalExpression
        {
            get
            {
                return this.logicalExpressionValue;
            }

            set
            {
                if (this.logicalExpressionValue != value)
                {
                    this.logicalExpressionValue = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the name of the condition this condition is linked to, or null if it is not linked.
        /// </summary>
        public string LinkedTo
        {
            get
            {
                return this.linkedToValue;
            }

            set
            {
                if (this.linkedToValue != value)
                {
                    this.linkedToValue = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the list of equations of the equation condition.
        /// </summary>
        public List<string> Equations
        {
            get
            {
                return this.equationsValue;
            }

            set
            {
                // The list is stored as given, with no copy.
                this.equationsValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the URI of the scaled vector of the condition, if any
        /// </summary>
        public string ScvUri
        {
            get
            {
                return this.scvUriValue;
            }

            set
            {
                this.scvUriValue = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the condition type is Vector or not.
        /// </summary>
        public bool IsVectorType
        {
            get
            {
                return this.isVectorTypeValue;
            }

            set
            {
                if (this.isVectorTypeValue != value)
                {
                    this.isVectorTypeValue = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the description of the condition
        /// </summary>
        public string Description
        {
            get
            {
                return this.descriptionValue;
            }

            set
            {
                if (this.descriptionValue != value)
                {
                    this.descriptionValue = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the context result. If the value is higher, the context result of the parent channel is raised as well.
        /// </summary>
        public ContextResult ContextResult
        {
            get
            {
                return this.contextResultValue;
            }

            set
            {
                // Like the channel, a condition's result only rises; a rise is passed up to the
                // parent, whose setter also keeps only the highest value. For example, a condition
                // going Ok to Warning raises a channel at Ok, but leaves a channel already at
                // Error unchanged.
                if (this.contextResultValue < value)
                {
                    this.contextResultValue = value;

                    // Also update the channel context result
                    this.parentChannel.ContextResult = this.contextResultValue;
                }
            }
        }

        /// <summary>
        /// Clears the resources.
        /// </summary>
        public void Clear()
        {
            // After Clear, the parent link is null, so setting Name or raising ContextResult on
            // this object throws. Clear is meant as the end of the object's use.
            this.parentChannel = null;
            this.nameValue = null;
            this.uriValue = null;
            this.scvUriValue = null;
            this.logicalExpressionValue = null;
            this.linkedToValue = null;
            this.equationsValue?.Clear();
            this.descriptionValue = null;
        }

        /// <summary>
        /// Reset context result to the <i>Value</i>.
        /// </summary>
        /// <param name="resetContextResult">The <i>Value</i> to reset to.</param>
        public void ResetContextResult(ContextResult resetContextResult)
        {
            if (resetContextResult != ContextResult.Undefined)
            {
                // As with the channel, Undefined is ignored, and this does not pass anything up to
                // the parent.
                this.contextResultValue = resetContextResult;
            }
        }
    }
}
