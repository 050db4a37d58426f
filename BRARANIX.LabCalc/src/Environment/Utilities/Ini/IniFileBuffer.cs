using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using BRARANIX.LabCalc.Environment.Settings;

//-----------------------------------------------------------------------------------
namespace BRARANIX.LabCalc.Environment.Utilities.Ini
{
    /// <summary>
    /// In-memory copy of one INI file; reads are served from the parsed sections, while writes and
    /// deletes go to both the file through the profile API and this buffer.
    /// </summary>
    internal class IniFileBuffer
    {
        /// <summary>
        ///     Gets the name of the INI-file, this instance represents.
        /// </summary>
        public string IniFileName => this.m_iniFileNameValue;

        public object CommentChars { get; private set; }

        /// <summary>
        ///     Constructor
        ///     <param name="iniFileName">The name of an existing ini-file to load into this buffer</param>
        /// </summary>
        public IniFileBuffer(string iniFileName)
        {
            // Parse the ini-file into RAM.
            if (!this.LoadFile(iniFileName))
            {
                // LoadFile returns true even when parsing throws, so this fires only for a null or
                // empty name, a failed open or a null read.
                throw new Exception("Failed to load/parse given ini file.");
            }
        }

        /// <summary>
        ///     Tries to read the requested value for the given section/key-pair.
        /// </summary>
        /// <param name="section">Section to look for the requested key</param>
        /// <param name="key">Key to look for</param>
        /// <returns>Value of requested key. Returns empty string if request cannot be fullfilled.</returns>
        public string GetKeyValue(string section, string key)
        {
            Key requestedKey;
            Section requestedSection;
            try
            {
                requestedSection = this.GetSection(section);
                requestedKey = this.GetKey(requestedSection, key);
                if (requestedKey == null)
                {
                    return (string.Empty);
                }
                // A key present with a blank or whitespace-only value reads the same as a missing
                // key.
                if (string.IsNullOrWhiteSpace(requestedKey.Value))
                {
                    return (string.Empty);
                }
                return (requestedKey.Value);
            }
            catch (Exception ex)
            {
                // Any failure, including a null section name, yields an empty string rather than
                // an exception.
                return (string.Empty);
            }
        }

        /// <summary>
        ///     Gets all available section names of the ini-file.
        /// </summary>
        /// <returns>Array of section names.</returns>
        public string[] GetSections()
        {
            try
            {
                // Null signals an unusable buffer; an empty array means a loaded file with no
                // sections.
                if (this.m_isValidBufferValue != true)
                {
                    return (null);
                }
                if (this.m_sectionsValue == null)
                {
                    return (null);
                }
                var results = new string[this.m_sectionsValue.Count];
                for (var i = 0; i <= this.m_sectionsValue.Count - 1; i++)
                {
                    results[i] = (this.m_sectionsValue[i].Name);
                }
                return (results);
            }
            catch (Exception ex)
            {
                return (null);
            }
        }

        /// <summary>
        ///     Gets all keys of the given section as list.
        /// </summary>
        /// <param name="section">Section from which to get keys from.</param>
        /// <returns>List of key names. Returns NULL, if error has occoured.</returns>
        public string[] GetKeyNamesInSection(string section)
        {
            Section red;
            try
            {
                // Section lookup ignores case, so "Settings" and "SETTINGS" find the same section.
                red = this.GetSection(section);
                if (red == null)
                {
                    return (null);
                }
                if (red.Keys == null)
                {
                    return (null);
                }
                var results = new string[red.Keys.Count];
                for (var i = 0; i <= red.Keys.Count - 1; i++)
                {
                    results[i] = (red.Keys[i].Name);
                }
                return (results);
            }
            catch (Exception ex)
            {
                return (null);
            }
        }

        /// <summary>
        ///     Gets all key/value pairs as list of KeyValuePair-objects of the giben section.
        /// </summary>
        /// <param name="section">Section to get all key/value pairs from.</param>
        /// <returns>List with key/value pairs. Returns NULL, if an error has occooured.</returns>
        public List<KeyValuePair<string, string>> GetSectionKeyValues(string section)
        {
            Section red;
            List<KeyValuePair<string, string>> results;
            try
            {
                red = this.GetSection(section);
                if (red == null)
                {
                    return (null);
                }
                if (red.Keys == null)
                {
                    return (null);
                }
                results = new List<KeyValuePair<string, string>>();
                foreach (var ike in red.Keys)
                {
                    results.Add(new KeyValuePair<string, string>(ike.Name, ike.Value));
                }
                return (results);
            }
            catch (Exception ex)
            {
                return (null);
            }
        }

        /// <summary>
        ///     Writes the validated keyvalue-pair into buffer and file.
        ///     <para>Writes to buffer and file.</para>
        /// </summary>
        /// <param name="section">Section the key will be located at.</param>
        /// <param name="key">Key to be used organisatorically.</param>
        /// <param name="value">Value to be set for the key. This value will be encapsulated
        /// with quotation marks automatically, if there are preceding or ending whitespace chars.</param>
        /// <returns>TRUE on success, FALSE if an error has occured.</returns>
        public bool WriteKey(string section, string key, string value, string comment)
        {
            // The value is quoted before anything else, so the file and the buffer both receive
            // the quoted form.
            Section red;
            Key ike;

            try
            {
                // Basic stencil.
                if (this.m_isValidBufferValue != true)
                {
                    return (false);
                }
                if (this.m_iniFileNameValue == null)
                {
                    return (false);
                }
                if (this.m_sectionsValue == null)
                {
                    return (false);
                }
                // Validate key-value.
                if (this.PrepareKeyValue(ref value) != true)
                {
                    return (false);
                }
                // Check whether a section with given name already exists.
                red = this.GetSection(section);
                if (red == null)
                {
                    // No section of that name exists, so we do create a new one.
                    if (this.StripSectionName(ref section) != true)
                    {
                        return (false);
                    }
                    red = new Section(section);
                    this.m_sectionsValue.Add(red);
                }
                // Check whether given key already exists in this section.
                ike = this.GetKey(red, key);
                // An existing key is reused, and its Value is replaced only after the file write
                // succeeds.
                if (ike == null)
                {
                    // No key of that name exists, so we do create a new one.
                    ike = Key.Create(key, value);
                    if (ike == null)
                    {
                        return (false);
                    }
                    red.Keys.Add(ike);
                }
                // Write the keyvalue-pair to ini-file.
                if (m_currentEncoding == null)
                {
                    m_currentEncoding = Encoding.UTF8;
                }
                // The value goes out as bytes in the file's detected encoding, so non-ANSI text is
                // not narrowed by the ANSI entry point; the section and key names still pass
                // through ANSI marshalling. The bytes end with a NUL, as the native call reads up to one.
                if (NativeFunctions.WritePrivateProfileStringEncoded(red.Name, ike.Name, m_currentEncoding.GetBytes(value + "\0"), this.m_iniFileNameValue) == 1)
                {
                    ike.Value = value;
                    // The comment step runs after the profile write because it searches the file
                    // for the exact "key=value" line that write produced.
                    TryAddCommentForKey(red.Name, ike.Name, value, comment);
                    return (true);
                }
                return (false);
            }
            catch (Exception ex)
            {
                return (false);
            }
        }

        /// <summary>
        /// Rewrites the whole file, inserting a blank line and the comment above the first matching
        /// "key=value" line of the section, and a description comment above each known section
        /// header not already preceded by a comment; all failures are ignored.
        /// </summary>
        void TryAddCommentForKey(string section, string key, string value, string comment)
        {
            if (string.IsNullOrWhiteSpace(section) || string.IsNullOrWhiteSpace(key) || string.IsNullOrWhiteSpace(comment))
                return;

            try
            {
                // FileShare.None keeps other writers out while the file is read and rewritten
                // through one stream.
                using (FileStream fs = File.Open(m_iniFileNameValue, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                using (StreamReader r = new StreamReader(fs))
                using (StreamWriter w = new StreamWriter(fs))
                {
                    StringBuilder sb = new StringBuilder();

                    string previousLine = string.Empty;
                    string line;
                    bool commentFound = false;
                    string lastSectionName = null;

                    while ((line = r.ReadLine()) != null)
                    {
                        if (line.StartsWith("[") && line.Length > 1)
                        {
                            int closingBracketIndex = line.IndexOf("]", 1);

                            if (closingBracketIndex > 0)
                            {
                                lastSectionName = line.Substring(1, closingBracketIndex - 1);
                            }

                            // The brackets make this a regex character class, so it matches any
                            // line holding one of the name's characters rather than the literal
                            // header.
                            string sectionNamePattern = string.Format("[" + lastSectionName + "]");
                            if (Regex.IsMatch(line, sectionNamePattern)
                                && !previousLine.Trim().StartsWith(";")
                                && Constants.ConfigurationFileComments.ContainsKey(lastSectionName))
                            {
                                var sectionComment = string.Format("{0} {1}",
                                    IniFileBuffer.IniControlChars.CommentChars[0],
                                    Constants.ConfigurationFileComments[lastSectionName]
                                );

                                sb.AppendLine();
                                sb.AppendLine(sectionComment);
                            }
                        }

                        // The match is exact and case-sensitive, and only the first match gets the
                        // comment; a line already preceded by ";" is left alone, so a repeated
                        // write adds no second comment.
                        if (!commentFound && lastSectionName != null
                            && line.Equals(key + "=" + value, StringComparison.Ordinal)
                            && lastSectionName.Equals(section, StringComparison.Ordinal)
                            && !previousLine.Trim().StartsWith(";"))
                        {
                            sb.AppendLine();
                            sb.AppendLine(comment);

                            commentFound = true;
                        }

                        sb.AppendLine(line);

                        previousLine = line;
                    }

                    // The file is truncated only after the whole text is built in memory, then
                    // written back from position zero.
                    fs.SetLength(0);
                    w.Write(sb.ToString());
                }
            }
            catch
            {
            }
        }

        /// <summary>
        ///     Deletes the key/value from given section.
        /// </summary>
        /// <param name="section">Section of ini-file.</param>
        /// <param name="key">Key to be deleted.</param>
        /// <returns>TRUE on success, FALSE if an error has occured.</returns>
        public bool DeleteKey(string section, string key)
        {
            Section red;
            Key ike;
            try
            {
                // Basic stencil.
                if (this.m_isValidBufferValue != true)
                {
                    return (false);
                }
                if (this.m_iniFileNameValue == null)
                {
                    return (false);
                }
                if (this.m_sectionsValue == null)
                {
                    return (false);
                }
                // Search for the requested key.
                red = this.GetSection(section);
                ike = this.GetKey(red, key);
                // A missing section or key counts as success, so deleting twice is harmless.
                if (red == null || ike == null)
                {
                    return (true); // We report success if key cannot be found.
                }
                // Erase the keyvalue-pair in ini-file.
                if (NativeFunctions.WritePrivateProfileString(section, key, null, this.m_iniFileNameValue) == 1)
                {
                    return red.Keys.Remove(ike);
                }
                return (false);
            }
            catch (Exception ex)
            {
                return (false);
            }
        }

        /// <summary>
        ///     Deletes the given section with all keys.
        /// </summary>
        /// <param name="section">Section to be deleted.</param>
        /// <returns>TRUE on success, FALSE if an error has occured.</returns>
        public bool DeleteSection(string section)
        {
            Section red;
            try
            {
                // Basic stencil.
                if (this.m_isValidBufferValue != true)
                {
                    return (false);
                }
                if (this.m_iniFileNameValue == null)
                {
                    return (false);
                }
                if (this.m_sectionsValue == null)
                {
                    return (false);
                }
                // Search for the given section.
                red = this.GetSection(section);
                if (red == null)
                {
                    return (false);
                }
                // Delete the whole section.
                if (NativeFunctions.WritePrivateProfileString(section, null, null, this.m_iniFileNameValue) == 1)
                {
                    red.Keys.Clear();
                    return (this.m_sectionsValue.Remove(red));
                }
                return (false);
            }
            catch (Exception ex)
            {
                return (false);
            }
        }

        /// <summary>
        ///     Called by constructor to load and parse an existing ini-file.
        /// </summary>
        /// <param name="fileName">Full-qualified path and filename to existing ini-file.</param>
        /// <returns>True on success, false otherwhise.</returns>
        private bool LoadFile(string fileName)
        {
            FileStream fileStream;
            StreamReader readStream;
            string fileBuffer;
            string[] lines;
            Section red = null;
            Key ike;
            int endSectionIndex;
            bool isCommentLine;

            try
            {
                // The buffer is marked invalid first, so a failure before loading completes leaves
                // every query returning null or empty.
                this.m_isValidBufferValue = false;
                this.m_sectionsValue = null;

                GC.Collect(); // We first clear the whole buffer, to recalculate free space.

                this.m_sectionsValue = new List<Section>();
                var encoding = Encoding.UTF8;

                // Basic stencil.
                if (fileName == null)
                {
                    return (false);
                }
                if (string.IsNullOrEmpty(fileName))
                {
                    return (false);
                }

                // Requested file does not exist, so we create one.
                if (!File.Exists(fileName))
                {
                    StreamWriter w = new StreamWriter(fileName, true, encoding);
                    w.WriteLine("");
                    w.Flush();
                    w.Close();
                }

                // Try to write requested file completly into buffer.
                fileStream = null;
                readStream = null;
                try
                {
                    fileStream = new FileStream(fileName, FileMode.OpenOrCreate, FileAccess.ReadWrite);
                    // The reader detects a byte order mark; the encoding found is later used to
                    // encode written values.
                    readStream = new StreamReader(fileStream, true);
                    m_currentEncoding = readStream.CurrentEncoding;
                }
                catch (Exception ex)
                {
                    return (false);
                }
                fileBuffer = readStream.ReadToEnd();
                readStream.Close();
                fileStream.Dispose();
                readStream.Dispose();
                fileStream = null;
                readStream = null;

                if (fileBuffer == null)
                {
                    return (false);
                }
                this.m_iniFileNameValue = fileName;
                this.m_isValidBufferValue = true; // Loading completed.

                // Split ini-file-buffer into lines.
                lines = fileBuffer.Split(new string[] { this.DetectLineEndingSequence(fileBuffer) }, StringSplitOptions.RemoveEmptyEntries);
                if (lines == null || lines.Length < 1)
                {
                    return (true);
                }
                fileBuffer = null;

                // Parse ini-file-buffer.
                foreach (var line in lines)
                {
                    isCommentLine = false;
                    // We need at least 2 chars to get a valid statement line.
                    if (line.Length >= 2)
                    {
                        // Check whether current line is empty or waste, starting with ';'
                        string realLine = line.TrimStart();
                        // Only spaces are trimmed, per TrimChars; tabs stay in the line.
                        realLine = realLine.TrimEnd(IniFileBuffer.IniControlChars.TrimChars);
                        foreach (var comment in IniFileBuffer.IniControlChars.CommentChars)
                        {
                            if (realLine.StartsWith(comment))
                            {
                                isCommentLine = true;
                                break;
                            }
                        }
                        if (isCommentLine != true)
                        {
                            // Found a new section in that line
                            if (realLine.StartsWith("[") && realLine.Length > 1)
                            {
                                endSectionIndex = realLine.IndexOf("]", 1);
                                if (endSectionIndex > 0)
                                {
                                    // A header without "]" starts no new section, so the keys that
                                    // follow stay in the previous section.
                                    red = new Section(realLine.Substring(1, endSectionIndex - 1));
                                    this.m_sectionsValue.Add(red);
                                }
                            }
                            // We have already a valid section so we look for a valid keyvalue-pair in that line.
                            else if (red != null)
                            {
                                ike = this.StripKeyValuePair(realLine);
                                if (ike != null)
                                {
                                    red.Keys.Add(ike);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                this.m_isValidBufferValue = false;
                this.m_iniFileNameValue = null;
            }
            return (true);
        }

        /// <summary>
        ///     Extracts the line ending sequence from given string.
        /// </summary>
        /// <param name="s">String containing linebreaks of some kind.</param>
        /// <returns>The valid linebreak sequence of that string. Or, in case of an error,
        /// the line ending sequence of the Windows-platform (a.k.a. CR+LF) is returned.</returns>
        private string DetectLineEndingSequence(string s)
        {
            string next;

            try
            {
                if (s == null)
                {
                    return (System.Environment.NewLine);
                }
                if (string.IsNullOrEmpty(s))
                {
                    return (System.Environment.NewLine);
                }
                for (var i = 0; i < s.Length; i++)
                {
                    next = s.Substring(i, 1);
                    if (next == "\r")
                    {
                        if (i < s.Length - 1)
                        {
                            if (s.Substring(i + 1, 1) == "\n")
                            {
                                return ("\r\n");
                            }
                            return ("\r");
                        }
                        return ("\r");
                    }
                    if (next == "\n")
                    {
                        return ("\n");
                    }
                }
                return (System.Environment.NewLine);
            }
            catch (Exception ex)
            {
                return (System.Environment.NewLine);
            }
        }

        /// <summary>
        ///     Tries to strip a key/value-pair from given string.
        /// </summary>
        /// <param name="line">Line containing the key/value-pair.</param>
        /// <returns>If successful, it returns a KeyValue-class-object. Retruns NULL otherwhise.</returns>
        private Key StripKeyValuePair(string line)
        {
            try
            {
                if (line == null)
                {
                    return (null);
                }
                var keyname = (string)null;
                var keyvalue = (string)null;

                // The line is split into a maximum of two parts. 'key=value', where the value may
                // hold '='; an empty key or value gives one part only, and the line is skipped.
                var parts = line.Split(new string[] { IniFileBuffer.IniControlChars.KeyValueSeparator }, 2, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length != 2)
                {
                    return (null);
                }
                // Extract key/value-pair from string.
                keyname = parts[0];
                keyvalue = parts[1];
                // Trim whitespaces.
                keyname = keyname.TrimEnd(IniFileBuffer.IniControlChars.TrimChars);
                keyvalue = keyvalue.TrimStart(IniFileBuffer.IniControlChars.TrimChars);

                // Is the value surrounded by quotation marks?
                foreach (var marker in IniFileBuffer.IniControlChars.StringMarkers)
                {
                    // A lone quote character also matches both tests and is reduced by
                    // Substring(1, -1), which throws and yields null. A value opening with one
                    // marker and closing with the other is unquoted as well.
                    if (keyvalue.StartsWith(marker) && keyvalue.EndsWith(marker))
                    {
                        keyvalue = keyvalue.Substring(1, keyvalue.Length - 2); // Key-marker chars are trimmed off.
                        return Key.Create(keyname, keyvalue);
                    }
                }
                return Key.Create(keyname, keyvalue);
            }
            catch (Exception ex)
            {
                return (null);
            }
        }

        /// <summary>
        ///     Gets a section-object by its name.
        /// </summary>
        /// <param name="sectionName">Name of section to look for.</param>
        /// <returns>If section exists, returns it. Otherwhise returns NULL.</returns>
        private Section GetSection(string sectionName)
        {
            try
            {
                if (this.m_isValidBufferValue != true)
                {
                    return (null);
                }
                if (this.m_sectionsValue == null)
                {
                    return (null);
                }
                if (this.m_sectionsValue.Count < 1)
                {
                    return (null);
                }
                // The last hit index persists between calls, so repeated lookups of one section
                // start at the previous match and wrap around once.
                if (this.m_recentSectionID < 0 || this.m_recentSectionID >= this.m_sectionsValue.Count)
                {
                    this.m_recentSectionID = 0;
                }

                var counter = this.m_sectionsValue.Count;
                // A null name throws here and is caught, so the result is null.
                sectionName = sectionName.ToLower();
                while (counter > 0)
                {
                    if (this.m_sectionsValue[this.m_recentSectionID].NameLower == sectionName)
                    {
                        return (this.m_sectionsValue[this.m_recentSectionID]);
                    }
                    this.m_recentSectionID++;
                    if (this.m_recentSectionID >= this.m_sectionsValue.Count)
                    {
                        this.m_recentSectionID = 0;
                    }

                    counter--;
                }
                return (null);
            }
            catch (Exception ex)
            {
                return (null);
            }
        }

        /// <summary>
        ///     Gets a key-object by its name.
        /// </summary>
        /// <param name="section">Section to look for the given key.</param>
        /// <param name="key">Name of key to look for.</param>
        /// <returns>If key exists, returns it. Otherwhise returns NULL.</returns>
        private Key GetKey(Section section, string key)
        {
            try
            {
                if (this.m_isValidBufferValue != true)
                {
                    return (null);
                }
                if (section == null)
                {
                    return (null);
                }
                if (section.Keys == null)
                {
                    return (null);
                }

                // If there are no keys in given section, we return NULL.
                if (section.Keys.Count < 1)
                {
                    return (null);
                }
                if (key == null)
                {
                    return (null);
                }
                key = key.ToLower();

                // Check range of last requested key.
                if (this.m_recentKeyID < 0 || this.m_recentKeyID >= section.Keys.Count)
                {
                    this.m_recentKeyID = 0;
                }

                // Search for matching key within given section.
                var counter = section.Keys.Count;
                while (counter > 0)
                {
                    if (section.Keys[this.m_recentKeyID].NameLower == key)
                    {
                        return (section.Keys[this.m_recentKeyID]);
                    }
                    this.m_recentKeyID++;
                    if (this.m_recentKeyID >= section.Keys.Count)
                    {
                        this.m_recentKeyID = 0;
                    }

                    counter--;
                }
                return (null);
            }
            catch (Exception ex)
            {
                return (null);
            }
        }

        /// <summary>
        ///     This method takes a section string, which should consist of opening '[' and a closing ']'.
        ///     The method strips both chars as well as trailing and preceding whitespaces internaly.
        /// </summary>
        /// <param name="section">String to decode.</param>
        /// <returns>True on success, false otherwhise.</returns>
        private bool StripSectionName(ref string section)
        {
            try
            {
                if (section == null)
                {
                    return (false);
                }
                // Check for comment sign.
                foreach (var comment in IniFileBuffer.IniControlChars.CommentChars)
                {
                    if (section.StartsWith(comment))
                    {
                        return (false);
                    }
                }
                // Trim leading and preceding whitespaces.
                section = section.TrimStart(IniFileBuffer.IniControlChars.TrimChars);
                section = section.TrimStart(IniFileBuffer.IniControlChars.SectionOpener.ToCharArray());
                section = section.TrimEnd(IniFileBuffer.IniControlChars.TrimChars);
                section = section.TrimEnd(IniFileBuffer.IniControlChars.SectionCloser.ToCharArray());

                // Has the string illegal chars, which are invalid for sections?
                if (section.Contains(IniFileBuffer.IniControlChars.SectionOpener))
                {
                    return (false);
                }
                if (section.Contains(IniFileBuffer.IniControlChars.SectionCloser))
                {
                    return (false);
                }
                if (section.Contains(IniFileBuffer.IniControlChars.KeyValueSeparator))
                {
                    return (false);
                }
                foreach (var comment in IniFileBuffer.IniControlChars.CommentChars)
                {
                    if (section.Contains(comment))
                    {
                        return (false);
                    }
                }

                // Names must not have preceding or ending whitespaces.
                foreach (var trimmer in IniFileBuffer.IniControlChars.TrimChars)
                {
                    if (section.Contains(trimmer))
                    {
                        return (false);
                    }
                }
                return (true);
            }
            catch (Exception ex)
            {
                return (false);
            }
        }

        /// <summary>
        ///     Prepares the given value for storage in an ini-file. This means, it ensures that preceding or
        ///     ending whitespaces are surrounded by quotation marks.
        ///     <para>Writes to the given string by head!</para>
        /// </summary>
        /// <param name="value">Pointer to the value-string to be used.</param>
        /// <returns>True on success, false otherwhise.</returns>
        private bool PrepareKeyValue(ref string value)
        {
            try
            {
                if (value == null)
                {
                    value = "";
                }

                // Check for preceding whitespace chars.
                var needsMarkers = false;
                foreach (var trimmer in IniFileBuffer.IniControlChars.TrimChars)
                {
                    // For example "  a" becomes "'  a'" with the first marker; StripKeyValuePair
                    // removes the quotes again on load.
                    if (value.StartsWith(trimmer.ToString()))
                    {
                        needsMarkers = true;
                        break;
                    }
                }
                if (needsMarkers != true)
                {
                    // Ignoring the preceding whitespace char test, we now look for an ending whitespace.
                    foreach (var trimmer in IniFileBuffer.IniControlChars.TrimChars)
                    {
                        if (value.EndsWith(trimmer.ToString()))
                        {
                            needsMarkers = true;
                            break;
                        }
                    }
                }

                // If value has preceding or ending whitespaces, we surround it with quotation marks.
                if (needsMarkers)
                {
                    value = IniFileBuffer.IniControlChars.StringMarkers[0] + value
                             + IniFileBuffer.IniControlChars.StringMarkers[0];
                }
                return (true);
            }
            catch (Exception ex)
            {
                return (false);
            }
        }

        // Constants
        internal static class IniControlChars
        {
            public const string SectionOpener = "[";
            public const string SectionCloser = "]";
            public const string KeyValueSeparator = "=";
            public const string BlankLineString = ";This line was intentionally left blank";
            public static readonly string[] CommentChars = new[] { ";" };
            public static readonly string[] StringMarkers = new[] { "'", "\"" };     // This is not a const because it is used for args in a function call.
            /// <summary>
            /// Only the space character counts as trimmable whitespace throughout parsing and
            /// writing.
            /// </summary>
            public static readonly char[] TrimChars = " ".ToCharArray();     // This is not a const because it is used for args in a function call.
        }

        // INI-file buffer data.
        private string m_iniFileNameValue;
        private List<Section> m_sectionsValue;
        private int m_recentSectionID;
        private int m_recentKeyID;
        private bool m_isValidBufferValue;

        // File encoding
        private Encoding m_currentEncoding = Encoding.UTF8;

        /// <summary>
        /// PInvokes to the native functions of the kernel32.dll.
        /// </summary>
        [SuppressUnmanagedCodeSecurity]
        private class NativeFunctions
        {
            /// <summary>
            /// The GetPrivateProfileString function retrieves a string from the specified section in an initialization file.
            /// </summary>
            /// <seealso cref="http://msdn.microsoft.com/en-us/library/ms483462.aspx"/>
            [DllImport("kernel32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, EntryPoint = "GetPrivateProfileStringA",
                SetLastError = true)]
            public static extern int GetPrivateProfileString(
                String lpSectionName, // section name
                String lpKeyName, // key name
                String lpDefault, // default string
                StringBuilder lpReturnedString, // destination buffer
                int nSize, // size of destination buffer
                String lpFileName); // path to initialization file

            /// <summary>
            /// The GetPrivateProfileString function retrieves a string from the specified section in an initialization file.
            /// </summary>
            /// <seealso cref="http://msdn.microsoft.com/en-us/library/ms483462.aspx"/>
            [DllImport("kernel32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, EntryPoint = "GetPrivateProfileStringA",
                SetLastError = true)]
            public static extern int GetPrivateProfileString(
                String lpSectionName, // section name
                String lpKeyName, // key name
                String lpDefault, // default string
                char[] lpReturnedString, // destination buffer
                int nSize, // size of destination buffer
                String lpFileName); // path to initialization file

            /// <summary>
            /// The GetPrivateProfileString function retrieves a string from the specified section in an initialization file.
            /// </summary>
            /// <seealso cref="http://msdn.microsoft.com/en-us/library/ms483462.aspx"/>
            [DllImport("kernel32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, EntryPoint = "GetPrivateProfileStringA",
                SetLastError = true)]
            public static extern int GetPrivateProfileString(
                String lpSectionName, // section name
                String lpKeyName, // key name
                String lpDefault, // default string
                IntPtr lpReturnedString, // destination buffer
                uint nSize, // size of destination buffer
                String lpFileName); // path to initialization file

            /// <summary>
            /// The WritePrivateProfileString function copies a string into the specified section of an initialization file.
            /// </summary>
            /// <seealso cref="http://msdn.microsoft.com/en-us/library/ms482278.aspx"/>
            [DllImport("kernel32", CharSet = CharSet.Ansi, ExactSpelling = true, EntryPoint = "WritePrivateProfileStringA",
                SetLastError = true)]
            public static extern int WritePrivateProfileString(
                String lpSectionName, // section name
                String lpKeyName, // key name
                String lpValue, // string to add
                String lpFileName); // initialization file

            /// <summary>
            /// The WritePrivateProfileString function copies an encoded string into the specified section of an initialization file.
            /// </summary>
            /// <seealso cref="http://msdn.microsoft.com/en-us/library/ms482278.aspx"/>
            [DllImport("kernel32", CharSet = CharSet.Ansi, ExactSpelling = true, EntryPoint = "WritePrivateProfileStringA",
                SetLastError = true)]
            public static extern int WritePrivateProfileStringEncoded(
                String lpSectionName, // section name
                String lpKeyName, // key name
                byte[] lpValue, // string to add - This is the only parameter that had to be modifieed to support the encoding ascii codes
                String lpFileName); // initialization file

            /// <summary>
            /// The GetPrivateProfileSectionNames function returns the names of all sections in an initialization file.
            /// </summary>
            /// <seealso cref="http://msdn.microsoft.com/en-us/library/ms724274.aspx"/>
            [DllImport("kernel32", CharSet = CharSet.Ansi, ExactSpelling = true, EntryPoint = "GetPrivateProfileSectionNamesA",
                SetLastError = true)]
            public static extern int GetPrivateProfileSectionNames(
                IntPtr lpszReturnBuffer, // return buffer
                uint nSize, // size of return buffer
                String lpFileName); // path to initialization file

            /// <summary>
            /// The GetPrivateProfileSection function retrieves all of the keys and values for the specified section from an initialization file.
            /// </summary>
            /// <seealso cref="http://msdn.microsoft.com/en-us/library/ms724272.aspx"/>
            [DllImport("kernel32", CharSet = CharSet.Ansi, ExactSpelling = true, EntryPoint = "GetPrivateProfileSectionA",
                SetLastError = true)]
            public static extern int GetPrivateProfileSection(
                String lpSectionName, // section name
                IntPtr lpszReturnBuffer, // return buffer
                uint nSize, // size of return buffer
                String lpFileName); // path to initialization file
        }
    }
}
