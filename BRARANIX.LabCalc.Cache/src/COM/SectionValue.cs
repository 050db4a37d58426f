/*
 * A serializable section of a test. Its identity is the Uri string, its Name is derived from that
 * Uri, and it owns a list of ChannelValue objects. Channel lookups compare URIs without regard to
 * case. ReadChannel, ReadAllChannels and DeleteSection set each channel's Instance, because
 * Instance is not part of the serialized data. SetProperties applies a batch of property changes;
 * a rename builds a new section under the new URI, moves the channels and their vector data into
 * it, and deletes the old section.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

using System.Security.Permissions;
using System.Security;
using System.Runtime.Serialization;
using System.Collections.Generic;
using BRARANIX.LabCalc.Environment.Utilities;
using BRARANIX.LabCalc.Environment.Logging;
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.TestData;
using System.IO;
using SectionProperty = BRARANIX.LabCalc.TestData.TestDataConstants.PropertyName;

namespace BRARANIX.LabCalc.TestData.Cache.COM
{
    [Serializable]
    [ComVisible(false)]
    public class SectionValue : ISerializable
    {
        /// <summary>
        /// Parsed from Uri on each read; setting it rewrites the name part of the Uri, so Name
        /// always follows Uri.
        /// </summary>
        internal string Name
        {
            get
            {
                return UriHandler.Create(Uri).Name;
            }
            set
            {
                var uri = UriHandler.Create(Uri);
                uri.Name = value;
                Uri = uri;
            }
        }

        // Make the description field public so can be serialized

        public string Description { get; set; }

        /// <summary>
        /// Not serialized, so it stays null after deserialization until set again.
        /// </summary>
        internal InstanceValue Instance { get; set; }

        public string Uri
        {
            get; set;
        }

        /// <summary>
        /// Written and read under the key "_channels" during serialization.
        /// </summary>
        public List<ChannelValue> _channels = new List<ChannelValue>();

        /// <summary>
        /// The parameterless form leaves Instance null and starts with an empty Uri and
        /// Description.
        /// </summary>
        public SectionValue()
        {
            Uri = string.Empty;
            Description = string.Empty;
        }

        public SectionValue(SsidContext context, InstanceValue instance, string uri)
        {
            SsidHelper.TraceInfo(context, "    Section.Create (" + uri + ")");
            Instance = instance;
            // The string is normalized through UriHandler and stored back as a string.
            Uri = UriHandler.Create(uri);
            Description = string.Empty;
        }

        #region Serialization
        /// <summary>
        /// Reads the keys written by GetObjectData; "uri2", "description2" and "_channels" must
        /// stay the same in both methods, or stored data will not load.
        /// </summary>
        public SectionValue(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                throw new ArgumentNullException("info");

            Uri = (string)info.GetValue("uri2", typeof(string));
            Description = (string)info.GetValue("description2", typeof(string));
            _channels = (List<ChannelValue>)info.GetValue("_channels", typeof(List<ChannelValue>));
        }

        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                throw new System.ArgumentNullException("Serialization SectionValue error: info is null");

            info.AddValue("uri2", Uri, typeof(string));

            info.AddValue("description2", Description, typeof(string));
            info.AddValue("_channels", _channels);
        }
        #endregion

        /// <summary>
        /// Compares against the normalized URI, ignoring case; returns null when no channel
        /// matches.
        /// </summary>
        internal ChannelValue FindChannel(UriHandler uri)
        {
            return _channels.Find((ChannelValue ch) => { return string.Compare(ch.Uri, uri.CurrentUri, true) == 0; });
        }

        /// <summary>
        /// The new channel is bound to the context's InstanceData, not to this section's Instance.
        /// </summary>
        public ChannelValue GetOrCreateChannel(SsidContext context, UriHandler uri)
        {
            ChannelValue channelValue = FindChannel(uri);
            if (channelValue == null)
            {
                channelValue = new ChannelValue(context, context.InstanceData, uri);
                this._channels.Add(channelValue);
            }
            return channelValue;
        }

        /// <summary>
        /// Normalizes the string first, then matches ordinally, ignoring case; a channel that is
        /// found gets this section's Instance.
        /// </summary>
        public ChannelValue ReadChannel(string uri)
        {
            string correctUri = UriHandler.Create(uri).CurrentUri;
            var res = _channels.Find((ChannelValue ch) => { return string.Equals(ch.Uri, correctUri, StringComparison.OrdinalIgnoreCase); });
            if (res != null)
            {
                res.Instance = Instance;
            }
            return res;
        }

        /// <summary>
        /// Filters by channel name through AsterixPattern and sets Instance on every returned
        /// channel; the list is new, but the channels are the section's own objects.
        /// </summary>
        public List<ChannelValue> ReadAllChannels(string filter)
        {
            var pattern = new AsterixPattern(filter);
            var res = this._channels.FindAll((ChannelValue ch) => { return pattern.Match(ch.Name); });
            res.ForEach((ChannelValue ch) => { ch.Instance = Instance; });
            return res;
        }

        /// <summary>
        /// Clears the channel before dropping it from the list; an unknown URI is traced as an
        /// error and returns false.
        /// </summary>
        public bool DeleteChannel(SsidContext context, UriHandler uri)
        {
            var previous = FindChannel(uri);

            if (previous != null)
            {
                SsidHelper.TraceInfo(context, string.Format("    Section.DeleteChannel: Delete channel ({0})", uri));

                // Remove from context channels list
                previous.Clear(context);
                // Remove from the section
                _channels.Remove(previous);
                return true;
            }
            SsidHelper.TraceError(context, string.Format("   Section.DeleteChannel: Channel does not exists ({0})", uri));
            return false;
        }

        /// <summary>
        /// Each channel gets this section's Instance before Clear, then the list is emptied; the
        /// section itself is not removed from its test here.
        /// </summary>
        internal void DeleteSection(SsidContext context)
        {
            SsidHelper.TraceInfo(context, "Section.DeleteSection: " + Name);

            // Delete all Channels after clearing out the vector cache

            foreach (var channel in _channels)
            {
                channel.Instance = Instance;
                channel.Clear(context);
            }
            _channels.Clear();
        }

        /// <summary>
        /// Return a (list of) IPropertyValue(s) holding a serialized section's name, description & URI or any combination of them
        /// </summary>
        /// <param name="context"></param>
        /// <param name="propertyKindsToFilter"></param>
        /// <param name="propertyValues"></param>
        internal void GetProperties(SsidContext context, PropertyKind propertyKindsToFilter, out IPropertyValue[] propertyValues)
        {
            SsidHelper.TraceInfo(context, string.Format("Section.GetProperties: {0}", propertyKindsToFilter));

            List<IPropertyValue> tempProperties = new List<IPropertyValue>();

            if (TestDataHelper.MatchKind(propertyKindsToFilter, SectionProperty.Name))
            {
                PropertyValue property = new PropertyValue(context, SectionProperty.Name, this.Name);
                tempProperties.Add(property);
            }
            if (TestDataHelper.MatchKind(propertyKindsToFilter, SectionProperty.Description))
            {
                PropertyValue property = new PropertyValue(context, SectionProperty.Description, this.Description);
                tempProperties.Add(property);
            }
            if (TestDataHelper.MatchKind(propertyKindsToFilter, SectionProperty.Uri))
            {
                PropertyValue property = new PropertyValue(context, SectionProperty.Uri, this.Uri);
                tempProperties.Add(property);
            }
            propertyValues = tempProperties.ToArray();
        }

        /// <summary>
        /// True when ReadChannel finds a channel for this URI.
        /// </summary>
        internal bool ExistsChild(UriHandler uri)
        {
            return ReadChannel(uri) != null;
        }
        /// <summary>
        /// Applies each entry of newPropertyValues in order. An entry that fails is recorded with
        /// its index and message and the loop moves on, so one bad entry does not stop the rest.
        /// The two out arrays are parallel: message k belongs to index k.
        /// </summary>
        internal static void SetProperties(SsidContext _context, TestValue theTest, SectionValue currentSection, IPropertyValue[] newPropertyValues, SetMode arraySetMode, out int[] failedIndices, out string[] errorMessagesForFailedIndices)
        {
            var helper = new SetPropertiesHelper(_context, newPropertyValues);

            for (int argumentIndex = 0; argumentIndex < newPropertyValues.Length; argumentIndex++)
            {
                try
                {
                    // False means the entry is out of range or the helper has already recorded it
                    // as failed.
                    if (!helper.PrepareProperty(argumentIndex)) continue;
                    SsidHelper.TraceInfo(_context, "    Section.SetProperties (" + helper.Name + ")");
                    switch (helper.Name)
                    {
                        case SectionProperty.Name:
                            string nameValue = helper.ScalarValue.ToString();
                            // need to check for empty names with exception
                            if (string.IsNullOrWhiteSpace(nameValue))
                            {
                                helper.Error(string.Format(Strings.The_name_of_the_Section_cannot_to_set_the_empty_value, currentSection.Name));
                                continue;
                            }

                            // Two copies of the current URI are parsed so the new one can take the
                            // new name while the old one is kept for comparison. When the two are
                            // equal ignoring case, the rename is only traced as a warning and is
                            // not counted as a failure.
                            UriHandler oldUri = UriHandler.Create(currentSection.Uri);
                            UriHandler newUri = UriHandler.Create(currentSection.Uri);
                            newUri.Name = nameValue;

                            if (oldUri.CurrentUri.Equals(newUri.CurrentUri, StringComparison.OrdinalIgnoreCase))
                            {
                                SsidHelper.TraceInfo(_context, "WARNING: " + string.Format(Strings.The_name_of_the_Section_is_the_same, currentSection.Name));
                                continue;
                            }

                            // An existing section at the target URI makes the rename fail, so no
                            // section is overwritten.
                            if (theTest.FindSection(newUri) != null)
                            {
                                string alreadyExistingSectionWithName = string.Format(Strings.The_Section_with_name_exists_renaming_fail, nameValue);
                                helper.Error(alreadyExistingSectionWithName);
                                continue;
                            }

                            // The new section takes the description and, for each channel, gets a
                            // new channel under the new URI whose vector takes the old vector's
                            // Data.
                            var newSection = theTest.GetOrCreateSection(_context, newUri);
                            newSection.Description = currentSection.Description;

                            foreach (var channel in currentSection._channels)
                            {
                                var newChannelUri = newUri.AddChild(channel.Name);
                                var newChannel = newSection.GetOrCreateChannel(_context, newChannelUri);

                                var oldVector = channel.GetVector(_context);
                                var newVector = new VectorValue(_context, newChannelUri);
                                newVector.Data = oldVector.Data;

                                newChannel.SetVector(_context, newVector);
                            }

                            // The old section is deleted only after every channel has been carried
                            // over.
                            theTest.DeleteSection(_context, currentSection);

                            // Later entries in the same call act on the renamed section; the
                            // caller's own variable still refers to the deleted one.
                            currentSection = newSection;
                            break;

                        case SectionProperty.Description:
                            currentSection.Description = helper.ScalarValue.ToString();
                            break;
                        
                        default:
                            // Any other property name is reported through the context's error.
                            _context.Error(string.Format(Strings.Section_does_not_support_set_operation_with_the_property, currentSection.Name));
                            break;
                    }//switch name

                }
                catch (Exception exc)
                {
                    // Exceptions, including those from the rename steps, are recorded against the
                    // current index.
                    helper.Error(string.Format(Strings.An_error_occurred_when_working_with_the_property, argumentIndex, exc.Message));
                    continue;
                }
            }
            failedIndices = helper.listFailedIndices.ToArray();
            errorMessagesForFailedIndices = helper.listErrorMessagesForFailedIndices.ToArray();
        }

    }
}
