/*
 * Presents a measured CalculationTreeModel as a lookup from a layer number to the channels of one
 * height, so callers can walk the tree level by level. The indexer turns a layer into a height,
 * counted from the bottom or from the top as the direction flag says, and asks the model's
 * GetByHeight. The enumerator steps through layers 0 to Height minus 1 and wraps each layer in a
 * Grouping. Height is read from the model on every call, so before measuring there are no layers.
 */
using BRARANIX.LabCalc.Equation.Library.DataModel;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace BRARANIX.LabCalc.Equation.Library.Parsers
{
    internal sealed class LayeredCalcTree : ILookup<int, EquationChannel>
    {
        #region Nested Types

        /// <summary>
        /// Steps a layer counter from -1 up to the model's Height minus 1; before measuring, Height
        /// is -1 and MoveNext returns false at once.
        /// </summary>
        public struct Enumerator : IEnumerator<IGrouping<int, EquationChannel>>
        {
            #region Fields

            private int _currentLevel;
            private LayeredCalcTree _calcTree;

            #endregion Fields


            #region Constructors

            public Enumerator(LayeredCalcTree layeredModel)
            {
                this._currentLevel = -1;
                this._calcTree = layeredModel;
            }

            #endregion Constructors

            #region Property

            public IGrouping<int, EquationChannel> Current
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

            /// <summary>
            /// Dispose only resets the counter; nothing is released.
            /// </summary>
            void IDisposable.Dispose()
            {
                this._currentLevel = -1;
            }

            /// <summary>
            /// Move to next layer of <see cref="CalculationTreeModel"/>
            /// </summary>
            public bool MoveNext()
            {
                if (this._currentLevel < this._calcTree._model.Height - 1)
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
            /// Get current layer from <see cref="CalculationTreeModel"/>
            /// </summary>
            private IGrouping<int, EquationChannel> GetCurrentLayer()
            {
                // Each access of Current builds a new grouping.
                return new Grouping<int, EquationChannel>(this._currentLevel, this._calcTree[_currentLevel]);
            }
            #endregion Helpers
        }
        #endregion Nested Types


        #region Fields

        private CalculationTreeModel _model;
        private bool _forwardDirection;
        #endregion Fields


        #region Constructors

        /// <param name="direction">
        /// if direction = true to store equations with lowest hights first and
        /// higest hights last</param>
        public LayeredCalcTree(CalculationTreeModel model, bool direction)
        {
            this._model = model;
            this._forwardDirection = direction;
        }
        #endregion Constructors


        #region Property

        public IEnumerable<EquationChannel> this[int layer]
        {
            get
            {
                if (this._forwardDirection)
                {
                    // With the flag set, layers count down from the top: for Height 3, layer 0
                    // asks for height 2 and layer 2 asks for height 0, the leaves. Without the
                    // flag the layer is the height itself.
                    layer = (this._model.Height - 1) - layer;
                }

                // Out-of-range layers, and any message from GetByHeight below, give an empty array
                // instead of an exception.
                if (layer < 0 || layer >= this._model.Height)
                {
                    return new EquationChannel[] { };
                }
                ISet<EquationChannel> result;
                var errorMessage = this._model.GetByHeight(layer, out result);
                if (!String.IsNullOrEmpty(errorMessage))
                {
                    return new EquationChannel[] { };
                }
                return result;
            }
        }

        /// <summary>
        /// Count is -1 until the model has been measured.
        /// </summary>
        public int Count
        {
            get
            {
                return this._model.Height;
            }
        }
        #endregion Property


        #region Public Methods

        public bool Contains(int layer)
        {
            return (layer >= 0 && layer < this._model.Height);
        }

        public IEnumerator<IGrouping<int, EquationChannel>> GetEnumerator()
        {
            return new LayeredCalcTree.Enumerator(this);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return new LayeredCalcTree.Enumerator(this);
        }
        #endregion Public Methods
    }
}
