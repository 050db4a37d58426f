namespace BRARANIX.LabCalc.Environment.Localizaton {
    using System;
    
    
    public partial class Strings {
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не заданий параметр &apos;Имя экземпляра&apos;.
        /// </summary>
        public static string Something_wrong_Name_Instance_is_Empty {
            get {
                return ResourceManager.GetString("Something_wrong_Name_Instance_is_Empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Простите, что-то пошло не так. Родительский объект, пустой. Не могу создать подчиненный объект. Для разработчика.
        /// </summary>
        public static string Something_wrong_Root_Section_is_empty_Cannot_create_children {
            get {
                return ResourceManager.GetString("Something_wrong_Root_Section_is_empty_Cannot_create_children", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Простите, что-то пошло не так. Родительский объект, пустой. Не могу получить список каналов. Для разработчика.
        /// </summary>
        public static string Something_wrong_Root_Section_is_empty_Cannot_to_list_channels {
            get {
                return ResourceManager.GetString("Something_wrong_Root_Section_is_empty_Cannot_to_list_channels", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Простите, что-то пошло не так. Родительский тест, пустой. Не могу создать подчиненный объект. Для разработчика.
        /// </summary>
        public static string Something_wrong_Root_Test_is_empty_Cannot_create_children_ {
            get {
                return ResourceManager.GetString("Something_wrong_Root_Test_is_empty_Cannot_create_children_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Простите, что-то пошло не так. Родительский тест, пустой. Не могу получить список секций. Для разработчика.
        /// </summary>
        public static string Something_wrong_Root_Test_is_empty_Cannot_to_list_sections {
            get {
                return ResourceManager.GetString("Something_wrong_Root_Test_is_empty_Cannot_to_list_sections", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя исходного канала &apos;{0}&apos; отображено в &apos;{1}&apos; с использованием файла отображения &apos;{2}&apos;.
        /// </summary>
        public static string SourceChannelName0WasMappedTo1UsingMappingFile2 {
            get {
                return ResourceManager.GetString("SourceChannelName0WasMappedTo1UsingMappingFile2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В указанном хранилище данных отсутствуют файлы измерений.
        /// </summary>
        public static string SourceLocationNotContainDataFiles {
            get {
                return ResourceManager.GetString("SourceLocationNotContainDataFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Файл или папка с именем &apos;{0}&apos; содержат один или более недопустимых символов.
        /// </summary>
        public static string SourcePathHaveInvalidChars {
            get {
                return ResourceManager.GetString("SourcePathHaveInvalidChars", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Папка &apos;{0}&apos; не существует..
        /// </summary>
        public static string SourcePathNotExist {
            get {
                return ResourceManager.GetString("SourcePathNotExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя единицы измерения, указанное в javascript, &apos;{0}&apos; отображено в &apos;{1}&apos; с использованием файла отображения &apos;{2}&apos;.
        /// </summary>
        public static string SourceUnitName0WasMappedTo1UsingMappingFile2 {
            get {
                return ResourceManager.GetString("SourceUnitName0WasMappedTo1UsingMappingFile2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Единица измерения &apos;{0}&apos; (тип единицы &apos;{1}&apos;), не найдена в базе данных..
        /// </summary>
        public static string SourceUnitNotFoundInDB_0_1 {
            get {
                return ResourceManager.GetString("SourceUnitNotFoundInDB_0_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Аргумент SSID не может быть пустым или 0.
        /// </summary>
        public static string SsidCouldNotBeEmptyOr0 {
            get {
                return ResourceManager.GetString("SsidCouldNotBeEmptyOr0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Стандарт.
        /// </summary>
        public static string Standart {
            get {
                return ResourceManager.GetString("Standart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Параметр &apos;startIndex&apos; должен быть неотрицательным числом..
        /// </summary>
        public static string StartIndex_index_must_be_a_positive_zero_based_value {
            get {
                return ResourceManager.GetString("StartIndex_index_must_be_a_positive_zero_based_value", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Параметр &apos;startIndex&apos; должен быть неотрицательным числом в пределах размера вектора.
        /// </summary>
        public static string StartIndex_must_be_less_or_equal_than_vectors_size {
            get {
                return ResourceManager.GetString("StartIndex_must_be_less_or_equal_than_vectors_size", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Параметер &apos;StartIndex&apos;у содержит {0} но длинна вектора {1}.
        /// </summary>
        public static string StartIndex0ExceedsVectorLength1 {
            get {
                return ResourceManager.GetString("StartIndex0ExceedsVectorLength1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Трафарет - Не удается найти конец имени переменной.
        /// </summary>
        public static string Stencil_Cannot_find_end_of_the_variable_name {
            get {
                return ResourceManager.GetString("Stencil_Cannot_find_end_of_the_variable_name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Трафарет слишком короткий - заголовок не найден.
        /// </summary>
        public static string Stencil_is_so_short_No_header_found {
            get {
                return ResourceManager.GetString("Stencil_is_so_short_No_header_found", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Трафарет - Трафарет не найден по имени {0}.
        /// </summary>
        public static string Stencil_Stencil_does_not_found_by_name {
            get {
                return ResourceManager.GetString("Stencil_Stencil_does_not_found_by_name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя трафарета переменной пусто.
        /// </summary>
        public static string Stencil_The_name_of_the_variable_is_empty {
            get {
                return ResourceManager.GetString("Stencil_The_name_of_the_variable_is_empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Трафарет - После разбора нет тела шаблона.
        /// </summary>
        public static string Stencil_The_Stancil_has_no_body_after_parsing {
            get {
                return ResourceManager.GetString("Stencil_The_Stancil_has_no_body_after_parsing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Файл не загружен.
        /// </summary>
        public static string Storage_did_not_uploaded {
            get {
                return ResourceManager.GetString("Storage_did_not_uploaded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сохранение не удалось, потому что база данных не подключена..
        /// </summary>
        public static string StoringFailedDBNotConnected {
            get {
                return ResourceManager.GetString("StoringFailedDBNotConnected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Значение условия по умолчанию используется в случае, если ни одно из состояний. Нет условия.
        /// </summary>
        public static string StringDefaultCondition {
            get {
                return ResourceManager.GetString("StringDefaultCondition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Еще.
        /// </summary>
        public static string StringElse {
            get {
                return ResourceManager.GetString("StringElse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Успех.
        /// </summary>
        public static string Sucsess {
            get {
                return ResourceManager.GetString("Sucsess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Символ &apos;#&apos; не может быть в имени тэга.
        /// </summary>
        public static string TagRUD_CheckEditToDeleteHashChar {
            get {
                return ResourceManager.GetString("TagRUD_CheckEditToDeleteHashChar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В списке тегов присутствует CalcSet. Невозможно удалить.
        /// </summary>
        public static string TagRUD_DeleteTags_CalcSet {
            get {
                return ResourceManager.GetString("TagRUD_DeleteTags_CalcSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Список тегов для удаления пуст. Операция невозможна.
        /// </summary>
        public static string TagRUD_DeleteTags_Null {
            get {
                return ResourceManager.GetString("TagRUD_DeleteTags_Null", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В списке тегов присутствует PatchedEL. Невозможно удалить.
        /// </summary>
        public static string TagRUD_DeleteTags_PatchedEL {
            get {
                return ResourceManager.GetString("TagRUD_DeleteTags_PatchedEL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя тега.
        /// </summary>
        public static string TagRUD_HeaderColumnName {
            get {
                return ResourceManager.GetString("TagRUD_HeaderColumnName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выбрать.
        /// </summary>
        public static string TagRUD_HeaderColumnSelect {
            get {
                return ResourceManager.GetString("TagRUD_HeaderColumnSelect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Новое имя тега.
        /// </summary>
        public static string TagRUD_NewTagNameToRename {
            get {
                return ResourceManager.GetString("TagRUD_NewTagNameToRename", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Новое имя тега пусто.
        /// </summary>
        public static string TagRUD_NewTagNameValidationError {
            get {
                return ResourceManager.GetString("TagRUD_NewTagNameValidationError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Новое имя тега содержит запрещенный символ &apos;#&apos;.
        /// </summary>
        public static string TagRUD_NewTagNameValidationErrorHashChar {
            get {
                return ResourceManager.GetString("TagRUD_NewTagNameValidationErrorHashChar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Корень.
        /// </summary>
        public static string TagRUD_RootNodeName {
            get {
                return ResourceManager.GetString("TagRUD_RootNodeName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пометьте теги отмеченные на удаление.
        /// </summary>
        public static string TagRUD_SelectToDelete {
            get {
                return ResourceManager.GetString("TagRUD_SelectToDelete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Проставьте тэги по которым будет осуществлен фильтр.
        /// </summary>
        public static string TagRUD_SelectToFilter {
            get {
                return ResourceManager.GetString("TagRUD_SelectToFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выделите тэг для переименования.
        /// </summary>
        public static string TagRUD_SelectToRename {
            get {
                return ResourceManager.GetString("TagRUD_SelectToRename", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Дочерняя секция с URI &apos;{0}&apos; не существует.
        /// </summary>
        public static string Target_section_does_not_exist_urichildSection {
            get {
                return ResourceManager.GetString("Target_section_does_not_exist_urichildSection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Указанный тест не существует.
        /// </summary>
        public static string Target_Test_does_not_exist {
            get {
                return ResourceManager.GetString("Target_Test_does_not_exist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя целевой единицы измерения &apos;{0}&apos; отображено в &apos;{1}&apos; с использованием файла отображения &apos;{2}&apos;.
        /// </summary>
        public static string TargetUnitName0WasMappedTo1UsingMappingFile2 {
            get {
                return ResourceManager.GetString("TargetUnitName0WasMappedTo1UsingMappingFile2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Целевая единица измерения &apos;{0}&apos; (тип единицы &apos;{1}&apos;), не найдена в базе данных..
        /// </summary>
        public static string TargetUnitNotFoundInDB_0_1 {
            get {
                return ResourceManager.GetString("TargetUnitNotFoundInDB_0_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя пути шаблона.
        /// </summary>
        public static string TemplatePathCaption {
            get {
                return ResourceManager.GetString("TemplatePathCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Файл шаблона {0} не существует.
        /// </summary>
        public static string TemplFileNotExist {
            get {
                return ResourceManager.GetString("TemplFileNotExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Шаблон не найден.
        /// </summary>
        public static string TemplNotFound {
            get {
                return ResourceManager.GetString("TemplNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тест.
        /// </summary>
        public static string Test {
            get {
                return ResourceManager.GetString("Test", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тест не поддерживает операцию &quot;Set&quot; с параметром &apos;{0}&apos;..
        /// </summary>
        public static string Test_does_not_support_set_operation_with_the_property {
            get {
                return ResourceManager.GetString("Test_does_not_support_set_operation_with_the_property", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Модель данных теста не поддерживает параметр &apos;{0}&apos;..
        /// </summary>
        public static string TestDataModelNotSupportProperty_ {
            get {
                return ResourceManager.GetString("TestDataModelNotSupportProperty_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тест импортирован с {0} год.
        /// </summary>
        public static string TestImportedAt0 {
            get {
                return ResourceManager.GetString("TestImportedAt0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя теста.
        /// </summary>
        public static string TestName {
            get {
                return ResourceManager.GetString("TestName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя теста &apos;{0}&apos; содержит недопустимые символы.
        /// </summary>
        public static string TestName0HaveInvalidChars {
            get {
                return ResourceManager.GetString("TestName0HaveInvalidChars", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя теста не может иметь значение, когда Автоматически указано в качестве источника..
        /// </summary>
        public static string TestNameCanNotHaveAutoValueWhenSourceIsEmpty {
            get {
                return ResourceManager.GetString("TestNameCanNotHaveAutoValueWhenSourceIsEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя теста не может быть пустым. Пожалуйста, введите идентификатор SSID теста измерения..
        /// </summary>
        public static string TestNameCouldNotBeEmpty {
            get {
                return ResourceManager.GetString("TestNameCouldNotBeEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя измерительного теста будет использовано при сохранении в выбранное место. Укажите уникальное имя, использование которого будет возможно при просмотре результатов расчета..
        /// </summary>
        public static string TestNameDescriptionLabelText {
            get {
                return ResourceManager.GetString("TestNameDescriptionLabelText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя теста не может содержать недопустимые символы. Пожалуйста, используйте только буквенно-цифровые символы..
        /// </summary>
        public static string TestNameHasInvalidChars {
            get {
                return ResourceManager.GetString("TestNameHasInvalidChars", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя теста будет обработано в пункте &quot;Место хранения&quot;..
        /// </summary>
        public static string TestNameSelector {
            get {
                return ResourceManager.GetString("TestNameSelector", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Место хранения.
        /// </summary>
        public static string TestPersistence {
            get {
                return ResourceManager.GetString("TestPersistence", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Место хранения итоговых вычислений будет использовано для хранения выходного .trc файла..
        /// </summary>
        public static string TestPersistenceDescriptionText {
            get {
                return ResourceManager.GetString("TestPersistenceDescriptionText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сервер COM кэша перестал отвечать.
        /// </summary>
        public static string The_Cache_COM_Server_stopped_responding {
            get {
                return ResourceManager.GetString("The_Cache_COM_Server_stopped_responding", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Операция кеширования прервана.
        /// </summary>
        public static string The_Cache_operation_has_been_interrupted {
            get {
                return ResourceManager.GetString("The_Cache_operation_has_been_interrupted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В секции уже присутствует новый канал с таким именем - переименование с текущим значением не возможно. Выберите другое значение..
        /// </summary>
        public static string The_Channel_with_name_exists_renaming_fail {
            get {
                return ResourceManager.GetString("The_Channel_with_name_exists_renaming_fail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Файл класса содержит недопустимый формат данных.
        /// </summary>
        public static string The_file_for_the_class_contains_an_invalid_data_format {
            get {
                return ResourceManager.GetString("The_file_for_the_class_contains_an_invalid_data_format", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В секции уже присутствует канал с таким еще не назначенным именем - переименование канала невозможно..
        /// </summary>
        public static string The_name_of_the_Channel_cannot_to_set_the_empty_value {
            get {
                return ResourceManager.GetString("The_name_of_the_Channel_cannot_to_set_the_empty_value", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В родительском тесте уже присутствует секция с таким еще не назначенным именем - переименование невозможно..
        /// </summary>
        public static string The_name_of_the_Section_cannot_to_set_the_empty_value {
            get {
                return ResourceManager.GetString("The_name_of_the_Section_cannot_to_set_the_empty_value", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вы указали в качестве нового значения имя, которое уже установлено. Изменение имени проигнорировано..
        /// </summary>
        public static string The_name_of_the_Section_is_the_same {
            get {
                return ResourceManager.GetString("The_name_of_the_Section_is_the_same", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В сервисе уже присутствует тест с таким еще не назначенным именем - переименование теста невозможно..
        /// </summary>
        public static string The_name_of_the_Test_cannot_to_set_the_empty_value {
            get {
                return ResourceManager.GetString("The_name_of_the_Test_cannot_to_set_the_empty_value", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вы указали в качестве нового значения имя, которое уже установлено. Изменение имени проигнорировано..
        /// </summary>
        public static string The_name_of_the_Test_is_the_same {
            get {
                return ResourceManager.GetString("The_name_of_the_Test_is_the_same", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В родительском тесте уже присутствует секция с таким именем - переименование с текущим именем не возможно. Выберите другое значение..
        /// </summary>
        public static string The_Section_with_name_exists_renaming_fail {
            get {
                return ResourceManager.GetString("The_Section_with_name_exists_renaming_fail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Целевая секция для перемещения канала пустая..
        /// </summary>
        public static string The_tagret_section_for_moving_the_channal_is_null {
            get {
                return ResourceManager.GetString("The_tagret_section_for_moving_the_channal_is_null", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В сервисе уже присутствует тест с таким именем - переименование теста не возможно. Выберите другое значение..
        /// </summary>
        public static string The_Test_with_name_exists_renaming_fail {
            get {
                return ResourceManager.GetString("The_Test_with_name_exists_renaming_fail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Переданная длина массива превышает максимально допустимую длину &apos;MaximumChunkSize&apos;..
        /// </summary>
        public static string The_transmitted_length_of_the_array_exceeds_the_maximum_allowable_length_MaximumChunkSize {
            get {
                return ResourceManager.GetString("The_transmitted_length_of_the_array_exceeds_the_maximum_allowable_length_MaximumChunkSize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0} имеет бинарный формат.
        /// </summary>
        public static string TheFile0IsBinary {
            get {
                return ResourceManager.GetString("TheFile0IsBinary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Расчет в UDB {0} сконфигурирован для использования пакета единиц &apos;{1}&apos;.
        /// </summary>
        public static string TheInstance0IsConfiguredToUseUnitProvider1 {
            get {
                return ResourceManager.GetString("TheInstance0IsConfiguredToUseUnitProvider1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Расчет в UDB {0} является первым расчетом, который собирается использовать пакет единиц из значения сеттера..
        /// </summary>
        public static string TheInstance0IsConfiguredToUseValueSettings {
            get {
                return ResourceManager.GetString("TheInstance0IsConfiguredToUseValueSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Операция &apos;Get&apos; для IPropperty.Value невозможно для &apos;{0}&apos; - &lt;IPropertyValue&gt; не поддерживает её..
        /// </summary>
        public static string TheIProppertyValueGetValueForCannotBePerformed {
            get {
                return ResourceManager.GetString("TheIProppertyValueGetValueForCannotBePerformed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Проект сконфигурирован с пакетом блоков, иным, чем :&lt;ITest&gt;.
        /// </summary>
        public static string TheProjectIsConfiguredWithUnitProviderOtherThanUnitProviderITest {
            get {
                return ResourceManager.GetString("TheProjectIsConfiguredWithUnitProviderOtherThanUnitProviderITest", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В строке &apos;!&apos; подключения нет ключа &apos;{0}&apos;..
        /// </summary>
        public static string There_is_no_key_i_in_the_connection_string {
            get {
                return ResourceManager.GetString("There_is_no_key_i_in_the_connection_string", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Для этого контекста нет сообщений.
        /// </summary>
        public static string Therearenomessagesforthiscontext {
            get {
                return ResourceManager.GetString("Therearenomessagesforthiscontext", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Настройка конверсии пакетов блоков для &apos;{0}&apos; и &apos;{1}&apos; не выполняется.
        /// </summary>
        public static string TheSetUnitConversionFor_0_1_CannotBePerformed {
            get {
                return ResourceManager.GetString("TheSetUnitConversionFor_0_1_CannotBePerformed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удаленные параметры не должны быть пустыми ITest.
        /// </summary>
        public static string TheUdbParameterShouldNotBeEmptyForUnitProviderITest {
            get {
                return ResourceManager.GetString("TheUdbParameterShouldNotBeEmptyForUnitProviderITest", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Используется файл блоков  {0}.
        /// </summary>
        public static string TheUnitFile0WasUsed {
            get {
                return ResourceManager.GetString("TheUnitFile0WasUsed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на пустой фрейм.
        /// </summary>
        public static string TMF_EmptyMessageFrame {
            get {
                return ResourceManager.GetString("TMF_EmptyMessageFrame", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на элемент перечисления не определен.
        /// </summary>
        public static string TMF_EnumElementIsNotDefined {
            get {
                return ResourceManager.GetString("TMF_EnumElementIsNotDefined", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на фрейм сообщения содержит избыточные элементы.
        /// </summary>
        public static string TMF_MessageFrameContainsRedundantElements {
            get {
                return ResourceManager.GetString("TMF_MessageFrameContainsRedundantElements", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ошибок нет.
        /// </summary>
        public static string TMF_NoErrorDescription {
            get {
                return ResourceManager.GetString("TMF_NoErrorDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на нет экземпляра.
        /// </summary>
        public static string TMF_NoInstance {
            get {
                return ResourceManager.GetString("TMF_NoInstance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на не входные параметры.
        /// </summary>
        public static string TMF_NoParameters {
            get {
                return ResourceManager.GetString("TMF_NoParameters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на нет SSID.
        /// </summary>
        public static string TMF_NoSsid {
            get {
                return ResourceManager.GetString("TMF_NoSsid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на неверное количество байт.
        /// </summary>
        public static string TMF_WrongAmountOfBytes {
            get {
                return ResourceManager.GetString("TMF_WrongAmountOfBytes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на неправильное количество параметров.
        /// </summary>
        public static string TMF_WrongAmountOfParameters {
            get {
                return ResourceManager.GetString("TMF_WrongAmountOfParameters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на неверный тип сообщения.
        /// </summary>
        public static string TMF_WrongMessageType {
            get {
                return ResourceManager.GetString("TMF_WrongMessageType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на неправильное значение индикатора идентификатора метода.
        /// </summary>
        public static string TMF_WrongMethodId {
            get {
                return ResourceManager.GetString("TMF_WrongMethodId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на неверный индикатор идентификатора метода.
        /// </summary>
        public static string TMF_WrongSubMethodId {
            get {
                return ResourceManager.GetString("TMF_WrongSubMethodId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на С учетом.
        /// </summary>
        public static string ToOrigin {
            get {
                return ResourceManager.GetString("ToOrigin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Трассировка.
        /// </summary>
        public static string Trace {
            get {
                return ResourceManager.GetString("Trace", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ДАМП файла.
        /// </summary>
        public static string Tracker_Dump_of {
            get {
                return ResourceManager.GetString("Tracker_Dump_of", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Файл трэкера {0} не может быть открыт.
        /// </summary>
        public static string Tracker_file_0_could_not_be_opened {
            get {
                return ResourceManager.GetString("Tracker_file_0_could_not_be_opened", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Файл трэкера {0} не найден.
        /// </summary>
        public static string Tracker_file_not_found_0 {
            get {
                return ResourceManager.GetString("Tracker_file_not_found_0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Проблема с трэкером,.
        /// </summary>
        public static string TrackerErrorDblValue {
            get {
                return ResourceManager.GetString("TrackerErrorDblValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Проблема с трэкером,.
        /// </summary>
        public static string TrackerErrorInvalidSizeCreate {
            get {
                return ResourceManager.GetString("TrackerErrorInvalidSizeCreate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Проблема с трэкером,.
        /// </summary>
        public static string TrackerErrorInvalidSizeResize {
            get {
                return ResourceManager.GetString("TrackerErrorInvalidSizeResize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Проблема с трэкером,.
        /// </summary>
        public static string TrackerErrorNullChannel {
            get {
                return ResourceManager.GetString("TrackerErrorNullChannel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Проблема с трэкером,.
        /// </summary>
        public static string TrackerErrorNullVector {
            get {
                return ResourceManager.GetString("TrackerErrorNullVector", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Проблема с трэкером,.
        /// </summary>
        public static string TrackerErrorResult {
            get {
                return ResourceManager.GetString("TrackerErrorResult", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Проблема с трэкером,.
        /// </summary>
        public static string TrackerErrorStringValue {
            get {
                return ResourceManager.GetString("TrackerErrorStringValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Проблема с трэкером,.
        /// </summary>
        public static string TrackerErrorVectorCast {
            get {
                return ResourceManager.GetString("TrackerErrorVectorCast", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Проблема с трэкером,.
        /// </summary>
        public static string TrackerErrorVectorResized {
            get {
                return ResourceManager.GetString("TrackerErrorVectorResized", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Проблема с трэкером,.
        /// </summary>
        public static string TrackerExceptionVectorCast {
            get {
                return ResourceManager.GetString("TrackerExceptionVectorCast", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Свойства файла трекера.
        /// </summary>
        public static string TrackerFileProperties_Category_TrackerFileProperties {
            get {
                return ResourceManager.GetString("TrackerFileProperties_Category_TrackerFileProperties", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Дата изменения.
        /// </summary>
        public static string TrackerFileProperties_FileDateModified {
            get {
                return ResourceManager.GetString("TrackerFileProperties_FileDateModified", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Расположение файла.
        /// </summary>
        public static string TrackerFileProperties_FileLocation {
            get {
                return ResourceManager.GetString("TrackerFileProperties_FileLocation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Примечание.
        /// </summary>
        public static string TrackerFileProperties_Instance {
            get {
                return ResourceManager.GetString("TrackerFileProperties_Instance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Идентификатор хранилища.
        /// </summary>
        public static string TrackerFileProperties_Ssid {
            get {
                return ResourceManager.GetString("TrackerFileProperties_Ssid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Статус.
        /// </summary>
        public static string TrackerFileProperties_Status {
            get {
                return ResourceManager.GetString("TrackerFileProperties_Status", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя испытания/теста.
        /// </summary>
        public static string TrackerFileProperties_TestName {
            get {
                return ResourceManager.GetString("TrackerFileProperties_TestName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Есть дубли имен векторов {0} их количество {1}.
        /// </summary>
        public static string TrackerImportDuplicateVectorNames {
            get {
                return ResourceManager.GetString("TrackerImportDuplicateVectorNames", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В секции уже присутствует новый канал с таким именем {0}.
        /// </summary>
        public static string TrackerInfoChCreated {
            get {
                return ResourceManager.GetString("TrackerInfoChCreated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Канал - {0}; пересоздан для {1} элементов.
        /// </summary>
        public static string TrackerInfoChResized {
            get {
                return ResourceManager.GetString("TrackerInfoChResized", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Количество корзин :.
        /// </summary>
        public static string TrackerInfoNumBins {
            get {
                return ResourceManager.GetString("TrackerInfoNumBins", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Результат расчета записан в {0}.
        /// </summary>
        public static string TrackerInfoResult {
            get {
                return ResourceManager.GetString("TrackerInfoResult", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Слайс - &apos;{0}&apos; &gt;
        ///Вектора &apos;{1}&apos; &gt;
        ///Канал &apos;{2}&apos;.
        /// </summary>
        public static string TrackerInfoSlice {
            get {
                return ResourceManager.GetString("TrackerInfoSlice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ресайз вектора {0} - {1} элементов.
        /// </summary>
        public static string TrackerInfoVectorResized {
            get {
                return ResourceManager.GetString("TrackerInfoVectorResized", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не могу определить имя теста - &apos;{0}&apos;.
        /// </summary>
        public static string TrackerLogCannotResolveTestName0 {
            get {
                return ResourceManager.GetString("TrackerLogCannotResolveTestName0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вы пытаетесь получить доступ к папке для записи тестов {0} из несуществующего экземпляра базы данных {1}.
        /// </summary>
        public static string TrackerLogFolderForTest0NotExistInInstance1 {
            get {
                return ResourceManager.GetString("TrackerLogFolderForTest0NotExistInInstance1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вы запрашиваете Журнал с последним LogCreationTime для теста: {0} из экземпляра: {1}, даже если его линия времени никогда не создавалась по этому тесту.
        /// </summary>
        public static string TrackerLogNeverCreatedForTest0Ssid1 {
            get {
                return ResourceManager.GetString("TrackerLogNeverCreatedForTest0Ssid1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Map файл : &apos;{0}&apos;.
        /// </summary>
        public static string TrackerMapFile {
            get {
                return ResourceManager.GetString("TrackerMapFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Empty.
        /// </summary>
        public static string TrackerMapFileEmpty {
            get {
                return ResourceManager.GetString("TrackerMapFileEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Соответствие для имени &apos;{0}&apos; в &apos;{1}&apos; с использованием файла . отображения: &apos;{2}&apos;.
        /// </summary>
        public static string TrackerMappingForName {
            get {
                return ResourceManager.GetString("TrackerMappingForName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Получение отображения для подразделения &apos;{0}&apos; в &apos;{1}&apos;. с использованием файла отображения: &apos;{2}&apos;.
        /// </summary>
        public static string TrackerMappingForUnit {
            get {
                return ResourceManager.GetString("TrackerMappingForUnit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Для имени &apos;{0}&apos; не отображено отображения с использованием файла отображения: &apos;{1}&apos;.
        /// </summary>
        public static string TrackerNoMappingForName {
            get {
                return ResourceManager.GetString("TrackerNoMappingForName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Нет данных для &apos;{0}&apos; в &apos;{1}&apos; с использованием файла . отображения : &apos;{2}&apos;.
        /// </summary>
        public static string TrackerNoMappingForUnit {
            get {
                return ResourceManager.GetString("TrackerNoMappingForUnit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Введенный тэг не найден или в формате числа.
        /// </summary>
        public static string TrackerReportsUnitConversion {
            get {
                return ResourceManager.GetString("TrackerReportsUnitConversion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Хост сервера : &apos;{0}&apos;..
        /// </summary>
        public static string TrackerServerHost {
            get {
                return ResourceManager.GetString("TrackerServerHost", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Остановка сервера запросит подтверждение..
        /// </summary>
        public static string TrackerServerShutDownConfirmation {
            get {
                return ResourceManager.GetString("TrackerServerShutDownConfirmation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сервер &apos;{0}&apos; недоступен, связь прервана. .
        /// </summary>
        public static string TrackerServerUnreachable {
            get {
                return ResourceManager.GetString("TrackerServerUnreachable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Несколько дампов {0}.
        /// </summary>
        public static string TrackerUI_A_lot_of_dumps_0 {
            get {
                return ResourceManager.GetString("TrackerUI_A_lot_of_dumps_0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Попытка получить дамп неизвестного вектора. Вектор не найден..
        /// </summary>
        public static string TrackerUI_Dump_of_the_channel_is_wrong_Vector_in_null {
            get {
                return ResourceManager.GetString("TrackerUI_Dump_of_the_channel_is_wrong_Vector_in_null", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Трекер недоступен.
        /// </summary>
        public static string TrackerUI_not_available {
            get {
                return ResourceManager.GetString("TrackerUI_not_available", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Мало корзин - нужно не менее 2.
        /// </summary>
        public static string TrackerWarningNoBins {
            get {
                return ResourceManager.GetString("TrackerWarningNoBins", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Слишком мало данных - мы должны знать,  SCV, Параметры и т.д..
        /// </summary>
        public static string TrackerWarningNoSCV {
            get {
                return ResourceManager.GetString("TrackerWarningNoSCV", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на тип приложения не корреспондирует.
        /// </summary>
        public static string TrackerWriter_ApplicationTypeNotCorresponds {
            get {
                return ResourceManager.GetString("TrackerWriter_ApplicationTypeNotCorresponds", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Название временного файла {0} пусто. Исключение.
        /// </summary>
        public static string TrackerWriter_EmptyTempFile {
            get {
                return ResourceManager.GetString("TrackerWriter_EmptyTempFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Результат.
        /// </summary>
        public static string TrackerWriter_FrameResult {
            get {
                return ResourceManager.GetString("TrackerWriter_FrameResult", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ключ не равен.
        /// </summary>
        public static string TrackerWriter_MagicKeyNotEqual {
            get {
                return ResourceManager.GetString("TrackerWriter_MagicKeyNotEqual", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отсутствует имя экземпляра.
        /// </summary>
        public static string TrackerWriter_MissingInstanceName {
            get {
                return ResourceManager.GetString("TrackerWriter_MissingInstanceName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отсутствует SSID.
        /// </summary>
        public static string TrackerWriter_MissingSSID {
            get {
                return ResourceManager.GetString("TrackerWriter_MissingSSID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отсутствует имя теста.
        /// </summary>
        public static string TrackerWriter_MissingTestName {
            get {
                return ResourceManager.GetString("TrackerWriter_MissingTestName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Поток не может быть прочитан.
        /// </summary>
        public static string TrackerWriter_StreamCanNotRead {
            get {
                return ResourceManager.GetString("TrackerWriter_StreamCanNotRead", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Подкадр не соответствует кадру.
        /// </summary>
        public static string TrackerWriter_SubFrameIdNotCorrespondsToFrameId {
            get {
                return ResourceManager.GetString("TrackerWriter_SubFrameIdNotCorrespondsToFrameId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ID транзакции не корреспондирует.
        /// </summary>
        public static string TrackerWriter_TransactionIdNotCorresponds {
            get {
                return ResourceManager.GetString("TrackerWriter_TransactionIdNotCorresponds", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тип элемента перечисления  &apos;{0}&apos; имеет значение &apos;{1}&apos;, невозможно анализирует в перечислимое..
        /// </summary>
        public static string TrackerWriter_ValueCannotBeParsedToEnum {
            get {
                return ResourceManager.GetString("TrackerWriter_ValueCannotBeParsedToEnum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на версия не равных.
        /// </summary>
        public static string TrackerWriter_VersionNotEqual {
            get {
                return ResourceManager.GetString("TrackerWriter_VersionNotEqual", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не найдено достаточно файлов. Должно быть 4 частей, по крайней мере. найдено: {0}.
        /// </summary>
        public static string TrackerWriter_WrongOfFilesFound {
            get {
                return ResourceManager.GetString("TrackerWriter_WrongOfFilesFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Преобразование {0} НЕ могло быть выполнено.
        /// </summary>
        public static string TransformationFailed_ {
            get {
                return ResourceManager.GetString("TransformationFailed_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Конвертор не имеет входного типа, определенного.
        /// </summary>
        public static string TransformationUndefinedInputType {
            get {
                return ResourceManager.GetString("TransformationUndefinedInputType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Конвертор не имеет исходящий тип, определенный.
        /// </summary>
        public static string TransformationUndefinedOutputType {
            get {
                return ResourceManager.GetString("TransformationUndefinedOutputType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Файлы.
        /// </summary>
        public static string Tree {
            get {
                return ResourceManager.GetString("Tree", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибки инициализации.
        /// </summary>
        public static string TreeInitErrors {
            get {
                return ResourceManager.GetString("TreeInitErrors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Все выбранные каналы будут удалены. Вы действительно хотите отменить выбор каналов?.
        /// </summary>
        public static string TreeListSelection_AskCancelChannelsSelection {
            get {
                return ResourceManager.GetString("TreeListSelection_AskCancelChannelsSelection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пожалуйста, выберите хотя бы один канал..
        /// </summary>
        public static string TreeListSelection_AskSelectChannels {
            get {
                return ResourceManager.GetString("TreeListSelection_AskSelectChannels", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пожалуйста, выберите канал библиотеки &apos;{0}&apos; в рамках данного экземпляра Pde &apos;{1}&apos; вы хотите скопировать в качестве шаблона для нового EL блока. Если требуется несколько каналов, можно выбрать ВТОРОЙ фрагмент с несколькими каналами. Нажмите кнопку Применить для проверки на возможность завершения процедуры и закрытия этого диалога..
        /// </summary>
        public static string TreeListSelection_AskToSelectChannelsOfLibrary_0_UnderInstance_1_ForELSnippet {
            get {
                return ResourceManager.GetString("TreeListSelection_AskToSelectChannelsOfLibrary_0_UnderInstance_1_ForELSnippet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пожалуйста, выберите один или несколько каналов библиотеки &apos;{0}&apos; в рамках данного экземпляра UDB &apos;{1}&apos;. Нажмите кнопку Применить для проверки на возможность завершения процедуры и закрытия этого диалога..
        /// </summary>
        public static string TreeListSelection_AskToSelectChannelsWithinLibraryAndInstance {
            get {
                return ResourceManager.GetString("TreeListSelection_AskToSelectChannelsWithinLibraryAndInstance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Закрытие....
        /// </summary>
        public static string TreeListSelection_Closing {
            get {
                return ResourceManager.GetString("TreeListSelection_Closing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Конфирм.
        /// </summary>
        public static string TreeListSelection_Confirm {
            get {
                return ResourceManager.GetString("TreeListSelection_Confirm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Создать CalcSet.
        /// </summary>
        public static string TreeListSelection_FormCaption_CreateCalcSet {
            get {
                return ResourceManager.GetString("TreeListSelection_FormCaption_CreateCalcSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Создать блок EL.
        /// </summary>
        public static string TreeListSelection_FormCaption_CreateELSnippet {
            get {
                return ResourceManager.GetString("TreeListSelection_FormCaption_CreateELSnippet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выбор дерева для {0} не удалось. Ошибка: {1}.
        /// </summary>
        public static string TreeListSelection_TreeSelectionFailed {
            get {
                return ResourceManager.GetString("TreeListSelection_TreeSelectionFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Свойства канала.
        /// </summary>
        public static string TreeNodeModel_CategoryChannelProperties {
            get {
                return ResourceManager.GetString("TreeNodeModel_CategoryChannelProperties", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Поясниение.
        /// </summary>
        public static string TreeNodeModel_ChannelDescription {
            get {
                return ResourceManager.GetString("TreeNodeModel_ChannelDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя.
        /// </summary>
        public static string TreeNodeModel_ChannelName {
            get {
                return ResourceManager.GetString("TreeNodeModel_ChannelName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Теги.
        /// </summary>
        public static string TreeNodeModel_ChannelTags {
            get {
                return ResourceManager.GetString("TreeNodeModel_ChannelTags", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Описание.
        /// </summary>
        public static string TreeNodeModel_ConditionDescription {
            get {
                return ResourceManager.GetString("TreeNodeModel_ConditionDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Уравнение.
        /// </summary>
        public static string TreeNodeModel_ConditionEquation {
            get {
                return ResourceManager.GetString("TreeNodeModel_ConditionEquation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выражение.
        /// </summary>
        public static string TreeNodeModel_ConditionExpression {
            get {
                return ResourceManager.GetString("TreeNodeModel_ConditionExpression", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя.
        /// </summary>
        public static string TreeNodeModel_ConditionName {
            get {
                return ResourceManager.GetString("TreeNodeModel_ConditionName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тип данных.
        /// </summary>
        public static string TreeNodeModel_DataType {
            get {
                return ResourceManager.GetString("TreeNodeModel_DataType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ДАМП {0}  Статус {1}.
        /// </summary>
        public static string TreeNodeModel_Dump0Status1 {
            get {
                return ResourceManager.GetString("TreeNodeModel_Dump0Status1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Статус.
        /// </summary>
        public static string TreeNodeModel_Status {
            get {
                return ResourceManager.GetString("TreeNodeModel_Status", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Трассировка.
        /// </summary>
        public static string TreeNodeModel_Trace {
            get {
                return ResourceManager.GetString("TreeNodeModel_Trace", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибки интерфейса пользователя.
        /// </summary>
        public static string TreeNodeModel_UIErrors {
            get {
                return ResourceManager.GetString("TreeNodeModel_UIErrors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на единица измерения.
        /// </summary>
        public static string TreeNodeModel_Unit {
            get {
                return ResourceManager.GetString("TreeNodeModel_Unit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на #.
        /// </summary>
        public static string TreeNodeModel_Uri {
            get {
                return ResourceManager.GetString("TreeNodeModel_Uri", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Значения.
        /// </summary>
        public static string TreeNodeModel_Values {
            get {
                return ResourceManager.GetString("TreeNodeModel_Values", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Свойства секции.
        /// </summary>
        public static string TreeNodeModelSection_CategorySectionProperties {
            get {
                return ResourceManager.GetString("TreeNodeModelSection_CategorySectionProperties", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Внутренние ошибки трекера.
        /// </summary>
        public static string TreeNodeModelSection_InternalTrackerErrors {
            get {
                return ResourceManager.GetString("TreeNodeModelSection_InternalTrackerErrors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя.
        /// </summary>
        public static string TreeNodeModelSection_Name {
            get {
                return ResourceManager.GetString("TreeNodeModelSection_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на SCV.
        /// </summary>
        public static string TreeNodeModelSection_SCV {
            get {
                return ResourceManager.GetString("TreeNodeModelSection_SCV", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пояснение.
        /// </summary>
        public static string TreeNodeModelSection_SectionDescription {
            get {
                return ResourceManager.GetString("TreeNodeModelSection_SectionDescription", resourceCulture);
            }
        }
    }
}
