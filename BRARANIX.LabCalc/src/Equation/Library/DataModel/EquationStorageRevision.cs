/*
 * Holds an immutable record of one storage revision; only code in the same assembly can create
 * one.
 */
namespace BRARANIX.LabCalc.Equation.Library.DataModel
{
    using System;

    public class EquationStorageRevision
    {
        internal EquationStorageRevision(Version version, string revision, string author,
            DateTime time)
        {
            Version = version;
            Revision = revision;
            Author = author;
            Time = time;
        }

        public Version Version { get; }

        public string Revision { get; }

        public string Author { get; }

        public DateTime Time { get; }
    }
}
