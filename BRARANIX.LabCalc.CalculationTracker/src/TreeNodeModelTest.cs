using BRARANIX.LabCalc.Calculation.Tracker.File;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;

namespace BRARANIX.LabCalc.Calculation.Tracker.UI
{
    /// <summary>
    /// Display model for a test node of the Generic Calculator tree, which holds its sections. Its
    /// status is the worst status of its contexts and of its sections.
    /// </summary>
    public class TreeNodeModelTest
    {
        private ContextResult status;

        /// <summary>
        /// A test node without a context (made for a section whose test context is missing)
        /// starts as Undefined.
        /// </summary>
        public TreeNodeModelTest(TrackerContext context)
        {
            Sections = new SortedDictionary<string, TreeNodeModelSection>();
            status = ContextResult.Undefined;
            MergeContext(context);
        }

        [LocalizedDisplayName("ImporterExporterTree_Name")]
        [LocalizedCategory("ImporterExporterTree_Category_TestProperties")]
        public string Name { get; internal set; } = string.Empty;

        [LocalizedDisplayName("ImporterExporterTree_Status")]
        [LocalizedCategory("ImporterExporterTree_Category_TestProperties")]
        [ReadOnly(true)]
        public ContextResult Status
        {
            get { return status; }

            // Status only rises.
            set
            {
                if (value > status)
                {
                    status = value;
                }
            }
        }

        /// <summary>
        /// Keyed by name, so sections are shown and exported in name order.
        /// </summary>
        [Browsable(false)]
        public SortedDictionary<string, TreeNodeModelSection> Sections { get; }

        /// <summary>
        /// Tree label.
        /// </summary>
        internal string Text
        {
            get { return Name; }
        }

        /// <summary>
        /// Takes in one more context of the same test: its result counts towards the status.
        /// </summary>
        internal void MergeContext(TrackerContext context)
        {
            if (context != null)
            {
                Status = context.TrackerContextResult;
            }
        }

        /// <summary>
        /// Writes {"name":..,"status":..,"sections":[...]}; the "sections" array is left out when
        /// there are no sections.
        /// </summary>
        public void ToJson(StringBuilder sb)
        {
            bool first = true;
            sb.Append("{");

            TreeNodeModel.AddString(ref first, sb, "name", Name);
            TreeNodeModel.AddString(ref first, sb, "status", Enum.GetName(Status.GetType(), Status));

            if (Sections.Count > 0)
            {
                if (!first)
                {
                    sb.Append(",");
                }

                sb.Append("\"sections\":[");

                bool firstSection = true;

                foreach (var section in Sections)
                {
                    if (firstSection)
                    {
                        firstSection = false;
                    }
                    else
                    {
                        sb.Append(",");
                    }

                    section.Value.ToJson(sb);
                }

                sb.Append("]");
            }

            sb.Append("}");
        }
    }
}
