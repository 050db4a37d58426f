/*
 * Shows a bound object's properties in a DevExpress vertical property grid, keeps the rows fitted
 * to the control's size, and changes how certain named rows are edited and painted. The
 * constructor calls InitializeIt, which builds the designer rows, sets layout and behavior options
 * and subscribes BestFit to Resize; InitializeComponent in the designer part attaches the three
 * custom handlers. Rows are matched by the string names in RowNames: an empty error row is hidden
 * and the error header is drawn red, and rows listed in ManyLinesProperty get a shared read-only
 * memo editor. Every handler logs exceptions through the core logger instead of letting them
 * escape.
 */
using BRARANIX.LabCalc.Environment;
using static BRARANIX.LabCalc.Environment.Core;
using BRARANIX.LabCalc.Environment.Localizaton;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraVerticalGrid.Events;
using DevExpress.XtraVerticalGrid.Rows;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BRARANIX.LabCalc.Calculation.Tracker.UI
{
    [ToolboxItem(true)]
    public partial class GeneralPropertiesControl : PropertyGridControl
    {
        /// <summary>
        /// Minimum row height in pixels, applied while drawing headers.
        /// </summary>
        private const int MinHeightOfRow = 19;
        /// <summary>
        /// One memo editor shared by all multiline rows; it is created in InitializeIt, so the edit
        /// handler relies on that having run.
        /// </summary>
        private RepositoryItemMemoEdit manyLinesEdit;

        #region ctor, init
        public GeneralPropertiesControl()
        {
            // Sets up rows and options before BestFit, so the fit works on the configured layout.
            InitializeIt();
            
            BestFit();
        }

        protected override bool CanDisableAutoGenerateRows
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Public, and called once by the constructor; another call runs InitializeComponent again
        /// and adds a second Resize subscription.
        /// </summary>
        public void InitializeIt()
        {
            try
            {
                InitializeComponent();

                // Read-only with black text on light gray, so multiline values can be read but not
                // changed.
                manyLinesEdit = new RepositoryItemMemoEdit();
                manyLinesEdit.ReadOnly = true;
                manyLinesEdit.Appearance.ForeColor = Color.Black;
                manyLinesEdit.Appearance.BackColor = Color.LightGray;

                // Rows are generated from the selected object; the handlers below match those rows
                // by Name against RowNames.
                AutoGenerateRows = true;
                RecordWidth = 140;
                RowHeaderWidth = 60;
                this.Cursor = Cursors.Default;
                
                this.Dock = DockStyle.Fill;
                OptionsBehavior.PropertySort = DevExpress.XtraVerticalGrid.PropertySort.NoSort;
                OptionsBehavior.ResizeHeaderPanel = false;
                OptionsMenu.EnableContextMenu = false;
                // Column widths are fitted again whenever the control's size changes.
                this.Resize += ControlResizeHandler;
            }
            catch (Exception ex)
            {
                // A failure here is logged and swallowed, so the control stays only partly
                // configured.
                Core.Instance.Logger.WriteLogMessage(Environment.Logging.LogMessageType.Exception, Environment.Logging.LogLevel.Error, ex.ToString());
            }
        }

        private void ControlResizeHandler(object sender, EventArgs e)
        {
            try
            {
                BestFit();
            }
            catch (Exception ex)
            {
                Core.Instance.Logger.WriteLogMessage(Environment.Logging.LogMessageType.Exception, Environment.Logging.LogLevel.Error, ex.ToString());
            }
        }

        #endregion

        #region Event Handlers

        private void Property_CustomRecordCellEdit(object sender, GetCustomRowCellEditEventArgs e)
        {
            try
            {
               // Hides the error row when its value is blank, so no error line appears when there
               // is nothing to report.
               if (e.Row.Name == RowNames.RowError && string.IsNullOrWhiteSpace(e.Row.Properties.Value.ToString()))
                {
                    e.Row.Visible = false;
                    return;
                }

               if (IsMultylineProperty(e.Row.Name))
                {
                    // WordWrap is turned off on the shared editor each time it is assigned, so
                    // long lines keep their breaks and do not wrap.
                    manyLinesEdit.WordWrap = false;
                    e.RepositoryItem = manyLinesEdit;
                }
            }
            catch (Exception ex)
            {
                Core.Instance.Logger.WriteLogMessage(Environment.Logging.LogMessageType.Exception, Environment.Logging.LogLevel.Error, ex.ToString());
            }
        }

        private void Property_CustomDrawRowHeaderCell(object sender, CustomDrawRowHeaderCellEventArgs e)
        {
            try
            {
                // A row shorter than 19 pixels is raised to 19 (a height of 10 becomes 19); a
                // height of 0 is left unchanged.
                if (e.Row.Height < MinHeightOfRow && e.Row.Height > 0)
                {
                    e.Row.Height = MinHeightOfRow;
                }
                // is needed to paint separator of the special rows (which is shorter than standard rows) white
                e.Appearance.ForeColor = Color.White;

                // Later checks override earlier ones: the default is white, then black for the
                // focused row, red for the error row, and black again for a not-available value,
                // so a focused error row is drawn red.
                if (e.Row == FocusedRow)
                {
                    e.Appearance.ForeColor = Color.Black;
                }

                if (e.Row.Name == RowNames.RowError)
                {
                    e.Appearance.ForeColor = Color.Red;
                }

                if (Strings.TrackerUI_not_available.Equals(e.Row.Properties.Value?.ToString()))
                {
                    e.Appearance.ForeColor = Color.Black;
                }               
            }
            catch (Exception ex)
            {
                Core.Instance.Logger.WriteLogMessage(Environment.Logging.LogMessageType.Exception, Environment.Logging.LogLevel.Error, ex.ToString());
            }
        }

        private void Property_CustomDrawRowValueCell(object sender, CustomDrawRowValueCellEventArgs e)
        {
            try
            {
                // Value text is black by default; the focused row also gets a light gray
                // background, and a not-available value turns its text gray, even in the focused
                // row.
                e.Appearance.ForeColor = Color.Black;
                if (e.Row == FocusedRow)
                {
                    e.Appearance.ForeColor = Color.Black;
                    e.Appearance.BackColor = Color.LightGray;
                }

                if (Strings.TrackerUI_not_available.Equals(e.Row.Properties.Value?.ToString()))
                {
                    e.Appearance.ForeColor = Color.Gray;
                }
            }
            catch (Exception ex)
            {
                Core.Instance.Logger.WriteLogMessage(Environment.Logging.LogMessageType.Exception, Environment.Logging.LogLevel.Error, ex.ToString());
            }
        }

        #endregion


        #region Helper

        /// <summary>
        /// Returns true only for a non-blank name found in ManyLinesProperty; any other name keeps
        /// the grid's default editor.
        /// </summary>
        private bool IsMultylineProperty(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                return false;
            }
            if (RowNames.ManyLinesProperty.Contains(name))
            {
                return true;
            }

            return false;
        }

        internal class RowNames
        {
            internal const string RowCommandLine = "rowCommandLine";
            internal const string RowFile = "rowFile";
            internal const string RowChannelDescription = "rowChannelDescription";
            internal const string RowError = "rowError";
            internal const string RowStatus = "rowStatus";
            internal const string RowValues = "rowValues";
            internal const string RowConditionName = "rowConditionName";
            internal const string RowConditionDescription = "rowConditionDescription";
            internal const string RowConditionExpression = "rowConditionExpression";
            internal const string RowConditionEquation = "rowConditionEquation";
            internal const string RowEquationDescription = "rowEquationDescription";
            internal const string RowTrace = "rowTrace";
            internal const string RowName = "rowName";
            internal const string RowTags = "rowTags";
            internal const string RowCondition = "rowCondition";
            internal const string RowDataType = "rowDataType";
            internal const string RowUnit = "rowUnit";
            internal const string RowUri = "rowUri";
            internal const string RowSCV = "rowSCV";
            internal const string RowFileLocation = "rowFileLocation";
            internal const string RowDescription = "rowDescription";

            /// <summary>
            /// A static list shared by every instance, and its setter is public to the assembly, so
            /// a change affects all grids; RowConditionEquation appears twice, which does not
            /// change what Contains returns.
            /// </summary>
            internal static List<string> ManyLinesProperty { get; set; } = new List<string>
            {
                RowCommandLine, RowFile, RowFileLocation, RowChannelDescription, RowConditionDescription, RowConditionEquation,
                RowConditionExpression, RowConditionName, RowError, RowTags, RowConditionEquation,
                RowDescription, RowTrace
            };
        }

        
        #endregion

    }
}
