using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Runtime.InteropServices;
using System.Linq;

using BRARANIX.LabCalc.Calculation.Tracker;
using BRARANIX.LabCalc.Environment;
using BRARANIX.LabCalc.Environment.Logging;
using BRARANIX.LabCalc.Environment.Settings;
using BRARANIX.LabCalc.Environment.Utilities;
using BRARANIX.LabCalc.ITest.DatFileSupport.Import;
using BRARANIX.LabCalc.ITest.DatFileSupport.Mapping;
using BRARANIX.LabCalc.TestData.DataModel;
using BRARANIX.LabCalc.TestData.Transformation;
using BRARANIX.LabCalc.Environment.Localizaton;
using Settings = BRARANIX.LabCalc.Environment.Settings;

namespace BRARANIX.LabCalc.TestData.Import.ITest
{
	#region Console run
	/// <summary>
	/// Imports a test from one or more dat files, optionally using a map file.
	/// </summary>
	internal class DatFileImporter
	{
		/// <summary>
		/// Static flag that makes each checked loop throw the cancel exception. Unlike exitSignal,
		/// nothing in this class sets it.
		/// </summary>
		public static bool BreakProcess;
		#region Public methods

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="arguments">The program parameters.</param>
		public DatFileImporter(IDictionary<String, String> arguments)
		{
			sourceLoc = arguments[Settings.Constants.Uri.KeyS];
			testName = arguments[Settings.Constants.Uri.KeyN];
			TDBloc = arguments[Settings.Constants.Uri.KeyTdb];
			UDBloc = arguments[Settings.Constants.Uri.KeyUdb];
			ssid = arguments[Settings.Constants.Uri.KeySsid];
			instName = arguments[Settings.Constants.Uri.KeyI];
			mapFile = arguments[Settings.Constants.Uri.KeyM];
			encodParam = arguments[Settings.Constants.Uri.KeyEncoding];
			sliceDescriptor = arguments[Settings.Constants.Uri.KeySlice];

			// datFiles and mapFiles are filled in Import. mapFiles stays null until a map file is
			// chosen or found, and the null checks in InitializeMapFile depend on that.
			datFiles = null;
			mapFiles = null;

			StringBuilder strB = new StringBuilder();
			foreach (var item in arguments)
			{
				Settings.Parameter param = new Settings.Parameter(item.Key);
				strB.Append(String.Format(" {0} {1}", param.Name, item.Value));
			}
			cmdLineArgs = strB.ToString();
		}

		/// <summary>
		/// Based on the settings provided will create a dat file reader and any prerequisites(from the File System) and import the test from the file.
		/// </summary>
		/// <param name="exitCode">An exit code based on failure/success of import.</param>
		/// <returns>returns a success/failure message</returns>
		public String Import(out ConsoleExitCode exitCode)
		{
			int[] conversion;
			try
			{
				string error = String.Empty;
				bool fromFile = false;

				if (Core.Instance.Logger == null)
				{
					exitCode = ConsoleExitCode.CoreComponentError;
					error = Strings.ImportErrorNoLogger;
					return error;
				}

				if (Core.Instance.Tracker == null)
				{
					exitCode = ConsoleExitCode.CoreComponentError;
					error = "No tracker";
					return error;
				}

				if (this.sourceLoc == null || testName == null)
				{
					error = Strings.ImportErrorNoSource;
					Core.Instance.Logger.WriteLogMessage(LogMessageType.ErrorExit, LogLevel.Always, error);
					Core.Instance.Tracker.ReportItemResult(testName, error, ContextResult.Failed);
					exitCode = ConsoleExitCode.CoreComponentError;
					return error;
				}

				#region Initialize Test Object and Tracker Object
				#region Initial Report to Tracker
				testValue = new Test(testName);
				Core.Instance.Tracker.ReportItemProperty(testValue, TestPropertyType.CommandLine, cmdLineArgs, ContextResult.Ok, null);
				Core.Instance.Tracker.ReportItemProperty(testValue, TestPropertyType.TestDBLocation, TDBloc, ContextResult.Ok, null);
				Core.Instance.Tracker.ReportItemProperty(testValue, TestPropertyType.UnitDBLocation, UDBloc, ContextResult.Ok, null);
				Core.Instance.Tracker.ReportItemProperty(testValue, TestPropertyType.Instance, instName, ContextResult.Ok, null);

				if (!String.IsNullOrWhiteSpace(encodParam))
				{
					this.encoding = Encoding.GetEncoding(encodParam);
				}
				#endregion
				#region Init Exit Handler
				SetConsoleCtrlHandler();
				#endregion

				exitCode = ConsoleExitCode.Success;

				DateTime currTimeDT = DateTime.Now;
				long initialDateTimeTicks = currTimeDT.Ticks;
				double timeUnitProvider = 0;
				#endregion
				Core.Instance.Tracker.ReportItemResult(testValue, Strings.ImportTrackerImportStarted, ContextResult.Ok);

				// Initialize the Unit Provider
				error = InitializeUnitProvider(out exitCode);
				if (!String.IsNullOrEmpty(error))
				{
					return error;
				}

				#region Checking and initializing the input *.dat file(s)
				if (File.Exists(this.sourceLoc))
				{
					this.datFiles = new string[] { this.sourceLoc };
					fromFile = true;
				}
				else if (Directory.Exists(this.sourceLoc))
				{
					this.datFiles = Directory.GetFiles(sourceLoc, "*.dat", SearchOption.TopDirectoryOnly);
					if (this.mapFiles == null)
					{
						this.mapFiles = Directory.GetFiles(sourceLoc, "*.map", SearchOption.TopDirectoryOnly);
					}
				}

				if (this.datFiles == null || this.datFiles.Length == 0)
				{
					exitCode = ConsoleExitCode.FolderNotFound;
					error = String.Format(Strings.FileOrFolderNotFoundForImport_, this.sourceLoc);
					Core.Instance.Tracker.ReportItemResult(testName, error, ContextResult.Failed);
					return error;
				}
				#endregion

				#region Checking, reading and initializing the map file
				error = InitializeMapFile(fromFile, out exitCode);
				if (!String.IsNullOrEmpty(error))
				{
					return error;
				}
				#endregion
				
				#region ReadAdditionalChannelNames
				_ReadAdditionalDatChannelNames = ReadAdditionalDatChannelNames();
				#endregion

				#region Read and import only the selected slice of all vectors
				//read and import only the selected slice of all vectors
				if (!String.IsNullOrEmpty(sliceDescriptor))
				{
					// open just one dat file and read and import only the given slice
					int[] slice = new int[0];
					error = CommandLineHelpers.TryGetSliceDescriptorValuesFromParam(sliceDescriptor, out slice);
					if (!String.IsNullOrEmpty(error))
					{
						Core.Instance.Logger.WriteStdError(error);
						Core.Instance.Tracker.ReportItemResult(testValue, error, ContextResult.Failed);
						exitCode = ConsoleExitCode.CoreComponentError;
						return error;
					}
					error = ImportValueSlice(slice, out exitCode);
					if (!String.IsNullOrEmpty(error))
					{
						Core.Instance.Logger.WriteStdError(error);
						Core.Instance.Tracker.ReportItemResult(testValue, error, ContextResult.Failed);
						return error;
					}
					exitCode = ConsoleExitCode.Success;
					return String.Empty;
				}
				#endregion

				List<DatFileReader> lstDatFileReader = new List<DatFileReader>();

				int numValuesForDataTypeCheck = GetNumVectorValuesForDataTypeCheck();

				#region Creating the dat file reader(s)
				for (int numInputFiles = 0; numInputFiles < this.datFiles.Length; numInputFiles++)
				{
					Core.Instance.Tracker.ReportItemProperty(testValue, TestPropertyType.File, this.datFiles[numInputFiles], ContextResult.Ok, Strings.ImportTrackerSourceDatFile);

					// Report dat-File directory into File-mapping (*.ini)
					Deployment.ReportFileName(this.instName, this.datFiles[numInputFiles]);

					DatFileReader datFileReader = new DatFileReader(this.datFiles[numInputFiles], encoding: this.encoding, maxVecLenForInitialDataRead: numValuesForDataTypeCheck)
					{
						CurrentCulture = this.currentCultureValue
					};

					lstDatFileReader.Add(datFileReader);
				}
				#endregion Creating the dat file reader(s)

				// Warm-up to avoid errors for file time stamps close to each other
				for (int numInputFiles = 0; numInputFiles < lstDatFileReader.Count; numInputFiles++)
				{
					DateTime dtTemp = lstDatFileReader[numInputFiles].VectorStartTime;
					if (this.exitSignal)
					{
						break;
					}
				}

				// Sort the dat files based on vector start time, so the dat file with a lower i has a lower (or the same) vector start time 
				// than all dat files with a higher i (specially dat file  i==0 has the lowest or same vector start time)  
				lstDatFileReader.Sort(lstDatFileReader[0]);

				Core.Instance.Tracker.ReportItemProperty(testValue, TestPropertyType.Description, GetTestDescription(lstDatFileReader, this.mapFileValue), ContextResult.Ok);

				if (!this.exitSignal)
				{
					Section sectionValue;
					string tempError, srcPropUnit, srcChannelName;
					double timeCast = 0;
					int numCast = 0;
					bool bVecIsNumeric = false, mapItemWasFound;
					Channel channelValue;
					int channelLoc = -1;

					currTimeDT = DateTime.Now;

					// add the time spent in this method to the appropriate total(s).
					long finalDateTimeTicks = currTimeDT.Ticks;
					timeUnitProvider += (finalDateTimeTicks - initialDateTimeTicks) / 10000;

					bool sameTimeStampsAsPrevious = false;
					int numDatFilesWithSameTimestamps = 0;
					DatFileInfo[] datFileInfos = new DatFileInfo[lstDatFileReader.Count];
					for (int numInputFiles = 0; numInputFiles < lstDatFileReader.Count; numInputFiles++)
					{
						datFileInfos[numInputFiles] = new DatFileInfo(0);
					}

					#region Start importing data from the dat file(s)
					for (int numInputFiles = 0; numInputFiles < lstDatFileReader.Count; numInputFiles++)
					{
						if (BreakProcess)
							throw new Exception(Environment.Localizaton.Strings.User_Cansel_The_Process);

						currTimeDT = DateTime.Now;
						long totalImportStartTicks = currTimeDT.Ticks;

						Core.Instance.Logger.WriteLogMessage(LogMessageType.StartContext, LogLevel.Verbose, string.Format(Strings.ImportFromFileStarted, lstDatFileReader[numInputFiles].FileName));

						#region Reading properties *.dat file(s)
						tempError = ReadProperties(lstDatFileReader[numInputFiles], out exitCode);
						if (!String.IsNullOrEmpty(tempError))
						{
							return tempError;
						}

						if (lstDatFileReader[numInputFiles].VectorInfos == null)
						{
							error = String.Format(Strings.ImportErrorNoChannels, lstDatFileReader[numInputFiles].FileName);
							Core.Instance.Logger.WriteLogMessage(LogMessageType.ErrorExit, LogLevel.Always, error);
							Core.Instance.Tracker.ReportItemResult(testValue, error, ContextResult.Failed);
							return Strings.ImportErrorNoChannels;
						}
						#endregion

						#region Checking vectors and removing the duplicates
						List<int> duplicateVectorIndices = new List<int>();

						currTimeDT = DateTime.Now;
						long vecNameStartTime = currTimeDT.Ticks;
						List<string> vectorNames = new List<string>();

						// Pairwise search inside one file: idx2 starts past idx1, so each later
						// copy of a vector is flagged once and the first copy stays. For vectors
						// A,B,A, index 2 is marked as the duplicate.
						for (var idx1 = 0; idx1 < lstDatFileReader[numInputFiles].VectorInfos.Length; idx1++)
						{
							for (var idx2 = idx1 + 1; idx2 < lstDatFileReader[numInputFiles].VectorInfos.Length; idx2++)
							{
								if ((lstDatFileReader[numInputFiles].VectorInfos[idx2]).Equals(lstDatFileReader[numInputFiles].VectorInfos[idx1]))
								{
									if (duplicateVectorIndices.Contains(idx2))
										break;
									duplicateVectorIndices.Add(idx2);

									string vecName = lstDatFileReader[numInputFiles].VectorInfos[idx1].Name;
									if (vectorNames.Contains(vecName))
										break;
									vectorNames.Add(vecName);

									break;
								}
							}
						}
						// goal reached; remove the vector(s) from the current data we just read from the *.dat file
						if (duplicateVectorIndices.Count > 0)
						{
							string duplicateVectors = String.Empty;
							string vecName;
							for (var ui = 0; ui < duplicateVectorIndices.Count; ui++)
							{
								vecName = lstDatFileReader[numInputFiles].VectorInfos[duplicateVectorIndices[ui]].Name;
								duplicateVectors += vecName + (ui < duplicateVectorIndices.Count - 1 ? "," : "");
							}

							string msg = String.Format(duplicateVectorIndices.Count <= 1 ? Strings.ImportWarningOneDuplVector : Strings.ImportWarningDuplVectors, duplicateVectors, lstDatFileReader[numInputFiles].FileName);
							Core.Instance.Logger.WriteLogMessage(LogMessageType.Warning, LogLevel.Always, msg);
							Core.Instance.Tracker.ReportItemResult(testValue, msg, ContextResult.Warning);

							List<VectorInfo> updatedDataVectors = new List<VectorInfo>(lstDatFileReader[numInputFiles].VectorInfos);
							// removing in reverse order to prevent the deletion at a lower index changing the location of the vector(s) at a higher index  
							for (int idx3 = duplicateVectorIndices.Count - 1; idx3 >= 0; idx3--)
							{
								Core.Instance.Tracker.ReportItemResult(((DataModelBase)testValue).Name, null, updatedDataVectors[duplicateVectorIndices[idx3]].Name, msg, ContextResult.Warning);

								updatedDataVectors.RemoveAt(duplicateVectorIndices[idx3]);
							}
							lstDatFileReader[numInputFiles].VectorInfos = updatedDataVectors.ToArray();
						}
						// Do not compare this dat file with previous ones if it has the same timestamps as the previous dat file
						sameTimeStampsAsPrevious = (numInputFiles > 0 && lstDatFileReader[numInputFiles].VectorLength == lstDatFileReader[numInputFiles - 1].VectorLength
							&& lstDatFileReader[numInputFiles].VectorStartTime == lstDatFileReader[numInputFiles - 1].VectorStartTime
							&& lstDatFileReader[numInputFiles].VectorEndTime == lstDatFileReader[numInputFiles - 1].VectorEndTime);
						datFileInfos[numInputFiles].SameTimestampsAsPrev = sameTimeStampsAsPrevious;
						// Counts the consecutive files with the same timestamps before this one.
						// The count goes back to zero at the first file that differs, so the
						// cross-check below only looks back within the current run.
						numDatFilesWithSameTimestamps = sameTimeStampsAsPrevious ? numDatFilesWithSameTimestamps + 1 : 0;
						for (var ndf = 0; ndf < numDatFilesWithSameTimestamps; ndf++)
						{
							if (BreakProcess)
								throw new Exception(Environment.Localizaton.Strings.User_Cansel_The_Process);
							//crosscheck with all DatFileReader, which have {numDatFilesWithSameTimestamps} files of equal timestamps before {numInputFiles}
							// to not store the same user vectors (same GetSectionNameForVector and vector name) are redundant in the test object !!!!!
							if (ndf >= numInputFiles)
								break;
							// Remove from current data the vector(s), which a previous defined vector exist with the same name 
							duplicateVectorIndices.Clear();
							for (var idx1 = 0; idx1 < lstDatFileReader[numInputFiles].VectorInfos.Length; idx1++)
							{
								// Compares against the previous file's InitialVectorInfos rather
								// than its VectorInfos. The previous file's VectorInfos has
								// already been renamed and split into sections by the import loop,
								// so only the initial list still holds the raw names this file
								// uses.
								for (var idx2 = 0; idx2 < lstDatFileReader[numInputFiles - ndf - 1].InitialVectorInfos.Length; idx2++)
								{
									if (BreakProcess)
										throw new Exception(Environment.Localizaton.Strings.User_Cansel_The_Process);
									// EpochTime and the non-exported vectors are kept even when
									// repeated, because the epoch channel is built from them
									// separately below.
									if (lstDatFileReader[numInputFiles].VectorInfos[idx1].Name != "EpochTime"
										&& Array.IndexOf(ParserConstants.VectorsNotExported, lstDatFileReader[numInputFiles].VectorInfos[idx1].Name) < 0
										&& (lstDatFileReader[numInputFiles].VectorInfos[idx1].Equals(lstDatFileReader[numInputFiles - ndf - 1].InitialVectorInfos[idx2])))
									{
										if (duplicateVectorIndices.Contains(idx1))
											break;
										duplicateVectorIndices.Add(idx1);

										string vecName = lstDatFileReader[numInputFiles].VectorInfos[idx1].Name;
										if (vectorNames.Contains(vecName))
											break;
										vectorNames.Add(vecName);

										break;
									}
								}
							}
							// goal reached; remove the vector(s) from the current data we just read from the *.dat file
							if (duplicateVectorIndices.Count > 0)
							{
								string duplicateVectors = String.Empty;
								string vecName;
								for (var ui = 0; ui < duplicateVectorIndices.Count; ui++)
								{
									vecName = lstDatFileReader[numInputFiles].VectorInfos[duplicateVectorIndices[ui]].Name;
									duplicateVectors += vecName + (ui < duplicateVectorIndices.Count - 1 ? "," : "");
								}

								string msg = String.Format(duplicateVectorIndices.Count <= 1 ? Strings.ImportWarningOneDuplVectorInTwoDatFiles : Strings.ImportWarningDuplVectorsInTwoDatFiles, duplicateVectors, lstDatFileReader[numInputFiles - ndf - 1].FileName, lstDatFileReader[numInputFiles].FileName);
								Core.Instance.Logger.WriteLogMessage(LogMessageType.Warning, LogLevel.Always, msg);
								Core.Instance.Tracker.ReportItemResult(testValue, msg, ContextResult.Warning);

								List<VectorInfo> updatedDataVectors = new List<VectorInfo>(lstDatFileReader[numInputFiles].VectorInfos);
								// removing in reverse order to prevent the deletion at a lower index changing the location of the vector(s) at a higher index
								for (int idx3 = duplicateVectorIndices.Count - 1; idx3 >= 0; idx3--)
								{
									updatedDataVectors.RemoveAt(duplicateVectorIndices[idx3]);
								}
								lstDatFileReader[numInputFiles].VectorInfos = updatedDataVectors.ToArray();
							}
						}

						#endregion

						#region Importing vectors
						if (lstDatFileReader[numInputFiles].VectorInfos != null && lstDatFileReader[numInputFiles].VectorInfos.Length > 0)
						{
							currTimeDT = DateTime.Now;
							timeUnitProvider += (currTimeDT.Ticks - vecNameStartTime) / 10000;

							double vecPropConversion = 0, vecReadVals = 0;

							datFileInfos[numInputFiles].NoNewChannels = true;
							List<int> lstColumnsNotRead = new List<int>();
							// Now the rest of vectors
							for (var index = 0; index < lstDatFileReader[numInputFiles].VectorInfos.Length; index++)
							{
								if (BreakProcess)
									throw new Exception(Environment.Localizaton.Strings.User_Cansel_The_Process);
								currTimeDT = DateTime.Now;
								long startTimeStamp = currTimeDT.Ticks;
								#region EpochTime
								if (lstDatFileReader[numInputFiles].VectorInfos[index].Name == "EpochTime")
								{
									// A file that shares timestamps with the file before it adds
									// no epoch rows (size 0). Its time axis is the same as the
									// earlier file's, and adding it again would double the epoch
									// channel.
									datFileInfos[numInputFiles].EpochTimeVectorSize = sameTimeStampsAsPrevious ? 0 : lstDatFileReader[numInputFiles].VectorLength;
								}
								#endregion
								#region User vectors

								else if (Array.IndexOf(ParserConstants.VectorsNotExported, lstDatFileReader[numInputFiles].VectorInfos[index].Name) < 0)
								{
									srcChannelName = lstDatFileReader[numInputFiles].VectorInfos[index].Name;

									string channelName = lstDatFileReader[numInputFiles].VectorInfos[index].Name;
									srcPropUnit = lstDatFileReader[numInputFiles].VectorInfos[index].Unit;
									string channelUnitsFinal = lstDatFileReader[numInputFiles].VectorInfos[index].Unit;
									tempError = mapFileValue.TryResolveForImport(lstDatFileReader[numInputFiles].VectorInfos[index].Name, ref channelName, ref channelUnitsFinal, out exitCode, out mapItemWasFound);
									if (tempError != String.Empty)
									{
										Core.Instance.Tracker.ReportItemResult(((DataModelBase)testValue).Name, null, lstDatFileReader[numInputFiles].VectorInfos[index].Name,
											String.Format(Strings.ImportErrorPropNameNotResolved, lstDatFileReader[numInputFiles].VectorInfos[index].Name), ContextResult.Failed);
										return tempError; 
									}

									if (mapItemWasFound && !String.IsNullOrEmpty(channelName))
									{
										lstDatFileReader[numInputFiles].VectorInfos[index].Name = channelName;
										if (channelUnitsFinal != null)
										{
											lstDatFileReader[numInputFiles].VectorInfos[index].Unit = channelUnitsFinal;
										}
									}
									else
									{
										// When the map has no entry, the default vector section is
										// put in front as "section:name". The colon split below
										// then gives every vector a section. If the configured
										// section is empty, the result is ":name", which splits
										// into an empty section and is then filled with the
										// default again.
										lstDatFileReader[numInputFiles].VectorInfos[index].Name = GetDefaultSectionForVectors() + ":" + lstDatFileReader[numInputFiles].VectorInfos[index].Name;
									}
									// Loop-back setting for case of no configuration
									lstDatFileReader[numInputFiles].VectorInfos[index].SectionName = "";
									// Only the first colon separates section from name, so "A:B:C"
									// becomes section "A" and name "B:C".
									int pos = lstDatFileReader[numInputFiles].VectorInfos[index].Name.IndexOf(":");
									if (pos >= 0)
									{
										lstDatFileReader[numInputFiles].VectorInfos[index].SectionName = lstDatFileReader[numInputFiles].VectorInfos[index].Name.Substring(0, pos);
										lstDatFileReader[numInputFiles].VectorInfos[index].Name = lstDatFileReader[numInputFiles].VectorInfos[index].Name.Substring(pos + 1);
									}
									// Section name is not given
									if (String.IsNullOrEmpty(lstDatFileReader[numInputFiles].VectorInfos[index].SectionName))
									{
										lstDatFileReader[numInputFiles].VectorInfos[index].SectionName = GetDefaultSectionForVectors();
									}
									if (!String.IsNullOrEmpty(lstDatFileReader[numInputFiles].VectorInfos[index].SectionName))
									{
										currTimeDT = DateTime.Now;
										long stopTimeStamp = currTimeDT.Ticks;
										timeUnitProvider += (stopTimeStamp - startTimeStamp) / 10000;

										currTimeDT = DateTime.Now;
										// =========================== Critical-function START ===========================
										bVecIsNumeric = lstDatFileReader[numInputFiles].VectorIsNumeric(lstDatFileReader[numInputFiles].VectorInfos[index]);
										// ===========================  Critical-function END  ===========================
										lstDatFileReader[numInputFiles].VectorInfos[index].DatType = bVecIsNumeric ? DataType.Double : DataType.String;
										long totTime = DateTime.Now.Ticks;
										vecPropConversion += (totTime - currTimeDT.Ticks) / 10000;

										if (Array.IndexOf(ParserConstants.VectorsNotExported, lstDatFileReader[numInputFiles].VectorInfos[index].Name) < 0)
										{
											sectionValue = testValue.Sections[lstDatFileReader[numInputFiles].VectorInfos[index].SectionName];
											if (sectionValue == null)
											{
												sectionValue = new Section(lstDatFileReader[numInputFiles].VectorInfos[index].SectionName);
												testValue.Sections.Add(sectionValue);
												Core.Instance.Tracker.ReportItemResult(sectionValue, Strings.ImportTrackerSectionCreated, ContextResult.Ok);
												Core.Instance.Tracker.ReportItemProperty(sectionValue, SectionPropertyType.File, lstDatFileReader[numInputFiles].FileName, ContextResult.Ok);
											}
											// Matching ignores case, so a vector whose name
											// differs only in case from an existing channel joins
											// that channel instead of making a new one.
											channelLoc = GetIndexOfChannel(sectionValue, lstDatFileReader[numInputFiles].VectorInfos[index].Name);
											if (channelLoc < 0)
											{
												tempError = Core.Instance.UnitProvider.ContainsUnits("", new string[] { lstDatFileReader[numInputFiles].VectorInfos[index].Unit }, out conversion);

												if (!String.IsNullOrEmpty(tempError))
												{
													error = String.Format(Strings.CouldNotImportChannel_Message_01,
														lstDatFileReader[numInputFiles].VectorInfos[index].Name,
														tempError);
													Core.Instance.Logger.WriteLogMessage(LogMessageType.ErrorExit, LogLevel.Always, error);
													Core.Instance.Tracker.ReportItemResult(((DataModelBase)testValue).Name,
														((DataModelBase)sectionValue).Name,
														lstDatFileReader[numInputFiles].VectorInfos[index].Name, error, ContextResult.Failed);

													// Columns whose unit the unit provider rejects are
													// collected here and removed after the loop, so
													// ReadVectorValues never reads them.
													lstColumnsNotRead.Add(index);
													continue;
												}

												string[] columnNames = { lstDatFileReader[numInputFiles].VectorInfos[index].Name };
												if (_ReadAdditionalDatChannelNames)
												{
													// With additional names turned on, one source vector
													// can make up to three channels: name, customer name
													// and module name. Empty ones are skipped.
													columnNames = new string[] { lstDatFileReader[numInputFiles].VectorInfos[index].Name, lstDatFileReader[numInputFiles].VectorInfos[index].CustomerName, lstDatFileReader[numInputFiles].VectorInfos[index].ModuleName };
												}
												for (var i = 0; i < columnNames.Length; i++)
												{
													var columnName = columnNames[i];
													if (String.IsNullOrEmpty(columnName)){
														continue;
													}
													channelValue = new Channel(columnName, lstDatFileReader[numInputFiles].VectorInfos[index].Unit, lstDatFileReader[numInputFiles].VectorInfos[index].DatType,
														String.Format(Strings.ImportChannelDescr, lstDatFileReader[numInputFiles].VectorInfos[index].Name, lstDatFileReader[numInputFiles].FileName));
													sectionValue.Channels.Add(channelValue);
													Core.Instance.Tracker.ReportItemResult(channelValue, Strings.ImportTrackerVectorChannelCreated, ContextResult.Ok);
													Core.Instance.Tracker.ReportItemProperty(channelValue, ChannelPropertyType.File, lstDatFileReader[numInputFiles].FileName, ContextResult.Ok);
													Core.Instance.Tracker.ReportItemProperty(channelValue, ChannelPropertyType.SourceUnit, srcPropUnit, ContextResult.Ok);

													Core.Instance.Tracker.ReportItemProperty(channelValue, ChannelPropertyType.ChannelDataType, lstDatFileReader[numInputFiles].VectorInfos[index].DatType == DataType.Double ? DataType.Double.ToString() : DataType.String.ToString(), ContextResult.Ok);
													Core.Instance.Tracker.ReportItemProperty(channelValue, ChannelPropertyType.SourceName, srcChannelName, ContextResult.Ok);
													Core.Instance.Tracker.ReportItemProperty(channelValue, ChannelPropertyType.TargetName, lstDatFileReader[numInputFiles].VectorInfos[index].Name, ContextResult.Ok);
													if (i == 0 && srcChannelName != lstDatFileReader[numInputFiles].VectorInfos[index].Name && lstDatFileReader[numInputFiles].VectorInfos[index].Name != null)
													{
														Core.Instance.Tracker.ReportItemProperty(channelValue, ChannelPropertyType.UsedMapping, string.Format(Strings.SourceChannelName0WasMappedTo1UsingMappingFile2, srcChannelName, lstDatFileReader[numInputFiles].VectorInfos[index].Name, mapFileValue.FileName), ContextResult.Ok);
													}
													if (srcPropUnit != channelUnitsFinal && channelUnitsFinal != null)
													{
														Core.Instance.Tracker.ReportItemProperty(channelValue, ChannelPropertyType.MappedTargetUnit, channelUnitsFinal, ContextResult.Ok);
														Core.Instance.Tracker.ReportItemProperty(channelValue, ChannelPropertyType.UsedMapping, string.Format(Strings.SourceUnitName0WasMappedTo1UsingMappingFile2, srcPropUnit, channelUnitsFinal, mapFileValue.FileName), ContextResult.Ok);
														Core.Instance.Tracker.ReportItemProperty(channelValue, ChannelPropertyType.TargetUnit, channelUnitsFinal, ContextResult.Ok);
													}
													else
													{
														Core.Instance.Tracker.ReportItemProperty(channelValue, ChannelPropertyType.TargetUnit, srcPropUnit, ContextResult.Ok);
													}
													if (vectorNames.Contains(srcChannelName))
													{
														Core.Instance.Tracker.ReportItemResult(channelValue, String.Format(Strings.TrackerImportDuplicateVectorNames, srcChannelName, string.Empty), ContextResult.Warning);
													}
													datFileInfos[numInputFiles].NoNewChannels = true;
													// The lookup uses the vector name, not columnName.
													// For the extra customer or module channels this
													// finds the first channel that was already added.
													channelLoc = GetIndexOfChannel(sectionValue, lstDatFileReader[numInputFiles].VectorInfos[index].Name);
													if (channelLoc < 0)
													{
														error = String.Format(Strings.ImportErrorAddChannel, channelValue.Name, sectionValue.Name);
														Core.Instance.Logger.WriteLogMessage(LogMessageType.ErrorExit, LogLevel.Always, error);
														Core.Instance.Tracker.ReportItemResult(channelValue, error, ContextResult.Failed);
														return error;
													}
													// Creates the channel vector
													if (lstDatFileReader[numInputFiles].VectorInfos[index].DatType == DataType.Double)
													{
														channelValue.Vector = new Vector<double>(new double[] { });
													}
													else
													{
														channelValue.Vector = new Vector<string>(new string[] { });
													}
												}
											}
											else
											{
												// Vector exists from the previous dat file
												Core.Instance.Tracker.ReportItemProperty(sectionValue.Channels[channelLoc], ChannelPropertyType.File, lstDatFileReader[numInputFiles].FileName, ContextResult.Ok);
											}
										}
									}
								}
								#endregion
							}

							// remove from LIST in DataModel if a column can not build correctly
							List<VectorInfo> list = new List<VectorInfo>(lstDatFileReader[numInputFiles].VectorInfos);
							if (lstColumnsNotRead.Count > 0)
							{
								// Removes in reverse for the same reason as above.
								// lstColumnsNotRead was filled in rising index order.
								for (int idx = lstColumnsNotRead.Count - 1; idx >= 0; idx--)
								{
									list.RemoveAt(lstColumnsNotRead[idx]);
								}
								lstDatFileReader[numInputFiles].VectorInfos = list.ToArray();
							}

							currTimeDT = DateTime.Now;
							long stopVecRead = currTimeDT.Ticks;
							// =========================== Critical-function START ===========================
							tempError = ReadVectorValues(lstDatFileReader[numInputFiles], ref timeUnitProvider, out exitCode);
							// ===========================  Critical-function END  ===========================
							vecReadVals += (DateTime.Now.Ticks - stopVecRead) / 10000;

							if (!String.IsNullOrEmpty(tempError))
							{
								return tempError;
							}

							Core.Instance.Logger.WriteLogMessage(LogMessageType.StartContext, LogLevel.Verbose, String.Format(Strings.ImportTimeStringToDoubleIn, vecPropConversion));
							Core.Instance.Logger.WriteLogMessage(LogMessageType.StartContext, LogLevel.Verbose, String.Format(Strings.ImportTimeReadVals, vecReadVals));
							Core.Instance.Logger.WriteLogMessage(LogMessageType.StartContext, LogLevel.Verbose, String.Format(Strings.ImportTimeAPI, timeUnitProvider));
							Core.Instance.Logger.WriteLogMessage(LogMessageType.StartContext, LogLevel.Verbose, String.Format(Strings.ImportTimePropConv, timeCast, numCast));
							Core.Instance.Logger.WriteLogMessage(LogMessageType.StartContext, LogLevel.Verbose, String.Format(Strings.ImportTimeVectConv, lstDatFileReader[numInputFiles].conversionTime, lstDatFileReader[numInputFiles].numCallsForConversion));

							currTimeDT = DateTime.Now;
							double totalImportTime = (currTimeDT.Ticks - totalImportStartTicks) / 10000;
							Core.Instance.Logger.WriteLogMessage(LogMessageType.StartContext, LogLevel.Verbose, String.Format(Strings.ImportFromFileEnded, lstDatFileReader[numInputFiles].FileName, totalImportTime));
							if (this.exitSignal)
							{
								break;
							}
						}
						#endregion
					}
					#endregion

					#region Channels for the .dat files with the same timestamps as the previous .dat files
					List<String> addedChannels = new List<string>();
					Section section;

					for (var idx = 0; idx < lstDatFileReader.Count; idx++)
					{
						if (BreakProcess)
							throw new Exception(Environment.Localizaton.Strings.User_Cansel_The_Process);

						for (var col = 0; col < lstDatFileReader[idx].VectorInfos.Length; col++)
						{
							section = testValue.Sections[lstDatFileReader[idx].VectorInfos[col].SectionName];
							if (section != null)
							{
								channelLoc = GetIndexOfChannel(section, lstDatFileReader[idx].VectorInfos[col].Name);
								if (channelLoc >= 0)
								{
									channelValue = section.Channels[channelLoc];
									string pathPlusChannel = section.Name + ":" + channelValue.Name;
									if (!addedChannels.Contains(pathPlusChannel))
									{
										Core.Instance.Tracker.ReportItemProperty(channelValue, ChannelPropertyType.ClearCalculation, null, ContextResult.Ok);
										addedChannels.Add(pathPlusChannel);
									}
								}
							}
						}
					}
					// Establish .dat files with the same timestamps as datFileReader(s)
					for (var idx = 0; idx < datFileInfos.Length; idx++)
					{
						// indicates there is no earlier dat file with the same timestamps 
						datFileInfos[idx].EarlierDatFileIndex = -1;
						// For a file that added no new channels, search backward for the nearest
						// earlier file. The check is a single one: the first exported, non-epoch
						// vector of the earlier file must also appear in this file, and the loop
						// ends after that first vector.
						if (datFileInfos[idx].NoNewChannels)
						{
							DatFileReader datReaderCur = lstDatFileReader[idx];
							for (int kdx = idx - 1; kdx >= 0; kdx--)
							{
								DatFileReader datReaderPrev = lstDatFileReader[kdx];
								bool addIndices = true;
								string datReaderCurVectorName;
								for (var col1 = 0; col1 < datReaderPrev.VectorInfos.Length; col1++)
								{
									var skipVector = false;
									var datReaderPrevVectorName = datReaderPrev.VectorInfos[col1].Name;
									if (Array.IndexOf(ParserConstants.VectorsNotExported, datReaderPrevVectorName) >= 0)
									{
										skipVector = true;
									}
									if (datReaderPrevVectorName == "EpochTime")
									{
										skipVector = true;
									}
									if (!skipVector)
									{
										var found = false;
										for (var col2 = 0; col2 < datReaderCur.VectorInfos.Length; col2++)
										{
											datReaderCurVectorName = datReaderCur.VectorInfos[col2].Name;
											if (Array.IndexOf(ParserConstants.VectorsNotExported, datReaderCurVectorName) >= 0)
											{
												continue;
											}
											if (datReaderCurVectorName == "EpochTime")
											{
												continue;
											}
											if (datReaderPrevVectorName == datReaderCurVectorName)
											{
												found = true;
												break;
											}
										}
										if (!found)
										{
											addIndices = false;
										}
										// This break ends the col1 loop after the first vector
										// that is checked.
										break;
									}
								}
								if (addIndices)
								{
									datFileInfos[idx].EarlierDatFileIndex = kdx;
									break;
								}
							}
						}
					}
					// Update epochtime sizes where not each dat file has equal timestamps
					for (int idx = 1; idx < datFileInfos.Length; idx++)
					{
						if (!datFileInfos[idx].SameTimestampsAsPrev && datFileInfos[idx].NoNewChannels &&
							datFileInfos[idx].EarlierDatFileIndex >= 0 && datFileInfos[idx].EarlierDatFileIndex < idx)
						{
							// Files whose timestamps differ from their neighbour but which
							// continue an earlier file add that file's epoch size to their own.
							// Example: sizes 100 and 50, with the second file linked to the first,
							// give 150 for the second file.
							datFileInfos[idx].EpochTimeVectorSize += datFileInfos[datFileInfos[idx].EarlierDatFileIndex].EpochTimeVectorSize;
						}
					}
					// find out which dat file reader has the largest epoch time vector
					int biggestEpochDatFileReaderIndex = 0;
					for (int idx = 1; idx < datFileInfos.Length; idx++)
					{
						// The >= makes a later file win a tie, so the last of several equal
						// maximums supplies the epoch chain.
						if (datFileInfos[idx].EpochTimeVectorSize >= datFileInfos[biggestEpochDatFileReaderIndex].EpochTimeVectorSize)
						{
							biggestEpochDatFileReaderIndex = idx;
						}
					}
					// Establish sequence of .dat files with equal timestamps as datFileReader(s)
					List<int> datReadersWithSameTimestamps = new List<int>();
					datReadersWithSameTimestamps.Insert(0, biggestEpochDatFileReaderIndex);
					int indexZ = biggestEpochDatFileReaderIndex;
					// Walks the EarlierDatFileIndex links back from the largest file and inserts
					// at the front each time, so the chain ends up in file order.
					// EarlierDatFileIndex < indexZ ensures the walk moves strictly backward and
					// always ends.
					while (datFileInfos[indexZ].NoNewChannels && datFileInfos[indexZ].EarlierDatFileIndex >= 0 && datFileInfos[indexZ].EarlierDatFileIndex < indexZ)
					{
						indexZ = datFileInfos[indexZ].EarlierDatFileIndex;
						datReadersWithSameTimestamps.Insert(0, indexZ);
					}
					#endregion

					#region Write epochtime vector
					{
						string epochTimeChannelName = "EpochTime",
							epochTimeChannelUnits = string.Empty;
						tempError = mapFileValue.TryResolveForImport("EpochTime", ref epochTimeChannelName, ref epochTimeChannelUnits, out exitCode, out mapItemWasFound);
						if (tempError != String.Empty)
						{
							Core.Instance.Tracker.ReportItemResult(((DataModelBase)testValue).Name, null, "EpochTime", String.Format(Strings.ImportTrackerPropertyNotResolved, "EpochTime"), ContextResult.Failed);
							return tempError;
						}

						if (!mapItemWasFound)
						{
							epochTimeChannelName = GetDefaultSectionForVectors() + ":" + "EpochTime";
						}

						string sectionName = String.Empty;
						int pos = epochTimeChannelName.IndexOf(":");
						if (pos >= 0)
						{
							sectionName = epochTimeChannelName.Substring(0, pos);
							epochTimeChannelName = epochTimeChannelName.Substring(pos + 1);
						}
						if (sectionName == "")
						{
							sectionName = GetDefaultSectionForVectors();
						}

						sectionValue = testValue.Sections[sectionName];

						// When the epoch section is not found in the test, no epoch channel is
						// made. This is reported with result Unknown, and the import goes on.
						if (sectionValue != null)
						{
							// Create the EpochTime Channel
							channelValue = new Channel(epochTimeChannelName, epochTimeChannelUnits, DataType.Double,
											 String.Format(Strings.ImportChannelDescr, epochTimeChannelName, lstDatFileReader[biggestEpochDatFileReaderIndex].FileName));
							sectionValue.Channels.Add(channelValue);

							Core.Instance.Tracker.ReportItemResult(channelValue, Strings.ImportTrackerEpochTimeChannelCreated, ContextResult.Ok);
							Core.Instance.Tracker.ReportItemProperty(channelValue, ChannelPropertyType.SourceUnit, "ms", ContextResult.Ok);
							Core.Instance.Tracker.ReportItemProperty(channelValue, ChannelPropertyType.TargetUnit, "ms", ContextResult.Ok);
							Core.Instance.Tracker.ReportItemProperty(channelValue, ChannelPropertyType.ChannelDataType, DataType.Double.ToString(), ContextResult.Ok);
							Core.Instance.Tracker.ReportItemProperty(channelValue, ChannelPropertyType.SourceName, "EpochTime", ContextResult.Ok);
							Core.Instance.Tracker.ReportItemProperty(channelValue, ChannelPropertyType.TargetName, epochTimeChannelName, ContextResult.Ok);
							if ("EpochTime" != epochTimeChannelName && epochTimeChannelName != null)
							{
								Core.Instance.Tracker.ReportItemProperty(channelValue, ChannelPropertyType.UsedMapping, String.Format(Strings.SourceChannelName0WasMappedTo1UsingMappingFile2, "EpochTime", epochTimeChannelName, mapFileValue.FileName), ContextResult.Ok);
							}
							foreach (DatFileReader df in lstDatFileReader)
							{
								Core.Instance.Tracker.ReportItemProperty(channelValue, ChannelPropertyType.File, df.FileName, ContextResult.Ok);
							}

							channelValue.Vector = new Vector<double>(new double[] { });
							long[] targetData = null;
							int epochIndex;
							DatFileReader datReader;
							for (int idx = 0; idx < datReadersWithSameTimestamps.Count; idx++)
							{
								datReader = lstDatFileReader[datReadersWithSameTimestamps[idx]];
								
								#region Find EpochTime index
								epochIndex = -1;
								for (int col = 0; col < datReader.VectorInfos.Length; col++)
								{
									if (datReader.VectorInfos[col].Name == "EpochTime")
									{
										epochIndex = col;
										break;
									}
								}
								if (epochIndex >= 0)//if found epochTimeIndex
								{
									//try get timestamps
									targetData = datReader.GetTimestampsByIndex(0, datReader.GetVectorSize());
								}
								if (epochIndex < 0 || targetData == null)
								{
									error = String.Format(Strings.ImportErrorReadValues, DataType.Double, epochTimeChannelName, datReader.FileName);
									Core.Instance.Logger.WriteLogMessage(LogMessageType.ErrorExit, LogLevel.Always, error);
									Core.Instance.Tracker.ReportItemResult(((DataModelBase)testValue).Name, sectionName, epochTimeChannelName, error, ContextResult.Failed);
									return error;
								}
								#endregion

								double[] epochTimeValues = new double[targetData.Length];
								for (int jdx = 0; jdx < targetData.Length; jdx++)
								{
									// The timestamps are divided by 1000.0 before being stored in
									// the channel. For example, 1500 becomes 1.5.
									epochTimeValues[jdx] = targetData[jdx] / 1000.0;
								}
								channelValue.VectorAppend(new Vector<double>(epochTimeValues), epochTimeChannelUnits);
								// Clears the calculation after each append so anything computed
								// from the channel is redone with the longer vector.
								Core.Instance.Tracker.ReportItemProperty(channelValue, ChannelPropertyType.ClearCalculation, null, ContextResult.Ok);
							}
						}
						else
						{
							error = String.Format(Strings.NoVectSectNameFoundInConfig, epochTimeChannelName);
							Core.Instance.Logger.WriteLogMessage(LogMessageType.Unknown, LogLevel.Always, error);
							Core.Instance.Tracker.ReportItemResult(testValue, error, ContextResult.Undefined);
						}
					}
					#endregion
				}

				#region General test properties
				string sctn = GetDefaultSectionForVectors();
				if (!String.IsNullOrEmpty(sctn))
				{
					foreach (DatFileReader reader in lstDatFileReader)
					{
						reader.ReportToTrackerMissingChannelsForRowFilters(Core.Instance.Tracker, testValue.Name, sctn);
					}
				}
				#endregion
				#region Terminate the usage of dat-File
				foreach (DatFileReader reader in lstDatFileReader)
				{
					reader.Terminate();
				}
				#endregion

				#region Testing and Attaching to Core Cache
				// When the test is not valid and there is no message, the import does not fail,
				// but the test is not attached to the cache either.
				bool flag = IsTestValid(testValue, out error);
				if (!flag && error != string.Empty)
				{
					exitCode = ConsoleExitCode.CoreComponentError;
					return error;
				}
				currTimeDT = DateTime.Now;
				long finalCurrTime = currTimeDT.Ticks;
				if (flag)
				{
					error = testValue.Attach(String.Empty, Core.Instance.Cache);
					if (error != String.Empty)
					{
						Core.Instance.Logger.WriteLogMessage(LogMessageType.ErrorExit, LogLevel.Always, String.Format(Strings.ImportErrorTestAttach, error));
						Core.Instance.Tracker.ReportItemResult(testValue, String.Format(Strings.ImportErrorTestAttach, error), ContextResult.Failed);
					}
					// The date format uses "FFF", which leaves out trailing zero fractions of a
					// second.
					var now = string.Format("{0:yyyy/MM/dd/ HH:mm:ss.FFF}", DateTime.Now);
					testValue.Description = string.Format(Strings.TestImportedAt0, now);
				}

				currTimeDT = DateTime.Now;
				long finalProgramTimeTicks = currTimeDT.Ticks;
				Double totalDMtimeMS = (finalCurrTime - initialDateTimeTicks) / 10000;
				Double totalPTtimeMS = (finalProgramTimeTicks - initialDateTimeTicks) / 10000;
				Core.Instance.Logger.WriteLogMessage(LogMessageType.StartContext, LogLevel.Verbose, String.Format(Strings.ImportTimeTestAttach, totalDMtimeMS, totalPTtimeMS));

				Core.Instance.Tracker.ReportItemProperty(testValue, TestPropertyType.Duration, totalPTtimeMS.ToString(), ContextResult.Ok);
				#endregion

				exitCode = exitSignal ? ConsoleExitCode.Cancel : ConsoleExitCode.Success;

				Core.Instance.Tracker.ReportItemResult(testValue, Strings.ImportTrackerImportFinished, ContextResult.Ok);

				return error;
			}
			catch (LabCalcException e)
			{
				Core.Instance.Logger.WriteLogMessage(LogMessageType.Exit, LogLevel.Always, e.Message);
				Core.Instance.Tracker.MessageError(e.Message, ContextResult.Failed);
				exitCode = e.ExitCode;
				return e.Message;
			}
			catch (Exception exc)
			{
				string err = String.Format(Strings.UnknownErrorOccurredGetStackTrace, exc.Message, exc.StackTrace);
				Core.Instance.Logger.WriteLogMessage(LogMessageType.Exit, LogLevel.Always, err);
				Core.Instance.Tracker.MessageError(err, ContextResult.Failed);
				exitCode = ConsoleExitCode.Exception;
				return err;
			}
		}

		#endregion

		#region Private methods

		private String InitializeMapFile(bool fromFile, out ConsoleExitCode exitCode)
		{
			string error;

			// File mapxml has been defined in input command - try to find if exist !
			bool mapFileDefined = !String.IsNullOrEmpty(this.mapFile);
			string strOptionalMessage = null;
			if (mapFileDefined)
			{
				if (File.Exists(this.mapFile))
				{
					if (!this.mapFile.EndsWith(".map"))
					{
						error = String.Format(Strings.MappingErrorInvalidFileExt, Strings.Import);
						exitCode = ConsoleExitCode.InvalidMapFileExt;
						Core.Instance.Tracker.ReportItemResult(this.testName, error, ContextResult.Failed);
						return error;
					}

					this.mapFiles = new string[] { this.mapFile };
				}
				else
				{
					error = String.Format(Strings.ImportWarningMapFileNotFound, this.mapFile);
					Core.Instance.Logger.WriteLogMessage(LogMessageType.Warning, LogLevel.Always, error);
					// before finding/parsing map-file report info to tracker
					Core.Instance.Tracker.MessageWarning(error, ContextResult.Warning);
					strOptionalMessage = String.Format(Strings.ImportWarningMapFileNotFound, this.mapFile);
				}
			}

			// If no map-file has been defined, but dat-file is in use, try to find map-file at same location of dat-file
			if ((this.mapFiles == null) & fromFile && this.datFiles.Length == 1)
			{
				// Replaces the last four characters of the file name, assumed to be ".dat", with
				// ".map". Example: "run1.dat" becomes "run1.map".
				this.mapFile = this.datFiles[0].Substring(0, this.datFiles[0].Length - ".dat".Length) + ".map";
				if (File.Exists(this.mapFile))
				{
					if (mapFileDefined)
					{
						error = String.Format(Strings.ImportWarningAnotherMapFileFound, this.mapFile);
						Core.Instance.Logger.WriteLogMessage(LogMessageType.Warning, LogLevel.Always, error);
						Core.Instance.Tracker.ReportItemProperty(testValue, TestPropertyType.File, null, ContextResult.Warning, error);
					}
					this.mapFiles = new string[] { this.mapFile };
				}
			}

			// No map-file found, use base msx for mapping:
			if ((this.mapFiles == null) || (this.mapFiles.Length == 0))
			{
				this.mapFileValue = new MapFileClass(this.testName);
				Core.Instance.Logger.WriteLogMessage(LogMessageType.Warning, LogLevel.Always, Strings.ImportWarningNoMapFile);
				Core.Instance.Tracker.ReportItemProperty(testValue, TestPropertyType.File, null, ContextResult.Ok, Strings.ImportWarningNoMapFile);
			}
			else if (this.mapFiles.Length > 0) // loop through Map-File candidates until first valid parsed map-file gets found
			{
				// Uses the first map file that is not empty. Any candidates after it are ignored,
				// and this is reported with a warning.
				for (var numMapFile = 0; numMapFile < this.mapFiles.Length; numMapFile++)
				{
					this.mapFileValue = new MapFileClass(this.testName, this.mapFiles[numMapFile]);

					// Load and parse valid map-file:
					var res = this.mapFileValue.LoadItemsFromMapFile(out exitCode);
					// The exit code from loading the map file is overwritten. A map file that
					// fails or is empty only gives a warning and a fallback, never an error exit.
					exitCode = ConsoleExitCode.Success;

					if (this.mapFileValue.IsEmpty)
					{
						if (string.IsNullOrEmpty(res))
						{
							res = string.Format(Strings.TrackerMapFileEmpty, this.mapFiles[numMapFile]);
						}
						Core.Instance.Logger.WriteLogMessage(LogMessageType.Warning, LogLevel.Always, res);
						Core.Instance.Tracker.ReportItemProperty(testValue, TestPropertyType.File, this.mapFiles[numMapFile],
							 ContextResult.Warning, res);

						// Fall back to base msx for mapping, delete cached map-file-template
						this.mapFileValue = null;
					}
					else
					{
						// Found and parsed valid map-file
						var shortMapFileName = Path.GetFileName(this.mapFiles[numMapFile]);
						error = string.Format(Strings.ITestImporter_MapFileFound, shortMapFileName);
						Core.Instance.Logger.WriteLogMessage(LogMessageType.Unknown, LogLevel.Always, error);
						Core.Instance.Tracker.ReportItemProperty(testValue, TestPropertyType.File, shortMapFileName,
							 ContextResult.Ok, Strings.TrackerMapFile);
						if (numMapFile < this.mapFiles.Length - 1)
						{
							Core.Instance.Logger.WriteLogMessage(LogMessageType.Warning, LogLevel.Always, Strings.ImportWarningMultipleMapFiles);
							Core.Instance.Tracker.ReportItemProperty(testValue, TestPropertyType.File, null,
								 ContextResult.Warning, Strings.ImportWarningMultipleMapFiles);
						}
						break;
					}
				}

				if (this.mapFileValue == null)
				{
					// Fall back to base msx for mapping, delete cached map-file-template
					this.mapFileValue = new MapFileClass(this.testName);
					Core.Instance.Logger.WriteLogMessage(LogMessageType.Warning, LogLevel.Always, Strings.ImportWarningNoValidMapFile);
					Core.Instance.Tracker.ReportItemProperty(testValue, TestPropertyType.File, null,
						 ContextResult.Warning, Strings.ImportWarningNoValidMapFile);
				}

				if (!String.IsNullOrEmpty(strOptionalMessage))
				{
					Core.Instance.Tracker.ReportItemProperty(testValue, TestPropertyType.File, null,
							 ContextResult.Warning, strOptionalMessage);
				}
			}

			exitCode = ConsoleExitCode.Success;
			return String.Empty;
		}

		private String InitializeUnitProvider(out ConsoleExitCode exitCode)
		{
			// Initialize Unit Provider
			string strUDBAssembly = Core.Instance.ApplicationSettings.SharedOptions[Settings.Constants.Uri.UnitTransformationAssemblyKey];
			string strUDBName = System.IO.Path.GetFileNameWithoutExtension(strUDBAssembly);
			try
			{
				// Reading UDB makes the unit provider initialize here, so a load failure is caught
				// and reported as UnitProviderInitFailure.
				string sDBasename = Core.Instance.UnitProvider.UDB;

				string udbInfoMessage =
					 string.Format(Strings.TheInstance0IsConfiguredToUseUnitProvider1, this.instName, strUDBName);
				Core.Instance.Tracker.MessageInfo(udbInfoMessage, ContextResult.Undefined);
				Core.Instance.Logger.WriteLogMessage(LogMessageType.Unknown, LogLevel.Always, udbInfoMessage);
			}
			catch (Exception InitException)
			{
				string err = String.Format(Strings.CouldNotLoadUnitProviderAssembly_01, strUDBAssembly, InitException.Message);
				Core.Instance.Tracker.MessageError(err, ContextResult.Failed);
				Core.Instance.Logger.WriteLogMessage(LogMessageType.ErrorExit, LogLevel.Always, err);
				exitCode = ConsoleExitCode.UnitProviderInitFailure;
				return err;
			}

			// If any error happened in Init, report errors to user and log them to log file
			var initErrors = Core.Instance.UnitProvider.InitializationLog;
			if (initErrors != null)
			{
				string err;
				bool anyInitErrors = false;
				foreach (var item in initErrors)
				{
					err = String.Format("{0} : {1}", strUDBName, item.Item2);
					switch (item.Item1)
					{
						case LogMessageType.StartContext:
						case LogMessageType.Unknown:
							Core.Instance.Logger.WriteLogMessage(item.Item1, LogLevel.Always, err);
							Core.Instance.Tracker.MessageInfo(err, ContextResult.Undefined);
							break;
						case LogMessageType.Warning:
							Core.Instance.Logger.WriteLogMessage(item.Item1, LogLevel.Always, err);
							Core.Instance.Tracker.MessageWarning(err, ContextResult.Warning);
							break;
						case LogMessageType.ErrorExit:
							Core.Instance.Logger.WriteLogMessage(item.Item1, LogLevel.Always, err);
							Core.Instance.Tracker.MessageError(err, ContextResult.Failed);
							anyInitErrors = true;
							break;
						// Exit entries go to the log only and are not sent to the tracker, but
						// they still make the initialization count as failed.
						case LogMessageType.Exit:
							Core.Instance.Logger.WriteLogMessage(item.Item1, LogLevel.Always, err);
							anyInitErrors = true;
							break;
					}
				}
				if (anyInitErrors)
				{
					string error = String.Format(Strings.UnitProvider0WasInitializedWithErrors, strUDBName);
					Core.Instance.Tracker.MessageError(error, ContextResult.Failed);
					Core.Instance.Logger.WriteLogMessage(LogMessageType.ErrorExit, LogLevel.Always, error);
					exitCode = ConsoleExitCode.CoreComponentError;
					return error;
				}
			}

			exitCode = ConsoleExitCode.Success;
			return string.Empty;
		}

		/// <summary>
		/// Based on the DatFileReader opened, this method will try to read the properties.
		/// </summary>
		/// <param name="reader">Valid DatFileReader to read from.</param>
		/// <param name="exitCode">An exit code based on failure/success of the read.</param>
		/// <returns>Success/failure message</returns>
		private String ReadProperties(DatFileReader reader, out ConsoleExitCode exitCode)
		{
			if (BreakProcess)
				throw new Exception(Environment.Localizaton.Strings.User_Cansel_The_Process);
			string[] properties = reader.GetPropertyNames();
			string error = string.Empty;
			string val = null;
			string name, nameNoMapping;
			bool mapItemWasFound;
			string sectionName = "";
			Channel curChannel;
			Section curSection;
			double propertyTimeNameDataModelAPI = 0;
			int numCast = 0;

			// report timing info to log; mainly in case of debug needed
			DateTime currTimeDT = DateTime.Now;
			long initialDateTimeTicks = currTimeDT.Ticks;

			string defaultSection = GetDefaultSectionForAttributes();

			double val_double;
			object vectValue;
			string unitsNoMapping, unitsConverted;
			int channelLoc = -1;

			for (var numProperty = 0; numProperty < properties.Length; numProperty++)
			{
				nameNoMapping = properties[numProperty];
				name = properties[numProperty];
				val = reader.GetProperty(name);

				if (val == null)
				{
					Core.Instance.Logger.WriteLogMessage(LogMessageType.Warning, LogLevel.Always, String.Format(Strings.ImportWarningValueNotFound, name));
					Core.Instance.Tracker.ReportItemResult(this.testValue.Name, null, name,
						 String.Format(Strings.ImportTrackerPropertySkipped, name, string.Empty), ContextResult.Warning);
					continue;
				}

				unitsNoMapping = null;
				unitsConverted = null;
				error = mapFileValue.TryResolveForImport(name, ref nameNoMapping, ref unitsConverted, out exitCode, out mapItemWasFound);
				if (error != String.Empty)
				{
					Core.Instance.Tracker.ReportItemResult(this.testValue.Name, null, name, String.Format(Strings.ImportTrackerPropertyNotResolved, name), ContextResult.Failed);
					return error;
				}

				// if map file was found and the name got an unambiguous mapping to a target name
				if (mapItemWasFound && !string.IsNullOrEmpty(nameNoMapping))
				{
					name = nameNoMapping;
				}
				else
				{
					name = defaultSection + ":" + name;
				}
				sectionName = "";
				int pos = name.IndexOf(":");
				if (pos >= 0)
				{
					sectionName = name.Substring(0, pos);
					name = name.Substring(pos + 1);
				}
				if (String.IsNullOrEmpty(sectionName))
				{
					sectionName = defaultSection;
				}
				if (String.IsNullOrEmpty(sectionName))
				{
					error = String.Format(Strings.NoPropSectNameFoundInConfig, name);
					Core.Instance.Logger.WriteLogMessage(LogMessageType.Unknown, LogLevel.Always, error);
					Core.Instance.Tracker.ReportItemResult(testValue, error, ContextResult.Undefined);
					continue;
				}

				val_double = double.MinValue;
				vectValue = null;

				currTimeDT = DateTime.Now;
				long startTimeStamp = currTimeDT.Ticks;
				// =========================== Critical-function START ===========================
				bool isPropVectorNumeric = Transformation.TypeCastServices.Convert(new[] { val }, DataType.String, out vectValue, DataType.Double, currentCultureValue) == String.Empty && vectValue != null;
				// =========================== Critical-function END ===========================
				currTimeDT = DateTime.Now;
				long stopTimeStamp = currTimeDT.Ticks;

				propertyTimeNameDataModelAPI += (stopTimeStamp - startTimeStamp) / 10000;
				numCast++;

				if (isPropVectorNumeric)
				{
					val_double = (double)((double[])vectValue)[0];
				}

				// Check for existing section or create new one
				curSection = testValue.Sections[sectionName];
				if (curSection == null)
				{
					curSection = new Section(sectionName);
					testValue.Sections.Add(curSection);
					Core.Instance.Tracker.ReportItemResult(curSection, Strings.ImportTrackerSectionCreated, ContextResult.Ok);
					Core.Instance.Tracker.ReportItemProperty(curSection, SectionPropertyType.File, reader.FileName, ContextResult.Ok);
				}

				// Check if channel already exists; at the first appearance it will not, so a new channel has to created
				channelLoc = GetIndexOfChannel(curSection, name);
				// The first file that defines a property creates a single-value channel. Later
				// files only compare their value with that value and warn when it differs.
				if (channelLoc < 0)
				{
					curChannel = new Channel(name, unitsConverted, (isPropVectorNumeric ? DataType.Double : DataType.String), String.Format(Strings.ImportPropDescr, name, reader.FileName));
					curSection.Channels.Add(curChannel);

					Core.Instance.Tracker.ReportItemResult(curChannel, Strings.ImportTrackerPropertyChannelCreated, ContextResult.Ok);
					Core.Instance.Tracker.ReportItemProperty(curChannel, ChannelPropertyType.SourceUnit, unitsNoMapping, ContextResult.Ok);
					Core.Instance.Tracker.ReportItemProperty(curChannel, ChannelPropertyType.ChannelDataType, (isPropVectorNumeric ? DataType.Double : DataType.String).ToString(), ContextResult.Ok);
					Core.Instance.Tracker.ReportItemProperty(curChannel, ChannelPropertyType.SourceName, properties[numProperty], ContextResult.Ok);
					Core.Instance.Tracker.ReportItemProperty(curChannel, ChannelPropertyType.TargetName, name, ContextResult.Ok);
					if (properties[numProperty] != name && name != null)
					{
						Core.Instance.Tracker.ReportItemProperty(curChannel, ChannelPropertyType.UsedMapping, String.Format(Strings.SourceChannelName0WasMappedTo1UsingMappingFile2, properties[numProperty], name, mapFileValue.FileName), ContextResult.Ok);
					}
					if (unitsNoMapping != unitsConverted && unitsConverted != null)
					{
						Core.Instance.Tracker.ReportItemProperty(curChannel, ChannelPropertyType.MappedTargetUnit, unitsConverted, ContextResult.Ok);
						Core.Instance.Tracker.ReportItemProperty(curChannel, ChannelPropertyType.UsedMapping, String.Format(Strings.SourceUnitName0WasMappedTo1UsingMappingFile2, unitsNoMapping, unitsConverted, mapFileValue.FileName), ContextResult.Ok);
						Core.Instance.Tracker.ReportItemProperty(curChannel, ChannelPropertyType.TargetUnit, unitsConverted, ContextResult.Ok);
					}
					else
					{
						Core.Instance.Tracker.ReportItemProperty(curChannel, ChannelPropertyType.TargetUnit, unitsNoMapping, ContextResult.Ok);
					}

					channelLoc = GetIndexOfChannel(curSection, name);
					if (channelLoc < 0)
					{
						error = String.Format(Strings.ImportErrorAddChannel, curChannel.Name, curSection.Name);
						Core.Instance.Logger.WriteLogMessage(LogMessageType.ErrorExit, LogLevel.Always, error);
						Core.Instance.Tracker.ReportItemResult(testValue.Name, curSection.Name, name, error, ContextResult.Failed);
						return error;
					}
					if (isPropVectorNumeric)
					{
						curChannel.Vector = new Vector<double>(new double[] { val_double });
					}
					else
					{
						curChannel.Vector = new Vector<string>(new string[] { val });
					}
				}
				curChannel = curSection.Channels[channelLoc];
				// Add dat-file to tracker
				Core.Instance.Tracker.ReportItemProperty(curChannel, ChannelPropertyType.File, reader.FileName, ContextResult.Ok);

				// A property channel must hold exactly one value. A channel with no values or with
				// several values is warned about and not compared.
				if (curChannel.Vector == null || curChannel.Vector.Size < 1)
				{
					error = String.Format(Strings.ImportWarningNoKeyValue, curChannel.Name);
					Core.Instance.Logger.WriteLogMessage(LogMessageType.Warning, LogLevel.Always, error);
					Core.Instance.Tracker.ReportItemResult(curChannel, error, ContextResult.Warning);
					continue;
				}
				else if (curChannel.Vector.Size > 1)
				{
					Core.Instance.Logger.WriteLogMessage(LogMessageType.Warning, LogLevel.Always, String.Format(Strings.ImportWarningMultKeyValues, curChannel.Name, reader.FileName));
					Core.Instance.Tracker.ReportItemResult(curChannel, error, ContextResult.Warning);
					Core.Instance.Tracker.ReportItemProperty(curChannel, ChannelPropertyType.ClearCalculation, null, ContextResult.Ok);
					continue;
				}

				// Channel with same properties needs to be overwritten newly by the test-value of the specific dat-file
				Core.Instance.Tracker.ReportItemProperty(curChannel, ChannelPropertyType.ClearCalculation, null, ContextResult.Ok);
				// Channel is available, so only check that the value read is the same as the previously-defined vector
				try
				{
					if (isPropVectorNumeric)
					{
						if (curChannel.Vector is Vector<double>)
						{
							double existingInitial = 0;
							existingInitial = (double)(curChannel.Vector as Vector<double>)[0];
							if (existingInitial != val_double)
							{
								error = String.Format(Strings.ImportWarningMultPropValues, curChannel.Name, existingInitial, val_double);
								Core.Instance.Logger.WriteLogMessage(LogMessageType.Warning, LogLevel.Always, error);
								Core.Instance.Tracker.ReportItemResult(curChannel, error, ContextResult.Warning);
							}
						}
						else
						{
							var existingvector = (curChannel.Vector as Vector<string>)[0];
							error = String.Format(Strings.ImportWarningMultPropValues, curChannel.Name, existingvector, val_double);
							Core.Instance.Logger.WriteLogMessage(LogMessageType.Warning, LogLevel.Always, error);
							Core.Instance.Tracker.ReportItemResult(curChannel, error, ContextResult.Warning);
						}
					}
					else
					{
						if (curChannel.Vector is Vector<string>)
						{
							var existingvector = (curChannel.Vector as Vector<string>)[0];
							if (existingvector != val)
							{
								error = String.Format(Strings.ImportWarningMultPropValues, curChannel.Name, existingvector, val);
								Core.Instance.Logger.WriteLogMessage(LogMessageType.Warning, LogLevel.Always, error);
								Core.Instance.Tracker.ReportItemResult(curChannel, error, ContextResult.Warning);
							}
						}
						else
						{
							var existingInitial = (curChannel.Vector as Vector<double>)[0];
							error = String.Format(Strings.ImportWarningMultPropValues, curChannel.Name, existingInitial, val);
							Core.Instance.Logger.WriteLogMessage(LogMessageType.Warning, LogLevel.Always, error);
							Core.Instance.Tracker.ReportItemResult(curChannel, error, ContextResult.Warning);
						}
					}
				}
				catch (Exception)
				{
					Core.Instance.Logger.WriteLogMessage(LogMessageType.Warning, LogLevel.Always, Strings.ImportWarningMultPropValues);
					Core.Instance.Tracker.MessageWarning(Strings.ImportWarningMultPropValues, ContextResult.Warning);
				}
			}

			currTimeDT = DateTime.Now;
			double elaspedTicks = (currTimeDT.Ticks - initialDateTimeTicks) / 10000;
			Core.Instance.Logger.WriteLogMessage(LogMessageType.StartContext, LogLevel.Verbose, String.Format(Strings.ImportTimeProperties, elaspedTicks));
			exitCode = ConsoleExitCode.Success;
			return String.Empty;
		}

		private String ReadVectorValues(DatFileReader dfReader, ref double timeDataModelAPI, out ConsoleExitCode exitCode)
		{
			string tempError = String.Empty;
			Section sectionValue;
			int channelLoc = -1;
			double[] valsDouble = null;
			string[] valsString = null;

			List<string> lstMissingSection = new List<string>();
			// Negative sizes are treated as zero, so the loop then reads nothing.
			int totvecsize = Math.Max(dfReader.GetVectorSize(), 0);
			int numDone = 0;
			int chunkSize;
			while (numDone < totvecsize)
			{
				if (BreakProcess)
					throw new Exception(Environment.Localizaton.Strings.User_Cansel_The_Process);
				// Reads in blocks of at most 1000 rows so that cancellation is checked between
				// blocks. Example: 2500 rows are read as 1000, 1000 and 500.
				chunkSize = Math.Min(totvecsize - numDone, 1000);
				for (int i = 0; i < dfReader.VectorInfos.Length; i++)
				{
					if (Array.IndexOf(ParserConstants.VectorsNotExported, dfReader.VectorInfos[i].Name) >= 0)
						continue;
					if (dfReader.VectorInfos[i].Name == "EpochTime")
						continue;

					sectionValue = testValue.Sections[dfReader.VectorInfos[i].SectionName];
					if (sectionValue == null)
					{
						// The key is the vector name, so a missing section is reported once per
						// vector and not once per block.
						if (!lstMissingSection.Contains(dfReader.VectorInfos[i].Name))
						{
							lstMissingSection.Add(dfReader.VectorInfos[i].Name);
							tempError = String.Format(Strings.NoVectSectNameFoundInConfig, dfReader.VectorInfos[i].Name);
							Core.Instance.Logger.WriteLogMessage(LogMessageType.Unknown, LogLevel.Always, tempError);
							Core.Instance.Tracker.ReportItemResult(testValue, tempError, ContextResult.Undefined);
						}
						continue;
					}

					// Check if channel already exists---> Should be caught by now but do not want to rely on import method staying same !
					channelLoc = GetIndexOfChannel(sectionValue, dfReader.VectorInfos[i].Name);
					if (channelLoc < 0)
					{
						tempError = String.Format(Strings.ImportErrorAddChannel, dfReader.VectorInfos[i].Name, sectionValue.Name);
						Core.Instance.Logger.WriteLogMessage(LogMessageType.ErrorExit, LogLevel.Always, tempError);
						Core.Instance.Tracker.ReportItemResult(testValue.Name, sectionValue.Name, dfReader.VectorInfos[i].Name, tempError, ContextResult.Failed);
						continue;
					}


					if (dfReader.VectorInfos[i].DatType == DataType.Double)
					{
						valsDouble = dfReader.GetVectorValuesByIndex(dfReader.VectorInfos[i], numDone, chunkSize, DataType.Double) as double[];
						if (valsDouble == null)
						{
							tempError = String.Format(Strings.ImportErrorReadValues, DataType.Double, dfReader.VectorInfos[i].Name, dfReader.FileName);
							Core.Instance.Logger.WriteLogMessage(LogMessageType.ErrorExit, LogLevel.Always, tempError);
							Core.Instance.Tracker.ReportItemResult(testValue.Name, sectionValue.Name, dfReader.VectorInfos[i].Name, tempError, ContextResult.Failed);
							exitCode = ConsoleExitCode.CoreComponentError;
							return tempError;
						}
					}
					else
					{
						valsString = dfReader.GetVectorValuesByIndex(dfReader.VectorInfos[i], numDone, chunkSize, DataType.String) as string[];
						if (valsString == null)
						{
							tempError = String.Format(Strings.ImportErrorReadValues, DataType.String, dfReader.VectorInfos[i].Name, dfReader.FileName);
							Core.Instance.Logger.WriteLogMessage(LogMessageType.ErrorExit, LogLevel.Always, tempError);
							Core.Instance.Tracker.ReportItemResult(testValue.Name, sectionValue.Name, dfReader.VectorInfos[i].Name, tempError, ContextResult.Failed);
							exitCode = ConsoleExitCode.CoreComponentError;
							return tempError;
						}
					}

					// Append available point to the read vector
					long startTimeStamp = DateTime.Now.Ticks;
					try
					{
						Channel channel = sectionValue.Channels[channelLoc];
						// =========================== Critical-function START ===========================
						if (dfReader.VectorInfos[i].DatType == DataType.Double && valsDouble.Length > 0)
						{
							// The first read may have resulted in a string vector because the first read values might not be a double/float
							if (channel.Vector.Size <= 0 && channel.Vector is Vector<string>)
							{
								// We replace the string vector with a float vector
								channel.Vector = new Vector<double>(new double[] { });
							}
							channel.VectorAppend(new Vector<double>(valsDouble), String.Empty);
						}
						else if (valsString.Length > 0)
						{
							channel.VectorAppend(new Vector<string>(valsString), String.Empty);
						}
						// ===========================  Critical-function END  ===========================
						long stopTimeStamp = DateTime.Now.Ticks;
						timeDataModelAPI += (stopTimeStamp - startTimeStamp) / 10000;
					}
					catch (Exception ex)
					{
						Core.Instance.Logger.WriteLogMessage(LogMessageType.ErrorExit, LogLevel.Always, ex.Message);
						Core.Instance.Tracker.ReportItemResult(testValue.Name, sectionValue.Name, dfReader.VectorInfos[i].Name, ex.Message, ContextResult.Failed);
						continue;
					}
				}
				numDone += chunkSize;
				// Pick up any cancel signal for very large dat-files
				if (exitSignal)
				{
					throw new Exception(Environment.Localizaton.Strings.User_Cansel_The_Process);
				}
			}// while (numDone < totvecsize)
			exitCode = ConsoleExitCode.Success;
			return String.Empty;
		}

		private String ImportValueSlice(int[] slice, out ConsoleExitCode exitCode)
		{
			string error = String.Empty;
			exitCode = ConsoleExitCode.Success;
			long initialDateTimeTicks = DateTime.Now.Ticks;
			if (this.datFiles.Length != 1)
			{
				error = String.Format(Strings.ImportSliceAvailableOnlyForOneDatActual0, sliceDescriptor, this.datFiles.Length);
				exitCode = ConsoleExitCode.CoreComponentError;
				return error;
			}

			Core.Instance.Tracker.ReportItemProperty(testValue, TestPropertyType.File, this.datFiles[0], ContextResult.Ok, Strings.ImportTrackerSourceDatFile);

			// Report dat-File directory into File-mapping (*.ini)
			Deployment.ReportFileName(instName, this.datFiles[0]);

			var reader = new DatFileReader(this.datFiles[0], encoding: this.encoding, maxVecLenForInitialDataRead: 1);

			if (reader.VectorInfos == null)
			{
				error = String.Format(Strings.ImportErrorNoChannels, reader.FileName);
				Core.Instance.Logger.WriteLogMessage(LogMessageType.ErrorExit, LogLevel.Always, error);
				Core.Instance.Tracker.ReportItemResult(testValue, error, ContextResult.Failed);
				reader.Terminate();
				exitCode = ConsoleExitCode.CoreComponentError;
				return Strings.ImportErrorNoChannels;
			}

			// remove identical columns
			List<VectorInfo> updatedDataVectors = new List<VectorInfo>();
			for (var i = 0; i < reader.VectorInfos.Length; i++)
			{
				// When a vector appears more than once, the later copy takes the place of the
				// earlier one at the end of the list, according to VectorInfo.Equals.
				if (updatedDataVectors.Contains(reader.VectorInfos[i]))
				{
					updatedDataVectors.Remove(reader.VectorInfos[i]);
				}
				updatedDataVectors.Add(reader.VectorInfos[i]);
			}
			reader.VectorInfos = updatedDataVectors.ToArray();

			string msg = string.Format(Strings.ImportValueSliceOf0ValsOf1VectorsStartIndx2, slice[1], reader.VectorInfos.Length, slice[0]);
			Core.Instance.Tracker.ReportItemResult(testValue, msg, ContextResult.Ok);

			// slice[0] is the start index and slice[1] is the number of values, as the message
			// above also shows.
			error = reader.GetValueSliceOfVectors(slice[0], slice[1], out var sliceArray);
			if (!string.IsNullOrEmpty(error))
			{
				reader.Terminate();
				exitCode = ConsoleExitCode.CoreComponentError;
				return error;
			}

			for (var i = 0; i < reader.VectorInfos.Length; i++)
			{
				if (ParserConstants.VectorsNotExported.Contains(reader.VectorInfos[i].Name))
				{
					continue;
				}

				string sourceName = reader.VectorInfos[i].Name, targetName = reader.VectorInfos[i].Name,
					 sourceUnits = reader.VectorInfos[i].Unit, finalUnits = reader.VectorInfos[i].Unit;
				error = mapFileValue.TryResolveForImport(reader.VectorInfos[i].Name,
					 ref targetName, ref finalUnits, out exitCode, out bool mapItemFound);
				if (error != String.Empty)
				{
					Core.Instance.Tracker.ReportItemResult(((DataModelBase)testValue).Name, null, reader.VectorInfos[i].Name,
						 string.Format(Strings.ImportErrorPropNameNotResolved, reader.VectorInfos[i].Name), ContextResult.Failed);
					reader.Terminate();
					exitCode = ConsoleExitCode.CalculationDefinitionLoadFailed;
					return error;
				}

				// In slice mode every vector goes to section "Slice" unless the map gives a target
				// of exactly "section:name".
				reader.VectorInfos[i].SectionName = "Slice";
				if (mapItemFound && !string.IsNullOrWhiteSpace(targetName))
				{
					var targetNameSplit = targetName.Split(':');
					if (targetNameSplit.Length == 2)
					{
						reader.VectorInfos[i].Name = targetNameSplit[1];
						reader.VectorInfos[i].SectionName = targetNameSplit[0];
					}

					if (finalUnits != null)
					{
						reader.VectorInfos[i].Unit = finalUnits;
					}
				}

				// Create test-section object if doesn't exist
				var section = testValue.Sections[reader.VectorInfos[i].SectionName];
				if (section == null)
				{
					section = new Section(reader.VectorInfos[i].SectionName);
					testValue.Sections.Add(section);
					Core.Instance.Tracker.ReportItemResult(section, Strings.ImportTrackerSectionCreated, ContextResult.Ok);
					Core.Instance.Tracker.ReportItemProperty(section, SectionPropertyType.File, reader.FileName, ContextResult.Ok);
				}

				// Create a channel if it doesn't already exist
				if (GetIndexOfChannel(section, reader.VectorInfos[i].Name) < 0)
				{
					string[] columnNames = { reader.VectorInfos[i].Name };
					string tempError = Core.Instance.UnitProvider.ContainsUnits(string.Empty,
								new string[] { reader.VectorInfos[i].Unit }, out var columnUnitConverters);

					if (!String.IsNullOrEmpty(tempError))
					{
						error = String.Format(Strings.CouldNotImportChannel_Message_01, reader.VectorInfos[i].Name, tempError);
						Core.Instance.Logger.WriteLogMessage(LogMessageType.ErrorExit, LogLevel.Always, error);
						Core.Instance.Tracker.ReportItemResult(((DataModelBase)testValue).Name,
							((DataModelBase)section).Name, reader.VectorInfos[i].Name, error, ContextResult.Failed);
						continue;
					}
					if (_ReadAdditionalDatChannelNames)
					{
						columnNames = new string[] { reader.VectorInfos[i].Name, reader.VectorInfos[i].CustomerName, reader.VectorInfos[i].ModuleName };
					}
					for (int ic = 0; ic < columnNames.Length; ic++)
					{
						var columnName = columnNames[ic];
						if (String.IsNullOrEmpty(columnName))
						{
							continue;
						}
						var channelValue = new Channel(columnName, reader.VectorInfos[i].Unit, reader.VectorInfos[i].DatType,
											 String.Format(Strings.ImportChannelDescr, reader.VectorInfos[i].Name, reader.FileName));
						section.Channels.Add(channelValue);
						Core.Instance.Tracker.ReportItemResult(channelValue, Strings.ImportTrackerVectorChannelCreated, ContextResult.Ok);
						var numeric = channelValue.DataType == DataType.Double;
						Core.Instance.Tracker.ReportItemProperty(channelValue, ChannelPropertyType.File, reader.FileName, ContextResult.Ok);
						Core.Instance.Tracker.ReportItemProperty(channelValue, ChannelPropertyType.SourceUnit, sourceUnits, ContextResult.Ok);
						Core.Instance.Tracker.ReportItemProperty(channelValue, ChannelPropertyType.ChannelDataType, numeric ? DataType.Double.ToString() : DataType.String.ToString(), ContextResult.Ok);
						Core.Instance.Tracker.ReportItemProperty(channelValue, ChannelPropertyType.SourceName, sourceName, ContextResult.Ok);
						Core.Instance.Tracker.ReportItemProperty(channelValue, ChannelPropertyType.TargetName, reader.VectorInfos[i].Name, ContextResult.Ok);
						if (ic == 0 && sourceName != reader.VectorInfos[i].Name && reader.VectorInfos[i].Name != null)
						{
							Core.Instance.Tracker.ReportItemProperty(channelValue, ChannelPropertyType.UsedMapping, string.Format(Strings.SourceChannelName0WasMappedTo1UsingMappingFile2, sourceName, reader.VectorInfos[i].Name, mapFileValue.FileName), ContextResult.Ok);
						}
						if (sourceUnits != finalUnits && finalUnits != null)
						{
							Core.Instance.Tracker.ReportItemProperty(channelValue, ChannelPropertyType.MappedTargetUnit, finalUnits, ContextResult.Ok);
							Core.Instance.Tracker.ReportItemProperty(channelValue, ChannelPropertyType.UsedMapping, string.Format(Strings.SourceUnitName0WasMappedTo1UsingMappingFile2, sourceUnits, finalUnits, mapFileValue.FileName), ContextResult.Ok);
							Core.Instance.Tracker.ReportItemProperty(channelValue, ChannelPropertyType.TargetUnit, finalUnits, ContextResult.Ok);
						}
						else
						{
							Core.Instance.Tracker.ReportItemProperty(channelValue, ChannelPropertyType.TargetUnit, sourceUnits, ContextResult.Ok);
						}

						if (GetIndexOfChannel(section, reader.VectorInfos[i].Name) < 0)
						{
							error = String.Format(Strings.ImportErrorAddChannel, channelValue.Name, section.Name);
							Core.Instance.Logger.WriteLogMessage(LogMessageType.ErrorExit, LogLevel.Always, error);
							Core.Instance.Tracker.ReportItemResult(channelValue, error, ContextResult.Failed);
							reader.Terminate();
							exitCode = ConsoleExitCode.CoreComponentError;
							return error;
						}
						// Takes column i of the slice array as rows by columns. This requires i to
						// still match the column order after duplicates were removed.
						var channelSlice = Enumerable.Range(0, sliceArray.GetLength(0)).Select(v => sliceArray[v, i]).ToArray();
						if (reader.VectorIsNumeric(reader.VectorInfos[i]))
						{
							error = TypeCastServices.Convert(channelSlice, DataType.String, out var objValue, DataType.Double);
							if (!String.IsNullOrEmpty(error))
							{
								Core.Instance.Tracker.ReportItemResult(channelValue, error, ContextResult.Failed);
								Core.Instance.Logger.WriteLogMessage(LogMessageType.ErrorExit, LogLevel.Always, error);
								reader.Terminate();
								exitCode = ConsoleExitCode.CoreComponentError;
								return error;
							}

							channelValue.Vector = new Vector<double>((double[])objValue);
						}
						else
						{
							channelValue.Vector = new Vector<string>(channelSlice);
						}
						Core.Instance.Tracker.ReportItemProperty(channelValue, ChannelPropertyType.ClearCalculation, null, ContextResult.Ok);
					}
				}
			}
			var testCreated = IsTestValid(testValue, out error);
			if (!testCreated && !string.IsNullOrEmpty(error))
			{
				reader.Terminate();
				exitCode = ConsoleExitCode.CoreComponentError;
				return error;
			}

			if (testCreated)
			{
				error = testValue.Attach(String.Empty, Core.Instance.Cache);
				if (error != String.Empty)
				{
					Core.Instance.Logger.WriteLogMessage(LogMessageType.ErrorExit, LogLevel.Always,
						String.Format(Strings.ImportErrorTestAttach, error));
					Core.Instance.Tracker.ReportItemResult(testValue, string.Format(Strings.ImportErrorTestAttach, error), ContextResult.Failed);
					reader.Terminate();
					exitCode = ConsoleExitCode.CoreComponentError;
					return error;
				}
				var now = string.Format("{0:yyyy/MM/dd/ HH:mm:ss.FFF}", DateTime.Now);
				testValue.Description = string.Format(Strings.TestImportedAt0, now);
				Core.Instance.Tracker.ReportItemProperty(testValue, TestPropertyType.Duration,
				((DateTime.Now.Ticks - initialDateTimeTicks) / 10000).ToString(), ContextResult.Ok);
				exitCode = exitSignal ? ConsoleExitCode.Cancel : ConsoleExitCode.Success;
				Core.Instance.Tracker.ReportItemResult(testValue, Strings.ImportTrackerImportFinished, ContextResult.Ok);
			}
			reader.Terminate();
			return string.Empty;
		}

		/// <summary>
		/// Checks that all channels within each section of the test have vectors of the same size.
		/// </summary>
		/// <param name="testValue">test containing all channels</param>
		/// <param name="mes">error message</param>
		/// <returns>if the test is valid in size</returns>
		private Boolean IsTestValid(Test testValue, out String mes)
		{
			try
			{
				mes = String.Empty;
				if (testValue == null || testValue.Sections == null || testValue.Sections.Count <= 0)
				{
					Core.Instance.Logger.WriteLogMessage(LogMessageType.Warning, LogLevel.Verbose, Strings.ImportTestEmpty);
					Core.Instance.Tracker.ReportItemResult(testValue, Strings.ImportTestEmpty, ContextResult.Warning);
					Console.WriteLine(Strings.ImportTestEmpty);
				}
				else
				{
					double maxVectorSize = 0; // The size of the largest vector
					int numVect = 0; // The size of the current vector
					string largeVect = String.Empty; // The name of the first vector of the current section
					// Read value of attribute BasicCalcDefsSectionName
					string attributeBasicCalcDefsSectionName = GetDefaultSectionForAttributes();
					foreach (Section section in testValue.Sections)
					{
						if (section.Channels == null || section.Channels.Count <= 0)
						{
							continue;
						}
						numVect = -1;
						foreach (Channel channel in section.Channels)
						{
							if (BreakProcess)
								throw new Exception(Environment.Localizaton.Strings.User_Cansel_The_Process);
							if (numVect < 0)
							{
								// The first channel in each section sets the expected length. Any
								// channel whose length differs fails the whole test.
								numVect = channel.Vector.Size;
								largeVect = channel.Name;
							}
							else if (channel.Vector.Size != numVect)
							{
								mes = String.Format(Strings.ImportErrorDiffNumValues, testValue.Name, section.Name, largeVect, numVect, channel.Name, channel.Vector.Size);
								Core.Instance.Logger.WriteLogMessage(LogMessageType.ErrorExit, LogLevel.Always, mes);
								Core.Instance.Tracker.ReportItemResult(channel, mes, ContextResult.Failed);
								return false;
							}
						}

						// Dismiss section "BasicCalcDefs:-----" loaded from DAT-file when doing actual calculated results length test
						if (string.Equals(section.Name, attributeBasicCalcDefsSectionName, StringComparison.OrdinalIgnoreCase))
						{
							continue;
						}
						maxVectorSize = Math.Max(maxVectorSize, numVect);
					}

					if (maxVectorSize <= 0)
					{
						Core.Instance.Logger.WriteLogMessage(LogMessageType.Warning, LogLevel.Verbose, Strings.ImportTestEmpty);
						Core.Instance.Tracker.MessageWarning(Strings.ImportTestEmpty, ContextResult.Warning);
						Console.WriteLine(Strings.ImportTestEmpty);
						return true;
					}
				}
				return true;
			}
			catch (Exception exc)
			{
				mes = String.Format(Strings.UnknownErrorOccurredGetStackTrace, exc.Message, exc.StackTrace);
				Core.Instance.Logger.WriteLogMessage(LogMessageType.Exit, LogLevel.Always, mes);
				Core.Instance.Tracker.MessageError(mes, ContextResult.Failed);
			}
			return false;
		}

		/// <summary>
		/// Gets the index of a specific channel in a section.
		/// </summary>
		/// <param name="sectionValue">section to look at.</param>
		/// <param name="channelName">Channel's name to look for.</param>
		/// <returns>index of a channel</returns>
		private Int32 GetIndexOfChannel(Section sectionValue, string channelName)
		{
			try
			{
				if (sectionValue == null || channelName == null || channelName == String.Empty)
				{
					return -1;
				}
				for (int i = 0; i < sectionValue.Channels.Count; i++)
				{
					// Channel names are compared case-insensitively. Any exception while searching
					// is treated as "not found".
					if (String.Equals(sectionValue.Channels[i].Name, channelName, StringComparison.OrdinalIgnoreCase))
					{
						return i;
					}
				}
				return -1;
			}
			catch (Exception)
			{
				return -1;
			}
		}
		private string GetDefaultSectionForAttributes()
		{
			const string NodePath = "General\\AttributesSection";
			var localSettings = Core.Instance.ApplicationSettings.LocalIniFileAccessor.FileSettings.GetKeyNames("General");
			// A missing key is first written as empty, so the ini file always shows the setting.
			if (!localSettings.Contains("AttributesSection"))
			{
				Core.Instance.ApplicationSettings.LocalIniFileAccessor.FileSettings.WriteKey(
					"General", "AttributesSection", String.Empty, null);
			}
			string section = Core.Instance.ApplicationSettings.LocalIniFileAccessor.ReadKey(NodePath);
			// A non-empty section must start with a letter, a digit or an underscore. Otherwise
			// the ini value is rejected with an exception.
			if (!String.IsNullOrEmpty(section) && !Char.IsLetterOrDigit(section[0]) && !section.StartsWith("_"))
			{
				throw new InvalidDataException(Core.Instance.ApplicationSettings.LocalIniFileAccessor.FileSettings.IniFileName + " contains"
					+ " invalid value '" + section + "' for '" + NodePath + "'.");
			}
			return section;
		}
		private string GetDefaultSectionForVectors()
		{
			const string NodePath = "General\\VectSection";
			var localSettings = Core.Instance.ApplicationSettings.LocalIniFileAccessor.FileSettings.GetKeyNames("General");
			if (!localSettings.Contains("VectSection"))
			{
				Core.Instance.ApplicationSettings.LocalIniFileAccessor.FileSettings.WriteKey(
					"General", "VectSection", String.Empty, null);
			}
			string section = Core.Instance.ApplicationSettings.LocalIniFileAccessor.ReadKey(NodePath);
			if (!String.IsNullOrEmpty(section) && !Char.IsLetterOrDigit(section[0]) && !section.StartsWith("_"))
			{
				throw new InvalidDataException(Core.Instance.ApplicationSettings.LocalIniFileAccessor.FileSettings.IniFileName + " contains"
					+ " invalid value '" + section + "' for '" + NodePath + "'.");
			}
			return section;
		}

		/// <summary>
		/// Gets the number of values to read and check from a vector to determine the proper Data Type.
		/// If the current LabCalc.ini file doesn't include the necessary entry, this method will write the default (1000)
		/// as well as return it.
		/// </summary>
		private Int32 GetNumVectorValuesForDataTypeCheck()
		{
			const int massValuesDefault = 1000;
			try
			{
				const string NodePath = @"General\NumInitialValues";
				var numInitialVectorValues = Core.Instance.ApplicationSettings.LocalIniFileAccessor.ReadKey(NodePath);

				// write default value to ini file
				if (string.IsNullOrEmpty(numInitialVectorValues))
				{
					Core.Instance.ApplicationSettings.LocalIniFileAccessor.WriteKey(NodePath, massValuesDefault.ToString());
					return massValuesDefault;
				}

				int massValuesLocal;
				// A value that cannot be parsed falls back to 1000. A value that parses, including
				// zero or a negative number, is returned as it is.
				return Int32.TryParse(numInitialVectorValues, out massValuesLocal) ? massValuesLocal : massValuesDefault;
			}
			catch (Exception)
			{
				return massValuesDefault;
			}
		}

		private bool ReadAdditionalDatChannelNames()
		{
			bool massBoolDefault = false;
			try
			{
				const string NodePath = @"General\ReadAdditionalChannelNames";
				var massString = Core.Instance.ApplicationSettings.LocalIniFileAccessor.ReadKey(NodePath);

				// write default value to ini file
				if (string.IsNullOrEmpty(massString))
				{
					Core.Instance.ApplicationSettings.LocalIniFileAccessor.WriteKey(NodePath, massBoolDefault ? "true" : "false");
					return massBoolDefault;
				}
				// Only "true", with surrounding spaces trimmed and in any case, turns the extra
				// names on.
				return massString.Trim().Equals("true", StringComparison.InvariantCultureIgnoreCase);
			}
			catch (Exception)
			{
				return massBoolDefault;
			}
		}

		/// <summary>
		/// Creates a natural language description of the test contents.
		/// </summary>
		/// <param name="datFileReaders">the readers of the dat files</param>
		/// <param name="mapFileValue">the map file in use</param>
		/// <returns>The description</returns>
		private string GetTestDescription(List<DatFileReader> datFileReaders, MapFileClass mapFileValue)
		{
			try
			{
				int listlength = datFileReaders.Count;

				// Count is read before the null test, so a null list throws, and the catch returns
				// its fixed text.
				if (datFileReaders == null || listlength <= 0)
				{
					return "Test is invalid: no source files";
				}

				if (listlength == 1)
				{
					return "1 dat file" + "; " + (mapFileValue == null ? "no map file" : "map file");
				}

				bool allEqual = true;
				DateTime initialStart = new DateTime(0);
				DateTime initalEnd = new DateTime(0);
				for (int i = 0; i < listlength; i++)
				{
					// find earliest start
					if (i == 0)
					{
						initialStart = datFileReaders[i].VectorStartTime;
						initalEnd = datFileReaders[i].VectorEndTime;
					}
					else
					{
						if (datFileReaders[i].VectorStartTime != initialStart ||
							 datFileReaders[i].VectorEndTime != initalEnd)
						{
							allEqual = false;
							break;
						}
					}
				}

				string description = "";
				if (allEqual)
				{ // list of dat files has all the same start and end time stamps
					description += listlength + " dat files";

					if (mapFileValue == null || mapFileValue.IsEmpty)
					{ // no map file
						description += " with no map file; distributed vectors ";
					}
					else if (mapFileValue.IsSectionOneToOneMapping())
					{ // map file maps dat file to one section:
						description += " with map file; distributed vectors mapping to one section";
					}
					else
					{ // map file maps vector names to different sections:
						description += " with map file; distributed vectors mapping to multiple sections";
					}
				}
				else
				{ // dat files start and/or end at different time stamps          
					bool equalMapping = true;
					// check for equal mapping of dat files
					initialStart = new DateTime(0);
					for (int i = 0; i < listlength; i++)
					{
						// Files count as sequential partial vectors only if each end time is
						// strictly later than the one before. The first end time must also be
						// after DateTime ticks 0.
						if (datFileReaders[i].VectorEndTime <= initialStart)
						{
							equalMapping = false;
							break;
						}
						initialStart = datFileReaders[i].VectorEndTime;
					}

					if (equalMapping)
					{
						// all dat file readers map the same dat files => partial vectors

						description += listlength + " dat files";

						if (mapFileValue == null || mapFileValue.IsEmpty)
						{
							description += " with no map file; partial vectors ";
						}
						else if (mapFileValue.IsSectionOneToOneMapping())
						{
							description += " with map file; partial vectors mapping to one section";
						}
						else
						{
							description += " with map file; partial vectors mapping to multiple sections";
						}
					}
					else
					{
						description += listlength + " dat files";

						if (mapFileValue == null || mapFileValue.IsEmpty)
						{
							description += " with no map file";
						}
						else
						{
							description += " with map file";
						}
					}
				}
				return description;
			}
			catch (Exception)
			{
				return "Can't create test description due to unexpected exception";
			}
		}
		#endregion

		#region Control-C Handling
		// These definitions are from WinCon.h
		private enum CtrlType
		{
			CTRL_C_EVENT = 0,
			CTRL_BREAK_EVENT = 1,
			CTRL_CLOSE_EVENT = 2,
			CTRL_LOGOFF_EVENT = 5,
			CTRL_SHUTDOWN_EVENT = 6
		}
		private delegate Boolean EventHandler(CtrlType sig);
		[DllImport("Kernel32", EntryPoint = "SetConsoleCtrlHandler")]
		private static extern Boolean SetConsoleCtrlHandler(EventHandler handler, Boolean add);


		/// <summary>
		/// The "en" culture is used for parsing numbers, so a decimal point is expected no matter
		/// what the machine's locale is.
		/// </summary>
		readonly CultureInfo currentCultureValue = new CultureInfo("en");
		String sourceLoc = String.Empty;
		string testName = String.Empty;
		string TDBloc = String.Empty;
		string UDBloc = String.Empty;
		string ssid = String.Empty;
		string instName = String.Empty;
		string mapFile = String.Empty;
		string sliceDescriptor = String.Empty;

		string cmdLineArgs;
		string encodParam;
		string[] datFiles;
		string[] mapFiles;
		System.Text.Encoding encoding = null;
		Test testValue = null;
		MapFileClass mapFileValue = null;

		private bool _ReadAdditionalDatChannelNames = false;

		// Private constructor
		private DatFileImporter()
		{
		}

		bool exitSignal = false;
		/// <summary>
		/// A dynamic EventHandler for user inputs.
		/// </summary>
		private EventHandler _handler;
		/// <summary>
		/// Performs the exit signal operation. Will try to exit the program.
		/// </summary>
		/// <param name="sig">Data pertaining to the exit sequence.</param>
		/// <returns>True</returns>
		private bool Handler(CtrlType sig)
		{
			Core.Instance.Logger.WriteLogMessage(LogMessageType.Exit, LogLevel.Always, Strings.ExitApplicationCancelledByUser);
			Core.Instance.Tracker.MessageInfo(Strings.ExitApplicationCancelledByUser, ContextResult.Undefined);
			// The handler returns true, so the process is not ended by the console. It only sets
			// exitSignal, which the import loops check between steps.
			exitSignal = true;
			return true;
		}

		private void SetConsoleCtrlHandler()
		{
			exitSignal = false;
			// A delegate field is used so the callback passed to native code is not collected
			// while the console keeps calling it.
			_handler += new EventHandler(Handler);
			SetConsoleCtrlHandler(_handler, true);
		}
		#endregion

		/// <summary>
		/// DatFileInfo contains some internal data for each dat-file that is used
		/// when importing tests with multiple, synchronous dat-files.
		/// </summary>
		private struct DatFileInfo
		{
			internal bool SameTimestampsAsPrev;
			internal bool NoNewChannels;
			internal int EarlierDatFileIndex;
			internal int EpochTimeVectorSize;

			/// <summary>
			/// EarlierDatFileIndex starts at -1, meaning no earlier file with the same timestamps.
			/// Negative sizes are set to 0.
			/// </summary>
			internal DatFileInfo(int vectorSize)
			{
				SameTimestampsAsPrev = false;
				NoNewChannels = false;
				EarlierDatFileIndex = -1;
				EpochTimeVectorSize = Math.Max(vectorSize, 0);
			}
		}
	}
	#endregion
}
