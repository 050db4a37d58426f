using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace BRARANIX.LabCalc.Equation.Library.UI
{
    /// <summary> Представляет модель данных типа <see cref="MappingEditorPatternArgumentDialog"/> </summary>
    internal class MappingEditorPatternArgumentModel : IDataErrorInfo, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Holds one error message per property name. An entry exists only while the last value
        /// assigned to that property failed validation.
        /// </summary>
        private Dictionary<string, string> propertyErrors;

        private string argumentValue;
        private string valuesValue;
        private string errorValue;

        public MappingEditorPatternArgumentModel(string arg, string values)
        {
            propertyErrors = new Dictionary<string, string>();
            argumentValue = arg;
            valuesValue = values;
            errorValue = string.Empty;
        }

        /// <summary> Возвращает/задает имя аргумента </summary>
        public string Argument
        {
            set
            {
                // Validation runs before the assignment, so an invalid value is still stored. The
                // error is reported alongside it and the value is not rejected.
                ValidateValue(value, nameof(Argument));
                argumentValue = value;
                OnPropertyChanged(nameof(Argument));
                OnPropertyChanged(nameof(Error));
            }
            get { return argumentValue; }
        }

        /// <summary> Возвращает/задает возможные значения данного аргумента </summary>
        public string Values
        {
            set
            {
                ValidateValue(value, nameof(Values));
                valuesValue = value;
                OnPropertyChanged(nameof(Values));
                OnPropertyChanged(nameof(Error));
            }
            get { return valuesValue; }
        }

        /// <summary> Возвращает сообщение об ошибке в случае не соответствия записанных свойств допустимому формату данных </summary>
        public string Error => errorValue;

        /// <inheritdoc />
        string IDataErrorInfo.Error => string.Empty;

        /// <summary> Валидирует данные в введенные в свойства представления с учетом имен свойств </summary>
        /// <param name="columnName">Имя свойства, данные которого валидируются</param>
        /// <returns>Сообщение об ошибке в случае не соответствия записанных свойств допустимому формату данных</returns>
        public string this[string columnName] => string.Empty;

        /// <inheritdoc />
        string IDataErrorInfo.this[string propertyName]
        {
            get
            {
                // A property with no recorded error yields null, which data binding treats as
                // valid.
                if (!propertyErrors.TryGetValue(propertyName, out string propertyError)) return null;
                return propertyError;
            }
        }

        /// <summary> Изменение свойства </summary>
        /// <param name="propertyName">Имя изменяемого свойства</param>
        public virtual void OnPropertyChanged(string propertyName = "") => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        /// <summary> Валидирует введенные данные </summary>
        /// <param name="value">Введенные данные</param>
        /// <param name="propertyName">Имя валидируемого свойства</param>
        private void ValidateValue(string value, string propertyName = "")
        {
            string[] parsedValues = null;
            // The parsed values are discarded here; only the returned message decides validity.
            var errorMessage = StringHelpers.ParseStringValues_NotEmptyValuesInQuotesAndCommaSeparated(value, out parsedValues);
            if (string.IsNullOrWhiteSpace(errorMessage))
            {
                propertyErrors.Remove(propertyName);

                // Error is cleared only when no property has an error left. Otherwise it shows the
                // message of a property that is still in error.
                if (propertyErrors.Count == 0) errorValue = string.Empty;
                else errorValue = propertyErrors.Values.First();
                return;
            }
            else
            {
                propertyErrors[propertyName] = errorMessage;
                // Error always holds the message of the most recently failed property.
                errorValue = errorMessage;
            }
        }
    }
}
