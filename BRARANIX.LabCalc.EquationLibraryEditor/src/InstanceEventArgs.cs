/*
 * Event data naming an instance and its directory, with a flag telling whether the instance is
 * new. The flag defaults to false when omitted, and all three values are read-only once the
 * arguments are created.
 */
using System;

namespace BRARANIX.LabCalc.Equation.Library.UI
{
    public class InstanceEventArgs : EventArgs
    {
        private string instanceName;
        private string instanceDirectory;
        private Boolean isNew;

        public InstanceEventArgs(string instanceName, string directory, Boolean isNewInstance = false)
        {
            this.instanceName = instanceName;
            this.instanceDirectory = directory;
            this.isNew = isNewInstance;
        }

        public string Name
        {
            get
            { return instanceName; }
        }

        public string InstanceDirectory
        {
            get
            {
                return this.instanceDirectory;
            }
        }

        public Boolean IsNew
        {
            get
            {
                return this.isNew;
            }
        }
    }
}
