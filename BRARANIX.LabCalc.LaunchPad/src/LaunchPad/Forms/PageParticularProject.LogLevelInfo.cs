/*
 * Pairs a LogLevel's integer value with a description for display, and ToString shows them as
 * "value - description", so a level of value 4 with "Details" reads "4 - Details".
 */
using BRARANIX.LabCalc.Environment.Logging;
using BRARANIX.LabCalc.LaunchPad.Models;
using DevExpress.XtraEditors;
using System;
using System.Windows.Forms;

namespace BRARANIX.LabCalc.LaunchPad.Forms
{
    public partial class PageParticularProject : XtraUserControl
    {
		class LogLevelInfo
		{
			public int Level { get; private set; }
			public string Description { get; private set; }

			public LogLevelInfo(LogLevel logLevel, string itsDescription)
			{
				Level = (int)logLevel;
				Description = itsDescription;
			}

			public override string ToString()
			{
				return Convert.ToString(Level) + " - " + Description;
			}
		}
	}
}
