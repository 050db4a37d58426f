/*
 * Extension on a DevExpress tabbed view that finds the tab document hosting a form whose equation
 * accessor matches a given form's, or returns null.
 */
using DevExpress.XtraBars.Docking2010.Views;
using DevExpress.XtraBars.Docking2010.Views.Tabbed;

namespace BRARANIX.LabCalc.Equation.Library.UI
{
    internal static class Extensions
    {
        internal static BaseDocument GetBaseDocument(this TabbedView tabbedView, DocumentForm targetDocumentForm)
        {
            // A null target, or a target without an accessor, yields null before any tab is
            // examined.
            if (targetDocumentForm == null || targetDocumentForm.EquationAccessor == null) return null;
            if (tabbedView.Documents != null && tabbedView.Documents.Count > 0)
            {
                foreach (var document in tabbedView.Documents)
                {
                    var docForm = document.Control as DocumentForm;
                    // The first match wins; the comparison is left to CompareEquationAccessors on
                    // the target.
                    if (targetDocumentForm.CompareEquationAccessors(docForm)) return document;
                }
            }
            return null;
        }
    }
}
