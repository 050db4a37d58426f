/*
 * Offers a lookup from each channel in a given list to the functions it uses, keeping only
 * functions whose names match a regular expression. The indexer asks
 * CalculationTreeModel.GetFuntions for the channel, either directly or through all its child
 * channels depending on the flag, and filters the result. The enumerator walks the channel list in
 * order and builds a Grouping of each channel with its filtered functions. Nothing is cached: each
 * lookup and each access of Current recomputes the functions from the tree.
 */
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Environment.Utilities;
using BRARANIX.LabCalc.Equation.Library.DataModel;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace BRARANIX.LabCalc.Equation.Library.Parsers
{
    /// <summary>
    /// Groups the functions of the calculation tree by <see cref="EquationChannel"/>,
    /// keeping only functions whose names match a pattern
    /// </summary>
    internal class LayeredFunctionsInCalcTree : ILookup<EquationChannel, Function>
    {
        #region Nested Types

        /// <summary>
        /// Steps an index through the channel list; Count is read on every MoveNext, so the list's
        /// current size decides where enumeration stops.
        /// </summary>
        private struct Enumerator : IEnumerator<IGrouping<EquationChannel, Function>>
        {
            #region Constructors

            public Enumerator(
                LayeredFunctionsInCalcTree layeredModel,
                IList<EquationChannel> channelsCollection)
            {
                // -1 places the enumerator before the first channel, so the first MoveNext moves
                // to index 0.
                this._currentLevel = -1;
                this._layeredFunctions = layeredModel;
                this._channelsCollection = channelsCollection;
            }
            #endregion Constructors


            #region Fields

            private int _currentLevel;
            private LayeredFunctionsInCalcTree _layeredFunctions;
            private IList<EquationChannel> _channelsCollection;
            #endregion Fields


            #region Property

            public IGrouping<EquationChannel, Function> Current
            {
                get
                {
                    return this.GetCurrentLayer();
                }
            }

            object IEnumerator.Current
            {
                get
                {
                    return this.GetCurrentLayer();
                }
            }
            #endregion Property


            #region Public Methods

            void IDisposable.Dispose()
            {
                this._currentLevel = -1;
            }

            /// <summary>
            /// Move to next channel of the collection
            /// </summary>
            public bool MoveNext()
            {
                if (this._currentLevel < this._channelsCollection.Count - 1)
                {
                    this._currentLevel++;
                    return true;
                }
                return false;
            }

            void IEnumerator.Reset()
            {
                this._currentLevel = -1;
            }
            #endregion Public Methods


            #region Helpers

            /// <summary>
            /// Get functions of the current channel
            /// </summary>
            private IGrouping<EquationChannel, Function> GetCurrentLayer()
            {
                return new Grouping<EquationChannel, Function>(
                    this._channelsCollection[this._currentLevel],
                    this._layeredFunctions[this._channelsCollection[this._currentLevel]]);
            }
            #endregion Helpers
        }
        #endregion Nested Types


        #region Constructors

        public LayeredFunctionsInCalcTree(
            CalculationTreeModel tree,
            IList<EquationChannel> channelsCollection,
            bool searchInDeep,
            Regex pattern)
        {
            this._tree = tree;
            this._channelsCollection = channelsCollection;
            this._searchInDeep = searchInDeep;
            this._pattern = pattern;
        }
        #endregion Constructors


        #region Property

        /// <summary>
        /// Collection of functions joined by <see cref="EquationChannel"/> ie: one to many
        /// </summary>
        /// <param name="key">owner of collection</param>
        public IEnumerable<Function> this[EquationChannel key]
        {
            get
            {
                // A null key throws LabCalcException, unlike GetFuntions, which returns a message.
                if (key == null)
                {
                    throw new LabCalcException(Strings.CalcTreeBuilderEqChannelNotInitialized, ConsoleExitCode.UnknownException);
                }
                var errorMessage = string.Empty;
                IList<Function> functions = new List<Function>();
                // The message is not checked, so a channel missing from the tree still yields the
                // functions found from the channel itself.
                var channelFunctions = this._tree.GetFuntions(key, this._searchInDeep, out errorMessage);
                foreach (var item in channelFunctions)
                {
                    // IsMatch searches anywhere in the name unless the pattern is anchored: a
                    // pattern "sq" keeps both "sqrt" and "isqrt", while "^sq" keeps only "sqrt".
                    if (this._pattern.IsMatch(item.Name))
                    {
                        functions.Add(item);
                    }
                }
                return functions;
            }
        }

        /// <summary>
        /// Count is the size of the channel list, not the number of functions.
        /// </summary>
        public int Count
        {
            get
            {
                return this._channelsCollection.Count;
            }
        }
        #endregion


        #region Public Methods

        /// <summary>
        /// Checks the channel list only; the indexer itself accepts any channel, listed or not.
        /// </summary>
        public bool Contains(EquationChannel key)
        {
            return this._channelsCollection.Contains(key);
        }

        public IEnumerator<IGrouping<EquationChannel, Function>> GetEnumerator()
        {
            return new LayeredFunctionsInCalcTree.Enumerator(
                this,
                this._channelsCollection);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return new LayeredFunctionsInCalcTree.Enumerator(
                this,
                this._channelsCollection);
        }
        #endregion Public Methods


        #region Fields

        private CalculationTreeModel _tree;
        private IList<EquationChannel> _channelsCollection;
        /// <summary>
        /// Passed on as the searchInDepth flag of GetFuntions.
        /// </summary>
        private bool _searchInDeep;
        private Regex _pattern;
        #endregion Fields
    }
}
