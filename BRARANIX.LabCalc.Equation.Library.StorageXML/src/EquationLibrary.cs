/*
 * Keeps an in-memory tree of XmlTag nodes read from an XML equation library and serves it through
 * IEquationAccessor as entities addressed by URI: a synthetic root, then an "elf" element holding
 * a revision block, sections, channels and nested conditions. Connect checks the license and
 * parses a file or stream into that tree, and GetXMLTag walks URI segments down from "elf" for
 * every lookup. Each mutating call first resets the changesUri buffer, records before/after URI
 * pairs for the nodes it touches and for channels linked through the DependenciesManager, and
 * returns them as a ChangedURICollection. Other accessors can be layered on with Patch, and Save
 * or Flatten turn the tree back into text through CreateXML, encrypting it when the target ends in
 * ".peql".
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using BRARANIX.LabCalc.Environment.Licensing;
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Environment.Settings;
using BRARANIX.LabCalc.Environment.Utilities;
using BRARANIX.LabCalc.Equation.Library.Storage;
using BRARANIX.LabCalc.TestData.Cache;
using BRARANIX.LabCalc.TestData.DataModel;

namespace BRARANIX.LabCalc.Equation.Library.StorageXML
{
    /// <summary>
    /// StorageBase supplies MatchKind and the generic, channel and condition property readers used
    /// by GetProperties; this class owns the tree, the patch list and the change-event buffer those
    /// readers work on.
    /// </summary>
    public class EquationLibrary : StorageBase, IEquationAccessor
    {
        /// <summary>
        /// Starts with an empty Connection, a flat state and a tree holding only the root and an
        /// empty "elf" element, so GetXMLTag resolves the empty URI even before Connect is called.
        /// </summary>
        public EquationLibrary()
        {
            Connection = string.Empty;
            isFlat = true;
            Initialize();
        }

        public string Connection { get; private set; }
        public string Name { get; private set; }       

        /// <summary>
        /// Flattens the patch tree: each directly patched accessor is added, followed by its own
        /// stack, and the whole list is then reversed, so this library itself is never in it.
        /// Example: patches A (whose stack is [A1]) and then B give [A, A1, B], which is returned
        /// as [B, A1, A].
        /// </summary>
        IEquationAccessor[] IEquationAccessor.StackOfPatches
        {
            get
            {
                var retStack = new List<IEquationAccessor>();
                foreach (var patchAssessor in pathedAccessors)
                {
                    retStack.Add(patchAssessor);
                    retStack.AddRange(patchAssessor.StackOfPatches);
                }

                retStack.Reverse();
                return retStack.ToArray();
            }
        }

        /// <summary>
        /// Feature identifier passed to LicenseSupport.VerifyLabCalcLicense in CheckLicense and
        /// shown in its failure messages.
        /// </summary>
        private const int ElXmlFeatureId = 3201;

        /// <summary>
        /// Both expressions are built on first use inside ValidateEntityName and then reused by
        /// every later call on any instance.
        /// </summary>
        private static Regex regexValidEntityName;
        private static Regex regexValidPatternedChannelName;

        /// <summary>
        /// Synthetic top node created by Initialize; its "elf" child is the document element. After
        /// Disconnect it is null, and GetXMLTag then throws instead of returning a tag.
        /// </summary>
        XmlTag root;
        /// <summary>
        /// Head revision created by CreateEmptyRev at the front of the revs block. Storage edits of
        /// Major, Minor, Author and RevisionString go into it, and CreateXML removes it while it
        /// still holds the default values.
        /// </summary>
        XmlTag lastRevision;

        /// <summary>
        /// Set on a library when it is handed to another library's Patch, pointing back at the
        /// library it was patched into.
        /// </summary>
        IEquationAccessor pathedToOtherStorage = null;

        /// <summary>
        /// Accessors added by Patch, in the order they were added; StackOfPatches, Save and
        /// Disconnect walk this list.
        /// </summary>
        private List<IEquationAccessor> pathedAccessors = new List<IEquationAccessor>();

        /// <summary>
        /// Created lazily by the Dependency property and reset to null whenever the tree is
        /// replaced or patched, so the next access builds a manager for the current tree.
        /// </summary>
        private DependenciesManager dependency;
        /// <summary>
        /// Starts true and is ANDed with each Patch result, so a single non-flat merge keeps it
        /// false; while false, SetFathers refuses every move.
        /// </summary>
        private bool isFlat = true;
        /// <summary>
        /// Change-event buffer keyed by the old URI string, holding the list of new URI strings.
        /// CreateChildren records a null old URI and Delete a null new URI, which AddUriPair turns
        /// into UriELHandler.Empty; GetChangedURIs drains the buffer.
        /// </summary>
        private Dictionary<string, List<string>> changesUri = new Dictionary<string, List<string>>();

        private bool IsFlat
        {
            get { return isFlat; }
            set { isFlat = value; }
        }

        /// <summary>
        /// Every read calls BuildDependencies before returning the manager, so each Dependency
        /// access inside a loop repeats that call on the current tree.
        /// </summary>
        private DependenciesManager Dependency
        {
            get
            {
                if (dependency == null)
                {
                    dependency = new DependenciesManager(this);
                }

                dependency.BuildDependencies();
                return dependency;
            }
        }

        /// <summary>
        /// Validates entity name (channel, section) against standart expression. 
        /// In this validation channels and scvs may have real problem characters replaced with some good translit characters.
        /// Method also returns sensible errors.
        /// </summary>
        public static bool ValidateEntityName(string name, EquationEntity entityType, out string error)
        {
            // error is always assigned, even on success, so callers may format it unconditionally.
            error = string.Empty;
            var str = string.Empty;

            // Null, empty or whitespace-only names fail before any expression is built or run.
            if (string.IsNullOrWhiteSpace(name))
            {
                error = Strings.Childs_name_can_not_be_empty;
                return false;
            }

            // Channel names first pass through the patterned-channel expression, with every match
            // replaced by an underscore; the general expression below then checks that substituted
            // text rather than the name itself.
            var stringToValidate = name;
            if (entityType == EquationEntity.Channel)
            {
                if (regexValidPatternedChannelName == null)
                {
                    regexValidPatternedChannelName = new Regex(Constants.EL.EntityNameValidation.RegExPatternedChannel, RegexOptions.CultureInvariant);
                }

                stringToValidate = regexValidPatternedChannelName.Replace(name, "_");
            }

            if (regexValidEntityName == null)
            {
                regexValidEntityName = new Regex(Constants.EL.EntityNameValidation.RegEx, RegexOptions.CultureInvariant);
            }

            // Whether the whole name must conform depends on the anchors inside
            // Constants.EL.EntityNameValidation.RegEx, since Match accepts a hit anywhere in the
            // text.
            var match = regexValidEntityName.Match(stringToValidate);

            if (!match.Success)
            {
                if (entityType == EquationEntity.Channel)
                {
                    str = Strings.EL_Channel_Name_Validation_Failed_0;
                }
                else
                {
                    str = Strings.EL_Entity_Name_Validation_Failed_0;
                }

                // The message only carries the entity type; callers such as CreateChildren,
                // SetProperties and ValidateXML add the rejected name when wrapping it.
                error = string.Format(str, entityType);
            }

            return match.Success;
        }

        /// <summary>
        /// Validates full XML structure. Returns empty string if validation passes.
        /// In case of any problems returns description of problem branch.
        /// </summary>
        public string ValidateXML()
        {
            var error = string.Empty;
            // The empty URI resolves to the "elf" element; a tree without one has nothing to check
            // and passes.
            var elf = GetXMLTag(string.Empty);
            if (elf == null)
            {
                return string.Empty;
            }

            // Checks two fixed levels, sections under "elf" and channels under each section;
            // children of any other type, such as the revs block, are skipped.
            foreach (var mechanism in elf.Children())
            {
                if (mechanism.ELType == EquationEntity.Section)
                {
                    if (!ValidateEntityName(mechanism.Name, mechanism.ELType, out error))
                    {
                        return string.Format(Strings.Cannot_save_to_XML_0_1, mechanism.ELType + " '" + mechanism.Name + "'", error);
                    }

                    foreach (var grp in mechanism.Children())
                    {
                        if (grp.ELType == EquationEntity.Channel)
                        {
                            if (!ValidateEntityName(grp.Name, grp.ELType, out error))
                            {
                                return string.Format(Strings.Cannot_save_to_XML_0_1, grp.ELType + " '" + grp.Name + "'", error);
                            }

                            // Channels nested under this channel are checked recursively by
                            // ValidateXMLConditions; the first failure found anywhere ends
                            // validation and is returned as-is.
                            error = this.ValidateXMLConditions(grp.Children());
                            if (!string.IsNullOrWhiteSpace(error))
                            {
                                return error;
                            }
                        }
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Creates XML string from local copy.
        /// </summary>
        /// <param name="createPathed">if true, this method will merge all patches together
        /// to create resulting .EL file</param>
        public string CreateXML(bool createPathed = false)
        {
            // Start by validating XML chanels, sections and scvs naming
            string validationResult = this.ValidateXML();
            // A failed validation returns the error text instead of XML; Save and Flatten call
            // ValidateXML themselves before reaching here.
            if (!string.IsNullOrWhiteSpace(validationResult))
            {
                return validationResult;
            }

            // Create XML representation.

            // Make sure the encoding is always UTF8.
            XmlWriterSettings tws = new XmlWriterSettings();
            tws.Indent = true;
            tws.NewLineOnAttributes = false;
            // With the declaration omitted, the text starts directly at the "elf" element after
            // WriteStartDocument.
            tws.OmitXmlDeclaration = true;
            tws.Encoding = System.Text.Encoding.UTF8;

            // A tree with no "elf" element throws ApplicationException here instead of returning a
            // message, so callers such as Save catch it and report it.
            if (this.root.GetChildByTagName("elf") == null)
            {
                throw new ApplicationException(string.Format(Strings.Cannot_to_set_the_father_as, "elf"));
            }

            // GetRevisionBlock creates the revs block, and a default head revision when revs is
            // empty, so the default check below must run after it.
            XmlTag revisions = this.GetRevisionBlock();
            // A head revision still at major "0", minor "0" with blank author and revision text is
            // the dummy one from CreateEmptyRev and is removed, so reading or saving alone adds no
            // history. Example: after setting Major to "2" the same revision is kept and written.
            if ((this.lastRevision != null)
                && (this.lastRevision.attr["major"] == "0")
                && (this.lastRevision.attr["minor"] == "0")
                && string.IsNullOrWhiteSpace(this.lastRevision.attr["auth"])
                && string.IsNullOrWhiteSpace(this.lastRevision.attr["rev"]))
            {
                // means that we have dummy record 
                revisions.ChildrenRemove(this.lastRevision);
                this.lastRevision = null;
            }

            StringBuilder sb = new StringBuilder();
            using (XmlWriter xw = XmlWriter.Create(sb, tws))
            {
                // Only a normal save clears the dirty flags; merged output for Flatten leaves them
                // set, so the library still reports unsaved edits afterwards.
                if (!createPathed)
                {
                    this.root.DirtyFlag = false;
                }

                xw.WriteStartDocument();
                var final = this.root.GetChildByTagName("elf");

                if (final == null)
                {
                    return string.Empty;
                }

                // SaveXMLElement writes the subtree recursively; with createPathed it walks the
                // merged Children() view instead of ChildrenReal().
                this.SaveXMLElement(xw, final, createPathed);
                xw.WriteEndDocument();
            }

            return sb.ToString();
        }

        public bool IsCorrectEL()
        {
            // ParseContent uses this to reject documents whose top element is not "elf".
            return this.root.GetChildByTagName("elf") != null;
        }

        string IEquationAccessor.Connect(string connectionString, bool createIfNotExisting)
        {
            // The license check runs before any state changes; a failure returns its message and
            // leaves the current tree and Connection untouched.
            var result = this.CheckLicense();

            if (!string.IsNullOrEmpty(result))
            {
                return result;
            }

            // Name and Connection are set even when the file does not exist, so a later Save
            // writes to this path.
            this.Name = Path.GetFileNameWithoutExtension(connectionString);
            this.Connection = connectionString;
            
            if (!File.Exists(connectionString))
            {
                if (!createIfNotExisting)
                {
                    return string.Format(Strings.File_does_not_exists_0, connectionString);
                }

                // With createIfNotExisting a missing file gives a fresh empty tree and success;
                // nothing reaches disk until Save.
                this.Initialize();

                return string.Empty;
            }

            try
            {
                // Files ending in ".peql" hold base64 text that StringEncryptor decrypts into XML,
                // which is then parsed from its UTF-8 bytes; any other extension is parsed
                // straight from the file.
                if (IsProtectedEquationLibrary(connectionString))
                {
                    var encryptedBase64 = File.ReadAllText(connectionString);
                    var decryptedBase64 = StringEncryptor.DecryptStringFromBase64(encryptedBase64);
                    using (var ms = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(decryptedBase64)))
                    {
                        this.ParseContent(ms);
                    }
                }
                else
                {
                    using (var strm = new FileStream(connectionString, FileMode.Open))
                    {
                        this.ParseContent(strm);
                    }
                }
            }
            catch (Exception ex)
            {
                // ParseContent resets the tree before reading, so after an exception the tree
                // holds only what was read up to the error, and the message is returned as the
                // result.
                return ex.Message;
            }

            return string.Empty;
        }

        public static bool IsProtectedEquationLibrary(string connectionString)
        {
            var extension = Path.GetExtension(connectionString);
            // Only the extension decides, compared ordinal and case-insensitively: "lib.PEQL"
            // counts, while "lib.peql.bak" does not because its extension is ".bak".
            return extension.Equals(".peql", StringComparison.OrdinalIgnoreCase);
        }

        string IEquationAccessor.Connect(Stream streamToConnect, string connectionInfo)
        {
            var licResult = this.CheckLicense();
            if (!string.IsNullOrEmpty(licResult))
            {
                return licResult;
            }

            // The dependency manager is dropped before parsing so the next access builds one for
            // the new tree.
            this.dependency = null;
            if (!string.IsNullOrWhiteSpace(connectionInfo))
            {
                this.Connection = connectionInfo;
            }
            else
            {
                // Without connection info, Connection becomes "Memory stream" followed by the
                // stream's hash code; Save treats whatever Connection holds as a file path.
                this.Connection = "Memory stream" + streamToConnect.GetHashCode().ToString();
            }

            try
            {
                this.ParseContent(streamToConnect);
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
            finally
            {
                // The stream is disposed whether parsing succeeds or throws, so ownership passes
                // to this method and callers must not reuse it.
                streamToConnect.Dispose();
            }

            return string.Empty;
        }

        void IEquationAccessor.Disconnect()
        {
            // Feedback and path links of every node are destroyed before the root is cleared and
            // dropped; afterwards GetXMLTag throws until Connect builds a new tree.
            this.Connection = string.Empty;
            this.dependency = null;
            this.DestroyNodes(this.root);
            if (this.root != null)
            {
                this.root.Clear();
            }

            this.root = null;

            // Each patch is disconnected as well, so the whole layered set is released together.
            foreach (var patchAssessor in pathedAccessors)
            {
                patchAssessor.Disconnect();
            }
        }

        string IEquationAccessor.CreateChildren(string parentUri, EquationEntity entityType, string[] names, out int[] failedIndices, out string[] errorMessagesForFailedIndices, out ChangedURICollection changedURIs)
        {
            // The event buffer is reset first so the returned ChangedURICollection only covers
            // this call.
            changedURIs = ChangedURICollection.Empty;
            this.ClearEventBuffer();
            string error = string.Empty;
            // Null or empty names succeed at once with empty failure arrays and no events.
            if ((names == null) || (names.Length == 0))
            {
                failedIndices = new int[0];
                errorMessagesForFailedIndices = new string[0];
                return error;
            }

            var newXmlTags = new List<XmlTag>();
            var tmpFailedIndices = new List<int>();
            var tmpErrorMessages = new List<string>();
            failedIndices = new int[0];
            errorMessagesForFailedIndices = new string[0];

            var handlerparentUri = new UriELHandler(parentUri);
            // The requested type must equal exactly the child type the parent URI allows, for
            // example channels under a section; Any is refused outright.
            if (entityType == EquationEntity.Any)
            {
                return string.Format(Strings.Something_wrong_Cannot_create_child_of_the_with_type_Parent, handlerparentUri.ChildEquationEntityType(), entityType, parentUri);
            }
            else if (handlerparentUri.ChildEquationEntityType() != entityType)
            {
                return string.Format(Strings.Cannot_create_child_inside_parrent, entityType, handlerparentUri.ELType);
            }

            try
            {
                // follow the frame to find the one to set parent for.
                XmlTag dp = this.GetXMLTag(parentUri);

                if (dp == null)
                {
                    return string.Format(Strings.Incorrect_uri_0, parentUri);
                }

                // Names are handled one at a time; an invalid name or an exception only adds that
                // index and message to the failure lists, and the loop carries on.
                for (int i = 0; i < names.Length; i++)
                {
                    try
                    {
                        var name = names[i];
                        XmlTag fp;

                        if (!ValidateEntityName(name, entityType, out error))
                        {
                            var errMsg = string.Format(Strings.Cannot_create_0_1_2, entityType.ToString(), name, error);
                            tmpFailedIndices.Add(i);
                            tmpErrorMessages.Add(errMsg);
                            continue;
                        }

                        fp = null;
                        // Under a channel or condition, a condition with the same name anywhere in
                        // the owning channel, compared case-insensitively with the current
                        // culture, counts as already present; under other parents only a direct
                        // child with that name does.
                        if (dp.ELType == EquationEntity.Channel || dp.ELType == EquationEntity.Condition)
                        {
                            var channelXML = GetXMLTag(dp.Uri.GetEntityUri(Constants.EL.EL_CHANEL));
                            if (channelXML != null)
                            {
                                var conditions = new List<XmlTag>();
                                Dependency.GetChannelConditions(channelXML, conditions);
                                if (conditions.Count > 0)
                                {
                                    foreach (var xt in conditions)
                                    {
                                        if (xt.Name.Equals(name, StringComparison.CurrentCultureIgnoreCase))
                                        {
                                            fp = xt;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            fp = dp.GetChildByName(name);
                        }

                        // A name that already exists is skipped without creating a node and
                        // without being reported as a failure.
                        if (fp == null)
                        {
                            // The new tag sits one level deeper than its parent, the same depth
                            // ParseContent assigns from XmlReader.Depth.
                            var newXmlTag = new XmlTag(UriELHandler.ToXMLTag(entityType).ToString(), dp._depth + 1);
                            newXmlTag.Name = name;
                            newXmlTag.Parent = dp;
                            dp.SetDirtyFlag();
                            dp.ChildrenAdd(newXmlTag);
                            newXmlTags.Add(newXmlTag);
                            // Dependencies are cleared after each insertion; the next Dependency
                            // access calls BuildDependencies again on the changed tree.
                            Dependency.ClearDependencies();
                        }
                    }
                    catch (Exception exInner)
                    {
                        tmpFailedIndices.Add(i);
                        tmpErrorMessages.Add(exInner.Message);
                    }
                }

                // Events are recorded only after every name is processed, so each new node is
                // reported together with its referencing channels and as a pair with no old URI.
                Dependency.BuildDependencies();
                foreach (var newXmlTag in newXmlTags)
                {
                    this.AddEventFullReferencies(newXmlTag);
                    this.AddUriPair(null, newXmlTag.Uri);
                }

                changedURIs = this.GetChangedURIs();
                failedIndices = tmpFailedIndices.ToArray();
                errorMessagesForFailedIndices = tmpErrorMessages.ToArray();
            }
            catch (Exception ex)
            {
                // An exception outside the per-name loop, such as GetXMLTag throwing on a
                // disconnected library, returns its message and leaves the out arrays empty.
                return ex.Message;
            }

            return string.Empty;
        }

        string IEquationAccessor.ListChildren(string parentUri, string nameRegExp, EquationEntity entityType, out string[] uris)
        {
            uris = new string[0];
            XmlTag xmlTag = this.GetXMLTag(parentUri);
            if (xmlTag == null)
            {
                return string.Format(Strings.Incorrect_uri_0, parentUri);
            }

            // nameRegExp is a case-insensitive, unanchored .NET pattern, so "ab" also matches a
            // child named "xaby"; an invalid pattern throws to the caller.
            Regex regExp = new Regex(nameRegExp, RegexOptions.IgnoreCase);
            var listResult = new List<string>();
            foreach (XmlTag child in xmlTag.Children())
            {
                // Only direct children are listed; Any accepts every entity type.
                if ((entityType == EquationEntity.Any) || (child.Uri.ELType == entityType))
                {
                    if (regExp.Match(child.Name).Success)
                    {
                        listResult.Add(child.Uri);
                    }
                }
            }

            uris = listResult.ToArray();

            return string.Empty;
        }

        string IEquationAccessor.SetFathers(string[] childUris, string fatherUri, out int[] failedIndices, out string[] errorMessagesForFailedIndices, out ChangedURICollection changedURIs)
        {
            changedURIs = ChangedURICollection.Empty;
            this.ClearEventBuffer();
            // If the father URI does not resolve, the method returns early and both failure arrays
            // stay null; every other path fills them with arrays.
            failedIndices = null;
            errorMessagesForFailedIndices = null;
            var tmpFailedIndices = new List<int>();
            var tmpErrorMessages = new List<string>();

            XmlTag xmlTagToSetFatherFor = this.GetXMLTag(fatherUri);
            if (xmlTagToSetFatherFor == null)
            {
                return string.Format(Strings.Cannot_to_set_the_father_as, fatherUri);
            }

            if (childUris != null)
            {
                this.Dependency.BuildDependencies();
                for (int i = 0; i < childUris.Length; i++)
                {
                    try
                    {
                        var childUri = childUris[i];
                        XmlTag xmlTagToChangeFather = this.GetXMLTag(childUri);
                        // Unknown URIs and tags without a parent, such as the "elf" element
                        // itself, fail for their index.
                        if ((xmlTagToChangeFather == null) || (xmlTagToChangeFather.Parent == null))
                        {
                            tmpFailedIndices.Add(i);
                            tmpErrorMessages.Add(string.Format(Strings.Incorrect_uri_0, childUri));
                            continue;
                        }

                        // The father's URI decides which child type it takes; a condition offered
                        // to a section, for example, fails because sections take channels.
                        if (xmlTagToSetFatherFor.Uri.ChildEquationEntityType() != xmlTagToChangeFather.ELType)
                        {
                            tmpFailedIndices.Add(i);
                            tmpErrorMessages.Add(string.Format(Strings.Cannot_create_child_inside_parrent, xmlTagToChangeFather.ELType, xmlTagToSetFatherFor.Uri.ELType));
                            continue;
                        }

                        XmlTag xmlTagExists = xmlTagToSetFatherFor.GetChildByName(xmlTagToChangeFather.Name);

                        // A same-named child already under the father is either the node itself,
                        // which is skipped without failure, or a different node, which is a
                        // conflict.
                        if (xmlTagExists != null)
                        {
                            if (xmlTagExists != xmlTagToChangeFather)
                            {
                                tmpFailedIndices.Add(i);
                                tmpErrorMessages.Add(string.Format(Strings.A_child_with_a_name_0_already_exists_in_1, xmlTagToChangeFather.Name, xmlTagToChangeFather.Parent.Name));
                            }

                            continue;
                        }

                        // Conditions are not re-parented in this branch: it only records failures
                        // for name clashes among the channel's conditions or for an expression
                        // check, then continues with the next index.
                        if (xmlTagToChangeFather.ELType == EquationEntity.Condition)
                        {
                            var conditions = new List<XmlTag>();
                            var xmlTagChannel = GetXMLTag(xmlTagToChangeFather.Uri.GetEntityUri(Constants.EL.EL_CHANEL));
                            Dependency.GetChannelConditions(xmlTagChannel, conditions);

                            if (conditions.Count > 0)
                            {
                                foreach (var item in conditions)
                                {
                                    if (!ReferenceEquals(item, xmlTagToChangeFather) && xmlTagToChangeFather.Name.Equals(item.Name, StringComparison.CurrentCultureIgnoreCase))
                                    {
                                        tmpFailedIndices.Add(i);
                                        var errorMsg = string.Format(Strings.EquationLibrary_Rename_fail_node_with_the_same_name_exists, xmlTagToChangeFather.Uri, xmlTagToChangeFather.Name);
                                        tmpErrorMessages.Add(errorMsg);
                                    }
                                }
                            }

                            var isDefaultCondition = false;
                            string oldExpression = xmlTagToChangeFather["Exp"];
                            // Only else and default expressions are compared with the father's
                            // children; any other expression leaves isDefaultCondition false and
                            // fails that index.
                            if (oldExpression.Equals(Constants.EL.ExpressionElse, StringComparison.CurrentCultureIgnoreCase) ||
                                 oldExpression.Equals(Constants.EL.ExpressionDefault, StringComparison.CurrentCultureIgnoreCase))
                            {
                                foreach (var condition in xmlTagToSetFatherFor.Children())
                                {
                                    // The flag turns true once another child of the father has a
                                    // different Exp. Example: an else condition offered to a
                                    // father with an if child passes; with another else child, or
                                    // no other child, it fails.
                                    if (!condition.Equals(xmlTagToChangeFather) && !oldExpression.Equals(condition.attr["Exp"], StringComparison.CurrentCultureIgnoreCase))
                                    {
                                        isDefaultCondition = true;
                                        break;
                                    }
                                }
                            }

                            if (!isDefaultCondition)
                            {
                                var tmpError = string.Format(Strings.Incompatible_property_0_value_1, xmlTagToChangeFather.Name, xmlTagToChangeFather.Value);
                                tmpFailedIndices.Add(i);
                                tmpErrorMessages.Add(tmpError);
                            }

                            continue;
                        }

                        Dependency.UseInChannals(xmlTagToChangeFather);
                        // Nodes that exist in more than one patch layer cannot be moved.
                        if (xmlTagToChangeFather.PresentInManyLayers())
                        {
                            var msg = string.Format(Strings.EquationLibrary_Renamefailnode0existsonseverallevels, xmlTagToChangeFather.Uri);
                            tmpFailedIndices.Add(i);
                            tmpErrorMessages.Add(msg);
                            continue;
                        }

                        // Moves are refused entirely once any applied patch reported a non-flat
                        // merge.
                        if (!this.IsFlat)
                        {
                            var msg = string.Format(Strings.EquationLibrary_RenamingDeletingAndSetFatherAreNotAllowedWhetELisNotFlat);
                            tmpFailedIndices.Add(i);
                            tmpErrorMessages.Add(msg);
                            continue;
                        }

                        try
                        {
                            // The old URI comes from the caller's string and the new one is the
                            // father's URI plus the node's name; exceptions while recording these
                            // events are swallowed, so the move still happens.
                            UriELHandler originalUri = new UriELHandler(childUris[i]);
                            UriELHandler currentUri = xmlTagToSetFatherFor.Uri.AddChild(xmlTagToChangeFather.Name);

                            this.AddUriPair(originalUri, currentUri);
                            this.AddEventFullReferencies(xmlTagToChangeFather);
                        }
                        catch (Exception)
                        {
                        }

                        // Both ends are marked dirty, then the node is unlinked from its old
                        // parent, pointed at the father and added to the father's children.
                        xmlTagToSetFatherFor.SetDirtyFlag();
                        xmlTagToChangeFather.SetDirtyFlag();

                        xmlTagToChangeFather.Parent.ChildrenRemove(xmlTagToChangeFather);
                        xmlTagToChangeFather.Parent = xmlTagToSetFatherFor;
                        xmlTagToSetFatherFor.ChildrenAdd(xmlTagToChangeFather);
                    }
                    catch (Exception ex)
                    {
                        tmpFailedIndices.Add(i);
                        tmpErrorMessages.Add(ex.Message);
                    }
                }
            }

            // The buffer is drained before NeedChanges, so changedURIs covers every move made in
            // this call.
            changedURIs = this.GetChangedURIs();

            Dependency.NeedChanges();

            failedIndices = tmpFailedIndices.ToArray();
            errorMessagesForFailedIndices = tmpErrorMessages.ToArray();

            // Per-item failures never make the return value non-empty; callers have to inspect
            // failedIndices.
            return string.Empty;
        }

        void IEquationAccessor.Delete(string[] fullUris, out int[] failedIndices, out string[] errorMessagesForFailedIndices, out ChangedURICollection changedURIs)
        {
            changedURIs = ChangedURICollection.Empty;
            this.ClearEventBuffer();
            Dependency.BuildDependencies();
            var tmpFailedIndices = new List<int>();
            var tmpErrorMessages = new List<string>();

            if (fullUris != null)
            {
                var isdepRef = false;
                for (int i = 0; i < fullUris.Length; i++)
                {
                    try
                    {
                        var fullUri = fullUris[i];
                        XmlTag xmlTag = this.GetXMLTag(fullUri);
                        // Unknown URIs and parentless nodes fail their own index; the remaining
                        // URIs are still processed.
                        if ((xmlTag == null) || (xmlTag.Parent == null))
                        {
                            tmpFailedIndices.Add(i);
                            tmpErrorMessages.Add(string.Format(Strings.Incorrect_uri_0, fullUri));
                            continue;
                        }

                        Dependency.UseInChannals(xmlTag);

                        // Events are recorded before removal, while the node and the channels that
                        // use or depend on it can still be found; the node itself is reported with
                        // no new URI.
                        this.AddEventFullReferencies(xmlTag);
                        this.AddUriPair(xmlTag.Uri, null);
                        isdepRef = true;

                        xmlTag.Parent.SetDirtyFlag();
                        xmlTag.Parent.ChildrenRemoveOnAllLayers(xmlTag);
                    }
                    catch (Exception ex)
                    {
                        tmpFailedIndices.Add(i);
                        tmpErrorMessages.Add(ex.Message);
                    }
                }

                // Dependencies are cleared once after the loop, and only if at least one node
                // reached removal.
                if (isdepRef)
                {
                    Dependency.ClearDependencies();
                }
            }

            changedURIs = this.GetChangedURIs();
            failedIndices = tmpFailedIndices.ToArray();
            errorMessagesForFailedIndices = tmpErrorMessages.ToArray();
        }

        string IEquationAccessor.SetProperties(string uri, EquationPropertyValue[] newPropertyValues, out int[] failedIndices, out string[] errorMessagesForFailedIndices, out ChangedURICollection changedURIs)
        {
            changedURIs = ChangedURICollection.Empty;
            this.ClearEventBuffer();
            failedIndices = new int[0];
            errorMessagesForFailedIndices = new string[0];
            var error = string.Empty;

            var tmpFailedIndices = new List<int>();
            var tmpErrorMessages = new List<string>();

            // One DependencyCreator parses every Condition and Expression value in this call; only
            // the error text it returns is used.
            var dc = new DependencyCreator();
            // somethingChanged asks for a dependency rebuild after the loop; isubsections asks for
            // a rebuild plus another full reference event for the tag, and then clears
            // somethingChanged so the rebuild is not repeated.
            var somethingChanged = false;

            try
            {
                XmlTag xmlTag = this.GetXMLTag(uri);
                if (xmlTag == null)
                {
                    return string.Format(Strings.Incorrect_uri_0, uri);
                }

                // A null value array succeeds with no changes and empty failure arrays.
                if (newPropertyValues == null)
                {
                    return string.Empty;
                }

                Dependency.BuildDependencies();
                var isubsections = false;

                // Each entry is matched in a fixed order: Description and ReadOnly for any entity,
                // the storage revision fields, Uri, Name, Scv, then channel and condition
                // properties; whatever no branch consumes falls through to the generic
                // incompatible-property failure at the end.
                for (int index = 0; index < newPropertyValues.Length; index++)
                {
                    EquationPropertyValue epv = newPropertyValues[index];
                    // A null entry or null value fails by index, with the index itself used as the
                    // property name in the message.
                    if ((epv == null) || (epv.Value == null))
                    {
                        tmpFailedIndices.Add(index);
                        error = string.Format(Strings.Incompatible_property_0_value_1, index.ToString(), "NULL");
                        tmpErrorMessages.Add(error);
                        continue;
                    }
                    else if (epv.Name.Equals("Description", StringComparison.CurrentCultureIgnoreCase)
                        && !epv.IsArray)
                    {
                        object value = epv.Value;
                        if (value == null)
                        {
                            value = string.Empty;
                        }

                        // The new description is written as a desc child on save, and the cached
                        // hashtags are cleared so they are read again from the new text.
                        xmlTag.SetDirtyFlag();

                        xmlTag.Decription = value.ToString();
                        xmlTag.HashTagsReadFromDecription = null;
                        this.AddEventFatherUri(xmlTag.Uri);
                        continue;
                    }
                    else if (epv.Name.Equals("ReadOnly", StringComparison.CurrentCultureIgnoreCase)
                      && !epv.IsArray)
                    {
                        // ReadOnly is stored as the value's string form in the readonly attribute,
                        // without checking that string.
                        this.AddEventFatherUri(xmlTag.Uri);
                        xmlTag.SetDirtyFlag();
                        xmlTag.attr["readonly"] = epv.Value.ToString();
                        continue;
                    }
                    else if (xmlTag.ELType == EquationEntity.Storage)
                    {
                        // This outer test is case-sensitive, so "major" is not handled; on the
                        // storage node every name other than these four is skipped without
                        // failure.
                        if ("Major".Equals(epv.Name)
                            || "Minor".Equals(epv.Name)
                            || "RevisionString".Equals(epv.Name)
                            || "Author".Equals(epv.Name))
                        {
                            this.AddEventFatherUri(xmlTag.Uri);
                            xmlTag.SetDirtyFlag();
                            // GetRevisionBlock may itself add the revs block and a default
                            // revision. If lastRevision is still null, CreateEmptyRev then adds a
                            // new head entry, so a file loaded with two revisions has three after
                            // setting Author, the new one first.
                            XmlTag revs = this.GetRevisionBlock();

                            this.CreateEmptyRev(revs);
                            if (epv.Name.Equals("Minor", StringComparison.CurrentCultureIgnoreCase))
                            {
                                this.lastRevision.attr["minor"] = epv.Value.ToString();
                            }
                            else if (epv.Name.Equals("Major", StringComparison.CurrentCultureIgnoreCase))
                            {
                                this.lastRevision.attr["major"] = epv.Value.ToString();
                            }
                            else if (epv.Name.Equals("Author", StringComparison.CurrentCultureIgnoreCase))
                            {
                                this.lastRevision.attr["auth"] = epv.Value.ToString();
                            }
                            else if (epv.Name.Equals("RevisionString", StringComparison.CurrentCultureIgnoreCase))
                            {
                                this.lastRevision.attr["rev"] = epv.Value.ToString();
                            }
                        }

                        continue;
                    }
                    else if (epv.Name.Equals("Uri", StringComparison.CurrentCultureIgnoreCase)
                        && !epv.IsArray)
                    {
                        // The Uri property is refused for every entity; nodes move through renames
                        // or SetFathers instead.
                        tmpFailedIndices.Add(index);
                        tmpErrorMessages.Add(string.Format(Strings.Change_URI_is_impossible_since_0_will_be_converted_to_1, xmlTag.Uri.ELType, epv.Value.ToString()));
                        continue;
                    }
                    else if (epv.Name.Equals("Name", StringComparison.CurrentCultureIgnoreCase)
                        && !epv.IsArray)
                    {
                        try
                        {
                            string newName = epv.Value.ToString();

                            // A case-only rename counts as no change: renaming "Flow" to "flow" is
                            // skipped without failure.
                            if (newName.Equals(xmlTag.Name, StringComparison.CurrentCultureIgnoreCase))
                            {
                                continue;
                            }

                            if (!ValidateEntityName(newName, xmlTag.ELType, out error))
                            {
                                string sError = string.Format(Strings.Cannot_rename_0_1_2, xmlTag.ELType, newName, error);
                                tmpFailedIndices.Add(index);
                                tmpErrorMessages.Add(sError);
                                continue;
                            }

                            // Condition names must be unique among all conditions of the owning
                            // channel, not only among siblings.
                            if (xmlTag.ELType == EquationEntity.Condition)
                            {
                                var conditions = new List<XmlTag>();
                                var isUnique = false;
                                var xmlTagChannel = this.GetXMLTag(xmlTag.Uri.GetEntityUri(Constants.EL.EL_CHANEL));
                                Dependency.GetChannelConditions(xmlTagChannel, conditions);

                                if (conditions.Count > 0)
                                {
                                    // isUnique only turns true after the loop checks a condition
                                    // that is not a clash, so an empty condition list also fails.
                                    // Example: conditions [self, "B"] renamed to "b" meet self,
                                    // set true, then hit "B" and fail.
                                    foreach (var item in conditions)
                                    {
                                        if (!ReferenceEquals(item, xmlTag) && item.Name.Equals(newName, StringComparison.CurrentCultureIgnoreCase))
                                        {
                                            isUnique = false;
                                            break;
                                        }

                                        isUnique = true;
                                    }
                                }

                                if (!isUnique)
                                {
                                    tmpFailedIndices.Add(index);
                                    error = string.Format(Strings.EquationLibrary_Rename_fail_node_with_the_same_name_exists, xmlTag.Uri, newName);
                                    tmpErrorMessages.Add(error);
                                    continue;
                                }

                                this.AddEventFatherUri(xmlTag.Uri);
                                xmlTag.SetDirtyFlag();
                                // When channels use this condition, the new name is written into
                                // their link attributes and the condition keeps its own name; only
                                // a condition no channel uses is renamed itself.
                                var channalUsing = Dependency.UseInChannals(xmlTag);
                                if ((channalUsing != null) && (channalUsing.Count > 0))
                                {
                                    foreach (var xmlTagInCondition in channalUsing)
                                    {
                                        xmlTagInCondition.attr["link"] = epv.Value.ToString();
                                    }
                                }
                                else
                                {
                                    xmlTag.Name = newName;
                                    somethingChanged = true;
                                }

                                continue;
                            }

                            // For other entity types the new URI is the parent's URI plus the new
                            // name, and an existing sibling with that name blocks the rename.
                            var futureUri = xmlTag.Uri.Parent.AddChild(newName);
                            if (xmlTag.Parent.GetChildByName(newName) != null)
                            {
                                error = string.Format(Strings.EquationLibrary_Rename_fail_node_with_the_same_name_exists, xmlTag.Uri, futureUri);
                                tmpFailedIndices.Add(index);
                                tmpErrorMessages.Add(error);
                                continue;
                            }

                            if (xmlTag.ELType == EquationEntity.Section)
                            {
                                // The URI pair and the reference events are recorded before
                                // RenameSectionDependensies changes the name, while the old URI
                                // still resolves.
                                this.AddUriPair(xmlTag.Uri, futureUri);
                                xmlTag.SetDirtyFlag();
                                this.AddEventFullReferencies(xmlTag);
                                error = this.RenameSectionDependensies(xmlTag, newName);
                                if (!string.IsNullOrWhiteSpace(error))
                                {
                                    tmpFailedIndices.Add(index);
                                    tmpErrorMessages.Add(error);
                                    continue;
                                }

                                isubsections = true;
                                continue;
                            }

                            if (xmlTag.ELType == EquationEntity.Channel)
                            {
                                // Channels follow the same order as sections: events first, then
                                // RenameChannelDependensies rewrites references and the channel
                                // name.
                                this.AddUriPair(xmlTag.Uri, futureUri);
                                xmlTag.SetDirtyFlag();
                                this.AddEventFullReferencies(xmlTag);
                                error = this.RenameChannelDependensies(xmlTag, newName);
                                if (!string.IsNullOrWhiteSpace(error))
                                {
                                    tmpFailedIndices.Add(index);
                                    tmpErrorMessages.Add(error);
                                    continue;
                                }

                                isubsections = true;
                                continue;
                            }

                            // Any other entity referenced by a channel cannot be renamed; the
                            // message lists up to three of those channel URIs.
                            var chUsing = Dependency.UseInChannals(xmlTag);
                            if ((chUsing != null) && (chUsing.Count > 0))
                            {
                                var usingClue = chUsing.Select(p => p.Uri.ToString()).Take(3).ToArray();

                                error = string.Format(Strings.EquationLibrary_Cannotrename0becauseitjoinswith1, xmlTag.Uri, string.Join(",", usingClue));
                                tmpFailedIndices.Add(index);
                                tmpErrorMessages.Add(error);

                                continue;
                            }

                            this.AddUriPair(xmlTag.Uri, futureUri);
                            xmlTag.SetDirtyFlag();
                            xmlTag.Name = newName;
                            somethingChanged = true;
                        }
                        catch (Exception ex)
                        {
                            tmpFailedIndices.Add(index);
                            tmpErrorMessages.Add(ex.Message);
                        }

                        continue;
                    }
                    else if (xmlTag.ELType == EquationEntity.Section
                        && epv.Name.Equals("Scv", StringComparison.CurrentCultureIgnoreCase)
                        && !epv.IsArray)
                    {
                        // The value is split on the section/channel separator, and its first part
                        // must differ from this section's own name attribute, compared
                        // case-sensitively.
                        var scvParts = epv.Value.ToString().Split(Constants.EL.Separators.SectionAndChannel);
                        if (xmlTag.attr["name"].Equals(scvParts[0]))
                        {
                            tmpFailedIndices.Add(index);
                            tmpErrorMessages.Add(Strings.SCVMustBeFromDifferentSection);
                        }
                        else
                        {
                            this.AddEventFatherUri(xmlTag.Uri);
                            xmlTag.SetDirtyFlag();
                            this.AddEventFullReferencies(xmlTag);
                            isubsections = true;
                            xmlTag.attr["scv"] = epv.Value.ToString();
                            somethingChanged = true;
                        }

                        continue;
                    }
                    else if (xmlTag.ELType == EquationEntity.Channel)
                    {
                        if (epv.Name.Equals("Unit", StringComparison.CurrentCultureIgnoreCase)
                            && !epv.IsArray)
                        {
                            this.AddEventFatherUri(xmlTag.Uri);
                            xmlTag.SetDirtyFlag();
                            xmlTag.attr["unit"] = epv.Value.ToString();
                            continue;
                        }
                        else if (epv.Name.Equals("DataType", StringComparison.CurrentCultureIgnoreCase)
                            && !epv.IsArray)
                        {
                            // DataType must parse into the DataType enum with Enum.TryParse, which
                            // is case-sensitive here and also accepts numeric strings; blank input
                            // becomes an empty string and fails. The enum's string form is what
                            // gets stored.
                            DataType type;
                            string dt = epv.Value.ToString();
                            if (string.IsNullOrWhiteSpace(dt))
                            {
                                dt = string.Empty;
                            }

                            if (!Enum.TryParse(dt, out type))
                            {
                                tmpFailedIndices.Add(index);
                                error = string.Format(Strings.Incompatible_property_0_value_1, "DataType", dt);
                                tmpErrorMessages.Add(error);
                            }
                            else
                            {
                                this.AddEventFatherUri(xmlTag.Uri);
                                xmlTag.SetDirtyFlag();
                                xmlTag.attr["dtype"] = type.ToString();
                            }

                            continue;
                        }
                        else if (epv.Name.Equals("Permute", StringComparison.CurrentCultureIgnoreCase)
                            && !epv.IsArray)
                        {
                            this.AddEventFatherUri(xmlTag.Uri);
                            xmlTag.SetDirtyFlag();
                            xmlTag.attr["patmeth"] = epv.Value.ToString();
                            continue;
                        }
                        else if (epv.Name.Equals("Tags", StringComparison.CurrentCultureIgnoreCase)
                            && epv.IsArray)
                        {
                            // Tags must be sent as an array property holding a string[]; the
                            // entries are joined with semicolons, so ["a", "b"] is stored as
                            // "a;b".
                            var value = epv.Value as string[];
                            if (value == null)
                            {
                                tmpFailedIndices.Add(index);
                                error = string.Format(Strings.Incompatible_property_0_value_1, epv.Name, epv.Value.ToString());
                                tmpErrorMessages.Add(error);
                            }
                            else
                            {
                                this.AddEventFatherUri(xmlTag.Uri);
                                xmlTag.SetDirtyFlag();
                                var joinedvalue = string.Join(";", value);
                                xmlTag.attr["tag"] = joinedvalue;
                            }

                            continue;
                        }
                    }
                    else if (xmlTag.ELType == EquationEntity.Condition)
                    {
                        if (epv.Name.Equals("Condition", StringComparison.CurrentCultureIgnoreCase)
                            && !epv.IsArray)
                        {
                            // A Condition value equal to the current Value is written back and
                            // reported without being parsed.
                            var newCondition = epv.Value.ToString();
                            if (newCondition.Equals(xmlTag.Value))
                            {
                                this.AddEventFatherUri(xmlTag.Uri);
                                xmlTag.SetDirtyFlag();
                                xmlTag.Value = epv.Value.ToString();
                                continue;
                            }

                            // The parser is called with true for conditions. The value is accepted
                            // if it parses without error, or if it is empty while the condition
                            // has a Link attribute or child conditions; anything else fails with a
                            // generic invalid-equation message.
                            dc.Parse(newCondition, true, out error);
                            if ((string.IsNullOrEmpty(newCondition) && !string.IsNullOrEmpty(xmlTag.attr["Link"])) ||
                                ((string.IsNullOrEmpty(newCondition) && xmlTag.Children().Count() > 0) ||
                                string.IsNullOrWhiteSpace(error)))
                            {
                                this.AddEventFatherUri(xmlTag.Uri);
                                xmlTag.SetDirtyFlag();
                                this.AddEventFullReferencies(xmlTag);
                                isubsections = true;

                                xmlTag.Value = newCondition;
                                somethingChanged = true;
                            }
                            else
                            {
                                tmpFailedIndices.Add(index);
                                tmpErrorMessages.Add(Strings.InvalidEquation);
                            }

                            continue;
                        }
                        else if (epv.Name.Equals("Expression", StringComparison.CurrentCultureIgnoreCase)
                          && !epv.IsArray)
                        {
                            // The new text is compared with Value, while this branch writes the
                            // Exp attribute.
                            string newExpression = epv.Value.ToString();
                            if (newExpression.Equals(xmlTag.Value))
                            {
                                continue;
                            }

                            // A default expression is refused for a condition nested directly
                            // under another condition and for one that has child conditions.
                            if (newExpression.Equals(Constants.EL.ExpressionDefault, StringComparison.CurrentCultureIgnoreCase))
                            {
                                if (xmlTag.Parent.ELType == EquationEntity.Condition)
                                {
                                    tmpFailedIndices.Add(index);
                                    tmpErrorMessages.Add(Strings.EquationLibrary_DefaultCondition_Nested);
                                    continue;
                                }

                                if (xmlTag.ChildrenCount() > 0)
                                {
                                    tmpFailedIndices.Add(index);
                                    tmpErrorMessages.Add(Strings.CannotSetDefaultCond);
                                    continue;
                                }
                            }

                            // The parser is called with false for expressions; any parse error
                            // fails the entry with a generic message instead of the parser's own
                            // text.
                            dc.Parse(newExpression, false, out error);
                            if (!string.IsNullOrWhiteSpace(error))
                            {
                                tmpFailedIndices.Add(index);
                                tmpErrorMessages.Add(Strings.InvalidExpression);
                                continue;
                            }

                            // Here the flag means a clash: for else or default it turns true when
                            // a sibling already has the same expression, and the entry then fails.
                            // Example: setting else beside an existing else fails, while setting
                            // it beside only if siblings carries on.
                            var isDefaultCondition = false;
                            if (newExpression.Equals(Constants.EL.ExpressionElse, StringComparison.CurrentCultureIgnoreCase) ||
                                newExpression.Equals(Constants.EL.ExpressionDefault, StringComparison.CurrentCultureIgnoreCase))
                            {
                                xmlTag.SetDirtyFlag();
                                foreach (var condition in xmlTag.Parent.Children())
                                {
                                    if (!condition.Equals(xmlTag) && newExpression.Equals(condition.attr["Exp"], StringComparison.CurrentCultureIgnoreCase))
                                    {
                                        isDefaultCondition = true;
                                        break;
                                    }
                                }
                            }

                            if (!isDefaultCondition)
                            {
                                // Conditions named like the default expression, compared
                                // case-insensitively, skip the compatibility checks below.
                                if (xmlTag.Parent != null && string.Compare(xmlTag.Name, Constants.EL.ExpressionDefault, true) != 0)
                                {
                                    // An expression equal to Constants.EL.ExpressionIf becomes the
                                    // vector form when CheckVectorCondition reports it possible
                                    // and no sibling uses it yet; the stored Exp is then
                                    // ExpressionIfVector, not the requested text.
                                    if (newExpression.Equals(Constants.EL.ExpressionIf))
                                    {
                                        var isPossibleUseVector = false;
                                        var foundVectorCond = false;
                                        XmlTag.CheckVectorCondition(xmlTag.Parent.Children(), xmlTag, out isPossibleUseVector, out foundVectorCond);
                                        if (!foundVectorCond && isPossibleUseVector)
                                        {
                                            this.AddEventFatherUri(xmlTag.Uri);
                                            xmlTag.SetDirtyFlag();
                                            this.AddEventFullReferencies(xmlTag);
                                            isubsections = true;
                                            newExpression = Constants.EL.ExpressionIfVector;
                                            xmlTag.attr["Exp"] = newExpression;
                                            somethingChanged = true;
                                            continue;
                                        }
                                    }

                                    // PossibilityChangingConditions checks the new expression
                                    // against the sibling conditions before anything is written.
                                    if (!XmlTag.PossibilityChangingConditions(xmlTag.Parent.Children(), xmlTag, newExpression))
                                    {
                                        tmpFailedIndices.Add(index);
                                        tmpErrorMessages.Add(string.Format(Strings.Condition_cannot_be_changed_due_to_condition_incompatibilit, newExpression));
                                        continue;
                                    }
                                }

                                this.AddEventFatherUri(xmlTag.Uri);
                                this.AddEventFullReferencies(xmlTag);
                                isubsections = true;

                                xmlTag.attr["Exp"] = newExpression;
                                somethingChanged = true;
                            }
                            else
                            {
                                error = string.Format(Strings.FatherAlreadyContainsCondition, xmlTag.Parent.Name, epv.Value.ToString());
                                tmpFailedIndices.Add(index);
                                tmpErrorMessages.Add(error);
                            }

                            continue;
                        }
                        else if (epv.Name.Equals("Link", StringComparison.CurrentCultureIgnoreCase)
                            && !epv.IsArray)
                        {
                            // A blank Link clears the link attribute without further checks.
                            if (string.IsNullOrWhiteSpace(epv.Value.ToString()))
                            {
                                this.AddEventFatherUri(xmlTag.Uri);
                                xmlTag.SetDirtyFlag();
                                xmlTag.attr["link"] = string.Empty;
                                somethingChanged = true;
                                continue;
                            }

                            if (xmlTag.Name.Equals(epv.Value.ToString(), StringComparison.CurrentCultureIgnoreCase))
                            {
                                tmpFailedIndices.Add(index);
                                error = Strings.ConditionCannotBeLinkedToItself;
                                tmpErrorMessages.Add(error);
                                continue;
                            }

                            var conditionsOfChannel = new List<XmlTag>();
                            XmlTag equationTargetXmlTag = null;
                            var xmlTagChannel = this.GetXMLTag(xmlTag.Uri.GetEntityUri(Constants.EL.EL_CHANEL));
                            // The target must be another condition of the same channel, looked up
                            // by name case-insensitively among all of that channel's conditions.
                            Dependency.GetChannelConditions(xmlTagChannel, conditionsOfChannel);

                            if (conditionsOfChannel.Count > 0)
                            {
                                foreach (var item in conditionsOfChannel)
                                {
                                    if (item.Name.Equals(epv.Value.ToString(), StringComparison.CurrentCultureIgnoreCase) && !xmlTag.Name.Equals(epv.Value.ToString(), StringComparison.CurrentCultureIgnoreCase))
                                    {
                                        xmlTag.SetDirtyFlag();
                                        equationTargetXmlTag = item;
                                        break;
                                    }
                                }
                            }

                            if (equationTargetXmlTag == null)
                            {
                                tmpFailedIndices.Add(index);
                                error = string.Format(Strings.Channel_donotContainCondition_, xmlTagChannel.Name, epv.Value.ToString());
                                tmpErrorMessages.Add(error);
                                continue;
                            }

                            // A link cannot point at a condition that is itself linked, or at one
                            // whose Value is empty.
                            if (!string.IsNullOrEmpty(equationTargetXmlTag.attr["link"]))
                            {
                                tmpFailedIndices.Add(index);
                                error = Strings.ConditionCannotBeLinkedWithLinkedCondition;
                                tmpErrorMessages.Add(error);
                                continue;
                            }

                            if (string.IsNullOrEmpty(equationTargetXmlTag.Value.ToString()))
                            {
                                tmpFailedIndices.Add(index);
                                error = Strings.EquationInLinkedConditionCannotBeEmpty;
                                tmpErrorMessages.Add(error);
                                continue;
                            }

                            this.AddEventFatherUri(xmlTag.Uri);
                            xmlTag.SetDirtyFlag();
                            xmlTag.attr["link"] = epv.Value.ToString();
                            somethingChanged = true;
                            continue;
                        }
                    }

                    // Reached by every property the branches above did not consume, including
                    // known names sent with the wrong IsArray setting.
                    tmpFailedIndices.Add(index);
                    error = string.Format(Strings.Incompatible_property_0_value_1, epv.Name, epv.Value.ToString());
                    tmpErrorMessages.Add(error);
                }

                // Structural edits (section or channel renames, Scv, Condition, Expression)
                // rebuild dependencies and report the tag's full references once more here, then
                // clear somethingChanged so the rebuild below is skipped.
                if (isubsections)
                {
                    Dependency.ClearDependencies();
                    Dependency.BuildDependencies();
                    this.AddEventFullReferencies(xmlTag);
                    somethingChanged = false;
                }

                changedURIs = this.GetChangedURIs();
            }
            catch (Exception ex)
            {
                // An exception stops processing; edits already made in this call stay applied, and
                // the failure arrays stay empty.
                return ex.Message;
            }

            failedIndices = tmpFailedIndices.ToArray();
            errorMessagesForFailedIndices = tmpErrorMessages.ToArray();

            // Plain changes such as condition renames and links rebuild dependencies once, after
            // the out arrays are set.
            if (somethingChanged)
            {
                Dependency.ClearDependencies();
                Dependency.BuildDependencies();
            }

            return string.Empty;
        }

        string IEquationAccessor.GetProperties(string uri, PropertyKind propertyKindsToFilter, out EquationPropertyValue[] propertyValues)
        {
            EquationPropertyValue epv = null;
            propertyValues = new EquationPropertyValue[0];
            List<EquationPropertyValue> propsEpv = new List<EquationPropertyValue>();

            string error = string.Empty;
            string sValue = string.Empty;
            string targetvalue = string.Empty;

            var xmlTag = this.GetXMLTag(uri);
            if (xmlTag == null)
            {
                return string.Format(Strings.Incorrect_uri_0, uri);
            }

            // Generic properties from StorageBase come first for every entity type.
            this.GetGenericProperties(xmlTag, propertyKindsToFilter, ref propsEpv);

            // The storage node returns from inside this branch, so the channel and condition
            // readers below never run for it.
            if (xmlTag.Uri.ELType == EquationEntity.Storage)
            {
                if (MatchKind(propertyKindsToFilter, "DirtyFlag"))
                {
                    epv = new EquationPropertyValue("DirtyFlag", false, DataType.Boolean, xmlTag.DirtyFlag);
                    propsEpv.Add(epv);
                }

                // taking the latet revisions
                var currentRevision = this.GetActualRevision();

                if (MatchKind(propertyKindsToFilter, "RevisionString"))
                {
                    targetvalue = currentRevision["rev"];
                    epv = new EquationPropertyValue("RevisionString", false, DataType.String, targetvalue);
                    propsEpv.Add(epv);
                }

                if (MatchKind(propertyKindsToFilter, "Author"))
                {
                    targetvalue = currentRevision["auth"];
                    epv = new EquationPropertyValue("Author", false, DataType.String, targetvalue);
                    propsEpv.Add(epv);
                }

                if (MatchKind(propertyKindsToFilter, "Major"))
                {
                    targetvalue = currentRevision["major"];
                    sValue = targetvalue;
                    int intValue;

                    // Major and Minor must parse as integers; a bad value aborts the whole call
                    // with only that error, and propertyValues stays empty.
                    if (!int.TryParse(sValue, out intValue))
                    {
                        error = string.Format(Strings.Incompatible_property_0_value_1, "HistoryMajor", sValue);
                        return error;
                    }

                    epv = new EquationPropertyValue("Major", false, DataType.Int32, intValue);
                    propsEpv.Add(epv);
                }

                if (MatchKind(propertyKindsToFilter, "Minor"))
                {
                    targetvalue = currentRevision["minor"];
                    sValue = targetvalue;
                    int intValue;

                    if (!int.TryParse(sValue, out intValue))
                    {
                        error = string.Format(Strings.Incompatible_property_0_value_1, "Minor", sValue);
                        return error;
                    }

                    epv = new EquationPropertyValue("Minor", false, DataType.Int32, intValue);
                    propsEpv.Add(epv);
                }

                if (MatchKind(propertyKindsToFilter, "FlagCalcSet"))
                {
                    epv = new EquationPropertyValue("FlagCalcSet", false, DataType.Boolean, false);
                    propsEpv.Add(epv);
                }

                // The time attribute is parsed with DateTime.TryParse whatever the filter asks
                // for, and a value that fails aborts the call; XmlContentCorrector.time2doubleInt
                // then splits the time into a low and a high int.
                targetvalue = currentRevision["time"];
                int intTmValueLow = 0;
                int intTmValueHigh = 0;
                DateTime tmValue;
                sValue = targetvalue;
                if (!DateTime.TryParse(sValue, out tmValue))
                {
                    error = string.Format(Strings.Incompatible_property_0_value_1, "time", sValue);
                    return error;
                }

                int[] tmvals = XmlContentCorrector.time2doubleInt(tmValue);
                intTmValueLow = tmvals[0];
                intTmValueHigh = tmvals[1];

                if (MatchKind(propertyKindsToFilter, "TimeLow"))
                {
                    epv = new EquationPropertyValue("TimeLow", false, DataType.Int32, intTmValueLow);
                    propsEpv.Add(epv);
                }

                if (MatchKind(propertyKindsToFilter, "TimeHigh"))
                {
                    epv = new EquationPropertyValue("TimeHigh", false, DataType.Int32, intTmValueHigh);
                    propsEpv.Add(epv);
                }

                // derivative properties that need iteration thru all revisions
                var revsXmlTag = this.GetRevisionBlock();
                // For an empty or absent history all six history properties are added regardless
                // of the filter, each as an empty array.
                if ((revsXmlTag == null) || (revsXmlTag.ChildrenCount() == 0))
                {
                    epv = new EquationPropertyValue("HistoryRevisionString", true, DataType.String, new string[0]);
                    propsEpv.Add(epv);

                    epv = new EquationPropertyValue("HistoryAuth", true, DataType.String, new string[0]);
                    propsEpv.Add(epv);

                    epv = new EquationPropertyValue("HistoryMajor", true, DataType.String, new int[0]);
                    propsEpv.Add(epv);

                    epv = new EquationPropertyValue("HistoryMinor", true, DataType.String, new int[0]);
                    propsEpv.Add(epv);

                    epv = new EquationPropertyValue("HistoryTimeLow", true, DataType.String, new int[0]);
                    propsEpv.Add(epv);

                    epv = new EquationPropertyValue("HistoryTimeHigh", true, DataType.String, new int[0]);
                    propsEpv.Add(epv);
                }
                else
                {
                    if (MatchKind(propertyKindsToFilter, "HistoryRevisionString"))
                    {
                        List<string> rs = new List<string>();
                        foreach (var rev in revsXmlTag.Children())
                        {
                            rs.Add(rev["rev"]);
                        }

                        epv = new EquationPropertyValue("HistoryRevisionString", true, DataType.String, rs.ToArray());
                        propsEpv.Add(epv);
                    }

                    if (MatchKind(propertyKindsToFilter, "HistoryAuth"))
                    {
                        List<string> auth = new List<string>();
                        foreach (var rev in revsXmlTag.Children())
                        {
                            auth.Add(rev["auth"]);
                        }

                        epv = new EquationPropertyValue("HistoryAuth", true, DataType.String, auth.ToArray());
                        propsEpv.Add(epv);
                    }

                    if (MatchKind(propertyKindsToFilter, "HistoryMajor"))
                    {
                        List<int> maj = new List<int>();
                        foreach (var rev in revsXmlTag.Children())
                        {
                            int value = 0;
                            targetvalue = rev["major"];
                            sValue = targetvalue;
                            // Blank entries count as 0 and non-numeric ones abort the call.
                            // Example: major values "3" and "" give [3, 0].
                            if (!string.IsNullOrWhiteSpace(sValue) && !int.TryParse(sValue, out value))
                            {
                                error = string.Format(Strings.Incompatible_property_0_value_1, "HistoryMajor", sValue);
                                return error;
                            }

                            maj.Add(value);
                        }

                        epv = new EquationPropertyValue("HistoryMajor", true, DataType.Int32, maj.ToArray());
                        propsEpv.Add(epv);
                    }

                    if (MatchKind(propertyKindsToFilter, "HistoryMinor"))
                    {
                        List<int> minor = new List<int>();
                        foreach (var rev in revsXmlTag.Children())
                        {
                            int value = 0;
                            targetvalue = rev["minor"];
                            sValue = targetvalue;
                            if (!string.IsNullOrWhiteSpace(sValue) && !int.TryParse(sValue, out value))
                            {
                                error = string.Format(Strings.Incompatible_property_0_value_1, "HistoryMinor", sValue);
                                return error;
                            }

                            minor.Add(value);
                        }

                        epv = new EquationPropertyValue("HistoryMinor", true, DataType.Int32, minor.ToArray());
                        propsEpv.Add(epv);
                    }

                    var tmlow = new List<int>();
                    var tmhigh = new List<int>();
                    // Times are parsed once for both time histories, so tmlow and tmhigh hold the
                    // two halves of the same revision at each index.
                    if (MatchKind(propertyKindsToFilter, "HistoryTimeLow") || MatchKind(propertyKindsToFilter, "HistoryTimeHigh"))
                    {
                        foreach (var rev in revsXmlTag.Children())
                        {
                            intTmValueLow = 0;
                            intTmValueHigh = 0;
                            targetvalue = rev["time"];
                            sValue = targetvalue;
                            if (!DateTime.TryParse(sValue, out tmValue))
                            {
                                error = string.Format(Strings.Incompatible_property_0_value_1, "time", sValue);
                                return error;
                            }

                            int[] tm = XmlContentCorrector.time2doubleInt(tmValue);
                            intTmValueLow = tm[0];
                            intTmValueHigh = tm[1];

                            tmlow.Add(intTmValueLow);
                            tmhigh.Add(intTmValueHigh);
                        }
                    }

                    if (MatchKind(propertyKindsToFilter, "HistoryTimeLow"))
                    {
                        epv = new EquationPropertyValue("HistoryTimeLow", true, DataType.Int32, tmlow.ToArray());
                        propsEpv.Add(epv);
                    }

                    if (MatchKind(propertyKindsToFilter, "HistoryTimeHigh"))
                    {
                        epv = new EquationPropertyValue("HistoryTimeHigh", true, DataType.Int32, tmhigh.ToArray());
                        propsEpv.Add(epv);
                    }
                }

                // RevisionInt and the Output properties always come back with fixed values: 0 and
                // empty arrays.
                if (MatchKind(propertyKindsToFilter, "RevisionInt"))
                {
                    epv = new EquationPropertyValue("RevisionInt", false, DataType.Int32, 0);
                    propsEpv.Add(epv);
                }

                if (MatchKind(propertyKindsToFilter, "OutputName"))
                {
                    epv = new EquationPropertyValue("OutputName", true, DataType.String, new string[0]);
                    propsEpv.Add(epv);
                }

                if (MatchKind(propertyKindsToFilter, "OutputUnit"))
                {
                    epv = new EquationPropertyValue("OutputUnit", true, DataType.String, new string[0]);
                    propsEpv.Add(epv);
                }

                if (MatchKind(propertyKindsToFilter, "OutputPermute"))
                {
                    epv = new EquationPropertyValue("OutputPermute", true, DataType.Int32, new int[0]);
                    propsEpv.Add(epv);
                }

                if (MatchKind(propertyKindsToFilter, "OutputType"))
                {
                    epv = new EquationPropertyValue("OutputType", true, DataType.Int32, new int[0]);
                    propsEpv.Add(epv);
                }

                propertyValues = propsEpv.ToArray();
                return error;
            }
            else if (xmlTag.Uri.ELType == EquationEntity.Section)
            {
                // Scv is read through the indexer and returned unchanged as a string.
                if (MatchKind(propertyKindsToFilter, "Scv"))
                {
                    string scv = xmlTag["scv"];
                    epv = new EquationPropertyValue("Scv", false, DataType.String, scv);
                    propsEpv.Add(epv);
                }

                if (MatchKind(propertyKindsToFilter, "Dependencies"))
                {
                    List<string> dep = new List<string>();
                    // Dependencies and EntityUsing come from the manager's ChannelDependencies and
                    // ChannalUsing maps keyed by the tag itself; a tag absent from a map gives an
                    // empty array.
                    if (this.Dependency.ChannelDependencies.ContainsKey(xmlTag))
                    {
                        foreach (var ch in this.Dependency.ChannelDependencies[xmlTag])
                        {
                            dep.Add(ch.Uri);
                        }
                    }

                    epv = new EquationPropertyValue("Dependencies", true, DataType.String, dep.ToArray());
                    propsEpv.Add(epv);
                }

                if (MatchKind(propertyKindsToFilter, "EntityUsing"))
                {
                    List<string> dep = new List<string>();
                    if (this.Dependency.ChannalUsing.ContainsKey(xmlTag))
                    {
                        foreach (var ch in this.Dependency.ChannalUsing[xmlTag])
                        {
                            dep.Add(ch.Uri);
                        }
                    }

                    epv = new EquationPropertyValue("EntityUsing", true, DataType.String, dep.ToArray());
                    propsEpv.Add(epv);
                }
            }

            // GetChannelProperties runs for sections and every non-storage type; an error from it
            // ends the call and drops the properties gathered so far.
            error = this.GetChannelProperties(xmlTag, propertyKindsToFilter, ref propsEpv);
            if (!string.IsNullOrWhiteSpace(error))
            {
                return error;
            }

            if (xmlTag.Uri.ELType == EquationEntity.Channel)
            {
                if (MatchKind(propertyKindsToFilter, "Dependencies"))
                {
                    List<string> dep = new List<string>();
                    if (this.Dependency.ChannelDependencies.ContainsKey(xmlTag))
                    {
                        foreach (var ch in this.Dependency.ChannelDependencies[xmlTag])
                        {
                            dep.Add(ch.Uri);
                        }
                    }

                    epv = new EquationPropertyValue("Dependencies", true, DataType.String, dep.ToArray());
                    propsEpv.Add(epv);
                }

                if (MatchKind(propertyKindsToFilter, "EntityUsing"))
                {
                    List<string> dep = new List<string>();
                    if (this.Dependency.ChannalUsing.ContainsKey(xmlTag))
                    {
                        foreach (var ch in this.Dependency.ChannalUsing[xmlTag])
                        {
                            dep.Add(ch.Uri);
                        }
                    }

                    epv = new EquationPropertyValue("EntityUsing", true, DataType.String, dep.ToArray());
                    propsEpv.Add(epv);
                }
            }

            // Condition properties are added last, after any channel dependency lists.
            this.GetConditionProperties(xmlTag, propertyKindsToFilter, ref propsEpv);

            propertyValues = propsEpv.ToArray();

            return error;
        }

        void IEquationAccessor.GetPropertyNames(EquationEntity entityType, PropertyKind propertyKindsToFilter, out string[] propertyNames)
        {
            List<string> allowedPropsForType = new List<string>();

            // Storage and Any share one fixed name list, filtered by kind and deduplicated through
            // a HashSet, so Any returns only the storage names.
            if (entityType == EquationEntity.Storage || entityType == EquationEntity.Any)
            {
                var allowedprops = new HashSet<string>();
                foreach (var item in new string[]
                {
                    "RevisionInt", "RevisionString", "Minor", "Major", "Author", "TimeLow", "TimeHigh",
                    "Description", "HistoryRevisionString", "HistoryMinor", "HistoryMajor", "HistoryAuth",
                    "HistoryTimeLow", "HistoryTimeHigh", "OutputName", "OutputType", "OutputUnit", "OutputPermute",
                    "Name", "DirtyFlag"
                })
                {
                    if (StorageBase.MatchKind(propertyKindsToFilter, item))
                    {
                        allowedprops.Add(item);
                    }
                }

                propertyNames = allowedprops.ToArray();
                return;
            }

            //all
            if (StorageBase.MatchKind(propertyKindsToFilter, "Description"))
            {
                allowedPropsForType.Add("Description");
            }

            if (StorageBase.MatchKind(propertyKindsToFilter, "Name"))
            {
                allowedPropsForType.Add("Name");
            }

            if (StorageBase.MatchKind(propertyKindsToFilter, "Uri"))
            {
                allowedPropsForType.Add("Uri");
            }

            if (StorageBase.MatchKind(propertyKindsToFilter, "FlagCalcSet"))
            {
                allowedPropsForType.Add("FlagCalcSet");
            }

            if (entityType == EquationEntity.Section)
            {
                if (StorageBase.MatchKind(propertyKindsToFilter, "Scv"))
                {
                    allowedPropsForType.Add("Scv");
                }
            }
            else if (entityType == EquationEntity.Channel)
            {
                if (StorageBase.MatchKind(propertyKindsToFilter, "Unit"))
                {
                    allowedPropsForType.Add("Unit");
                }

                if (StorageBase.MatchKind(propertyKindsToFilter, "DataType"))
                {
                    allowedPropsForType.Add("DataType");
                }

                if (StorageBase.MatchKind(propertyKindsToFilter, "Tags"))
                {
                    allowedPropsForType.Add("Tags");
                }

                if (StorageBase.MatchKind(propertyKindsToFilter, "Permute"))
                {
                    allowedPropsForType.Add("Permute");
                }

                if (StorageBase.MatchKind(propertyKindsToFilter, "Dependencies"))
                {
                    allowedPropsForType.Add("Dependencies");
                }

                if (StorageBase.MatchKind(propertyKindsToFilter, "ReadOnly"))
                {
                    allowedPropsForType.Add("ReadOnly");
                }
            }
            else if (entityType == EquationEntity.Condition)
            {
                if (StorageBase.MatchKind(propertyKindsToFilter, "Condition"))
                {
                    allowedPropsForType.Add("Condition");
                }

                if (StorageBase.MatchKind(propertyKindsToFilter, "Expression"))
                {
                    allowedPropsForType.Add("Expression");
                }

                if (StorageBase.MatchKind(propertyKindsToFilter, "Link"))
                {
                    allowedPropsForType.Add("Link");
                }

                if (StorageBase.MatchKind(propertyKindsToFilter, "ReadOnly"))
                {
                    allowedPropsForType.Add("ReadOnly");
                }
            }

            propertyNames = allowedPropsForType.ToArray();
        }

        string IEquationAccessor.Patch(IEquationAccessor thatEquationAccessor, bool allowOverride)
        {
            if (thatEquationAccessor == null)
            {
                return string.Format(Strings.EquationLibrary_Pathisinterruptedthefileisincorrect0, string.Empty);
            }

            // Each accessor already layered under the incoming one must not appear in this
            // library's stack; the first repeat aborts before anything is changed.
            var existingPaths = (this as IEquationAccessor).StackOfPatches;

            foreach (var storage in thatEquationAccessor.StackOfPatches)
            {
                //check if this storage is already pathed to us
                if (existingPaths.Contains(storage))
                {
                    return string.Format(Strings.EquationLibrary_Pathcannotbeapplyedtwice0, storage.Connection);
                }
            }

            // The back-reference and the list entry are set before the root checks below, so a
            // later failure still leaves the accessor in pathedAccessors.
            if (thatEquationAccessor is EquationLibrary)
            {
                (thatEquationAccessor as EquationLibrary).pathedToOtherStorage = this;
            }
            
            this.pathedAccessors.Add(thatEquationAccessor);

            var theOtherStorageAsEl = thatEquationAccessor as EquationLibrary;
            var theOtherStorageAsCs = thatEquationAccessor as CalcsetDefinition;

            var thisElRootTag = this.GetXMLTag(string.Empty);
            // Only EquationLibrary and CalcsetDefinition expose an XML tree to merge; any other
            // accessor yields a null tree and an error message.
            var thatElRootTag =
                theOtherStorageAsEl != null ? theOtherStorageAsEl.GetXMLTag(string.Empty) :
                theOtherStorageAsCs != null ? theOtherStorageAsCs.GetXMLTag(string.Empty) :
                null;

            if (thisElRootTag == null)
            {
                return string.Format(Strings.EquationLibrary_Pathisinterruptedthefileisincorrect0, this.Connection);
            }

            if (thatElRootTag == null)
            {
                return string.Format(Strings.EquationLibrary_Pathisinterruptedthefileisincorrect0, thatEquationAccessor.Connection);
            }

            bool isflatresult;
            // PathStorage merges the other tree into this one and reports whether the result
            // stayed flat; flatness is ANDed so it never turns back to true, and the dependency
            // manager is dropped so it is rebuilt for the merged tree.
            var result = thisElRootTag.PathStorage(thatElRootTag, allowOverride, out isflatresult);

            this.IsFlat &= isflatresult;
            this.dependency = null;

            return result;
        }

        string IEquationAccessor.GetMostRecentStorages(string[] channelUris, out string[] connectionStrings, out int[] failedIndices, out string[] errorMessagesForFailedIndices)
        {
            failedIndices = new int[0];
            errorMessagesForFailedIndices = new string[0];
            connectionStrings = new string[0];

            if ((channelUris == null) || (channelUris.Length == 0))
            {
                return string.Empty;
            }

            var tmpFailedIndices = new List<int>();
            var tmpErrorMessages = new List<string>();
            var tmpConnections = new List<string>();
            for (int i = 0; i < channelUris.Length; i++)
            {
                var nodeUri = channelUris[i];
                string[] connectionStringsForNode;
                // Each URI's stack is computed separately and its first entry is taken; an empty
                // stack adds an empty string. Failed URIs add nothing to connectionStrings, so its
                // positions match channelUris only when no URI fails.
                var errorMessage = ((IEquationAccessor)this).GetStackOfStorages(nodeUri, out connectionStringsForNode);
                if (!string.IsNullOrWhiteSpace(errorMessage))
                {
                    tmpFailedIndices.Add(i);
                    tmpErrorMessages.Add(errorMessage);
                }
                else
                {
                    if ((connectionStringsForNode == null) || (connectionStringsForNode.Length == 0))
                    {
                        tmpConnections.Add(string.Empty);
                    }
                    else
                    {
                        tmpConnections.Add(connectionStringsForNode[0]);
                    }
                }
            }

            failedIndices = tmpFailedIndices.ToArray();
            errorMessagesForFailedIndices = tmpErrorMessages.ToArray();
            connectionStrings = tmpConnections.ToArray();
            return string.Empty;
        }

        string IEquationAccessor.GetStackOfStorages(string channelUri, out string[] connectionStrings)
        {
            connectionStrings = new string[0];
            string errormessage = string.Empty;
            var resultPaths = new List<string>();
            XmlTag currentTag = null;

            if (string.IsNullOrWhiteSpace(channelUri))
            {
                return Strings.Childs_name_can_not_be_empty;
            }

            // Candidates are every patch accessor plus this library; a layer belongs to the
            // library whose root is the top of that layer's parent chain.
            var stack = ((IEquationAccessor)this).StackOfPatches.ToList();
            stack.Add(this);

            try
            {
                currentTag = this.GetXMLTag(channelUri);
                if (currentTag == null)
                {
                    return string.Format(Strings.Incorrect_uri_0, channelUri);
                }

                // Starts from LastPatched and follows GetFeedBackXmlTag until null, adding one
                // connection per layer in that order.
                for (var xt = currentTag.LastPatched(); xt != null; xt = xt.GetFeedBackXmlTag())
                {
                    var root = xt;
                    while (root.Parent != null)
                    {
                        root = root.Parent;
                    }

                    EquationLibrary foundEl = null;
                    foreach (IEquationAccessor item in stack)
                    {
                        if ((item is EquationLibrary) && ReferenceEquals(((EquationLibrary)item).root, root))
                        {
                            foundEl = item as EquationLibrary;
                            break;
                        }
                    }

                    if (foundEl != null)
                    {
                        resultPaths.Add(foundEl.Connection);
                    }
                    else
                    {
                        // A layer whose tree belongs to no EquationLibrary in the stack, such as a
                        // CalcsetDefinition, gets a readable text in place of a connection instead
                        // of failing.
                        resultPaths.Add($"Cannot find file for the node {channelUri}");
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception keeps the connections collected so far and returns the message.
                errormessage = ex.Message;
            }

            connectionStrings = resultPaths.ToArray();

            return errormessage;
        }

        string IEquationAccessor.Flatten(string targetConnectionString, bool overWrite)
        {
            var validationResult = this.ValidateXML();
            if (!string.IsNullOrWhiteSpace(validationResult))
            {
                return validationResult;
            }

            // An existing target is deleted before writing only when overWrite is set; if the
            // write then fails, no file is left at the target.
            if (File.Exists(targetConnectionString))
            {
                if (!overWrite)
                {
                    return string.Format(Strings.EquationLibrary_Itisforbiddentooverwriteanexistingfile0, targetConnectionString);
                }

                try
                {
                    File.Delete(targetConnectionString);
                }
                catch (Exception ex)
                {
                    return string.Format(Strings.EquationLibrary_unabletodeleteexistingfile, ex.Message);
                }
            }

            try
            {
                // CreateXML(true) writes the merged view and leaves dirty flags set, so the
                // library still counts as unsaved after flattening.
                var textToWrite = CreateXML(true);
                if (IsProtectedEquationLibrary(targetConnectionString))
                {
                    textToWrite = StringEncryptor.EncryptStringToBase64(textToWrite);
                }

                File.WriteAllText(targetConnectionString, textToWrite);
            }
            catch (Exception ex)
            {
                return string.Format(Strings.Unable_to_save_EquationLibrary_because, ex.Message);
            }

            return string.Empty;
        }

        string IEquationAccessor.Save()
        {
            string allMessages = string.Empty;
            try
            {
                // Patches are saved first and their messages are concatenated without separators;
                // this library is saved even when a patch fails.
                foreach (var patchStorage in this.pathedAccessors)
                {
                    string subresult = patchStorage.Save();
                    if (!string.IsNullOrWhiteSpace(subresult))
                    {
                        allMessages += subresult;
                    }
                }

                if (string.IsNullOrWhiteSpace(this.Connection))
                {
                    return allMessages + Strings.Unable_to_save_EquationLibrary_because_file_name_is_empty;
                }

                var validationResult = this.ValidateXML();
                if (!string.IsNullOrWhiteSpace(validationResult))
                {
                    return allMessages + validationResult;
                }

                // CreateXML clears dirty flags while building the text, before anything reaches
                // disk.
                var textToWrite = CreateXML();
                if (IsProtectedEquationLibrary(this.Connection))
                {
                    textToWrite = StringEncryptor.EncryptStringToBase64(textToWrite);
                }

                // The new text is written to a temporary file first, and the old file is replaced
                // only after that write succeeds.
                var tempFile = this.Connection + ".tmp";
                File.WriteAllText(tempFile, textToWrite);
                // Between Delete and Move the target file briefly does not exist; a .tmp left by
                // an earlier run is simply overwritten by WriteAllText.
                if (File.Exists(this.Connection))
                {
                    File.Delete(this.Connection);
                }

                File.Move(tempFile, this.Connection);
            }
            catch (Exception ex)
            {
                return allMessages + string.Format(Strings.Unable_to_save_EquationLibrary_because, ex.Message) + allMessages;
            }

            return allMessages;
        }

        internal XmlTag GetXMLTag(string uri)
        {
            // The URI is parsed before the connection check; an empty URI returns the "elf"
            // element itself.
            var parser = new UriELHandler(uri);
            if (this.root == null)
            {
                // A disconnected library throws ArgumentOutOfRangeException rather than returning
                // null.
                throw new ArgumentOutOfRangeException(Strings.Storage_did_not_uploaded);
            }

            var target = this.root.GetChildByTagName("elf");

            if (parser.IsEmpty || (target == null))
            {
                return target;
            }

            // Each segment must name a child of the current tag, so a URI with section and channel
            // segments resolves elf, then the section, then the channel; any unmatched segment
            // returns null.
            for (int i = 0; i < parser.Length; i++)
            {
                var word = parser[i];
                XmlTag found = target.GetChildByName(word);
                if (found == null)
                {
                    return null;
                }

                target = found;
            }

            return target;
        }

        /// <summary>
        /// Inserts an empty tag with only a tag name at the front of the parent's children; used
        /// for the revs block under "elf" and for revision entries, so the newest revision comes
        /// first.
        /// </summary>
        internal XmlTag CreateChildFirst(XmlTag parent, string tagName)
        {
            XmlTag child = new XmlTag();
            child.Parent = parent;
            child.TagName = tagName;
            parent.ChildrenAddFirstChild(child);
            return child;
        }

        /// <summary>
        /// Flattens the buffer into parallel before/after arrays, one pair per recorded new URI.
        /// Example: {"a": ["a", "b"]} gives before ["a", "a"] and after ["a", "b"].
        /// </summary>
        protected virtual ChangedURICollection GetChangedURIs()
        {
            if ((this.changesUri == null) || (this.changesUri.Count == 0))
            {
                return ChangedURICollection.Empty;
            }

            var tmpBefore = new List<string>();
            var tmpAfter = new List<string>();

            foreach (var item in this.changesUri)
            {
                foreach (var value in item.Value)
                {
                    tmpBefore.Add(item.Key);
                    tmpAfter.Add(value);
                }
            }

            // Clearing here means a second call returns Empty until new events are recorded.
            this.changesUri.Clear();

            if (tmpBefore.Count > 0)
            {
                return new ChangedURICollection(tmpBefore.ToArray(), tmpAfter.ToArray(), this);
            }

            return ChangedURICollection.Empty;
        }

        private string RenameChannelDependensies(XmlTag currentchannel, string newName)
        {
            try
            {
                var relatedtags = Dependency.UseInChannals(currentchannel);
                // References to a channel are written as "section:channel", so the rename is
                // expressed on that joined form; a case-only change returns early with no rewrite.
                string namebefore = currentchannel.Parent.Name + ":" + currentchannel.Name;
                string nameafter = currentchannel.Parent.Name + ":" + newName;

                if (namebefore.Equals(nameafter, StringComparison.CurrentCultureIgnoreCase))
                {
                    return string.Empty;
                }

                // The old name is parsed once and the tokens are reused for every related tag.
                var oldTokens = Dependency.ParserParse(namebefore);

                foreach (var item in relatedtags)
                {
                    this.RenameChannelNameEverywhere(namebefore, oldTokens, nameafter, item);
                }

                // Cached URIs of the child conditions are destroyed before the rename so they are
                // built again with the new channel name.
                foreach (var cond in currentchannel.Children())
                {
                    cond.DestroyUri(cond);
                }

                var channelNameBefore = currentchannel.Name;
                var uribefore = currentchannel.Uri.ToString();
                currentchannel.Name = newName;
                var uriafter = currentchannel.Uri.ToString();

                // After the channel is renamed, DeepRename walks the tree from "elf" with the old
                // and new section/channel pairs; the section name is passed on both sides since it
                // does not change.
                GetXMLTag(string.Empty).DeepRename(currentchannel.Parent.Name, channelNameBefore, currentchannel.Parent.Name, newName);

                // Records the channel's own URI change; related tags report their rewrites through
                // OnRenameFeedback as they are changed.
                this.OnRenameFeedback("name", uribefore, uriafter);
                return string.Empty;
            }
            catch (Exception ex)
            {
                return string.Format(Strings.EquationLibrary_Rename0Faildbecause1, currentchannel.Uri, ex.Message);
            }
        }

        private string RenameSectionDependensies(XmlTag currentSection, string newName)
        {
            try
            {
                var relatedtags = Dependency.UseInChannals(currentSection);
                // Section references are matched on the "name:" prefix, so renaming "Mix" to
                // "Blend" replaces "Mix:" with "Blend:".
                string namebefore = currentSection.Name + ":";
                string nameafter = newName + ":";

                if (namebefore.Equals(nameafter, StringComparison.CurrentCultureIgnoreCase))
                {
                    return string.Empty;
                }

                var oldTokens = Dependency.ParserParse(namebefore);

                foreach (var item in relatedtags)
                {
                    this.RenameSectionNameEverywhere(namebefore, oldTokens, nameafter, item);
                }

                foreach (var channel in currentSection.Children())
                {
                    channel.DestroyUri(channel);
                }

                var sectionNameBefore = currentSection.Name;
                var uribefore = currentSection.Uri.ToString();
                // The name is set on the tag returned by LastPatched, and the URI is then read
                // again through currentSection.
                currentSection.LastPatched().Name = newName;

                var uriafter = currentSection.Uri.ToString();

                // DeepRename gets empty channel names on both sides, so only the section part of
                // references changes.
                GetXMLTag(string.Empty).DeepRename(sectionNameBefore, string.Empty, newName, string.Empty);

                this.OnRenameFeedback("name", uribefore, uriafter);
                return string.Empty;
            }
            catch (Exception ex)
            {
                return string.Format(Strings.EquationLibrary_Rename0Faildbecause1, currentSection.Uri, ex.Message);
            }
        }

        private void RenameSectionNameEverywhere(string replacedText, Irony.Parsing.ParseTree oldTokens, string newText, XmlTag tag)
        {
            if (oldTokens == null)
            {
                oldTokens = Dependency.ParserParse(replacedText);
            }

            string stmp;

            // Section renames of names and SCVs use plain text replacement. Any occurrence of the
            // "name:" prefix, including inside longer names, is replaced.
            if (tag.Name.Contains(replacedText))
            {
                // Each name change is recorded as a pair of the tag's URI before and after.
                var bef = tag.Uri.ToString();
                tag.Name = tag.Name.Replace(replacedText, newText);
                var after = tag.Uri.ToString();
                this.OnRenameFeedback("name", bef, after);
            }

            // For sections only the scv text is rewritten, as plain text, and their children are
            // not visited from here.
            if (tag.ELType == EquationEntity.Section)
            {
                var s = tag["scv"];
                if (s.Contains(replacedText))
                {
                    OnRenameFeedback("scv", tag.Uri, null);
                    tag.attr["scv"] = s.Replace(replacedText, newText);
                }

                return;
            }

            // The lookbehind rejects matches preceded by a word character, '.', '$' or '@': with
            // "Mix:", the text "Mix:A + OldMix:B" only has its first reference replaced, since
            // "Mix:" in "OldMix:B" follows 'd'.
            var sectionRefPattern = @"(?<![\w\.\$@])" + Regex.Escape(replacedText);
            stmp = tag["Exp"];
            if (Regex.IsMatch(stmp, sectionRefPattern))
            {
                OnRenameFeedback("Exp", tag.Uri, null);
                // The replacement goes through a MatchEvaluator so a '$' in the new text is
                // inserted literally rather than read as a substitution pattern.
                tag.attr["Exp"] = Regex.Replace(stmp, sectionRefPattern, m => newText);
            }

            // The node's Value gets the same bounded replacement and its own event.
            if (Regex.IsMatch(tag.Value, sectionRefPattern))
            {
                OnRenameFeedback("Expression", tag.Uri, null);
                tag.Value = Regex.Replace(tag.Value, sectionRefPattern, m => newText);   
            }

            // Recurses through Children(), the merged view, so nested conditions of each visited
            // tag are rewritten too.
            foreach (var item in tag.Children())
            {
                this.RenameSectionNameEverywhere(replacedText, oldTokens, newText, item);
            }
        }

        private void RenameChannelNameEverywhere(string replacedText, Irony.Parsing.ParseTree oldTokens, string newText, XmlTag tag)
        {
            if (oldTokens == null)
            {
                oldTokens = Dependency.ParserParse(replacedText);
            }

            string stmp;
            // For sections only scv is rewritten, and only when Dependency.ReplaceText reports a
            // replacement based on the parsed tokens; containing the text is not enough on its
            // own.
            if (tag.ELType == EquationEntity.Section)
            {
                stmp = tag["scv"];
                string sresult;
                if (stmp.Contains(replacedText) && Dependency.ReplaceText(stmp, replacedText, oldTokens, newText, out sresult))
                {
                    OnRenameFeedback("scv", tag.Uri, null);
                    tag.attr["scv"] = sresult;
                }

                return;
            }

            // A channel name containing the old text is rebuilt as "parent:name", passed to
            // ReplaceText, and cut after the parent name and one separator character. Example:
            // parent "S" and a result of "S:B1" give the name "B1".
            if (tag.ELType == EquationEntity.Channel)
            {
                if (tag.Name.Contains(replacedText))
                {
                    string token = tag.Parent.Name + ":" + tag.Name;
                    string result;

                    if (Dependency.ReplaceText(token, replacedText, oldTokens, newText, out result))
                    {
                        var bef = tag.Uri.ToString();
                        string nameWithRemovedParentName = result.Substring(tag.Parent.Name.Length + 1);
                        tag.Name = nameWithRemovedParentName;
                        var after = tag.Uri.ToString();
                        OnRenameFeedback("name", bef, after);
                    }
                }
            }

            // Exp and Value are each rewritten only when they contain the old text and ReplaceText
            // succeeds.
            stmp = tag["Exp"];
            string result2;
            if (stmp.Contains(replacedText) && Dependency.ReplaceText(stmp, replacedText, oldTokens, newText, out result2))
            {
                tag.attr["Exp"] = result2;
                OnRenameFeedback("Exp", tag.Uri, null);
            }

            string result3;
            if (tag.Value.Contains(replacedText) && Dependency.ReplaceText(tag.Value, replacedText, oldTokens, newText, out result3))
            {
                tag.Value = result3;
                OnRenameFeedback("Expression", tag.Uri, null);
            }

            // Recursion covers all children, so conditions nested at any depth are rewritten as
            // well.
            foreach (var item in tag.Children())
            {
                this.RenameChannelNameEverywhere(replacedText, oldTokens, newText, item);
            }
        }

        /// <summary>
        /// Resets to a root at depth -1 with an empty "elf" at depth 0 and drops the dependency
        /// manager and head revision; pathedAccessors is left as it is.
        /// </summary>
        private void Initialize()
        {
            this.dependency = null;
            this.lastRevision = null;
            this.root = new XmlTag(Constants.EL.ROOT, -1);
            this.root.ChildrenAdd(new XmlTag("elf", 0));
        }

        private void ParseContent(Stream contents)
        {
            this.Initialize();
            // Initialize adds an empty "elf" element, which is removed here so the document's own
            // top element becomes the root's only child.
            this.root.ChildrenClear();
            // currentTag is the element still open: each new element becomes its child, and a
            // non-empty element becomes current until its end tag moves back to the parent.
            var currentTag = this.root;

            using (XmlReader reader = XmlReader.Create(contents))
            {
                while (reader.Read())
                {
                    XmlTag tag;
                    switch (reader.NodeType)
                    {
                        case XmlNodeType.Element:
                            tag = new XmlTag(reader.Name, reader.Depth);
                            // reader.Value is empty for element nodes; the text arrives through
                            // the Text case below.
                            tag.Value = reader.Value;
                            if (currentTag == null)
                            {
                                currentTag = this.root;
                            }

                            tag.Parent = currentTag;
                            // Every attribute is copied as-is, and an attribute called Name,
                            // matched case-insensitively, also sets the tag's Name.
                            for (int attrIndex = 0; attrIndex < reader.AttributeCount; attrIndex++)
                            {
                                reader.MoveToAttribute(attrIndex);
                                tag.attr[reader.Name] = reader.Value;
                                if (reader.Name.Equals("Name", StringComparison.CurrentCultureIgnoreCase))
                                {
                                    tag.Name = reader.Value;
                                }
                            }

                            currentTag.ChildrenAdd(tag);
                            // MoveToElement is needed after visiting attributes so IsEmptyElement
                            // describes the element again.
                            reader.MoveToElement();
                            if (reader.IsEmptyElement)
                            {
                                // An empty desc element sets its parent's description to the
                                // parent's own Value gathered so far and is removed from the tree.
                                if ((tag.TagName == "desc") && (currentTag != null))
                                {
                                    currentTag.Decription = currentTag.Value;
                                    currentTag.ChildrenRemove(tag);
                                }
                            }
                            else
                            {
                                currentTag = tag;
                            }

                            break;
                        case XmlNodeType.Text:
                            if (currentTag != null)
                            {
                                // Text is appended, so several text nodes inside one element are
                                // joined in order.
                                currentTag.Value += reader.Value;
                            }

                            break;
                        case XmlNodeType.EndElement:
                            // in most cases it musn't be null, but in some debug cases made by engineer or testers
                            // it may happen
                            if (currentTag != null)
                            {
                                // Means we encountered </desc> tag at the end of the element which has
                                // desc as sub-element
                                if ((currentTag.Parent != null) && (currentTag.TagName == "desc"))
                                {
                                    // The collected text of desc becomes the parent's Decription
                                    // and the desc node is removed; SaveXMLElement writes it back
                                    // from Decription.
                                    currentTag.Parent.Decription = currentTag.Value;
                                    currentTag.Parent.ChildrenRemove(currentTag);
                                }

                                currentTag = currentTag.Parent;
                            }

                            break;
                    }
                }
            }

            if (this.root == null)
            {
                throw new LabCalcException(
                    string.Format(Strings.DataModel_NotValidFather_, "NULL", this.Connection),
                    ConsoleExitCode.EquationLibraryFailure);
            }

            // A document whose top element is not "elf" is rejected with a LabCalcException
            // carrying the EquationLibraryFailure exit code.
            if ((this.root.ChildrenCount() == 0) || !this.IsCorrectEL())
            {
                throw new LabCalcException(
                    string.Format(Strings.DataModel_NotValidFather_, "NULL", typeof(EquationLibrary).ToString()),
                    ConsoleExitCode.EquationLibraryFailure);
            }
        }

        /// <summary>
        /// Walks ChildrenReal, so only this library's own nodes have their path and feedback links
        /// destroyed, each parent before its children.
        /// </summary>
        private void DestroyNodes(XmlTag node)
        {
            node.DestroyPathAndFeedback();
            var children = node.ChildrenReal();
            foreach (var item in children)
            {
                this.DestroyNodes(item);
            }
        }

        /// <summary>
        /// Does nothing while lastRevision exists; otherwise adds the default revision at the
        /// front, with DateTime.Now in current-culture text that GetProperties later reads back
        /// with DateTime.TryParse.
        /// </summary>
        private void CreateEmptyRev(XmlTag revs)
        {
            if (this.lastRevision == null)
            {
                this.lastRevision = this.CreateChildFirst(revs, "rev");
                this.lastRevision.attr["time"] = DateTime.Now.ToString();
                this.lastRevision.attr["major"] = "0";
                this.lastRevision.attr["minor"] = "0";
                this.lastRevision.attr["auth"] = string.Empty;
                this.lastRevision.attr["rev"] = string.Empty;
            }
        }

        /// <summary>
        /// Expects an "elf" element; revs is created as its first child when absent, and an empty
        /// revs receives the default revision unless lastRevision is already set.
        /// </summary>
        private XmlTag GetRevisionBlock()
        {
            XmlTag el = this.root.GetChildByTagName("elf");
            XmlTag revs = el.GetChildByTagName("revs");
            if (revs == null)
            {
                // then create it
                revs = this.CreateChildFirst(el, "revs");
            }

            if ((revs != null) && (revs.ChildrenCount() == 0))
            {
                this.CreateEmptyRev(revs);
            }

            return revs;
        }

        /// <summary>
        /// Writes the merged XML to fileName, replacing an existing file without asking, and
        /// encrypts the text for ".peql" targets.
        /// </summary>
        private string SaveAsPathed(string fileName)
        {
            string allMessages = string.Empty;
            try
            {
                if (string.IsNullOrWhiteSpace(fileName))
                {
                    return allMessages + Strings.Unable_to_save_EquationLibrary_because_file_name_is_empty;
                }

                if (File.Exists(fileName))
                {
                    File.Delete(fileName);
                }

                var textToWrite = CreateXML(true);

                if (IsProtectedEquationLibrary(fileName))
                {
                    textToWrite = StringEncryptor.EncryptStringToBase64(textToWrite);
                }

                File.WriteAllText(fileName, textToWrite);
            }
            catch (Exception ex)
            {
                return allMessages + string.Format(Strings.Unable_to_save_EquationLibrary_because, ex.Message) + allMessages;
            }

            return allMessages;
        }

        /// <summary>
        /// lastRevision wins over the stored history while the placeholder or an edited revision
        /// exists. Otherwise the first child of the revision block, the newest one, is used.
        /// </summary>
        private XmlTag GetActualRevision()
        {
            XmlTag rev = null;
            // Called first so the revs block exists before either branch below reads it.
            XmlTag revs = this.GetRevisionBlock();

            if (this.lastRevision != null)
            {
                rev = this.lastRevision;
            }
            else if (revs.ChildrenCount() > 0)
            {
                rev = revs.Children().First();
            }

            return rev;
        }

        /// <summary>
        /// Checks channels nested under a channel, recursing into their children; other child types
        /// are skipped. Each level wraps a nested failure once more, so a bad name two channels
        /// below the top channel comes back wrapped twice.
        /// </summary>
        private string ValidateXMLConditions(IEnumerable<XmlTag> children)
        {
            var error = string.Empty;
            foreach (var grp in children)
            {
                if (grp.ELType == EquationEntity.Channel)
                {
                    if (!ValidateEntityName(grp.Name, grp.ELType, out error))
                    {
                        return string.Format(Strings.Cannot_save_to_XML_0_1, grp.ELType + " '" + grp.Name + "'", error);
                    }

                    error = this.ValidateXMLConditions(grp.Children());
                    if (!string.IsNullOrWhiteSpace(error))
                    {
                        return string.Format(Strings.Cannot_save_to_XML_0_1, grp.ELType + " '" + grp.Name + "'", error);
                    }
                }
            }

            return string.Empty;
        }

        private void SaveXMLElement(XmlWriter writer, XmlTag item, bool createPathed = false)
        {
            // Dirty flags are cleared node by node as each one is written, unless merged output is
            // being built.
            if (!createPathed)
            {
                item.DirtyFlag = false;
            }

            // save comment
            if (item.IsComment())
            {
                // Comment nodes are written as XML comments and return at once, so their
                // attributes and children are not written.
                writer.WriteComment(item.Value);
                return;
            }

            writer.WriteStartElement(item.TagName);
            // Attributes are written in the dictionary's enumeration order, each through
            // WriteValue.
            if ((item.attr != null) && (item.attr.Count > 0))
            {
                foreach (var kvp in item.attr)
                {
                    writer.WriteStartAttribute(kvp.Key);
                    writer.WriteValue(kvp.Value);
                    writer.WriteEndAttribute();
                }
            }

            // Every element except revs gets a desc child, empty when there is no description,
            // which ParseContent folds back into Decription on load.
            if (!string.IsNullOrWhiteSpace(item.Decription))
            {
                writer.WriteElementString("desc", item.Decription);
            }
            else
            {
                if (item.TagName != "revs")
                {
                    writer.WriteElementString("desc", string.Empty);
                }
            }

            IEnumerable<XmlTag> childrenSource = null;

            if (createPathed)
            {
                childrenSource = item.Children();
            }
            else
            {
                childrenSource = item.ChildrenReal();
            }

            // Children are written before the element's text; the merged Children() view is used
            // for createPathed, otherwise ChildrenReal() with only this library's own nodes.
            foreach (var child in childrenSource)
            {
                this.SaveXMLElement(writer, child, createPathed);
            }

            // Whitespace-only values are not written.
            if (!string.IsNullOrWhiteSpace(item.Value))
            {
                writer.WriteValue(item.Value);
            }

            writer.WriteEndElement();
        }

        private string CheckLicense()
        {
            var retVal = string.Empty;
            // The same feature id is passed as both arguments; a verification message and a
            // missing feature are handled separately below.
            var subRetVal = LicenseSupport.VerifyLabCalcLicense(ElXmlFeatureId, ElXmlFeatureId, out var hasLicenseForTheFeature);

            if (!string.IsNullOrEmpty(subRetVal))
            {
                subRetVal = string.Format(Strings.CouldNotVerifyLicenseKeyForFeature0Of1Reason2, ElXmlFeatureId, "BRARANIX.LabCalc.Equation.Library.StorageXML", subRetVal);
                retVal += string.IsNullOrEmpty(retVal) ? subRetVal : ", " + subRetVal;
            }

            // Without the feature, a verification message takes priority over the generic
            // no-feature message; with the feature, any verification message is discarded and the
            // check passes.
            if (!hasLicenseForTheFeature)
            {
                return string.IsNullOrEmpty(retVal) ? string.Format(Strings.CantInitDll0BecauseNoLicFeature1Found, "BRARANIX.LabCalc.Equation.Library.StorageXML", ElXmlFeatureId.ToString()) : retVal;
            }

            return string.Empty;
        }

        private void OnRenameFeedback(string msg, string before, string after = null)
        {
            // A missing after URI repeats before, so attribute rewrites record the node as changed
            // in place rather than moved.
            if (after == null)
            {
                after = before;
            }

            this.AddUriPair(UriELHandler.Create(before), UriELHandler.Create(after));
        }

        private void ClearEventBuffer()
        {
            // Mutating calls start here so their ChangedURICollection holds only their own events.
            this.changesUri = new Dictionary<string, List<string>>();
        }

        private void AddEventDepOnly(XmlTag currentTag)
        {
            // Records in-place pairs for channels that depend on the tag; for a condition, the
            // owning channel and that channel's dependents are used instead.
            var associatedChannles = Dependency.DependentChannels(currentTag);
            if (currentTag.ELType == EquationEntity.Condition)
            {
                UriELHandler channelUri = UriELHandler.Create(currentTag.Uri.GetEntityUri(Constants.EL.EL_CHANEL));
                var editingChannelXml = this.GetXMLTag(channelUri);
                if (editingChannelXml != null)
                {
                    associatedChannles = Dependency.DependentChannels(editingChannelXml);
                    this.AddUriPair(editingChannelXml.Uri, editingChannelXml.Uri);
                }
            }

            if ((associatedChannles != null) && (associatedChannles.Count > 0))
            {
                foreach (var xt in associatedChannles)
                {
                    this.AddUriPair(xt.Uri, xt.Uri);
                }
            }
        }

        private void AddEventFullReferencies(XmlTag currentTag)
        {
            // Records in-place pairs for every channel that uses or depends on the tag. A
            // condition is redirected to its channel, which is reported too, and a section first
            // recurses into each child.
            var usingChannels = Dependency.UseInChannals(currentTag);
            var dependentChannels = Dependency.DependentChannels(currentTag);
            if (currentTag.ELType == EquationEntity.Condition)
            {
                UriELHandler channelUri = UriELHandler.Create(currentTag.Uri.GetEntityUri(Constants.EL.EL_CHANEL));
                var editingChannelXml = this.GetXMLTag(channelUri);
                if (editingChannelXml != null)
                {
                    usingChannels = Dependency.UseInChannals(editingChannelXml);
                    dependentChannels = Dependency.DependentChannels(editingChannelXml);
                    this.AddUriPair(editingChannelXml.Uri, editingChannelXml.Uri);
                }
            }

            if (currentTag.ELType == EquationEntity.Section)
            {
                foreach (var child in currentTag.Children())
                {
                    this.AddEventFullReferencies(child);
                }
            }

            // The dependents are appended into the list returned by UseInChannals, which is then
            // walked once.
            usingChannels.AddRange(dependentChannels);

            if ((usingChannels != null) && (usingChannels.Count > 0))
            {
                foreach (var xt in usingChannels)
                {
                    this.AddUriPair(xt.Uri, xt.Uri);
                }
            }
        }

        /// <summary>
        /// A null side becomes UriELHandler.Empty, and handlers serve as string keys and values. A
        /// repeated new URI under the same old one is ignored, so several events for one node still
        /// give a single pair.
        /// </summary>
        private void AddUriPair(UriELHandler beforeURIs1, UriELHandler afterUri1)
        {
            if (beforeURIs1 == null)
            {
                beforeURIs1 = UriELHandler.Empty;
            }

            if (afterUri1 == null)
            {
                afterUri1 = UriELHandler.Empty;
            }

            if (this.changesUri.ContainsKey(beforeURIs1))
            {
                if (!this.changesUri[beforeURIs1].Contains(afterUri1))
                {
                    this.changesUri[beforeURIs1].Add(afterUri1);
                }
            }
            else
            {
                this.changesUri[beforeURIs1] = new List<string>();
                this.changesUri[beforeURIs1].Add(afterUri1);
            }
        }

        /// <summary>
        /// Records the tag as changed in place; a condition URI is swapped for its channel's URI,
        /// so condition edits show up as changes of the channel.
        /// </summary>
        private void AddEventFatherUri(UriELHandler fatherUri)
        {
            if (fatherUri == null)
            {
                fatherUri = UriELHandler.Empty;
            }

            if (fatherUri.EntityType == ELtagsInXML.cond)
            {
                fatherUri = UriELHandler.Create(fatherUri.GetEntityUri(Constants.EL.EL_CHANEL));
            }

            if (this.changesUri.ContainsKey(fatherUri))
            {
                if (!this.changesUri[fatherUri].Contains(fatherUri))
                {
                    this.changesUri[fatherUri].Add(fatherUri);
                }
            }
            else
            {
                this.changesUri[fatherUri] = new List<string>();
                this.changesUri[fatherUri].Add(fatherUri);
            }
        }       
    }
}
