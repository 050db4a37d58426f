/*
 * A TextWriter that passes each string written to it to an OutputControl's WriteLog, which appends
 * it as its own line on the UI thread.
 */
using BRARANIX.LabCalc.LaunchPad.Forms;
using System.IO;
using System.Text;

namespace BRARANIX.LabCalc.LaunchPad.Models
{
    public class TextBoxWriter : TextWriter
    {
        private readonly OutputControl textBox;
        public override Encoding Encoding => Encoding.UTF8;
        public TextBoxWriter(OutputControl textBox)
        {
            this.textBox = textBox;
        }

        public override void WriteLine(string value)
        {
            textBox.WriteLog(value);
        }

        /// <summary>
        /// Behaves the same as WriteLine, so even a partial write ends its own line.
        /// </summary>
        public override void Write(string value)
        {
            textBox.WriteLog(value);
        }
    }
}
