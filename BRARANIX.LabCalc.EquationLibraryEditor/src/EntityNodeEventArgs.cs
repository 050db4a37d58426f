/*
 * Carries the context of an event about an equation tree node: the node, an IntelliSense provider
 * accessor, whether at most one node is selected, and optional text to highlight. All values are
 * fixed at construction and exposed read-only.
 */
namespace BRARANIX.LabCalc.Equation.Library.UI
{
    using System;

    using BRARANIX.LabCalc.Environment.Settings;

    public class EntityNodeEventArgs : EventArgs
    {
        private EquationEntityTreeListNode nodeValue;

        private IntelliSenseProviderAccessor intelliSenseProviderValue;

        private bool oneOrLessNodesSelectedValue;

        private string textToHighlight;

        /// <summary>
        /// oneNodeSelected defaults to true and textToHighlight to null, so a caller with one node
        /// and nothing to highlight passes only the first two arguments.
        /// </summary>
        public EntityNodeEventArgs(EquationEntityTreeListNode node, IntelliSenseProviderAccessor intelliSenseProvider, bool oneNodeSelected = true, string textToHighlight = null)
        {
            this.nodeValue = node;
            this.intelliSenseProviderValue = intelliSenseProvider;
            this.oneOrLessNodesSelectedValue = oneNodeSelected;
            this.textToHighlight = textToHighlight;
        }

        /// <summary>
        /// Being private, this parameterless constructor can't be called from outside, so other
        /// code must supply a node and provider.
        /// </summary>
        private EntityNodeEventArgs()
        {
        }

        public EquationEntityTreeListNode Node
        {
            get
            {
                return this.nodeValue;
            }
        }

        public IntelliSenseProviderAccessor IntelliSenseProvider
        {
            get
            {
                return this.intelliSenseProviderValue;
            }
        }

        public bool OneOrLessNodesSelected
        {
            get
            {
                return this.oneOrLessNodesSelectedValue;
            }
        }

        public string TextToHighlight
        {
            get
            {
                return this.textToHighlight;
            }
        }
    }
}
