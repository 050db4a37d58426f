using BRARANIX.LabCalc.Calculation.Tracker.UI;
using BRARANIX.LabCalc.TestData.DataModel;
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using Localizaton = BRARANIX.LabCalc.Environment.Localizaton;

namespace BRARANIX.LabCalc.Calculation.Tracker.UI {
    /// <summary>
    ///     Class <c>ValueMessagesEditor</c> implements <see cref="UITypeEditor"/> type editor.
    /// </summary>
    internal class ValueMessagesEditor : UITypeEditor {
        /// <summary>
        ///     Overrides <see cref="UITypeEditor.GetEditStyle"/> method to return our required editstyle.
        /// </summary>
        /// <param name="context">An <see cref="ITypeDescriptorContext"/> that can be used to gain additional context
        ///     information.
        /// </param>
        /// <returns>A UITypeEditorEditStyle value that indicates the style of editor used by the
        ///     <see cref="EditValue(ITypeDescriptorContext, IServiceProvider, object)"/> method.
        ///     If the UITypeEditor does not support this method, GetEditStyle returns UITypeEditorEditStyle.None.
        /// </returns>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) {
            return UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        ///     Overrides <see cref="UITypeEditor.EditValue"/> method. The values viewer with the dumped values
        ///     is shown.
        /// </summary>
        /// <param name="context">An <see cref="ITypeDescriptorContext"/> that can be used to gain additional context
        ///     information.
        /// </param>
        /// <param name="provider">An <see cref="IServiceProvider"/> that this editor can use to obtain services.
        /// </param>
        /// <param name="value">The object to edit.</param>
        /// <returns>The unchanged value.</returns>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) {
            // Typed dynamic so the same member calls bind at run time on either node type; a
            // member missing on the actual type throws only when reached.
            dynamic treeNodeModel = null;

            if (context.Instance is TreeNodeModel) {
                treeNodeModel = context.Instance as TreeNodeModel;
            } else if (context.Instance is ImporterExporterTreeChannelNodeModel) {
                treeNodeModel = context.Instance as ImporterExporterTreeChannelNodeModel;
            }

            // When the instance is neither node type, no grid is filled and the viewer is still
            // shown with whatever it already held.
            if (treeNodeModel != null) {
                System.Collections.Generic.List<string> values = treeNodeModel?.GetDumpValues();

                // Falls back to the localized "not available" text when the name is null or
                // whitespace, so the title never starts empty.
                string resultName = Localizaton.Strings.TrackerUI_not_available;
                if (context.Instance is TreeNodeModel) {
                    resultName = string.IsNullOrWhiteSpace(treeNodeModel.Name)
                        ? Localizaton.Strings.TrackerUI_not_available
                        : treeNodeModel.Name;
                } else if (context.Instance is ImporterExporterTreeChannelNodeModel) {
                    // Importer/exporter channels are titled by LongName, plain tree nodes by Name.
                    resultName = string.IsNullOrWhiteSpace(treeNodeModel.LongName)
                        ? Localizaton.Strings.TrackerUI_not_available
                        : treeNodeModel.LongName;
                }

                // A missing unit leaves empty brackets, e.g. "Temp []".
                string serviceName = string.IsNullOrWhiteSpace(treeNodeModel.TargetUnit)
                    ? string.Empty
                    : treeNodeModel.TargetUnit;

                string title =
                    string.Format("{0} [{1}]", resultName, serviceName);

                // Any exception while filling is swallowed, so the viewer still opens, possibly
                // showing earlier contents.
                try {
                    // A null dump is replaced by an empty list so the grid is filled with no rows
                    // instead of being passed null.
                    if (values == null) {
                        values = new System.Collections.Generic.List<string>();
                    }

                    Manager.Instance.ValuesViewer.FillGrid(title, values);
                } catch { }
            }

            Manager.Instance.ValuesViewer.Show();

            // The base call returns the incoming value unchanged, so viewing never alters the
            // property.
            return base.EditValue(context, provider, value);
        }
    }
}
