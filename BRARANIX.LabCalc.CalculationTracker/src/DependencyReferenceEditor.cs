/*
 * Lets a property grid open a modal dialog that lists a tree node's channel dependencies.
 * EditValue reads the edited TreeNodeModel and builds one ChannelDependencyModel for each child
 * context. Each model holds an image, a two-part type string, and the node's target unit and data
 * type. The list, a count label and the node's condition expression then go to DependencyForm.
 */
using BRARANIX.LabCalc.Environment.Utilities;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using BRARANIX.LabCalc.Calculation.Tracker.File;
using System.Collections.Generic;
using BRARANIX.LabCalc.Environment.Localizaton;

namespace BRARANIX.LabCalc.Calculation.Tracker.UI
{
    /// <summary>
    /// Reference to a dependency editor
    /// </summary>
    class DependencyReferenceEditor : UITypeEditor
    {
        /// <summary>
        /// Make the value editable
        /// </summary>
        /// <param name="context">context</param>
        /// <returns>the modal edit style</returns>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // Modal makes the property grid show an ellipsis button that calls EditValue.
            return UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// Edit the value
        /// </summary>
        /// <param name="context">context</param>
        /// <param name="provider">service provider</param>
        /// <param name="value">value to edit</param>
        /// <returns>value</returns>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            TreeNodeModel editedTreeNodeModel = context.Instance as TreeNodeModel;

            // With no tree node model or context, there is nothing to list, so the base editor
            // handles the value and no dialog opens.
            if (editedTreeNodeModel == null || editedTreeNodeModel.Context == null)
            {
                return base.EditValue(context, provider, value);
            }

            List<ChannelDependencyModel> computedChannelDependencyModels = new List<ChannelDependencyModel>();

            if (editedTreeNodeModel.Context.ChildrenContexts != null && editedTreeNodeModel.Context.ChildrenContexts.Count > 0)
            {
                foreach (var childContext in editedTreeNodeModel.Context.ChildrenContexts)
                {
                    // Children whose second item is null are skipped and are left out of the count
                    // in the label.
                    if (childContext.Item2 != null)
                    {
                        int imageIndex = ProjectConstants.ChannelGoodID;

                        if (childContext.Item2.TrackerContextResult == ContextResult.Failed)
                        {
                            imageIndex = ProjectConstants.ChannelBadID;
                        }

                        Image imageOfTypeURI = null;

                        // The image comes from the edited node's own tree list entry, so every row
                        // shares it; with no tree node, the image stays null.
                        if (editedTreeNodeModel.ReferenceToTreeListNode != null)
                        {
                            imageIndex = editedTreeNodeModel.ReferenceToTreeListNode.ImageIndex;

                            // The bounds check keeps a negative or too-large index from reading
                            // outside the image list.
                            if (editedTreeNodeModel.ReferenceToTreeListNode.TreeList.SelectImageList is ImageList imageList
                               && imageIndex >= 0 && imageList.Images.Count > imageIndex)
                            {
                                imageOfTypeURI = imageList.Images[imageIndex];
                            }
                        }

                        string typeUri = ":";
                        UriHandler childUriHandler = UriHandler.Create(childContext.Item2.ContextUri);

                        // For a URI split into entries [x, y, z], typeUri becomes "y:z"; entry 0
                        // is not used, and shorter URIs keep ":".
                        if (childUriHandler.Length > 2)
                        {
                            typeUri = childUriHandler[1] + ":" + childUriHandler[2];
                        }

                        computedChannelDependencyModels.Add(new ChannelDependencyModel(imageOfTypeURI, typeUri, editedTreeNodeModel.TargetUnit, editedTreeNodeModel.DataType));
                    }
                }
            }
            // With three non-null children, DependsOnEquationChannels is formatted with 3.
            string label = string.Format(Strings.DependsOnEquationChannels, computedChannelDependencyModels.Count);

            DependencyForm dependencyForm = new DependencyForm();
            dependencyForm.SetModel(label, computedChannelDependencyModels, editedTreeNodeModel.ConditionExpression);
            // Blocks until the user closes the dialog; its result is not read.
            dependencyForm.ShowDialog();

            // The dialog only displays data, so the property keeps the value it had.
            return base.EditValue(context, provider, value);
        }
    }
}
