using System;
using System.Reflection;
using System.Runtime.InteropServices;
using TD = BRARANIX.LabCalc.TestData;
using CalcTracker = BRARANIX.LabCalc.Calculation.Tracker;
using CustomMath = BRARANIX.LabCalc.Equation.Math.Custom;


// General Information about math library is controlled through the following set of attributes. Change these attribute values to modify the information associated with a math library.

// Review the values of the assembly attributes

[assembly: AssemblyTitle("Dat file Math")]
[assembly: AssemblyDescription("")]
[assembly: AssemblyCompany("BRARANIX Limited(c)")]
[assembly: AssemblyProduct("BRARANIX SRS TO BE DEFINED")]
[assembly: AssemblyCopyright("BRARANIX 2015(c). All Rights Reserved")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]


// Setting ComVisible to false makes the types in this assembly not visible to COM components.  If you need to access a type in this assembly from COM, set the ComVisible attribute to true on that type.

[assembly: ComVisible(false)]

// The following GUID is for the ID of the typelib if this project is exposed to COM

[assembly: Guid("8ac31cce-b916-11eb-8529-0242ac130007")]

// Version information for an assembly consists of the following four values:
//
//      Major Version
//      Minor Version 
//      Build Number
//      Revision
// Change all version number numbers and specify All '*' to increment and/or default the relevant part of the build version number.

[assembly: AssemblyVersion("1.1.0.0")]
[assembly: AssemblyFileVersion("1.1.0.0")]
