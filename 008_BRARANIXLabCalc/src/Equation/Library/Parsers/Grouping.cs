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
        private IEnumerator<TElement> _enumerator;
        #endregion Fields


        #region Constructors

        /// <summary>
        /// The enumerator is taken once and handed out each time, so the group can be enumerated
        /// only once. A second foreach gets the spent enumerator and yields nothing.
        /// </summary>
        public Grouping(TKey key, IEnumerable<TElement> values)
        {
            this._key = key;
            this._enumerator = values.GetEnumerator();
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
            return _enumerator;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _enumerator;
        }
        #endregion Public Methods
    }
}
