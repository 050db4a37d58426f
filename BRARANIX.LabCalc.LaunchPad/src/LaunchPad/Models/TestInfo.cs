/*
 * An immutable record of a test, holding its name, description, URI and owning instance name, all
 * set once through the constructor.
 */
using System;

namespace BRARANIX.LabCalc.LaunchPad.Models
{
    public class TestInfo
    {
        private TestInfo() { }
        public TestInfo(string instance, string testName, string description, string uri)
        {
            InstanceName = instance;
            Name = testName;
            Description = description;
            Uri = uri;
        }
        public string Name { get; }
        public string Description { get; }
        public string Uri { get; }
        public string InstanceName { get; }

        public override bool Equals(Object obj)
        {
            // == is not overloaded here, so this is an identity check.
            if (this == obj)
            {
                return true;
            }

            TestInfo p = obj as TestInfo;
            // Equal when InstanceName and Uri match ignoring case; Name and Description are not
            // compared.
            return (p != null) && (InstanceName.Equals(p.InstanceName, StringComparison.InvariantCultureIgnoreCase) &&
                   Uri.Equals(p.Uri, StringComparison.InvariantCultureIgnoreCase));
        }
    }
}
