/*
 * Prepares one entry at a time from an IPropertyValue array for a SetProperties loop, unwrapping
 * its value into ScalarValue or ArrayValue, and collects failures as parallel lists of indices and
 * messages. PrepareProperty must be called for an index before Name, ScalarValue, ArrayValue or
 * Error are used for it, because it sets both the current entry and the index that Error records.
 */
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Environment.Logging;
using System;
using System.Collections.Generic;

namespace BRARANIX.LabCalc.TestData.Cache.COM
{
    /// <summary>
    /// A helper class handling the separation into scalar and array values for properties that
    /// implement multiple types and sometimes accept an input array 
    /// </summary>
    internal class SetPropertiesHelper
    {
        private int _index;
        SsidContext _context;
        IPropertyValue[] _newPropertyValues;
        public IPropertyValue Current;

        public List<int> listFailedIndices;
        public List<string> listErrorMessagesForFailedIndices;

        /// <summary>
        /// Reset to an empty string by each PrepareProperty call; a one-element array is unwrapped
        /// into it.
        /// </summary>
        public object ScalarValue; 
        /// <summary>
        /// Holds the raw array, of any length, when the value is an array.
        /// </summary>
        public System.Array ArrayValue; 

        public string Name { get { return Current.Name; } }

        public SetPropertiesHelper(SsidContext context, IPropertyValue[] newPropertyValues)
        {
            this.listFailedIndices = new List<int>();
            this.listErrorMessagesForFailedIndices = new List<string>();
            _context = context;
            _newPropertyValues = newPropertyValues;
        }

        /// <summary>
        /// Logs the message, then adds the current index and the context's error text for it, so
        /// the two lists always have the same length.
        /// </summary>
        public void Error(string msg)
        {
            SsidHelper.SafeError(_context, msg);
            listFailedIndices.Add(_index);
            listErrorMessagesForFailedIndices.Add(_context.Error(msg));
        }

        public bool PrepareProperty(int index)
        {
            try
            {
                _index = index;
                // An out-of-range index or a missing array returns false without recording a
                // failure.
                if (_newPropertyValues == null || _newPropertyValues.Length <= index || index < 0)
                {
                    return false;
                }
                Current = _newPropertyValues[index];

                // ignore unknown property name
                if (Current == null || String.IsNullOrWhiteSpace(Current.Name))
                {
                    Error(string.Format(Strings.Property_with_number_empty, _index.ToString()));
                    return false;
                }

                // Binds a PropertyValue to this context before its value is read.
                if (Current is PropertyValue)
                    (Current as PropertyValue)._context = _context;

                // ignore unchangeable property name
                if (!TestDataHelper.CanBeUpdatable(Current.Name))
                {
                    Error(String.Format(Strings.Cannot_change_the_property_value, Current.Name));
                    return false;
                }

                // Reset here so values from the previous entry never carry over.
                ScalarValue = String.Empty;
                ArrayValue = null;

                object obj = null;
                if (!Current.GetValue(Current.DataType, String.Empty, ref obj))
                {
                    Error(string.Format(Strings.Cannot_get_the_value_of_property_0_due_1, Current.Name, _context._error));
                    return false;
                }
                // A null value is accepted, leaving ScalarValue as an empty string and ArrayValue
                // null.
                if (obj == null) return true;

                if (!(obj is System.Array))
                {
                    ScalarValue = obj;
                }
                else // handling array input - 1 item
                {
                    ArrayValue = (System.Array)obj;
                    // Only a one-element array is unwrapped: an array {5} gives ScalarValue 5,
                    // while {1, 2} leaves ScalarValue as an empty string. The foreach reads the
                    // element whatever the array's rank.
                    if (ArrayValue != null && ArrayValue.LongLength == 1)
                    {
                        // retrieve the single item from the array
                        foreach (object item in ArrayValue) ScalarValue = item;
                    }
                }
                return true;
            }
            catch(Exception exc)
            {
                // Any exception while preparing is recorded as a failure for this index and
                // returns false.
                Error(string.Format(Strings.An_error_occurred_when_working_with_the_property, _index.ToString(), exc.Message));
                return false;
            }
        }
    }
}
