namespace BRARANIX.LabCalc.Calculation.Compiler
{
    using System;

    /// <summary>Compiler constants class</summary>
    public class CompilerConstants
    {
        /// <summary>The entry point class name</summary>
        public static readonly String CalcSetEntryPointClassName = "Main";
        
        /// <summary>The entry point method name</summary>
        public static readonly String CalcSetEntryPointMethodName = "DoCalculation";
        
        /// <summary>The custom output channel for passing back calculation errors and warnings</summary>
        public static readonly String OutputChannel = "OutputChannel";
        
        /// <summary>The compiled code's assembly information</summary>
        public static readonly String AssemblyInfo = "AssemblyInfo";

        /// <summary>The compiled code's main class</summary>
        public static readonly String MainClass = "MainClass";
    }
}
