/*
 * Static helpers for an equation library tree (storage, sections, channels, and conditions that
 * can nest inside conditions) and for the instance folders that hold such libraries on disk. Most
 * methods report through a returned string, which is empty on success and holds a localized or
 * exception message otherwise; batch operations also hand back an out dictionary mapping each
 * entity that could not be handled to its message. Deletion first detaches each item from its
 * father's Children, and only for items that failed there does it fall back to the type-specific
 * DeleteChannels or DeleteConditions paths. GetAllChildren is the shared subtree walk that naming,
 * condition deletion and condition linking rely on. The file-system helpers sort patch folders and
 * library files, pick a free library file name, validate paths, and create, rename or delete
 * instance folders under the folder returned by Deployment.GetPathToDataFolder.
 */
using BRARANIX.LabCalc.Equation.Library.DataModel;
using BRARANIX.LabCalc.Equation.Library.Parsers;
using BRARANIX.LabCalc.Equation.Library.Storage;
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Environment.Settings;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace BRARANIX.LabCalc.Environment.Utilities
{
    /// <summary>
    /// ReusableOperations
    /// </summary>
    public static class ELReusableOperations
    {
        #region Constants
        /// <summary>
        /// Defines the <see cref="DefaultEquation" />
        /// </summary>
        public const string DefaultEquation = "0";
        #endregion

        #region Public
        /// <summary>
        /// MakeNewEntity
        /// </summary>
        /// <param name="father">The <see cref="EquationStorageEntity"/></param>
        /// <param name="name">The <see cref="string"/></param>
        /// <param name="child">The <see cref="EquationStorageEntity"/></param>
        /// <param name="logicalExpression">The <see cref="string"/></param>
        /// <returns>The <see cref="string"/></returns>
        public static string MakeNewEquatioEntity(EquationStorageEntity father, string name, out EquationStorageEntity child, string logicalExpression = "")
        {
            // Returns an empty string with child set on success; on every failure path child is
            // set to null and the message is returned instead.
            if (father == null)
            {
                child = null;
                return Strings.ParentEntityIsNull;
            }

            if (string.IsNullOrWhiteSpace(name))
            {
                child = null;
                return Strings.CannotCreateChildWithEmptyName;
            }
            // Stays empty on the four supported parent types; only the default branch and the
            // catch replace it with a message.
            var result = string.Empty;

            // The parent is cast with "as" from its EntityType, so if EntityType disagrees with
            // the runtime class the cast yields null, the Add call throws, and the catch turns
            // that into the returned message.
            try
            {
                switch (father.EntityType)
                {
                    case EquationEntity.Storage:
                        //main node
                        var s = new EquationSection(name, father.Core);
                        (father as EquationStorage).Sections.Add(s);

                        child = s;

                        break;
                    // A new channel under a section starts with Double data and gets its
                    // permutation mode from IsPatterned, read after it is added to the section.
                    case EquationEntity.Section:
                        var c = new EquationChannel(name, father.Core);

                        c.DataType = TestData.DataModel.DataType.Double;

                        (father as EquationSection).Channels.Add(c);

                        // This is the same IsPatterned rule that UpdateProperties applies again
                        // whenever a channel is renamed.
                        if (c.IsPatterned)
                        {
                            c.PermutationType = PatternPermutationType.All;
                        }
                        else
                        {
                            c.PermutationType = PatternPermutationType.None;
                        }

                        child = c;

                        break;
                    // A condition directly under a channel starts with the caller's logical
                    // expression (empty by default) and DefaultEquation as its equation.
                    case EquationEntity.Channel:
                        var n1 = new EquationCondition(name, father.Core);
                        n1.LogicalExpression = logicalExpression;
                        n1.Equation = DefaultEquation;
                        n1.Description = string.Empty;

                        (father as EquationChannel).Conditions.Add(n1);

                        child = n1;
                        break;
                    // Nested condition: same defaults as a channel-level condition, but it is
                    // added to the parent condition's own Conditions collection.
                    case EquationEntity.Condition:
                        var n2 = new EquationCondition(name, father.Core);
                        n2.LogicalExpression = logicalExpression;
                        n2.Equation = DefaultEquation;
                        n2.Description = string.Empty;

                        (father as EquationCondition).Conditions.Add(n2);

                        // A condition that has child conditions keeps an empty equation of its
                        // own; Deletion puts DefaultEquation back once the last child condition is
                        // removed.
                        if ((father as EquationCondition).Conditions.Count > 0)
                        {
                            (father as EquationCondition).Equation = string.Empty;
                        }

                        child = n2;
                        break;
                    // Any other parent type, for example a channel-level entity type not covered
                    // above, cannot take children here and yields CreateInstanceFailed.
                    default:
                        child = null;
                        result = Strings.CreateInstanceFailed;
                        break;
                }
            }
            catch (Exception ex)
            {
                // Exceptions from constructors or collection adds are not rethrown; the caller
                // sees only the message text and a null child.
                result = ex.Message;
                child = null;
            }

            return result;
        }

        /// <summary>
        /// Deletion
        /// </summary>
        /// <param name="items">The <see cref="List{EquationStorageEntity}"/></param>
        /// <param name="failed">The <see cref="Dictionary{EquationStorageEntity, string}"/></param>
        /// <returns>The <see cref="string"/></returns>
        public static string Deletion(List<EquationStorageEntity> items, out Dictionary<EquationStorageEntity, string> failed)
        {
            // Returns an empty string when every item was removed, either in the first pass or by
            // the fallback; otherwise it returns a summary with the failure count.
            var result = string.Empty;
            failed = new Dictionary<EquationStorageEntity, string>();
            // Collects items whose plain removal from the father's Children threw; only these go
            // through the type-specific fallback below.
            Dictionary<EquationStorageEntity, string> preDeletionFails = new Dictionary<EquationStorageEntity, string>();

            if (items == null || items.Count == 0)
            {
                result = Strings.NothingToDelete;
                return result;
            }

            // The fallback branch is chosen from the first item's type alone, so the list is
            // expected to hold entities of one type.
            EquationEntity type = items[0].EntityType;

            foreach (EquationStorageEntity item in items)
            {
                try
                {
                    // An item without a father is neither removed nor recorded as failed; it
                    // simply passes through this loop.
                    var father = item.Father;

                    if (father != null)
                    {
                        //first we take out the entity from its father children collection
                        father.Children.Remove(item);

                        //if the condition is a compositted condition and if the deleted condition
                        //was the last condition of the father condition, then reset father's equation to "0"
                        if ((father is EquationCondition) && (father as EquationCondition).Conditions.Count == 0)
                        {
                            (father as EquationCondition).Equation = ELReusableOperations.DefaultEquation;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Each key can be added only once, so each item is expected to appear once in
                    // the input list.
                    preDeletionFails.Add(item, ex.Message);
                }
            }

            //this means that something went wrong, retry with the type specific deletion
            if (preDeletionFails.Count > 0)
            {
                //sections are different, we have special handing for it
                switch (type)
                {
                    // A failed section is removed as a whole only if no channel outside the failed
                    // sections refers to any of its channels.
                    case EquationEntity.Section:
                        ArrayList allChannelsOfAllDeletedSections = new ArrayList(); //flatten deleted sections
                        ArrayList sucessfullyDeletedSections = new ArrayList(); //flatten deleted sections
                        // Channel failures from the section path are collected here but are not
                        // merged into failed.
                        Dictionary<EquationStorageEntity, string> channelFailed = new Dictionary<EquationStorageEntity, string>();

                        foreach (EquationStorageEntity section in preDeletionFails.Keys)
                        {
                            EquationSection s = section as EquationSection;

                            // Starts true and is cleared by the first outside reference found;
                            // both loops below stop early once it is false.
                            bool sectionCanBeSafelyDeleted = true;

                            //first check to see if we can safely delete this section:
                            foreach (EquationChannel c in s.Channels)
                            {
                                //1. cannot have referenced entites outside of this section
                                if (c?.ReferencedByChannels?.Count > 0)
                                {
                                    foreach (EquationChannel referencedByChannel in c.ReferencedByChannels)
                                    {
                                        // A referencing channel whose own section is also among
                                        // the failed sections does not block deletion, so two
                                        // sections that refer to each other can be removed
                                        // together.
                                        if (!preDeletionFails.Keys.Contains(referencedByChannel.Section))
                                        {
                                            sectionCanBeSafelyDeleted = false;
                                            break;
                                        }
                                    }
                                }

                                if (!sectionCanBeSafelyDeleted)
                                {
                                    break;
                                }
                            }

                            if (sectionCanBeSafelyDeleted)
                            {
                                sucessfullyDeletedSections.Add(s);

                                // Channels of all removable sections are gathered so that
                                // DeleteChannels can order them across sections by calculation
                                // dependency.
                                foreach (EquationChannel c in s.Channels)
                                {
                                    allChannelsOfAllDeletedSections.Add(c);
                                }
                            }
                            else
                            { //collect failed section delete items
                                // The section keeps the exception message from the first removal
                                // pass as its reason.
                                failed.Add(s, preDeletionFails[s]);
                            }
                        }

                        // Channels are removed first and the now emptied sections afterwards, from
                        // the storage's Children.
                        DeleteChannels(allChannelsOfAllDeletedSections, out channelFailed);

                        foreach (var item in sucessfullyDeletedSections)
                        {
                            try
                            {
                                var section = item as EquationSection;
                                section.EquationStorage.Children.Remove(section);
                            }
                            catch (Exception ex)
                            {
                                failed.Add(item as EquationSection, ex.Message);
                            }
                        }

                        break;

                    case EquationEntity.Channel:
                        // DeleteChannels assigns a new dictionary to failed, replacing the one
                        // created at the start; its returned string is overwritten by the summary
                        // below.
                        result = DeleteChannels(new ArrayList(preDeletionFails.Keys), out failed);
                        break;

                    case EquationEntity.Condition:
                        result = DeleteConditions(new ArrayList(preDeletionFails.Keys), out failed);
                        break;

                    // Storage or any other type has no fallback; the summary below still reflects
                    // only what is in failed.
                    default:
                        result = Strings.DeletionErrors;
                        break;
                }

                // With 2 channels left in failed, for example, the result is
                // FailedToDeleteSeveralItems formatted with 2 and Channel.
                if (failed.Count > 0)
                {
                    result = string.Format(Strings.FailedToDeleteSeveralItems, failed.Count, type);
                }
                else
                {
                    result = string.Empty;
                }
            }
            else
            {
                result = string.Empty;
            }

            return result;
        }

        #region condition reusable operations
        /// <summary>
        /// DeleteConditions
        /// </summary>
        /// <param name="conditions">The <see cref="ArrayList"/></param>
        /// <param name="failed">The <see cref="Dictionary{EquationStorageEntity, string}"/></param>
        /// <returns>The <see cref="string"/></returns>
        private static string DeleteConditions(ArrayList conditions, out Dictionary<EquationStorageEntity, string> failed)
        {
            // The returned string is DeletionErrors if any condition could not be removed from its
            // father, and empty otherwise.
            failed = new Dictionary<EquationStorageEntity, string>();
            string result = string.Empty;

            if (conditions == null || conditions.Count == 0)
            {
                failed = null;
                result = Strings.NothingToDelete;
            }

            // Flat list of the given conditions followed by their descendants, built while the
            // links of those descendants are broken.
            List<EquationStorageEntity> liste = new List<EquationStorageEntity>();

            foreach (var item in conditions)
            {
                EquationCondition c1 = item as EquationCondition;

                // For a condition with children, its whole subtree is visited so that every
                // descendant condition with a LinkedTo loses its link before the parent is
                // detached.
                if (c1 != null && c1.Children.Count > 0)
                {
                    List<EquationStorageEntity> children = new List<EquationStorageEntity>();
                    GetAllChildren(c1, children);

                    liste.Add(c1);

                    foreach (EquationStorageEntity entity in children)
                    {
                        //break the link of this entity
                        if ((entity as EquationCondition).LinkedTo != null)
                        {
                            BreakLink(entity as EquationCondition);
                        }

                        liste.Add(entity as EquationCondition);
                    }
                }
                else
                {
                    liste.Add(c1);
                }
            }

            // Only the conditions passed in are detached from their fathers; their descendants are
            // not removed one by one here.
            foreach (var item in conditions)
            {
                var x = item as EquationCondition;

                if (x != null)
                {
                    try
                    {
                        //remove
                        x.Father.Children.Remove(x);
                    }
                    catch (Exception ex)
                    {
                        // A failure is recorded against that condition and the loop moves on to
                        // the remaining ones.
                        failed.Add(x, ex.Message);
                    }
                }
            }

            if (failed.Count > 0)
            {
                result = Strings.DeletionErrors;
            }
            else
            {
                result = string.Empty;
            }

            return result;
        }

        /// <summary>
        /// BreakLink
        /// </summary>
        /// <param name="condition">The <see cref="EquationCondition"/></param>
        /// <returns>The <see cref="string"/></returns>
        public static string BreakLink(EquationCondition condition)
        {
            // Returns EntityIsNull for a null argument; otherwise always returns an empty string,
            // whether or not a link was present.
            string result = string.Empty;
            if (condition == null)
            {
                return Strings.EntityIsNull;
            }

            // Clearing the link keeps any equation the condition already holds; only an empty one
            // is reset, so "" becomes "0" while "x+1" stays.
            if (condition.LinkedTo != null)
            {
                condition.LinkedTo = null;
                condition.Equation = string.IsNullOrEmpty(condition.Equation)
                    ? ELReusableOperations.DefaultEquation
                    : condition.Equation;
            }

            return result;
        }
        #endregion

        #region channel reusable operations
        /// <summary>
        /// DeleteChannels
        /// </summary>
        /// <param name="channels">The <see cref="ArrayList"/></param>
        /// <param name="failed">The <see cref="Dictionary{EquationStorageEntity, string}"/></param>
        /// <returns>The <see cref="string"/></returns>
        private static string DeleteChannels(ArrayList channels, out Dictionary<EquationStorageEntity, string> failed)
        {
            // The result stays empty after the early exit, so callers learn about problems only
            // from the failed dictionary.
            string result = string.Empty;
            failed = new Dictionary<EquationStorageEntity, string>();

            if (channels == null || channels.Count == 0)
            {
                failed = null;
                result = Strings.NothingToDelete;
                return result;
            }

            //First check referencing

            List<string> allNames = new List<string>();
            // The storage is taken from the first channel, so all channels are expected to belong
            // to one storage.
            EquationStorage storage = (channels[0] as EquationChannel).Section.EquationStorage;
            foreach (var item in channels)
            {
                var c1 = item as EquationChannel;
                // Builds the qualified "section, separator, channel" name form that
                // GetChannelByName splits again.
                allNames.Add(c1.Section.Name + BRARANIX.LabCalc.Environment.Settings.Constants.EL.Separators.SectionAndChannel + c1.Name);
            }

            ArrayList sortedToBeDeletedChannels = new ArrayList();
            string errorMessage = string.Empty;
            // Builds a calculation tree over the named channels; if no tree comes back, the error
            // message is recorded against the storage and nothing is deleted, since the sorted
            // list stays empty.
            errorMessage = CalculationTreeBuilder.CreateCalcTree(allNames, storage, out CalculationTreeBuilder tree, false);

            if (tree != null)
            {
                // The layered view groups channels by layer; channels are then copied out layer by
                // layer, keeping their input order inside each layer.
                tree.GetLayeredCalcTree(true, out ILookup<int, EquationChannel> layered);

                foreach (var group in layered)
                {
                    // Channels in the input that appear in no layer never reach the sorted list
                    // and are therefore not deleted.
                    var lastCalcNodes = group.ToList();

                    //the order they both index in nodes we need are the same, that is why I use the nested loop.
                    foreach (var item in channels)
                    {
                        var c1 = item as EquationChannel;
                        if (lastCalcNodes.Contains(c1))
                        {
                            sortedToBeDeletedChannels.Add(c1);
                        }
                    }

                    lastCalcNodes.Clear();
                }
            }
            else
            {
                failed.Add(storage, errorMessage);
            }

            //before deletion, now above order will guarantee that the child will get deleted
            //before the parent gets deleted
            foreach (var item in sortedToBeDeletedChannels)
            {
                EquationChannel c = item as EquationChannel;

                try
                {
                    //when we are deleting a channel, its children might be referenced by other entities;
                    //this condition is a safeguard to protect against failed deletion and undo/redo errors
                    if (c.ReferencedByChannels?.Count == 0 && c.Conditions.Count > 0)
                    {
                        //delete all conditions over breaking 'delink' and preserve attribute.
                        ArrayList sortedconditions = new ArrayList();

                        //sort conditione
                        foreach (EquationCondition cond in c.Conditions)
                        {
                            // Linked conditions are moved to the front; since each one is inserted
                            // at index 0, with A linked, B not, and C linked the order becomes C,
                            // A, B.
                            if (cond.LinkedTo != null)
                            {
                                sortedconditions.Insert(0, cond);
                            }
                            else
                            {
                                sortedconditions.Add(cond);
                            }
                        }

                        Dictionary<EquationStorageEntity, string> cfailed = new Dictionary<EquationStorageEntity, string>();
                        // Failures reported for the conditions stay in cfailed; the channel is
                        // removed next regardless of them.
                        DeleteConditions(sortedconditions, out cfailed);

                        //remove the channel
                        c.Father.Children.Remove(c);
                    }
                    else
                    {
                        c.Father.Children.Remove(c);
                    }
                }
                catch (Exception ex)
                {
                    // A channel that throws is recorded and the remaining channels are still
                    // processed in their sorted order.
                    failed.Add(c, ex.Message);
                }
            }

            return result;
        }

        /// <summary>
        /// GetChannelByName
        /// </summary>
        /// <param name="name">The <see cref="string"/></param>
        /// <param name="storage">The <see cref="EquationStorage"/></param>
        /// <returns>The <see cref="EquationChannel"/></returns>
        public static EquationChannel GetChannelByName(this string name, EquationStorage storage)
        {
            EquationChannel result = null;
            // Splits into at most two parts at the first separator, so any further separators stay
            // in the channel part; a name with no separator gives a single part and a null result.
            string[] ns = name.Split(new char[] { BRARANIX.LabCalc.Environment.Settings.Constants.EL.Separators.SectionAndChannel }, 2);

            if (storage == null || ns.Length != 2)
            {
                return null;
            }

            //find section
            if (storage.Sections[ns[0]] != null)
            {
                //if find section, then get channel
                EquationSection section = storage.Sections[ns[0]];

                if (section.Channels[ns[1]] != null)
                {
                    result = section.Channels[ns[1]];
                }
                else
                {
                    result = null;
                }
            }

            return result;
        }
        #endregion

        /// <summary>
        /// CreateItemName: Generate a unique item name before adding to the parent entity
        /// </summary>
        /// <param name="parentEntity">The <see cref="EquationStorageEntity"/></param>
        /// <param name="templateName">The <see cref="string"/></param>
        /// <returns>The <see cref="string"/></returns>
        public static string CreateItemName(EquationStorageEntity parentEntity, string templateName)
        {
            // Returns an empty string for a null parent or a blank template name instead of
            // inventing a name.
            if (parentEntity == null || string.IsNullOrWhiteSpace(templateName))
            {
                return string.Empty;
            }

            string result = templateName;

            List<string> childrenNames = new List<string>();

            // For a channel or a condition, names are collected from the owning channel's whole
            // subtree, so a new condition's name is unique across all nesting levels of that
            // channel, not just among its siblings.
            if ((parentEntity is EquationChannel) || (parentEntity is EquationCondition))
            {
                EquationChannel c = null;

                if (parentEntity is EquationChannel)
                {
                    c = parentEntity as EquationChannel;
                }

                if (parentEntity is EquationCondition)
                {
                    c = (parentEntity as EquationCondition).Channel;
                }

                if (c != null)
                {
                    List<EquationStorageEntity> liste = new List<EquationStorageEntity>();
                    GetAllChildren(c, liste);

                    foreach (EquationStorageEntity item in liste)
                    {
                        childrenNames.Add(item.Name);
                    }
                }
            }
            else
            {
                // For any other parent only the direct children are compared, which is enough for
                // sections in a storage or channels in a section.
                foreach (EquationStorageEntity item in parentEntity.Children)
                {
                    childrenNames.Add(item.Name);
                }
            }

            // The suffix is always appended to the template, not to the previous attempt: with
            // "Cond" and "Cond_1" taken, the loop tries "Cond_1" and returns "Cond_2".
            int i = 0;
            while (childrenNames.Contains(result))
            {
                i++;
                result = templateName + "_" + i.ToString();
            }

            return result;
        }

        /// <summary>
        /// GetAllChildren
        /// </summary>
        /// <param name="father">The <see cref="EquationStorageEntity"/></param>
        /// <param name="childrenCollection">The <see cref="List{EquationStorageEntity}"/></param>
        public static void GetAllChildren(EquationStorageEntity father, List<EquationStorageEntity> childrenCollection)
        {
            // Depth-first, pre-order walk that appends each descendant before its own children;
            // the father itself is never added.
            if (father == null)
            {
                return;
            }

            if (father.Children != null && father.Children.Count > 0)
            {
                foreach (EquationStorageEntity item in father.Children)
                {
                    // The Contains check skips entities already in the list, which also stops the
                    // walk from revisiting a subtree; callers may pass a list that already holds
                    // entries.
                    if (!childrenCollection.Contains(item))
                    {
                        childrenCollection.Add(item);

                        GetAllChildren(item, childrenCollection);
                    }
                }
            }
        }

        /// <summary>
        /// UpdateProperties
        /// </summary>
        /// <param name="entities">The <see cref="Dictionary{EquationStorageEntity, EquationPropertyValue[]}"/></param>
        /// <param name="failed">The <see cref="Dictionary{EquationStorageEntity, string}"/></param>
        /// <returns>The <see cref="string"/></returns>
        public static string UpdateProperties(Dictionary<EquationStorageEntity, EquationPropertyValue[]
            > entities, out Dictionary<EquationStorageEntity, string> failed)
        {
            // Each dictionary entry pairs an entity with the properties to set; every property is
            // applied inside its own try, so one bad value does not stop the rest.
            string result = string.Empty;
            failed = new Dictionary<EquationStorageEntity, string>();

            // A null dictionary returns EntityIsNull with failed set to null, unlike the other
            // early exits in this file that leave failed as an empty dictionary.
            if (entities == null)
            {
                failed = null;
                return Strings.EntityIsNull;
            }

            foreach (var item in entities)
            {
                var entity = item.Key;
                var prop = item.Value;

                if (entity != null)
                {
                    // A null property array is reported as UnknownProperty for that entity; null
                    // entity keys are skipped.
                    if (prop == null)
                    {
                        failed.Add(entity, Strings.UnknownProperty);
                    }
                    else
                    {
                        foreach (var property in prop)
                        {
                            try
                            {
                                // Name and Description are applied to every entity type before the
                                // type-specific switch below looks at the same property again.
                                switch (property.Name)
                                {
                                    case "Name":
                                        entity.Name = property.Value.ToString();
                                        break;

                                    case "Description":
                                        entity.Description = property.Value.ToString();
                                        break;

                                    default:
                                        break;
                                }

                                switch (entity.EntityType)
                                {
                                    case EquationEntity.Section:
                                        var section = entity as EquationSection;

                                        // An empty Scv value clears the section control vector;
                                        // otherwise it must be a qualified channel name that
                                        // resolves and belongs to a different section.
                                        if (property.Name.Equals("Scv"))
                                        {
                                            if (string.IsNullOrWhiteSpace(property.Value.ToString()))
                                            {
                                                section.SectionControlVector = null;
                                            }
                                            else
                                            {
                                                EquationChannel c = GetChannelByName(property.Value.ToString(), section.EquationStorage);
                                                if (c == null)
                                                {
                                                    failed.Add(entity, string.Format(Strings.ScvNotExist, property.Value.ToString()));
                                                    // Skips to the next property of the same entity
                                                    // without setting the vector.
                                                    continue;
                                                }

                                                if (c.Section == section)
                                                {
                                                    failed.Add(entity, Strings.SCVMustBeFromDifferentSection);
                                                    continue;
                                                }

                                                section.SectionControlVector = c;
                                            }
                                        }

                                        break;

                                    case EquationEntity.Channel:
                                        var channel = entity as EquationChannel;

                                        // Renaming a channel re-derives its permutation mode from
                                        // IsPatterned and refreshes every child channel, after the
                                        // name was already set by the first switch.
                                        if (property.Name.Equals("Name"))
                                        {
                                            if (channel.IsPatterned)
                                            {
                                                channel.PermutationType = PatternPermutationType.All;
                                            }
                                            else
                                            {
                                                channel.PermutationType = PatternPermutationType.None;
                                            }

                                            if (channel.ChildrenChannels.Count > 0)
                                            {
                                                foreach (EquationChannel c in channel.ChildrenChannels)
                                                {
                                                    c.Refresh();
                                                }
                                            }
                                        }

                                        if (property.Name.Equals("Unit"))
                                        {
                                            channel.Unit = property.Value.ToString();
                                        }

                                        // The text must match a DataType member name; otherwise
                                        // Enum.Parse throws and the catch records the message for
                                        // the entity.
                                        if (property.Name.Equals("DataType"))
                                        {
                                            channel.DataType = (TestData.DataModel.DataType)
                                                Enum.Parse(typeof(TestData.DataModel.DataType), property.Value.ToString());
                                        }

                                        // Same rule as DataType: an unknown permutation name is
                                        // reported through the catch rather than ignored.
                                        if (property.Name.Equals("Permute"))
                                        {
                                            channel.PermutationType = (PatternPermutationType)
                                                Enum.Parse(typeof(PatternPermutationType), property.Value.ToString());
                                        }

                                        break;

                                    case EquationEntity.Condition:
                                        var condition = entity as EquationCondition;

                                        if (property.Name.Equals("Expression"))
                                        {
                                            condition.LogicalExpression = property.Value.ToString();
                                        }

                                        if (property.Name.Equals("Condition"))
                                        {
                                            condition.Equation = property.Value.ToString();
                                        }

                                        if (property.Name.Equals("Link"))
                                        {

                                            // An empty Link value unlinks the condition with the
                                            // same equation rule as BreakLink: an empty equation
                                            // becomes DefaultEquation.
                                            if (string.IsNullOrEmpty(property.Value.ToString()))
                                            {
                                                condition.LinkedTo = null;
                                                condition.Equation = string.IsNullOrEmpty(condition.Equation)
                                                    ? ELReusableOperations.DefaultEquation
                                                    : condition.Equation;
                                            }
                                            else
                                            {
                                                // Candidates are all conditions under the owning
                                                // channel; the first other condition that is not
                                                // linked itself and whose name matches under
                                                // current-culture case-insensitive comparison
                                                // becomes the target.
                                                List<EquationStorageEntity> compedConditions = new List<EquationStorageEntity>();
                                                GetAllChildren(condition.Channel, compedConditions);

                                                // If no candidate matches, the existing link is left
                                                // as it was and nothing is recorded in failed.
                                                if (compedConditions.Count > 0)
                                                {
                                                    foreach (EquationStorageEntity i in compedConditions)
                                                    {
                                                        var j = i as EquationCondition;
                                                        if (j != condition
                                                            && j.LinkedTo == null
                                                            && j.Name.Equals(property.Value.ToString(), StringComparison.CurrentCultureIgnoreCase))
                                                        {
                                                            condition.LinkedTo = j;
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                        }

                                        break;

                                    default:
                                        // Storage and any other unhandled type get this message
                                        // for every property, even Name or Description, which were
                                        // already applied above; the indexer overwrites an earlier
                                        // message for the same entity.
                                        failed[entity] = string.Format(Strings.EntityDoesNotHaveProp, entity.EntityType, property.Name);
                                        break;
                                }
                            }
                            catch (Exception ex)
                            {
                                // Only the latest failure message per entity is kept, because the
                                // indexer overwrites.
                                failed[entity] = ex.Message;
                            }
                        }
                    }
                }
            }

            // Returns the generic Error text; details stay in failed.
            if (failed.Count > 0)
            {
                result = Strings.Error;
            }

            return result;
        }
        #endregion

        #region operations related to selection spaces
        /// <summary>
        /// SortPatchesByNumbers
        /// </summary>
        /// <param name="directories">The <see cref="List{DirectoryInfo}"/></param>
        /// <returns>The <see cref="List{DirectoryInfo}"/></returns>
        public static List<DirectoryInfo> SortPatchesByNumbers(List<DirectoryInfo> directories)
        {
            // Keeps only folders whose name, after its first five characters are dropped, parses
            // as an integer; those characters are not compared with "Patch".
            List<DirectoryInfo> result = new List<DirectoryInfo>();

            int i = 0;
            foreach (DirectoryInfo item in directories)
            {
                // The parsed value in i is not used; the sort below parses each name again.
                if (int.TryParse(item.Name.Remove(0, "Patch".Length), out i))
                {
                    result.Add(item);
                }
            }

            //sort intergers, the are parsed from patches, by descending order, converting patch folder names
            //like: Patch01, Patch02... to intergers, and sort by them descending.
            result.Sort((a, b) =>
            int.Parse(b.Name.Remove(0, "Patch".Length))
            - int.Parse(a.Name.Remove(0, "Patch".Length))
            );

            return result;
        }

        /// <summary>
        /// GetSortedFilesFromFolder
        /// </summary>
        /// <param name="di">The <see cref="DirectoryInfo"/></param>
        /// <param name="sortByTimeStamp">The <see cref="bool"/></param>
        /// <returns>The <see cref="List{FileInfo}"/></returns>
        public static List<FileInfo> GetSortedFilesFromFolder(DirectoryInfo di, bool sortByTimeStamp = false)
        {
            // Only the top level of the folder is searched, with the editor's extension pattern.
            List<FileInfo> fileCollection = new List<FileInfo>(di.GetFiles(Constants.Editor.ExtensionsSearchPattern, SearchOption.TopDirectoryOnly));

            //default is by alphebetic order
            if (sortByTimeStamp)
            {
                // Timestamp order is ascending, so the oldest written file comes first.
                fileCollection.Sort((a, b) => a.LastWriteTime.CompareTo(b.LastWriteTime));
            }
            else
            {
                // Ordinal comparison is case-sensitive by character code, so "B.xml" sorts before
                // "a.xml".
                fileCollection.Sort((a, b) => string.Compare(a.Name, b.Name, StringComparison.Ordinal));
            }

            //filter out empty fiels, which would be there if abnormal data save happens
            fileCollection.RemoveAll(a => a.Length == 0);

            return fileCollection;
        }
        #endregion

        #region for new instance creation
        /// <summary>
        /// CreateLibraryFileName
        /// </summary>
        /// <param name="directory">The <see cref="DirectoryInfo"/></param>
        /// <param name="name">The <see cref="string"/></param>
        /// <returns>The <see cref="string"/></returns>
        public static string CreateLibraryFileName(DirectoryInfo directory, out string name)
        {
            // Returns an empty string on success with name set to a full path; on failure name is
            // empty and the message is returned.
            string result = string.Empty;
            if (directory == null)
            {
                name = string.Empty;
                return string.Format(Strings.ExportNoDirectory, string.Empty);
            }

            result = "EquationLibrary";

            FileInfo[] fileCollection;
            try
            {
                fileCollection = directory.GetFiles(Constants.Editor.ExtensionsSearchPattern, SearchOption.TopDirectoryOnly);
            }
            catch (Exception ex)
            {
                name = string.Empty;
                return ex.Message;
            }

            List<string> existingNames = new List<string>();
            int i = 0;

            // An empty or missing listing means no conflict, so the base name is used directly.
            if (fileCollection != null && fileCollection.Length > 0)
            {
                for (i = 0; i < fileCollection.Length; i++)
                {
                    // Existing names are compared without extensions, while the new name always
                    // gets ".xml" appended.
                    existingNames.Add(Path.GetFileNameWithoutExtension(fileCollection[i].FullName));
                }
            }
            else
            {
                name = Path.Combine(directory.FullName, result + ".xml");
                return string.Empty;
            }

            if (!existingNames.Contains(result))
            {
                name = Path.Combine(directory.FullName, result + ".xml");
                return string.Empty;
            }

            // Numbering starts at 2 because i is incremented before use: with "EquationLibrary"
            // and "EquationLibrary (2)" present, the result is "EquationLibrary (3)".
            i = 1;
            var actualName = result;
            do
            {
                i++;
                actualName = result + " (" + i.ToString() + ")";
            } while (existingNames.Contains(actualName));

            name = Path.Combine(directory.FullName, actualName + ".xml");

            return string.Empty;
        }

        /// <summary>
        /// IsValidFilePath
        /// </summary>
        /// <param name="fullPath">The <see cref="string"/></param>
        /// <returns>The <see cref="string"/></returns>
        public static string IsValidFilePath(string fullPath)
        {
            // Returns an empty string when the path looks usable; otherwise returns the first
            // failing check's message, in the order blank input, not rooted, bad directory
            // characters, bad file-name characters, restricted existing directory.
            if (string.IsNullOrWhiteSpace(fullPath))
            {
                return Strings.EmptyInput;
            }

            try
            {
                if (!Path.IsPathRooted(fullPath))
                {
                    return Strings.LibraryPathInvalid;
                }

                string directory = Path.GetDirectoryName(fullPath);
                string file = Path.GetFileName(fullPath);
                if (!string.IsNullOrWhiteSpace(directory) && directory.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
                {
                    return Strings.LibraryPathInvalid;
                }

                if (!string.IsNullOrWhiteSpace(file) && file.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                {
                    return Strings.LibraryNameInvalid;
                }

                // A path that does not exist yet passes this check; only an existing directory
                // marked ReadOnly or System is refused.
                if (Directory.Exists(fullPath))
                {
                    DirectoryInfo di = new DirectoryInfo(fullPath);
                    if (di.Attributes.HasFlag(FileAttributes.ReadOnly)
                        || di.Attributes.HasFlag(FileAttributes.System))
                    {
                        return Strings.DirectoryAccessDenied;
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions thrown by the Path or attribute calls on malformed input are returned
                // as their message text.
                return ex.Message;
            }

            return string.Empty;
        }

        /// <summary>
        /// CreateELInstance
        /// </summary>
        /// <param name="name">The <see cref="string"/></param>
        /// <param name="zipStencilName">The <see cref="string"/></param>
        /// <returns>The <see cref="string"/></returns>
        public static string CreateELInstance(string name, string zipStencilName)
        {
            string result = string.Empty;

            // The new instance folder is created directly under the data folder, named by the
            // caller's name.
            string pathToInstancesFolder = Deployment.GetPathToDataFolder();
            string[] instances = Directory.GetDirectories(pathToInstancesFolder);

            //check if folder with instance_name already exists (Instance folder)
            string instanceFolderFullName = Path.Combine(pathToInstancesFolder, name);

            // An existing instance folder is never reused or merged; the call stops with a
            // formatted message.
            if (Directory.Exists(instanceFolderFullName))
            {
                return string.Format(Strings.Cannot_create_Instance_folder_because, name, instanceFolderFullName, Strings.FolderExist);
            }

            //check if folder can be created
            result = IsValidFilePath(instanceFolderFullName);

            //instance folder now doesn't exist and can be created
            if (string.IsNullOrWhiteSpace(result))
            {
                // Creation order matters: CalculationLibrary and its subfolders, then
                // CalculationSets, Configuration and Trace; the Deployment helpers receive the
                // instance name, not the path, and run only after their parent folder exists.
                try
                {
                    //create instance folder
                    Directory.CreateDirectory(instanceFolderFullName);

                    //create subfolder CalculationLibrary in Instance folder
                    var calcLibFolder = Directory.CreateDirectory(Path.Combine(instanceFolderFullName, "CalculationLibrary"));

                    if (calcLibFolder.Exists)
                    {
                        Directory.CreateDirectory(Path.Combine(calcLibFolder.FullName, "Custom"));
                        Directory.CreateDirectory(Path.Combine(calcLibFolder.FullName, "CustomMath"));
                        Directory.CreateDirectory(Path.Combine(calcLibFolder.FullName, "Patches"));
                        Directory.CreateDirectory(Path.Combine(calcLibFolder.FullName, "Patches", "Patch01"));
                        Directory.CreateDirectory(Path.Combine(calcLibFolder.FullName, "Standard"));
                    }

                    Directory.CreateDirectory(Path.Combine(instanceFolderFullName, "CalculationSets"));

                    if (Directory.CreateDirectory(Path.Combine(instanceFolderFullName, "Configuration")).Exists)
                    {
                        Deployment.CreateConfigurationSubfoldersAndFiles(name);
                    }

                    if (Directory.CreateDirectory(Path.Combine(instanceFolderFullName, "Trace")).Exists)
                    {
                        Deployment.CreateTraceSubfolders(name);
                    }
                }
                catch (Exception ex)
                {
                    // Folders created before an exception are left in place; only the message is
                    // returned.
                    result = ex.Message;
                }
            }
            else
            {
                return result;
            }

            return result;
        }

        /// <summary>
        /// CreateInstanceFromTemplate
        /// </summary>
        /// <param name="instanceName">The <see cref="string"/></param>
        /// <param name="templateFile">The <see cref="string"/></param>
        /// <param name="owerWrite">The <see cref="bool"/></param>
        /// <returns>The <see cref="string"/></returns>
        public static string CreateInstanceFromTemplate(string instanceName, string templateFile, bool owerWrite)
        {
            string result = string.Empty;

            Zip zip = new Zip();

            if (zip != null)
            {
                // The template archive is unpacked under the data folder for the given instance
                // name; the owerWrite flag is passed straight through, and the returned string is
                // the Zip helper's result.
                result = zip.UnZipFile(instanceName, templateFile, Deployment.GetPathToDataFolder(), true, owerWrite);
            }

            return result;
        }
        #endregion

        #region for renaming an instance folder
        /// <summary>
        /// RenameELInstanceFolder
        /// </summary>
        /// <param name="instance">The <see cref="DirectoryInfo"/></param>
        /// <param name="newName">The <see cref="string"/></param>
        /// <returns>The <see cref="string"/></returns>
        public static string RenameELInstanceFolder(DirectoryInfo instance, string newName)
        {
            string result = string.Empty;

            if (instance == null)
            {
                return Strings.InstanceIsNull;
            }

            if (string.IsNullOrWhiteSpace(newName))
            {
                return Strings.InstanceNameCannotBeEmpty;
            }

            // The new name is resolved under the data folder, so the instance can only be moved
            // within that folder.
            string newFullPath = Path.Combine(Deployment.GetPathToDataFolder(), newName);

            //check if folder can be created
            result = IsValidFilePath(newFullPath);

            if (!string.IsNullOrWhiteSpace(result))
            {
                return result;
            }

            // Only IOException is turned into a message; other exceptions from MoveTo, such as
            // unauthorized access, reach the caller.
            try
            {
                //rename instance folder
                instance.MoveTo(newFullPath);
            }
            catch (System.IO.IOException ex)
            {
                result = ex.Message;
            }

            return result;
        }
        #endregion

        #region for deleting an instance folder
        /// <summary>
        /// DeleteELInstanceFolder
        /// </summary>
        /// <param name="instance">The <see cref="DirectoryInfo"/></param>
        /// <returns>The <see cref="string"/></returns>
        public static string DeleteELInstanceFolder(DirectoryInfo instance)
        {
            string result = string.Empty;

            if (instance == null)
            {
                return Strings.InstanceIsNull;
            }

            try
            {
                // Deletes the folder and everything in it; as with renaming, only IOException is
                // caught here.
                instance.Delete(true);
            }
            catch (System.IO.IOException ex)
            {
                result = ex.Message;
            }

            return result;
        }
        #endregion
    }
}
