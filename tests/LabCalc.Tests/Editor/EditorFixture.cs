namespace LabCalc.Tests.Editor
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Forms;
    using BRARANIX.LabCalc.Equation.Library.DataModel;
    using BRARANIX.LabCalc.Equation.Library.Storage;
    using BRARANIX.LabCalc.Equation.Library.UI;
    using LabCalc.Tests.Equation;
    using Microsoft.VisualStudio.TestTools.UnitTesting;

    /// <summary>
    /// 024's documents over libraries opened behind Connect's licence check (which refuses here),
    /// with the editor's settings and output panel as MainEditorForm sets them up.
    /// </summary>
    internal static class EditorFixture
    {
        internal static readonly string DataDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Editor", "Data");
        private static bool ready;

        internal static void Init()
        {
            if (ready) return;
            var unitProvider = EquationFixture.Core.UnitProvider;
            Manager.Instance.InitializeConfig();
            typeof(Manager).GetProperty("OutputPanel").SetValue(Manager.Instance, new ErrorPanelControl());
            ready = true;
        }

        /// <summary>A copy of a data file in a scratch folder of its own.</summary>
        internal static string Copy(string file, string scratch)
        {
            string path = Path.Combine(EquationFixture.Scratch("Editor" + scratch), file);
            File.Copy(Path.Combine(DataDir, file), path);
            return path;
        }

        /// <summary>The document MainEditorForm.CreateDocument makes, over a library opened as Connect does after its check.</summary>
        internal static DocumentForm Open(string path, IEquationAccessor accessor = null)
        {
            Init();
            var storage = EquationStorage.GetEquationStorage(accessor ?? EquationFixture.Open(path), EquationFixture.Core);
            var doc = new DocumentForm(storage);
            Assert.AreEqual(string.Empty, doc.InitializeTree(Path.GetFileName(path)));
            return doc;
        }

        /// <summary>The tree node of the entity with the given URI, its parents expanded on the way.</summary>
        internal static EquationEntityTreeListNode Node(DocumentForm doc, string uri)
        {
            for (int round = 0; round < 5; round++)
            {
                foreach (var n in doc.TreeList.GetNodeList()) n.Expanded = true;
            }

            var node = doc.TreeList.FindNode(n => (n.Tag as EquationStorageEntity)?.Uri == uri) as EquationEntityTreeListNode;
            Assert.IsNotNull(node, uri);
            return node;
        }

        internal static void Focus(DocumentForm doc, string uri)
        {
            var node = Node(doc, uri);
            doc.TreeList.FocusedNode = node;
            doc.TreeList.ClearSelection();
            doc.TreeList.SelectNode(node);
        }

        /// <summary>Adds a node as the New menu does and names it in the editor that opens.</summary>
        internal static void CreateNode(DocumentForm doc, string parentUri, string name, string expression = "")
        {
            Focus(doc, parentUri);
            doc.TreeList_CreateNewNode(expression);
            Rename(doc, name);
        }

        /// <summary>Types the name in the cell editor (opened as the Rename menu item does) and presses Enter.</summary>
        internal static void Rename(DocumentForm doc, string name)
        {
            if (doc.TreeList.ActiveEditor == null) Call(doc, "TreeList_EditNodeNameHandler", doc, EventArgs.Empty);
            doc.TreeList.ActiveEditor.Text = name;
            doc.TreeList.CloseEditor();
        }

        internal static object Call(object target, string method, params object[] args)
        {
            var m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            return m.Invoke(target, args);
        }

        internal static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        /// <summary>Runs act and answers each modal window it opens (message boxes included); returns their texts.</summary>
        internal static List<string> Answer(DialogResult result, Action act)
        {
            return Answer(form => result, act);
        }

        /// <summary>As above, with the answer chosen for each window.</summary>
        internal static List<string> Answer(Func<Form, DialogResult> result, Action act)
        {
            var texts = new List<string>();
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    texts.Add(form.Text + ": " + Texts(form));
                    form.DialogResult = result(form);
                }
            };
            timer.Start();
            try { act(); }
            finally { timer.Stop(); timer.Dispose(); }
            return texts;
        }

        private static string Texts(Control c)
        {
            return string.Join(" ", c.Controls.Cast<Control>().Select(x => x.Text + " " + Texts(x)));
        }
    }
}
