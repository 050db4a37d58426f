#!/bin/bash
# Starts a deployed LabCalc program under Mono: ./run.sh <Program> [args...]
# Program is a key of the table below; windows run under xvfb-run when no DISPLAY is set.
# It stays in the folder where it was typed, so relative file arguments are found there.
. "$(dirname "$0")/env.sh"
prog="$1"; shift
case "$prog" in
  Calculator)   exe=Calculator/BRARANIX.LabCalc.Calculator.exe ;;
  Cache)        exe=Cache/BRARANIX.LabCalc.Cache.exe ;;
  Compiler)     exe=Compiler/BRARANIX.LabCalc.Compiler.exe ;;
  Executor)     exe=CalculationExecutor/BRARANIX.LabCalc.Executor.exe ;;
  ImporterITest) exe=Importer/iTest/BRARANIX.LabCalc.ImporterITest.exe ;;
  ImporterASCII) exe=Importer/ASCII/BRARANIX.LabCalc.ImporterASCII.exe ;;
  ExporterITest) exe=Exporter/ITest/BRARANIX.LabCalc.ExporterITest.exe ;;
  TerminationProxy) exe=Shared/BRARANIX.LabCalc.TerminationProxy.exe ;;
  TrackerServer) exe=CalculationTrackerServer/BRARANIX.LabCalc.Calculation.TrackerServer.exe; gui=1 ;;
  CalculationTracker) exe=CalculationTracker/BRARANIX.LabCalc.CalculationTracker.exe; gui=1 ;;
  LaunchPad)    exe=LaunchPad/BRARANIX.LabCalc.LaunchPad.exe; gui=1 ;;
  EquationLibraryEditor) exe=EquationLibraryEditor/BRARANIX.LabCalc.EquationLibraryEditor.exe; gui=1 ;;
  DatParseTiming) exe=Tools/BRARANIX.LabCalc.TestData.Import.ITestParser.exe ;;
  LicenseChecker) exe=Tools/LicenseChecker.exe ;;
  PDFHeaderFooter) exe=Tools/PDFHeaderFooter.exe ;;
  dallatro)     exe=Tools/dallatro.exe ;;
  ResourceGenerator) exe=Tools/BRARANIX.LabCalc.Utilities.ResourceSatelliteAssemblyGenerator.exe ;;
  *) echo "usage: ./run.sh <Program> [args...]; see README.md for the programs"; exit 2 ;;
esac
if [ -n "$gui" ] && [ -z "$DISPLAY" ]; then
  exec xvfb-run -a mono "$LABCALC_ROOT/deploy/Binary/$exe" "$@"
fi
exec mono "$LABCALC_ROOT/deploy/Binary/$exe" "$@"
