using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Localizaton = BRARANIX.LabCalc.Environment.Localizaton;

namespace BRARANIX.LabCalc.Equation.Library.UI
{
    /// <summary> Класс, работы со строками </summary>
    internal static class StringHelpers
    {
        #region Public methods

        /// <summary> Производит парсинг строки в кавычках со значениями разделенными запятыми, сформированную из свойства "Values" в классе "MappingEditorPatternArgumentModel.Values" </summary>
        /// <param name="sourceString">Строка, подлежащая сортировке</param>
        /// <param name="values">Результирующее значение. Возвращает массив строк в кавычках, которые удовлетворяют искомому фильтру</param>
        /// <returns>Сообщение валидации в случае не успешного парсинга</returns>
        public static string ParseStringValues_NotEmptyValuesInQuotesAndCommaSeparated(string sourceString, out string[] values)
        {
            string errorValidationString = string.Empty;
            values = new string[] { };

            // Only spaces are trimmed, not tabs. sourceString must not be null.
            string parsedString = sourceString.TrimStart(' ').TrimEnd(' ');
            // Если строка находится в состоянии создания (при выводе первых компонентов, представляющих собой пустое значение)
            // пропускаем обработку
            if (string.IsNullOrWhiteSpace(parsedString)) return errorValidationString;
            
            // This removes every leading '{' and trailing '}'. Inputs with more than one brace are
            // rejected by the count check below.
            string withoutBrackets = parsedString.TrimStart('{').TrimEnd('}');
            

            // Проверка на то, что все фигурные скобки поставлены правильно.
            // Правильно - открывающая скобка до закрывающей, но ни одна из них не должна вообше отсутсвовать
            var openBracketsCount = parsedString.Count(c => c.Equals('{'));
            var closeBracketsCount = parsedString.Count(c => c.Equals('}'));
            var bracketsCount = openBracketsCount + closeBracketsCount;

            bool isStartWithOpenBracket = parsedString.StartsWith("{");
            bool isEndedWithCloseBracket = parsedString.EndsWith("}");
            if (bracketsCount > 0)
            {
                // Braces are allowed only as exactly one pair at the ends. For example, {"a"}
                // passes, while {{"a"}} and "a"} fail.
                if (bracketsCount != 2 || !isStartWithOpenBracket || !isEndedWithCloseBracket)
                    return Localizaton.Strings.RequiredStringFormatABBCC;

                // The input "{}" is valid and yields no values.
                if (string.IsNullOrWhiteSpace(withoutBrackets)) return errorValidationString;
            }

            // в отсутствии скобок, остальные паттерны должны менять обработку - анализируем на парсинг
            string[] splittedByComma = withoutBrackets.Split(',');

            List<string> parsedData = new List<string>();
            // Выполняем проверку значений. Требуем, чтобы все элементы массива были в паре с кавычками
            foreach (string value in splittedByComma)
            {
                string insideString = value.TrimStart(' ').TrimEnd(' ');
                // Any item failing the quote rule rejects the whole string. An empty item, as in
                // {"a",,"b"}, fails this way.
                if (!Validate_NotEmptyValueInQuotes(insideString)) return Localizaton.Strings.RequiredStringFormatABBCC;
                parsedData.Add(insideString);
            }

            // Проверка на требование наличия скобок
            if (parsedData.Count > 1 && bracketsCount == 0) return Localizaton.Strings.RequiredStringFormatABBCC;

            values = parsedData.ToArray();
            return errorValidationString;
        }

        /// <summary> Формирует строку, удовлетворяющую требованиям в кавычках со значениями разделенными запятыми, исходя из значения, пришедшего из свойства "Values" в классе "MappingEditorPatternArgumentModel.Values" </summary>
        /// <param name="values">Свойство "Values" из класса <see cref="MappingEditorPatternArgumentModel.Values"/></param>
        /// <param name="resultString">Результирующая строка, возвращаемая при успешной обработки массива входных данных</param>
        /// <returns>Сообщение валидации</returns>
        public static string BuildStringFromValues_NotEmptyValuesInQuotesAndCommaSeparated(string[] values, out string resultString)
        {
            string errorValidationString = string.Empty;
            resultString = string.Empty;
            // An empty array gives an empty result string with no error.
            if (values.Length == 0) return errorValidationString;

            var resultStringBuilder = new StringBuilder();
            resultStringBuilder.Append("{");
            for (int i = 0; i < values.Length; i++)
            {
                var value = values[i].TrimStart(' ').TrimEnd(' ');
                if (!Validate_NotEmptyValueInQuotes(value))
                    return Localizaton.Strings.RequiredStringFormatABBCC;
                resultStringBuilder.Append(value);
                // The ", " separator and the braces produce a string that the parse method accepts
                // back.
                if (i < values.Length - 1) resultStringBuilder.Append(", ");
            }
            resultStringBuilder.Append("}");

            resultString = resultStringBuilder.ToString();
            return errorValidationString;
        }

        /// <summary> Валидирует строку вида {"val1", "val2", "valN"} без учета количества валидируемых значений </summary>
        /// <param name="stringToValidate">Входная строка</param>
        /// <returns>True - формат строки соответствует заданному, False - не соответствует</returns>
        public static bool Validate_StringWithNotEmptyValuesInQuotesAndCommaSeparated(string stringToValidate)
        {
            string[] values = null;
            if (!string.IsNullOrWhiteSpace(ParseStringValues_NotEmptyValuesInQuotesAndCommaSeparated(stringToValidate, out values))) return false;
            return true;
        }

        /// <summary> Валидирует строку в кавычках, запрещая использовать пустые строки </summary>
        /// <param name="stringToValidate">Входная строка</param>
        /// <returns>True - формат строки соответствует заданному, False - не соответствует</returns>
        public static bool Validate_NotEmptyValueInQuotes(string stringToValidate)
        {
            // Exactly two quotes, one at each end, are required, so values cannot contain quotes.
            // Content of only spaces, as in " ", is rejected.
            if (string.IsNullOrWhiteSpace(stringToValidate) || !stringToValidate.StartsWith("\"") || !stringToValidate.EndsWith("\"") ||
                /* Обязательно наличие ровно ДВУХ кавычек */ stringToValidate.Count(c => c.Equals('\"')) != 2 ||
                 /* Строка не должна быть ПУСТОЙ (за исключением пробелов)  */ string.IsNullOrWhiteSpace(stringToValidate.TrimStart('\"').TrimEnd('\"')))
                return false;
            return true;
        }

        #endregion Public methods
    }
}
