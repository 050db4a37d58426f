/*
 * Connects WinForms TextBoxes to an IntelliSenseProvider. ReloadIntelliSenseProviderData fills the
 * provider with "Section:Channel" identifiers from an equation storage and with math function
 * names. The KeyPress and KeyDown handlers pass typing and arrow keys on to the provider, and its
 * ParentTextUpgradeReqired event is answered by writing the chosen completion back into the
 * TextBox. The provider is the only shared state; it can come from the constructor or the setter,
 * or it is created on the first reload. Exceptions in the handlers are caught and logged, not
 * passed on.
 */
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Environment.IntelliSenseProvider;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BRARANIX.LabCalc.Environment;
using BRARANIX.LabCalc.Equation.Library.DataModel;
using BRARANIX.LabCalc.Equation.Library.Parsers;
using Core = BRARANIX.LabCalc.Environment.Core;

namespace BRARANIX.LabCalc.Equation.Library.UI
{
    public class IntelliSenseProviderAccessor
    {
        private IntelliSenseProvider intelliSenseProvider;

        public IntelliSenseProviderAccessor(IntelliSenseProvider intelliSenseProvider = null)
        {
            this.intelliSenseProvider = intelliSenseProvider;

            if (this.intelliSenseProvider != null)
            {
                // Removing the handler before adding it keeps it attached only once when this
                // instance subscribes to the same provider again.
                this.intelliSenseProvider.ParentTextUpgradeReqired -= new IntelliSenseProvider.ParentTextUpgradeReqiredEventHandler(IntelliSenseProvider_ParentTextUpgradeRequired);
                this.intelliSenseProvider.ParentTextUpgradeReqired += new IntelliSenseProvider.ParentTextUpgradeReqiredEventHandler(IntelliSenseProvider_ParentTextUpgradeRequired);
            }
        }

        public IntelliSenseProvider IntelliSenseProvider
        {
            get
            {
                return this.intelliSenseProvider;
            }
            set
            {
                this.intelliSenseProvider = value;

                if (this.intelliSenseProvider != null)
                {
                    // Same remove-then-add pattern as in the constructor, so assigning the same
                    // provider twice does not run the completion handler twice.
                    this.intelliSenseProvider.ParentTextUpgradeReqired -= new IntelliSenseProvider.ParentTextUpgradeReqiredEventHandler(IntelliSenseProvider_ParentTextUpgradeRequired);
                    this.intelliSenseProvider.ParentTextUpgradeReqired += new IntelliSenseProvider.ParentTextUpgradeReqiredEventHandler(IntelliSenseProvider_ParentTextUpgradeRequired);
                }
            }
        }

        public void ReloadIntelliSenseProviderData(EquationStorage storage)
        {
            var identifiers = new List<string>();

            // Nothing is loaded for a missing storage or for a calc set, and the provider keeps
            // whatever items it already had.
            if (storage == null || storage.IsCalcSet)
            {
                return;
            }

            if (intelliSenseProvider == null)
            {
                // A provider created here gets the same ParentTextUpgradeReqired handler as one
                // passed through the constructor or the setter.
                intelliSenseProvider = new IntelliSenseProvider();
                intelliSenseProvider.ParentTextUpgradeReqired += new IntelliSenseProvider.ParentTextUpgradeReqiredEventHandler(IntelliSenseProvider_ParentTextUpgradeRequired);
            }
            else
            {
                // An existing provider is emptied so items from a previously loaded storage do not
                // linger.
                intelliSenseProvider.ClearItems();
            }

            //filling intelliSensProvider with names of section and channel

            foreach (var section in storage.Sections)
            {
                foreach (var channel in section.Channels)
                {
                    // Identifiers take the form "Section:Channel", and the Contains check drops
                    // duplicates: two channels named T in section Engine give a single "Engine:T".
                    string tempName = section.Name + ":" + channel.Name;
                    if (!identifiers.Contains(tempName))
                    {
                        identifiers.Add(tempName);
                    }
                }
            }

            // Channel identifiers are registered with ":" as their separator, and the function
            // names further down with "."; the two groups reach the provider in separate calls.
            intelliSenseProvider.AddItems(identifiers, ":");
            identifiers.Clear();

            var mathAssemblyMng = MathAssemblyManager.Create(storage.Provider.Connection, storage.Core);

            List<string> msdnDeclaredMethods = mathAssemblyMng.UniqueMathFunctionNames?.ToList();

            // A null name list from the manager is treated as a failure and thrown, unlike the
            // handlers below, which only log.
            if (msdnDeclaredMethods == null)
            {
                throw new Exception(Strings.CannotResolveAmbiguityOfMathFunctionNames);
            }
            intelliSenseProvider.AddItems(msdnDeclaredMethods, ".");
        }

        public void IntelliSenceProvider_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                if (sender is TextBox && intelliSenseProvider != null)
                {
                    Point carretPosition = BRARANIX.LabCalc.Environment.IntelliSenseProvider.Utilities.GetCarretPosition();
                    // Point.Empty is taken to mean the caret lookup failed, so that key press is
                    // not passed to the provider.
                    if (carretPosition == Point.Empty)
                    {
                        Core.Instance.Logger.WriteStdError("IntelliSenceProviderAccessor.Lexer_KeyPress: Error while getting the caret location for the IntelliSense control!");
                        return;
                    }

                    TextBox senderTextBox = sender as TextBox;
                    // Setting the X and Y axis of IntelliSense control
                    carretPosition.Offset(0, senderTextBox.Font.Height);

                    intelliSenseProvider.KeyPressed(senderTextBox, e, senderTextBox.Text, senderTextBox.SelectionStart, carretPosition);

                }
            }
            catch (Exception)
            {
                Core.Instance.Logger.WriteStdError("IntelliSenceProviderAccessor.Lexer_KeyPress: Error while handling IntelliSenseProvider KeyDown event.");
            }
        }

        public void IntelliSenceProvider_KeyDown(object sender, KeyEventArgs e)
        {
            //Handle arrows
            try
            {
                // Up and Down move the selection in the completion list, and Handled is set so the
                // TextBox does not also move its caret.
                if (e.KeyCode == Keys.Up)
                {
                    intelliSenseProvider.SelectNextAbove();
                    e.Handled = true;
                }
                else if (e.KeyCode == Keys.Down)
                {
                    intelliSenseProvider.SelectNextBelow();
                    e.Handled = true;
                }
            }
            catch (Exception)
            {
                Core.Instance.Logger.WriteStdError("IntelliSenceProviderAccessor.Lexer_KeyDown: Error while handling IntelliSenseProvider KeyDown event.");
            }
        }

        void IntelliSenseProvider_ParentTextUpgradeRequired(object sender, ParentTextUpgradeReqiredEventArgs e)

        {
            try
            {
                // Only TextBox parents are updated, and other controls are ignored.
                if (!(e.ParentControl is TextBox))
                    return;

                TextBox Txt = (TextBox)e.ParentControl;

                if (Txt != null)
                {
                    // The whole text is replaced, then the caret goes to the provider's position
                    // with nothing selected, so typing continues after the inserted item.
                    Txt.Text = e.NewText;
                    Txt.SelectionStart = e.NewCaretPosition;
                    Txt.SelectionLength = 0;
                }
            }
            catch (Exception)
            {
                Core.Instance.Logger.WriteStdError("IntelliSenceProviderAccessor.IntelliSenseProvider_ParentTextUpgradeReqired: Error while handling IntelliSenseProvider ParentTextUpgradeReqired event.");
            }
        }
    }
}
