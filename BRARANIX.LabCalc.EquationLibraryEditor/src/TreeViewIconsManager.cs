/*
 * Chooses the TreeViewIconTypes value shown for each kind of node in the equation tree: storage,
 * section, channel, condition and equation. Validity is checked before the regular icon, so a
 * faulty channel or condition, or a section holding a faulty channel, shows InvalidStatus. Every
 * public method wraps its work in a catch that falls back to a plain icon instead of throwing.
 * CheckVectorExists serves the condition method by looking at sibling conditions.
 */
namespace BRARANIX.LabCalc.Equation.Library.UI
{
    using Equation.Library.DataModel;
    using Equation.Library.UI;

    public class TreeViewIconsManager
    {
        #region GetStorageIconType

        /// <summary>
        /// Gets the storage icon type.
        /// </summary>
        /// <param name="storage">The storage.</param>
        /// <param name="isMultipleFileStorage">if set to <c>true</c> [is multiple file storage].</param>
        /// <returns></returns>
        public static TreeViewIconTypes GetStorageIconType(EquationStorage storage, bool isMultipleFileStorage)
        {
            try
            {
                return isMultipleFileStorage ? TreeViewIconTypes.MultipleFileStorage :
                                               TreeViewIconTypes.SingleFileStorage;
            }
            catch
            {
                return TreeViewIconTypes.SingleFileStorage;
            }
        }

        #endregion GetStorageIconType

        #region GetSectionIconType

        /// <summary>
        /// Gets the section icon type.
        /// </summary>
        /// <param name="section">The section.</param>
        /// <returns></returns>
        public static TreeViewIconTypes GetSectionIconType(EquationSection section)
        {
            try
            {
                // A null section throws here and falls back to Section through the catch.
                EquationCollection<EquationChannel> childChannels = section.Channels;

                if (childChannels != null && childChannels.Count > 0)
                {
                    // A single invalid child channel marks the whole section invalid; null entries
                    // are skipped.
                    foreach (EquationChannel node in childChannels)
                    {
                        if (node != null && !node.Valid)
                        {
                            return TreeViewIconTypes.InvalidStatus;
                        }
                    }
                }

                // SectionWithScv needs both a section control vector and a Father on that vector;
                // a vector with no Father shows as a plain section.
                return section?.SectionControlVector == null ||  section?.SectionControlVector?.Father == null ?
                                                                TreeViewIconTypes.Section :
                                                                TreeViewIconTypes.SectionWithScv;
            }
            catch
            {
                return TreeViewIconTypes.Section;
            }
        }

        #endregion GetSectionIconType

        #region GetChannelIconType

        /// <summary>
        /// Gets the channel icon type.
        /// </summary>
        /// <param name="channel">The channel.</param>
        /// <returns></returns>
        public static TreeViewIconTypes GetChannelIconType(EquationChannel channel)
        {
            try
            {
                // A null channel skips the validity check and ends as LeafChannel below.
                if (channel != null && !channel.Valid)
                {
                    return TreeViewIconTypes.InvalidStatus;
                }

                // Dependent channels get the parent Channel icon; all others, including null, get
                // LeafChannel.
                return channel?.IsDependent == true ? TreeViewIconTypes.Channel : TreeViewIconTypes.LeafChannel;
            }
            catch
            {
                return TreeViewIconTypes.Channel;
            }
        }

        #endregion GetChannelIconType

        #region GetConditionIconType

        /// <summary>
        /// Gets the type of the condition icon.
        /// </summary>
        /// <param name="condition">The condition.</param>
        /// <returns></returns>
        public static TreeViewIconTypes GetConditionIconType(EquationCondition condition)
        {
            try
            {
                // None as either the condition type or the expression type marks the node invalid.
                // The same test is then applied to the direct children, but grandchildren are not
                // checked. A null condition throws here and yields ScalarCondition.
                if (condition.ConditionType == EquationConditionType.None ||
                    condition.EquationType == EquationExpressionType.None)
                {
                    return TreeViewIconTypes.InvalidStatus;
                }

                if (condition.Conditions != null && condition.Conditions.Count > 0)
                {
                    foreach (EquationCondition child in condition.Conditions)
                    {
                        if (child.ConditionType == EquationConditionType.None ||
                            child.EquationType == EquationExpressionType.None)
                        {
                            return TreeViewIconTypes.InvalidStatus;
                        }
                    }
                }

                // A linked condition takes its icon from the target's type: a
                // LogicalExpressionVector target gives VectorConditionLinked and any other gives
                // ConditionLinked, regardless of this condition's own type.
                if (condition?.LinkedTo != null)
                {
                    return condition.LinkedTo.ConditionType == EquationConditionType.LogicalExpressionVector ?
                           TreeViewIconTypes.VectorConditionLinked :
                           TreeViewIconTypes.ConditionLinked;
                }

                switch (condition?.ConditionType)
                {
                    case EquationConditionType.ScalarCondition:
                        return TreeViewIconTypes.ScalarCondition;
                    case EquationConditionType.LogicalExpressionVector:
                        return TreeViewIconTypes.VectorCondition;
                    // Default and Else follow their siblings. Under a father holding a vector
                    // condition, an Else shows VectorCondition; otherwise it shows
                    // ScalarCondition.
                    case EquationConditionType.Default:
                        return CheckVectorExists(condition)
                               ? TreeViewIconTypes.VectorCondition
                               : TreeViewIconTypes.ScalarCondition;
                    case EquationConditionType.Else:
                        return CheckVectorExists(condition)
                               ? TreeViewIconTypes.VectorCondition
                               : TreeViewIconTypes.ScalarCondition;
                    // Any other type, and any exception, falls back to ScalarCondition.
                    default:
                        return TreeViewIconTypes.ScalarCondition;
                }
            }
            catch
            {
                return TreeViewIconTypes.ScalarCondition;
            }
        }

        #endregion GetConditionIconType

        #region GetEquationIconType

        /// <summary>
        /// Gets the type of the equation icon.
        /// </summary>
        /// <param name="condition">The condition.</param>
        /// <param name="link">if set to <c>true</c> [link].</param>
        /// <returns></returns>
        public static TreeViewIconTypes GetEquationIconType(EquationCondition condition, bool link)
        {
            try
            {
                // Only the link flag decides the icon.
                return link ? TreeViewIconTypes.EquationOfConditionLinked : TreeViewIconTypes.EquationOfCondition;
            }
            catch
            {
                return TreeViewIconTypes.EquationOfCondition;
            }
        }

        /// <summary>
        /// Checks the if another vector condition exists, condition type is multiple, so only check 
        /// if there are any elements in the parent that are of type vector condition.
        /// </summary>
        /// <param name="condition">The condition.</param>
        private static bool CheckVectorExists(EquationCondition condition)
        {
            // Returns false when the condition, its Father or the Father's children are null.
            if (condition != null && condition.Father != null && condition.Father.Children != null)
            {
                // All children of the father are scanned, the condition itself included, and
                // entities that are not conditions are skipped. The first LogicalExpressionVector
                // found ends the scan with true.
                foreach (EquationStorageEntity child in condition.Father.Children)
                {
                    if (!(child is EquationCondition cnd))
                    {
                        continue;
                    }

                    if (cnd.ConditionType == EquationConditionType.LogicalExpressionVector)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        #endregion GetEquationIconType
    }
}
