using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BRARANIX.LabCalc.Environment.Localizaton;
using DevExpress.XtraEditors;

namespace BRARANIX.LabCalc.Calculation.Tracker.UI
{
    /// <summary>
    /// Home page: the last opened tracker files and the recently generated ones, each a link that
    /// asks the main window to open the file. Files still being written are listed without a link.
    /// </summary>
    public class Home : XtraUserControl
    {
        private readonly FlowLayoutPanel lastOpenedFiles = NewList();
        private readonly FlowLayoutPanel recentlyGeneratedFiles = NewList();

        public event EventHandler<OpenTrackerFileEventArgs> OpenNewFileEvent;

        public Home()
        {
            TableLayoutPanel columns = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 2 };
            columns.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            columns.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            columns.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            columns.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
            columns.Controls.Add(NewHeader(Strings.RecentFiles), 0, 0);
            columns.Controls.Add(NewHeader(Strings.RecentlyExecuted), 1, 0);
            columns.Controls.Add(lastOpenedFiles, 0, 1);
            columns.Controls.Add(recentlyGeneratedFiles, 1, 1);
            Controls.Add(columns);
            FillLastOpenedFilesNames();
            FillRecentlyGeneratedFilesNames();
        }

        public void FillLastOpenedFilesNames()
        {
            lastOpenedFiles.Controls.Clear();
            foreach (string filePath in Manager.Instance.ListLastOpenedFiles ?? new List<string>())
            {
                lastOpenedFiles.Controls.Add(NewLink(filePath));
            }
        }

        /// <summary>
        /// Reads the list under the lock on Manager that MainForm's background updater holds while
        /// it refills the list every few seconds.
        /// </summary>
        public void FillRecentlyGeneratedFilesNames()
        {
            recentlyGeneratedFiles.Controls.Clear();
            lock (Manager.Instance)
            foreach (Tuple<string, GeneratedFileState> file in Manager.Instance.ListRecentlyGeneratedFiles?.ToArray() ?? new Tuple<string, GeneratedFileState>[0])
            {
                recentlyGeneratedFiles.Controls.Add(file.Item2 == GeneratedFileState.InProgress ? new Label { Text = file.Item1, AutoSize = true } : NewLink(file.Item1));
            }
        }

        private static FlowLayoutPanel NewList()
        {
            return new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };
        }

        private static Label NewHeader(string text)
        {
            return new Label { Text = text, AutoSize = true, Font = Manager.Instance.FontHeader2, ForeColor = Manager.Instance.ColorHeader2 };
        }

        private LinkLabel NewLink(string filePath)
        {
            LinkLabel link = new LinkLabel { Text = filePath, AutoSize = true, LinkColor = Manager.Instance.ColorHyperLink };
            link.LinkClicked += (sender, e) => OpenNewFileEvent?.Invoke(this, new OpenTrackerFileEventArgs(filePath));
            return link;
        }
    }
}
