using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace BRARANIX.LabCalc.Equation.Library.Parsers
{
    /// <summary>
    /// Internal class that represents a group of elements with a common key
    /// used in <see cref="LayeredCalcTree"/> and <see cref="LayeredFunctionsInCalcTree"/>
    /// </summary>
    internal sealed class Grouping<TKey, TElement> : IGrouping<TKey, TElement>
    {
        #region Fields

        private TKey _key;
        private IEnumerable<TElement> _values;
        #endregion Fields


        #region Constructors

        /// <summary>
        /// The values are kept and a new enumerator is handed out each time, so the group can be
        /// enumerated more than once.
        /// </summary>
        public Grouping(TKey key, IEnumerable<TElement> values)
        {
            this._key = key;
            this._values = values;
        }
        #endregion Constructors

        #region Property

        public TKey Key
        {
            get
            {
                return _key;
            }
        }
        #endregion Property


        #region Public Methods

        public IEnumerator<TElement> GetEnumerator()
        {
            return _values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        #endregion Public Methods
    }
}
