/*
 * Models one section of the tracker tree: a name, description and SCV text, plus channel nodes
 * kept in a SortedDictionary so that iteration and ToJson follow key order. The constructor stores
 * the parent test, name, description and SCV, then takes the optional context's result as the
 * section's status. Status can only rise, and raising it also raises the parent TreeNodeModelTest,
 * just as TreeNodeModel raises this class. ToJson reuses TreeNodeModel.AddString and nests each
 * channel's own JSON object.
 */
using BRARANIX.LabCalc.Environment;
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Environment.Logging;
using BRARANIX.LabCalc.Environment.Utilities;
using BRARANIX.LabCalc.Calculation.Tracker.File;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;

namespace BRARANIX.LabCalc.Calculation.Tracker.UI
{
    public class TreeNodeModelSection
    {
        #region Properties

        private string errorOnCreate = string.Empty;

        /// <summary>
        /// The raw SCV as assigned; ScvFormatted holds the display form.
        /// </summary>
        private string scv = string.Empty;
        private string name = string.Empty;
        /// <summary>
        /// "Parent : Name" from the SCV URI, or the raw value when it is blank.
        /// </summary>
        internal string ScvFormatted { get; set; } = string.Empty;
        private string description = string.Empty;

        [LocalizedDisplayName("TreeNodeModelSection_Name")]
        [LocalizedCategory("TreeNodeModelSection_CategorySectionProperties")]
        public string Name
        {
            get { return name; }
            internal set
            {

            }
        }

        [LocalizedDisplayName("TreeNodeModelSection_SCV")]
        [LocalizedCategory("TreeNodeModelSection_CategorySectionProperties")]
        public string SCV
        {
            // Returns the formatted text, not the raw URI.
            get { return ScvFormatted; }
            internal set
            {
                scv = value;
                ScvFormatted = value;

                // A blank SCV is left as is and is not parsed as a URI. For example, parent "P"
                // and name "N" give "P : N".
                if (!string.IsNullOrWhiteSpace(scv))
                {
                    UriHandler temp = UriHandler.Create(scv);
                    ScvFormatted = string.Format("{0} : {1}", temp.Parent.Name, temp.Name);
                }
            }
        }

        [LocalizedDisplayName("TreeNodeModelSection_SectionDescription")]
        [LocalizedCategory("TreeNodeModelSection_CategorySectionProperties")]
        public string Description
        {
            get { return description; }
            internal set
            {

            }
        }

        TrackerContext context;
        ContextResult status;
        TreeNodeModelTest parentTest;

        [LocalizedDisplayName("ImporterExporterTree_Status")]
        [LocalizedCategory("TreeNodeModelSection_CategorySectionProperties")]
        [ReadOnly(true)]
        public ContextResult Status
        {
            get
            {
                return status;
            }

            set
            {
                try
                {
                    // Lower or equal values are ignored, so a section's status never drops.
                    if (value > status)
                    {
                        status = value;
                    }

                    // Passes the raised status up, so the test shows at least the highest section
                    // status.
                    if (parentTest != null && status > parentTest.Status)
                    {
                        parentTest.Status = status;
                    }
                }
                catch
                {
                }
            }

        }

        /// <summary>
        /// Hidden from the property grid; the channels are ordered by key with the default string
        /// comparer.
        /// </summary>
        [Browsable(false)]
        public SortedDictionary<string, TreeNodeModel> Channels { get; set; }

        [LocalizedDisplayName("TreeNodeModelSection_InternalTrackerErrors")]
        [LocalizedCategory("TreeNodeModelSection_CategorySectionProperties")]
        public string Error
        {
            get
            {
                return string.Empty;
            }

            internal set
            {
            }
        }

        /// <summary>
        /// The section name, with the formatted SCV in brackets when present: "Setup" with "P : N"
        /// gives "Setup [P : N]".
        /// </summary>
        internal string Text
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(ScvFormatted))
                {
                    return name + " [" + ScvFormatted + "]";
                }
                else
                {
                    return name;
                }
            }

            private set
            {
                name = value;
            }
        }

        internal TrackerContext Context
        {
            get
            {
                return context;
            }
            set
            {
                context = value;
            }
        }

        #endregion Properties

        #region Functions

        /// <summary>
        /// The parent test is stored before InitializeContext runs, so the status taken from the
        /// context reaches it. Channels starts empty.
        /// </summary>
        public TreeNodeModelSection(string name, string description, string scv, TrackerContext context = null, TreeNodeModelTest parentTest = null)
        {
            this.parentTest = parentTest;

            Channels = new SortedDictionary<string, TreeNodeModel>();

            this.name = name;

            this.description = description;

            // Assigned through the property so ScvFormatted is computed at the same time.
            SCV = scv;

            status = ContextResult.Undefined;

            this.Context = context;

            this.InitializeContext();
        }

        /// <summary>
        /// Writes {"name":...,"scv":...,"description":...,"status":...,"channels":[...]}. Empty
        /// members are omitted, and the channels array appears only when there is at least one
        /// channel. For example: {"name":"S","status":"...","channels":[{...},{...}]}.
        /// </summary>
        public void ToJson(StringBuilder sb)
        {
            bool first = true;
            sb.Append("{");

            TreeNodeModel.AddString(ref first, sb, "name", Name);
            TreeNodeModel.AddString(ref first, sb, "scv", SCV);
            TreeNodeModel.AddString(ref first, sb, "description", Description);
            TreeNodeModel.AddString(ref first, sb, "status", Enum.GetName(Status.GetType(), Status));

            if (Channels.Count > 0)
            {
                // Shares the first flag with AddString, so a comma precedes "channels" only if an
                // earlier member was written.
                if (first)
                {
                    first = false;
                }
                else
                {
                    sb.Append(",");
                }

                sb.Append("\"channels\":[");

                bool firstChannel = true;

                foreach (var channel in this.Channels)
                {
                    if (firstChannel)
                    {
                        firstChannel = false;
                    }
                    else
                    {
                        sb.Append(",");
                    }

                    channel.Value.ToJson(sb);
                }

                sb.Append("]");
            }

            sb.Append("}");
        }

        #endregion Functions

        #region Methods

        /// <summary>
        /// Collects errors forwarded from channel nodes, separated by CRLF.
        /// </summary>
        internal void AddError(string newError)
        {
            if (string.IsNullOrWhiteSpace(errorOnCreate))
            {
                errorOnCreate = newError;
            }
            else
            {
                errorOnCreate += "\r\n" + newError;
            }
        }

        /// <summary>
        /// With a context, the status is raised to its TrackerContextResult through the Status
        /// setter, which also updates the parent test.
        /// </summary>
        private void InitializeContext()
        {
            try
            {
                if (this.context != null)
                {
                    IList<Tuple<MessageTag, string, ContextResult>> standardTaggedMessages = this.context.StandardTaggedMessages;

                    StringBuilder noRunMessages = new StringBuilder();

                    this.Status = this.context.TrackerContextResult;
                }
            }
            catch
            { }
        }

        #endregion Methods

    }
}
