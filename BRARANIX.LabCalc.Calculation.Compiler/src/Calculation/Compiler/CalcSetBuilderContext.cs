using System.Collections.Generic;

namespace BRARANIX.LabCalc.Calculation.Compiler
{
	/// <summary>
	///		Контекст подготовки исходника для CalcSet
	/// </summary>
	public class CalcSetBuilderContext
	{
		/// <summary>
		///		Полный путь к XML-файлу
		///		(CalcSet.XML)
		/// </summary>
		public string FullPathToCalcSetXmlFile { get; private set; }

		/// <summary>
		///		Папка для сохранения поготовленных исходных
		///		текстов для Visual Basic
		/// </summary>
		public string FullPathToOutputCodeFolder { get; private set; }

		/// <summary>
		///		Полный путь к папке  в которой будет
		///		создана сборка для CalcSet
		/// </summary>
		public string FullPathToOutputAssemblyFolder { get; private set; }

		/// <summary>
		///		Имя сборки
		/// </summary>
		public string CalcSetAssemblyName { get; private set; }

		/// <summary>
		///		Нужно ли сохранять сгенерированный исходник
		/// </summary>
		public bool PreserveGeneratedSourceCode { get; private set; }

		/// <summary>
		///		Завершилась компиляция с ошибкаи илт сохранить 
		///		готовую сборку
		/// </summary>
		public bool OnlyRecompileSourceIfExists { get; private set; }
		/// <summary>
		///		Списко созданный файлов.
		///		Если рассчтеный файл не генерировался, то его нет в списке
		/// </summary>
		public List<string> CreatedFiles { get; set; } = new List<string>();

		/// <summary>
		///		Создать контекст компиляции
		/// </summary>
		/// <param name="fullPathToCalcSetXmlFile">Полный путь к XML-файлу
		///		(CalcSet.XML)</param>
		/// <param name="fullPathToOutputCodeFolder">Папка для сохранения поготовленных исходных
		///		текстов для Visual Basic</param>
		/// <param name="fullPathToOutputAssemblyFolder">Полный путь к папке  в которой будет
		///		создана сборка для CalcSet</param>
		/// <param name="calcSetAssemblyName"></param>
		/// <param name="onlyRecompileSourceIfExists"></param>
		public CalcSetBuilderContext(string fullPathToCalcSetXmlFile,
		                        string fullPathToOutputCodeFolder,
		                        string fullPathToOutputAssemblyFolder,
		                        string calcSetAssemblyName,
		                        bool preserveGeneratedCode,
		                        bool onlyRecompileSourceIfExists = false)
		{
			// Values are stored as given without checks. CreatedFiles starts empty and lists only
			// the files that were actually generated.
			FullPathToCalcSetXmlFile = fullPathToCalcSetXmlFile;
			FullPathToOutputCodeFolder = fullPathToOutputCodeFolder;
			FullPathToOutputAssemblyFolder = fullPathToOutputAssemblyFolder;
			CalcSetAssemblyName = calcSetAssemblyName;
			PreserveGeneratedSourceCode = preserveGeneratedCode;
			OnlyRecompileSourceIfExists = onlyRecompileSourceIfExists;
		}

	}
}
