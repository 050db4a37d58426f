using BRARANIX.LabCalc.Environment.Utilities.Ini;
using System;
using System.Collections.Generic;
using System.IO;

namespace BRARANIX.LabCalc.Environment.Settings
{
    /// <summary>
    /// Класс используется для работы с параметрами настроек в ini файле программы.
    /// Работает с файлами настроек как из переменной окружения APPDATA так и с файлом настроек в папке с программой.
    /// </summary>
    public class IniFileAccessor
    {
        private string _pathToConfigFile;
        private string _componentName;
        /// <summary>
        /// Отображение названий параметров, ключ - используемое в программе название параметра, значение - название параметра в ini файле
        /// </summary>
        private IDictionary<string, string> _mappingParameters = new Dictionary<string, string>() { { Constants.Uri.KeyI, "" } };
        /// <summary>
        /// Ссылка на ini файл настроек
        /// </summary>
        public IniFile FileSettings;

        /// <summary>
        /// Создаем экземпляр класса
        /// </summary>
        /// <param name="pathToIniFile">Полный путь к файлу настроек</param>
        /// <param name="componentName">Имя компонента параметр которого добавляется или читается</param>
        public IniFileAccessor(string pathToIniFile, string componentName = null)
        {
            _pathToConfigFile = pathToIniFile;
            // When no component name is given, the executable's assembly name selects the
            // component-specific comments and replacements.
            _componentName = componentName ?? Deployment.ExeAssemblyName;
            var path = Path.GetDirectoryName(pathToIniFile);
            // The folder is created before the IniFile is opened, so the first write into a new
            // location has somewhere to go.
            if (!Directory.Exists(path)) Directory.CreateDirectory(path);
            FileSettings = new IniFile(pathToIniFile);
        }

        /// <summary>
        /// Создаем экземпляр класса
        /// </summary>
        /// <param name="pathToIniFile">Полный путь к файлу настроек</param>
        /// <param name="mappingParameters">Словарь с отображением используемых параметров. 
        /// ключ - название в программе, значение - название в ini файле.
        /// Если ключ ""(null) - то параметр не считывается и не записывается в файл</param>
        /// <param name="componentName">Имя компонента параметр которого добавляется или читается</param>
        public IniFileAccessor(string pathToIniFile, IDictionary<string, string> mappingParameters, string componentName = null) : this(pathToIniFile, componentName)
        {
            // Add throws on a duplicate key. This includes Constants.Uri.KeyI, which is already
            // present, so a caller's mapping must not repeat it.
            if (mappingParameters != null && mappingParameters.Count > 0)
                foreach (var item in mappingParameters) _mappingParameters.Add(item);
        }

        /// <summary>
        /// Запись параметра по заданному ключу в ini файл настроек
        /// </summary>
        /// <param name="key">Ключ параметра</param>
        /// <param name="value">Новое значение параметра</param>
        /// <returns>Успешно ли произошла запись</returns>
        public bool WriteKey(string key, string value)
        {
            // The comment is looked up by the program name before mapping and replacement change
            // the key.
            var fileComment = $"{IniFileBuffer.IniControlChars.CommentChars[0]} {GetParameterComment(key)}";
            if (_mappingParameters.ContainsKey(key))
            {
                var tempKey = _mappingParameters[key];
                // An empty or whitespace mapped name marks the parameter as never stored. It
                // reports success without touching the file.
                if (string.IsNullOrWhiteSpace(tempKey)) return true;
                key = tempKey;
            }
            // Replacement runs on the already mapped name, so a mapped name can be renamed a
            // second time.
            UniqueKeyReplacer(ref key);
            var parameter = new Parameter(key);

            return FileSettings.WriteKey(parameter.Section, parameter.Name, value, fileComment);
        }
        /// <summary>
        /// Возвращает комментарии параметра для записи в файл конфигурации
        /// </summary>
        /// <param name="parameterName">Имя параметра</param>
        /// <returns>Комментарии параметра</returns>
        private string GetParameterComment(string parameterName)
        {
            foreach (var items in Constants.UniqueCommentsOfKeys)
                if (_componentName.Contains(items.Key))
                {
                    var enums = Constants.UniqueCommentsOfKeys[items.Key];
                    // Only the first component whose name is contained in _componentName is
                    // checked. If it lacks the parameter, the other components are skipped and the
                    // standard comments are used instead.
                    if (!enums.ContainsKey(parameterName)) break;
                    return enums[parameterName];
                }

            if (Constants.StandartComments.ContainsKey(parameterName)) return Constants.StandartComments[parameterName];
            if (Constants.ConfigurationFileComments.ContainsKey(parameterName)) return Constants.ConfigurationFileComments[parameterName];
            return string.Empty;
        }

        /// <summary>
        /// Метод заменает название параметра для чтения/записи из/в файла конфигурации
        /// </summary>
        /// <param name="key">Параметр происходящий замену</param>
        public void UniqueKeyReplacer(ref string key)
        {
            foreach (var items in Constants.UniqueReplacementOfKeys)
                if (_componentName.Contains(items.Key))
                {
                    var enums = Constants.UniqueReplacementOfKeys[items.Key];
                    // As with comments, the first matching component decides. If it has no
                    // replacement, the search falls through to StandartReplace, which is otherwise
                    // not applied.
                    if (!enums.ContainsKey(key)) break;
                    key = enums[key];
                    return;
                }
            if (Constants.StandartReplace.ContainsKey(key)) key = Constants.StandartReplace[key];
        }

        /// <summary>
        /// Метод для получения/считывания значения параметра по соответствующему ключу из файла конфигурации
        /// </summary>
        /// <param name="key">Ключ параметра</param>
        /// <returns>Значение параметра из файла конфигурации</returns>
        public string ReadKey(string key)
        {
            if (_mappingParameters.ContainsKey(key))
            {
                var tempKey = _mappingParameters[key];
                // An unstored parameter reads as empty, so ReadRestoreSettingFile falls back to
                // the caller's default for it.
                if (string.IsNullOrWhiteSpace(tempKey)) return string.Empty;
                key = tempKey;
            }
            UniqueKeyReplacer(ref key);
            // Parameter splits the final name into the section and name used in the file.
            var parameter = new Parameter(key);
            return FileSettings.GetKey(parameter.Section, parameter.Name, string.Empty);
        }
        /// <summary>
        /// Метод для чтения параметров из файла настроек.
        /// </summary>
        /// <param name="dictionaryParams">Параметры настройки, данные которые необходимо получить из файла настроек.
        /// Если параметра нет в файле настроек - параметр принимает значение из словаря dictionaryParams,
        /// при условии, что значение не пустое или null, иначе - значение не заменяется.</param>
        /// <returns>Параметры с обновленными данными.</returns>
        public IDictionary<string, string> ReadRestoreSettingFile(IDictionary<string, string> dictionaryParams)
        {
            if (dictionaryParams == null) throw new ArgumentNullException(nameof(dictionaryParams));

            var tempDictionaryParams = new Dictionary<string, string>();
            foreach (var item in dictionaryParams)
            {
                var value = ReadKey(item.Key);
                // A value that is missing or only whitespace in the file is replaced by the
                // default. If both are blank, the read value is kept, for example an empty string.
                if (string.IsNullOrWhiteSpace(value) && !string.IsNullOrWhiteSpace(item.Value)) value = item.Value;
                tempDictionaryParams.Add(item.Key, value);
                // Every entry is written back, even when it was read successfully, so missing
                // entries are created and comments are refreshed. Unstored parameters are skipped
                // inside WriteKey.
                WriteKey(item.Key, value);
            }
            return tempDictionaryParams;
        }

        /// <summary>
        /// Обновляет параметры настройки, данные которые необходимо записать в файл настроек.
        /// </summary>
        /// <param name="dictionaryParams">Ключ - параметр настройки,
        /// значение - запись данных необходимо записать в файл настроек.</param>
        public void UpdateSettingInFile(IDictionary<string, string> dictionaryParams)
        {
            if (dictionaryParams == null) throw new ArgumentNullException(nameof(dictionaryParams));

            // Values are written as given, and the write result of each entry is ignored.
            foreach (var item in dictionaryParams) WriteKey(item.Key, item.Value);
        }
    }
}
