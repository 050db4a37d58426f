using BRARANIX.LabCalc.Equation.Library.DataModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("LabCalc.Tests")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("BRARANIX.LabCalc.Unit.Tests")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("BRARANIX.LabCalc.Integration.Tests")]

namespace BRARANIX.LabCalc.Calculation.Compiler
{
	/// <summary>
	///		Метод получает все трафареты из указанной папки и
	///		выполняет из них генерацию (перезаписывает-заполняет - собирающегося содержимого)		
	/// </summary>
	internal class CodeStencils
	{
		/// <summary>
		///		Все трафареты
		/// </summary>
		private Dictionary<String, StencilBody> allStecils = new Dictionary<String, StencilBody>();

		/// <summary>
		///		Все использованные в библиотеке имена трафаретов (константы <see cref="CodeStencils.StencilNames"/>)
		/// </summary>
		internal class StencilNames
		{
			/// <summary>
			///		Текст, который помещается в файл AsseblyInfo,
			///		содержит учетную информацию
			/// </summary>
			public static String AssemblyInfoText = "%AssemblyInfoText%";

			/// <summary>
			///		Так начинается каждый файл секции,
			///		содержит коментарии, наименвоание класса
			/// </summary>
			public static String SourceFileHeaderStencil = "%SourceFileHeaderStencil%";

			/// <summary>
			///		Содержит список импортируемых
			///		в сборку вызывающей стороны пространств имен
			/// </summary>
			public static String UsingStencil = "%UsingStencil%";

			/// <summary>
			///		Заполняет коллекцию выходных каналов по секциям
			/// </summary>
			public static String GetOutputChannelsStencil = "%GetOutputChannelsStencil%";

			/// <summary>
			/// Each value here is the lookup key of a stencil. The constructor builds that key by
			/// wrapping a .txt file name in percent signs, so the text between the percent signs
			/// must match a file in the Stencils folder.
			/// </summary>
			public static String MainHeaderBodyStencil = "%MainHeaderBodyStencil%";

			/// <summary>
			///		Определение метода, возвращающего
			///		наименование созина предет узла - для шаблонного анализа
			/// </summary>
			public static String SectionDefinition = "%SectionDefinition%";

			/// <summary>
			///		Декларация использования созина предет узла для шаблонного анализа в
			///		основном файле
			/// </summary>
			public static String SectionDeclaration = "%SectionDeclaration%";

			/// <summary>
			///		Завершающая часть метода производства расчета
			///		код формирующий все наборы рассчитываемых данных, с извещением
			///		вызывающей стороны о новом канале
			/// </summary>
			public static String MainDoCalculation_End = "%MainDoCalculation_End%";

			/// <summary>
			///		Первая часть метода производства расчета для
			///		определенного расчетного узла. Метод содержит вызовы на
			///		условии для каждого дочернего узла, вложения в которые осуществляются
			///		соответсвенно иерархии
			/// </summary>
			public static String SectionFile_Part1 = "%SectionFile_Part1%";

			/// <summary>
			///		Обычный канал (не шаблонный канал - а точнее блок кода, определяющий
			///		значение выходного канала для определнного условия
			/// </summary>
			public static String SectionFile_Channel = "%SectionFile_Channel%";

			/// <summary>
			///		Лист иерархии
			/// </summary>
			public static String SectionFile_ChannelLeaf = "%SectionFile_ChannelLeaf%";

			/// <summary>
			///   Название одна-к-одному шаблонного канала
			/// </summary>
			public static String Section_PatternedChannelName = "%Section_PatternedChannelName%";

			/// <summary>
			///		Блок одна-к-одному шаблонного канала
			/// </summary>
			public static String SectionFile_PatternedChannel = "%SectionFile_PatternedChannel%";

			/// <summary>
			///		Последний нетривиальный (не метод производства) блок кода в файле секции (код
			///		для вызова, вставки кода производства)
			/// </summary>
			public static String SectionFile_LastPart = "%SectionFile_LastPart%";

			/// <summary>
			///		Содержит код трафаре
			/// </summary>
			public static String SectionWildcardDefinition = "%SectionWildcardDefinition%";

			public static String SectionSmartPointers = "%SectionSmartPointers%";

			/// <summary>
			///		Код вызова шаблонного анализа для выходного канала
			/// </summary>
			public static String MainDoCalculation_CurrentSection = "%MainDoCalculation_CurrentSection%";

			/// <summary>
			///		Код вызова шаблонного анализа для уравнения определенного
			///		канала секции
			/// </summary>
			public static String MainDoCalculation_SCV = "%MainDoCalculation_SCV%";

			/// <summary>
			///		Код цикла для одна-к-одному
			/// </summary>
			public static String MainDoCalculation_PatternOneToOne = "%MainDoCalculation_PatternOneToOne%";

			/// <summary>
			///		Код цикла для all-к-all части
			/// </summary>
			public static String MainDoCalculation_PatternAll_middle = "%MainDoCalculation_PatternAll_middle%";

			/// <summary>
			///		Код цикла для all-к-all (начало)
			/// </summary>
			public static String MainDoCalculation_PatternAll_main = "%MainDoCalculation_PatternAll_main%";

			/// <summary>
			///		Code ending for calculating patterned channel (in all-to-all section)
			/// </summary>
			public static String MainDoCalculation_PatternAll_mainOutput = "%MainDoCalculation_PatternAll_mainOutput%";

			public static String MainDoCalculation_PatternAll_For = "%MainDoCalculation_PatternAll_For%";

			public static String MainDoCalculation_ChannelDescription = "%MainDoCalculation_ChannelDescription%";

			/// <summary>
			///		Вызов обычного  условия хитов для канала
			/// </summary>
			public static String ChannelCondDefaultLeaf = "%ChannelCondDefaultLeaf%";

			/// <summary>
			///		Код вызока обработки определенного хита (вызирающая часть)
			/// </summary>
			public static String ChannelCondDefaultCatch = "%ChannelCondDefaultCatch%";

			/// <summary>
			///		Код вызова обработки определенного хита (вызываемая часть)
			/// </summary>
			public static String ChannelCondDefaultCatchVector = "%ChannelCondDefaultCatchVector%";

			/// <summary>
			///		INPUT хита (или нет хита - прямой/обратный запуск)
			/// </summary>
			public static String ChannelCondDefaultCatchLeaf = "%ChannelCondDefaultCatchLeaf%";
			public static String ChannelInput = "%ChannelInput%";

			/// <summary>
			///		Обработка обычного хита
			/// </summary>
			public static String ChannelCondVectorDefault = "%ChannelCondVectorDefault%";
			public static String ChannelCondVectorDefaultLeaf = "%ChannelCondVectorDefaultLeaf%";

			public static String ChannelCondElse = "%ChannelCondElse%";
			public static String ChannelContext = "%ChannelContext%";
			public static String ChannelContextForPattern = "%ChannelContextForPattern%";
			public static String ChannelBeforeContext = "%ChannelBeforeContext%";
			public static String ChannelContextForPatternIf = "%ChannelContextForPatternIf%";
			public static String ChannelCondDefault_NoExpression = "%ChannelCondDefault_NoExpression%";
			public static String ChannelCondVector = "%ChannelCondVector%";
			public static String ChannelCondScalar = "%ChannelCondScalar%";
			public static String ConditionIfBlock = "%ConditionIfBlock%";
			public static String ConditionIfBlock_small = "%ConditionIfBlock_small%";
			public static String ConditionBodyBlock = "%ConditionBodyBlock%";
			public static String ConditionSetCondition = "%ConditionSetCondition%";
			public static String ConditionSetConditionDefault = "%ConditionSetConditionDefault%";
			public static String ConditionSetConditionDefaultLeaf = "%ConditionSetConditionDefaultLeaf%";
			public static String ConditionSetConditionVector = "%ConditionSetConditionVector%";
			public static String ConditionSetConditionVectorDefault = "%ConditionSetConditionVectorDefault%";
			public static String ConditionBodyVectorBlock = "%ConditionBodyVectorBlock%";
			public static String ConditionElseBlock = "%ConditionElseBlock%";
			public static String ConditionElseBlock_Vector = "%ConditionElseBlock_Vector%";
			public static String ConditionElseIfBlock = "%ConditionElseIfBlock%";
			public static String ConditionElseIfBlock_vector = "%ConditionElseIfBlock_vector%";
			public static String ConditionVariableBlock = "%ConditionVariableBlock%";
			public static String MinSize = "%MinSize%";
			public static String TryCatchBlock = "%TryCatchBlock%";
			public static String TryCatchVectorBlock = "%TryCatchVectorBlock%";
		}

		/// <summary>
		///		Имена переменных, которые используются для создания итогового исходного текста
		///		в трафаретах
		/// </summary>
		internal class VariablesName
		{
			/// <summary>
			/// These keys go into CodeStencils.Variables and must match the placeholder text in the
			/// stencil headers exactly, including both percent signs.
			/// </summary>
			public static String DepPattSection = "%DepPattSection%";
			public static String DepPattChannel = "%DepPattChannel%";
			public static String DepPattInfo = "%DepPattInfo%";
			public static String DepPattIfCollection = "%DepPattIfCollection%";
			public static String AttributeName = "%AttributeName%";
			public static String AttributeNameInVB = "%AttributeNameInVB%";
			public static String SmartNamesList = "%SmartNamesList%";

			public static String AssemblyInfoVar = "%AssemblyInfo%";
			public static String CalcSetAssemblyName = "%CalcSetAssemblyName%";
			public static String KeySsid = "%KeySsid%";
			public static String Guid = "%Guid%";
			public static String CodeOutputChannels = "%code output channels%";
			public static String NameOfAClass = "%Name of a class%";
			public static String NameOfAMethod = "%NameOfAMethod%";
			public static String DescriptionOfAMethod = "%DescriptionOfAMethod%";
			public static String DescriptionOfAClass = "%DescriptionOfAClass%";
			public static String DescriptionInOneLine = "%DescriptionInOneLine%";
			public static String SectionDescription = "%SectionDescription%";
			public static String SectionDescriptionInformation = "%SectionDescriptionInformation%";
			public static String SectionSCVInformation = "%SectionSCVInformation%";
			public static String SectionURIInformation = "%SectionURIInformation%";
			public static String SectionName = "%SectionName%";
			public static String SectionNameInVB = "%SectionNameInVB%";
			public static String ListPatternedKeyValue = "%ListPatternedKeyValue%";
			public static String ListPatternedKeyValue2 = "%ListPatternedKeyValue2%";
			public static String ExpressionBlock = "%ExpressionBlock%";
			public static String Expression = "%Expression%";
			public static String ExpressionInVB = "%ExpressionInVB%";
			public static String ExpressionInVB_asText = "%ExpressionInVB_asText%";
			public static String ElseExpressionInVB = "%ElseExpressionInVB%";
			public static String ExpressionDependsUriList = "%ExpressionDependsUriList%";
			public static String ChannelName = "%ChannelName%";
			public static String ChannelShortName = "%ChannelShortName%";
			public static String ChannelNameInVB = "%ChannelNameInVB%";
			public static String ChannelDescription = "%ChannelDescription%";
			public static String ChannelDescription1Line = "%ChannelDescription1Line%";
			public static String ChannelUnit = "%ChannelUnit%";
			public static String ChannelDependsSizeList = "%ChannelDependsSizeList%";
			public static String ChannelDependsSizeAsUri = "%ChannelDependsSizeAsUri%";
			public static String First = "%First%";
			public static String Second = "%Second%";
			/// <summary>
			/// This has the same text as StencilNames.SectionDefinition. FillContent looks in
			/// Variables before it looks at stencils, so setting this variable hides that stencil
			/// wherever the placeholder is used.
			/// </summary>
			public static String SectionDefinition = "%SectionDefinition%";
			public static String ConditionContextVectorFlag = "%ConditionContextVectorFlag%";
			public static String ConditionUri = "%ConditionUri%";
			public static String ConditionLinkedTo = "%ConditionLinkedTo%";
			public static String ConditionContextLogicalExpression = "%ConditionContextLogicalExpression%";
			public static String ConditionContextLogicalExpressionPure = "%ConditionContextLogicalExpressionPure%";
			public static String ConditionContextEquation = "%ConditionContextEquation%";
			public static String CondDescriptionAsLine = "%CondDescriptionAsLine%";
			public static String CondDescription = "%CondDescription%";
			public static String CondContext = "%CondContext%";
			public static String ConditionInVB = "%ConditionInVB%";
			public static String ConditionInVB_asText = "%ConditionInVB_asText%";
			public static String Condition = "%Condition%";
			public static String ConditionVariable = "%ConditionVariable%";
			public static String ConditionBlock = "%ConditionBlock%";
			public static String CondName = "%CondName%";
			public static String ConditionDependsUriList = "%ConditionDependsUriList%";
			public static String SetChannelDependencies = "%SetChannelDependencies%";
			public static String SetSCVDependencies = "%SetSCVDependencies%";
			public static String ConditionToTrackerInVB = "%ConditionToTrackerInVB%";
			public static String CondElseBlock = "%CondElseBlock%";
			public static String CondElseIfBlock = "%CondElseIfBlock%";
			public static String CondDefaultBlock = "%CondDefaultBlock%";
			public static String CondHitAddDependencyToTracker = "%CondHitAddDependencyToTracker%";
			public static String PatternDependencies = "%PatternDependencies%";
			public static String PatternedCalculationUsing = "%PatternedCalculationUsing%";
			public static String IdName = "%IdName%";
			/// <summary>
			/// DataType_name and DataType hold the same key "%DataType%", so both refer to one
			/// entry in Variables.
			/// </summary>
			public static String DataType_name = "%DataType%";
			/// <summary>
			///		Имя секции переменной, используемое в коде
			/// </summary>
			public static String SCV_SectionNameInVB = "%SCV_SectionNameInVB%";
			/// <summary>
			///		URI переменной
			/// </summary>
			public static String SCV_Uri = "%SCV_Uri%";
			/// <summary>
			///		Тип переменной
			/// </summary>
			public static String SystemDataType = "%SystemDataType%";
			public static String WarningMessage = "%WarningMessage%";
			public static String Unit = "%Unit%";
			public static String DataType = "%DataType%";
			///<summary>Возвращает текстовое представление тегов переменной</summary>
			public static String Tags = "%Tags%";
			///<summary>Возвращает текстовое представление тегов переменной</summary>
			public static String Tags2 = "%Tags2%";

			/// <summary>
			///		Перечисление, с точки зрения потомка
			/// </summary>
			public static String Permute = "%Permute%";
			public static String BodyConditionIfBlock = "%BodyConditionIfBlock%";
		}

		/// <summary>
		///		Правила выражений
		/// </summary>
		internal class ExpressionRules
		{
			/// <summary>
			/// These strings are the enum member names, for example "Else" and "Default". Renaming
			/// those enum members changes what the rules match.
			/// </summary>
			public static String RuleELSE = EquationConditionType.Else.ToString();
			public static String RuleDefault = EquationConditionType.Default.ToString();
		}

		/// <summary>
		///		Default constructor
		/// </summary>
		public CodeStencils(bool loadFromFolder = true)
		{
      // With false, the set starts empty and is filled only through AddStencil or the indexer
      // setter.
      if (loadFromFolder)
      {
        // Stencils are read from a "Stencils" folder beside the entry assembly, not beside this
        // library. The working directory makes no difference.
        string sourcePath = Path.GetDirectoryName(
    Assembly.GetEntryAssembly().Location);
        char udl = Path.DirectorySeparatorChar;

        DirectoryInfo dirInfo = new DirectoryInfo(sourcePath + udl + "Stencils");
        foreach (var fi in dirInfo.GetFiles("*.txt"))
        {
          // A file named ConditionIfBlock.txt becomes the key "%ConditionIfBlock%". This key form
          // is what StencilNames holds.
          String key = Path.GetFileNameWithoutExtension(fi.Name),
          keyWithBrackets = "%" + key + "%";
          var fileContent = File.ReadAllText(fi.FullName);
          // The setter parses the header at once, so a malformed stencil file makes the
          // constructor throw.
          this[keyWithBrackets] = fileContent;
        }
      }

    }

		/// <summary>
		///		Получить трафарет по имени
		/// </summary>
		/// <param name="ID"></param>
		/// <returns></returns>
		internal string this[string ID]
		{
			get
			{
				// Every read fills the stencil again, with nested stencils and the current
				// Variables. Nothing is cached, so a result reflects the variables as they are at
				// read time.
				if (allStecils.ContainsKey(ID))
				{
					return allStecils[ID].FillContent(this);
				}
				else
				{
					throw new Exception(String.Format(BRARANIX.LabCalc.Environment.Localizaton.Strings.Stencil_Stencil_does_not_found_by_name, ID));
				}
			}
			set
			{
				StencilBody sb = new StencilBody(value);
				allStecils[ID] = sb;
			}
		}

		/// <summary>
		/// This checks only stencils. Variables are not searched here.
		/// </summary>
		internal bool ExistsStencil(String nameStancil)
		{
			if (allStecils.ContainsKey(nameStancil))
			{
				return true;
			}
			else return false;
		}

		/// <summary>
		/// This does the same as the indexer setter: it parses the body now and replaces any
		/// stencil with the same name.
		/// </summary>
		internal void AddStencil(string name, string body)
		{
			StencilBody sb = new StencilBody(body);
			allStecils[name] = sb;
		}
		/// <summary>
		///		Debug Info
		/// </summary>
		public string DebugInfo
		{
			// This lists only Variables, sorted by key. Stencil bodies are not included.
			get
			{
				StringBuilder sb = new StringBuilder();
				var varKeys = new List<string>(this.Variables.Keys);
				varKeys.Sort();
				foreach (string sc in varKeys)
				{
					sb.AppendLine("---" + sc + "-------------------------------------------------");
					sb.AppendLine(this.Variables[sc]);
				}
				return sb.ToString();
			}

		}

		/// <summary>
		///		Набор текстовых слов по имени
		/// </summary>
		public Dictionary<String, String> Variables = new Dictionary<String, String>();

		/// <summary>
		///		Warn about too many recursive calls
		/// </summary>
		internal static int MaxCountRecursiveStepBeforeException = 100; 
		/// <summary>
		///		Count the recursive calls
		/// </summary>
		internal int FillRecursiveStepCount = 0;

		/// <summary>
		///		Запонить заполнитель заготовку данными
		/// </summary>
		/// <param name="currentStancil"></param>
		/// <returns></returns>
		internal string FillWithVariables(string currentStancil)
		{
			// currentStancil must be the full key with percent signs, for example
			// "%SectionFile_Part1%".
			if (!allStecils.ContainsKey(currentStancil))
			{
				throw new Exception(String.Format("Stencil {0} not found.", currentStancil));
			}

			return allStecils[currentStancil].FillContent(this);
		}
	}
}
