using System;
using System.Text;
using Microsoft.VisualStudio.TestTools.UnitTesting;

using BRARANIX.LabCalc.TestData.DataModel;
using BRARANIX.LabCalc.TestData.Transformation.UnitProviderTest;

namespace BRARANIX.LabCalc.TestData.Transformation.UnitProvider
{
	/// <summary>
	/// These tests cover channel, vector and raw array inputs for mass, distance and temperature.
	/// They also cover empty, null, unknown and unsuitable units or element types.
	/// </summary>
	[TestClass()]
	public class UnitProvider_Unit_Tranformation_Tests
	{	
		/// <summary>
		/// Each conversion test follows the same order: build the provider, get the directive for
		/// the unit pair, convert, then check the first value.
		/// </summary>
		[TestMethod()]
		public void ConvertChannel_GiveKG_ReturnKG ()
		{	Channel InChannel = new Channel( new Vector< double >( new double[] { 12.5, 13.6, 23.7, 34.8, 105.755 } ) );


			// Every test builds its own provider with an empty constructor argument. No state is
			// shared between tests.
			UnitProviderTest.UnitProvider
			UnitProvider = new UnitProviderTest.UnitProvider( "" );

			Assert.IsNotNull( UnitProvider );

			// Check the correctness of response from the class
			// First function must return empty string
			Tuple< string, string[] > [] QuantityAndInitialUnitList;
			// GetInitialUnitList for a known unit must return no error and exactly one quantity
			// entry. The first item of that entry names the category, here "Mass".
			Assert.IsTrue( string.IsNullOrEmpty( UnitProvider.GetInitialUnitList( "kg", out QuantityAndInitialUnitList ) )
				&& QuantityAndInitialUnitList != null && QuantityAndInitialUnitList.Length == 1
				&& QuantityAndInitialUnitList[ 0 ].Item1 == "Mass" );

			int[] UnitIndexes;
			// With an empty first argument and a unit the provider knows, ContainsUnits returns no
			// error and an empty index array. The test depends on UnitIndexes being empty, not
			// null, or the Length access would throw.
			Assert.IsTrue( string.IsNullOrEmpty( UnitProvider.ContainsUnits( "", new string[ 1 ] { "kg" }, out UnitIndexes ) )
				&& UnitIndexes.Length == 0 );

			UnitConversionDirective UnitConversionDirective;
			Assert.IsTrue( string.IsNullOrEmpty( UnitProvider.GetDirective( "kg", "kg", out UnitConversionDirective ) ) );
			Assert.IsNotNull( UnitConversionDirective );

			Channel OutChannel;
			// Channel and vector conversions are checked with IsNullOrWhiteSpace, while array
			// conversions use IsNullOrEmpty. So a whitespace-only result passes here but would
			// fail the array tests.
			Assert.IsTrue( string.IsNullOrWhiteSpace( UnitConversionDirective.Convert( InChannel, out OutChannel ) ) );

			// Check the value
			Assert.IsTrue( (double) OutChannel[0] == 12.5 );
		}

		[TestMethod()]
		public void ConvertChannel_GiveKG_ReturnG ()
		{	Channel InChannel = new Channel( new Vector< double >( new double[] { 12.5, 13.6, 23.7, 34.8, 105.755 } ) );


			UnitProviderTest.UnitProvider
			UnitProvider = new UnitProviderTest.UnitProvider( "" );

			Assert.IsNotNull( UnitProvider );

			int[] UnitIndexes;
			Assert.IsTrue( string.IsNullOrEmpty( UnitProvider.ContainsUnits( "", new string[ 2 ] { "kg", "g" }, out UnitIndexes ) )
				&& UnitIndexes.Length == 0 );

			UnitConversionDirective UnitConversionDirective;
			Assert.IsTrue( string.IsNullOrEmpty( UnitProvider.GetDirective( "kg", "g", out UnitConversionDirective ) ) );
			Assert.IsNotNull( UnitConversionDirective );

			Channel OutChannel;
			Assert.IsTrue( string.IsNullOrWhiteSpace( UnitConversionDirective.Convert( InChannel, out OutChannel ) ) );

			// Check the value
			Assert.IsTrue( (double) OutChannel[0] == 12500 );
		}

		[TestMethod()]
		public void ConvertChannel_GiveG_ReturnKG ()
		{	Channel InChannel = new Channel( new Vector< double >( new double[] { 12500, 13600, 23700, 34800, 105755 } ) );


			UnitProviderTest.UnitProvider
			UnitProvider = new UnitProviderTest.UnitProvider( "" );

			Assert.IsNotNull( UnitProvider );

			Tuple< string, string[] >[] QuantityAndInitialUnitList;
			// The return value is ignored here, and only the out list is checked. A unit must
			// still map to exactly one category.
			UnitProvider.GetInitialUnitList( "g", out QuantityAndInitialUnitList );

			 // Verify result
			Assert.IsTrue( QuantityAndInitialUnitList != null && QuantityAndInitialUnitList.Length == 1
				&& QuantityAndInitialUnitList[ 0 ].Item1 == "Mass" );

			// Check the correctness of response from the class
			// First function must return empty string
			UnitConversionDirective UnitConversionDirective;
			Assert.IsTrue( string.IsNullOrEmpty( UnitProvider.GetDirective( "g", "kg", out UnitConversionDirective ) ) );
			Assert.IsNotNull( UnitConversionDirective );

			Channel OutChannel;
			Assert.IsTrue( string.IsNullOrWhiteSpace( UnitConversionDirective.Convert( InChannel, out OutChannel ) ) );

			// Check the value
			Assert.IsTrue( (double) OutChannel[0] == 12.5 );
		}

		[TestMethod()]
		public void ConvertChannel_GiveKM_ReturnM ()
		{	Channel InChannel = new Channel( new Vector< double >( new double[] { 12.5, 13.6, 23.7, 34.8, 105.755 } ) );


			UnitProviderTest.UnitProvider
			UnitProvider = new UnitProviderTest.UnitProvider( "" );

			Assert.IsNotNull( UnitProvider );

			int[] UnitIndexes;
			Assert.IsTrue( string.IsNullOrEmpty( UnitProvider.ContainsUnits( "", new string[ 2 ] { "km", "m" }, out UnitIndexes ) )
				&& UnitIndexes.Length == 0 );

			Tuple< string, string[] > [] QuantityAndInitialUnitList;
			// "km" must fall under the single category "Distance".
			Assert.IsTrue( string.IsNullOrEmpty( UnitProvider.GetInitialUnitList( "km", out QuantityAndInitialUnitList ) )
				&& QuantityAndInitialUnitList != null && QuantityAndInitialUnitList.Length == 1 && QuantityAndInitialUnitList[ 0 ].Item1 == "Distance" );

			UnitConversionDirective UnitConversionDirective;
			Assert.IsTrue( string.IsNullOrEmpty( UnitProvider.GetDirective( "km", "m", out UnitConversionDirective ) ) );
			Assert.IsNotNull( UnitConversionDirective );

			Channel OutChannel;
			Assert.IsTrue( string.IsNullOrWhiteSpace( UnitConversionDirective.Convert( InChannel, out OutChannel ) ) );

			// Check the value
			Assert.IsTrue( (double) OutChannel[0] == 12500 );
		}

		[TestMethod()]
		public void ConvertChannel_GiveM_ReturnKM ()
		{	Channel InChannel = new Channel( new Vector< double >( new double[] { 12500, 13600, 23700, 34800, 105755 } ) );


			UnitProviderTest.UnitProvider
			UnitProvider = new UnitProviderTest.UnitProvider( "" );

			Assert.IsNotNull( UnitProvider );

			Tuple< string, string[] >[] QuantityAndInitialUnitList;
			UnitProvider.GetInitialUnitList( "m", out QuantityAndInitialUnitList );

			// Verify result
			Assert.IsTrue( QuantityAndInitialUnitList != null && QuantityAndInitialUnitList.Length == 1
				&& QuantityAndInitialUnitList[ 0 ].Item1 == "Distance" );

			UnitConversionDirective UnitConversionDirective;
			Assert.IsTrue( string.IsNullOrEmpty( UnitProvider.GetDirective( "m", "km", out UnitConversionDirective ) ) );
			Assert.IsNotNull( UnitConversionDirective );

			Channel OutChannel;
			Assert.IsTrue( string.IsNullOrWhiteSpace( UnitConversionDirective.Convert( InChannel, out OutChannel ) ) );

			// Check the value
			Assert.IsTrue( (double) OutChannel[0] == 12.5 );
		}

		[TestMethod()]
		public void ConvertChannel_GiveC_ReturnK ()
		{	Channel InChannel = new Channel( new Vector< double >( new double[] { 12500, 13600, 23700, 34800, 105755 } ) );


			UnitProviderTest.UnitProvider
			UnitProvider = new UnitProviderTest.UnitProvider( "" );

			Assert.IsNotNull( UnitProvider );

			// Check the correctness of response from the class
			// First function must return empty string
			int[] UnitIndexes;
			Assert.IsTrue( string.IsNullOrEmpty( UnitProvider.ContainsUnits( "", new string[ 2 ] { "C", "K" }, out UnitIndexes ) )
				&& UnitIndexes.Length == 0 );


			Tuple< string, string[] >[] QuantityAndInitialUnitList;
			// "C" must fall under the single category "Temperature".
			Assert.IsTrue( string.IsNullOrEmpty(UnitProvider.GetInitialUnitList( "C", out QuantityAndInitialUnitList ) )
				&& QuantityAndInitialUnitList != null && QuantityAndInitialUnitList.Length == 1 && QuantityAndInitialUnitList[ 0 ].Item1 == "Temperature" );

			UnitConversionDirective UnitConversionDirective;
			Assert.IsTrue( string.IsNullOrEmpty( UnitProvider.GetDirective( "C", "K", out UnitConversionDirective ) ) );
			Assert.IsNotNull( UnitConversionDirective );

			Channel OutChannel;
			Assert.IsTrue( string.IsNullOrWhiteSpace( UnitConversionDirective.Convert( InChannel, out OutChannel ) ) );

			// Check the value
			Assert.AreEqual( 12773.15, (double) OutChannel[0], 1e-6 );
		}

		[TestMethod()]
		public void ConvertChannel_GiveK_ReturnC ()
		{	Channel InChannel = new Channel( new Vector< double >( new double[] { 12.5, 13.6, 23.7, 34.8, 105.755 } ) );

			UnitProviderTest.UnitProvider
			UnitProvider = new UnitProviderTest.UnitProvider( "" );

			Assert.IsNotNull( UnitProvider );

			Tuple< string, string[] >[] QuantityAndInitialUnitList;
			UnitProvider.GetInitialUnitList( "K", out QuantityAndInitialUnitList );

			// Verify result
			Assert.IsTrue( QuantityAndInitialUnitList != null && QuantityAndInitialUnitList.Length == 1
				&& QuantityAndInitialUnitList[ 0 ].Item1 == "Temperature" );

			UnitConversionDirective UnitConversionDirective;
			Assert.IsTrue( string.IsNullOrEmpty( UnitProvider.GetDirective( "K", "C", out UnitConversionDirective ) ) );
			Assert.IsNotNull( UnitConversionDirective );

			Channel OutChannel;
			Assert.IsTrue( string.IsNullOrWhiteSpace( UnitConversionDirective.Convert( InChannel, out OutChannel ) ) );

			// Check the value
			Assert.AreEqual( -260.65, (double) OutChannel[0], 1e-6 );
		}

		[TestMethod()]
		public void ConvertVector_GiveKG_ReturnKG ()
		{	VectorBase InVectorBase = new Vector< double >( new double[] { 12.5, 13.6, 23.7, 34.8, 105.755 } );
		
		
			UnitProviderTest.UnitProvider
				UnitProvider = new UnitProviderTest.UnitProvider( "" );
				
			Assert.IsNotNull( UnitProvider );
			
			// Check the correctness of response from the class
			// First function must return empty string
			UnitConversionDirective UnitConversionDirective;
			Assert.IsTrue( string.IsNullOrEmpty( UnitProvider.GetDirective( "kg", "kg", out UnitConversionDirective ) ) );
			Assert.IsNotNull( UnitConversionDirective );

			VectorBase OutVectorBase;
			Assert.IsTrue( string.IsNullOrWhiteSpace( UnitConversionDirective.Convert( InVectorBase, out OutVectorBase ) ) );

			// Treat them as to be of any type
			Array OutData = ( Array ) OutVectorBase.GetSubArrayAsObject( 0, 1 );
			
			// Check the value
			Assert.IsTrue( ( double ) OutData.GetValue( 0 ) == 12.5 );
		}

		[TestMethod()]
		public void ConvertVector_GiveKG_ReturnG ()
		{	VectorBase InVectorBase = new Vector< double >( new double[] { 12.5, 13.6, 23.7, 34.8, 105.755 } );
		
		
			UnitProviderTest.UnitProvider
				UnitProvider = new UnitProviderTest.UnitProvider( "" );
				
			Assert.IsNotNull( UnitProvider );
			
			// Check the correctness of response from the class
			// First function must return empty string
			UnitConversionDirective UnitConversionDirective;
			Assert.IsTrue( string.IsNullOrEmpty( UnitProvider.GetDirective( "kg", "g", out UnitConversionDirective ) ) );
			Assert.IsNotNull( UnitConversionDirective );

			VectorBase OutVectorBase;
			Assert.IsTrue( string.IsNullOrWhiteSpace( UnitConversionDirective.Convert( InVectorBase, out OutVectorBase ) ) );

			// Treat them as to be of any type
			Array OutData = ( Array ) OutVectorBase.GetSubArrayAsObject( 0, 1 );
			
			// Check the value
			Assert.IsTrue( ( double ) OutData.GetValue( 0 ) == 12500 );
		}
			
		[TestMethod()]
		public void ConvertVectory_GiveG_ReturnKG ()
		{	VectorBase InVectorBase = new Vector< double >( new double[] { 12500, 13600, 23700, 34800, 105755 } );
		
		
			UnitProviderTest.UnitProvider
				UnitProvider = new UnitProviderTest.UnitProvider( "" );
				
			Assert.IsNotNull( UnitProvider );
			
			// Check the correctness of response from the class
			// First function must return empty string
			UnitConversionDirective UnitConversionDirective;
			Assert.IsTrue( string.IsNullOrEmpty( UnitProvider.GetDirective( "g", "kg", out UnitConversionDirective ) ) );
			Assert.IsNotNull( UnitConversionDirective );

			VectorBase OutVectorBase;
			Assert.IsTrue( string.IsNullOrWhiteSpace( UnitConversionDirective.Convert( InVectorBase, out OutVectorBase ) ) );

			// Treat them as to be of any type
			Array OutData = ( Array ) OutVectorBase.GetSubArrayAsObject( 0, 1 );
			
			// Check the value
			Assert.IsTrue( ( double ) OutData.GetValue( 0 ) == 12.5 );
		}

		[TestMethod()]
		public void ConvertVector_GiveKM_ReturnM ()
		{	VectorBase InVectorBase = new Vector< double >( new double[] { 12.5, 13.6, 23.7, 34.8, 105.755 } );
		
		
			UnitProviderTest.UnitProvider
				UnitProvider = new UnitProviderTest.UnitProvider( "" );
				
			Assert.IsNotNull( UnitProvider );
			
			// Check the correctness of response from the class
			// First function must return empty string
			UnitConversionDirective UnitConversionDirective;
			Assert.IsTrue( string.IsNullOrEmpty( UnitProvider.GetDirective( "km", "m", out UnitConversionDirective ) ) );
			Assert.IsNotNull( UnitConversionDirective );

			VectorBase OutVectorBase;
			Assert.IsTrue( string.IsNullOrWhiteSpace( UnitConversionDirective.Convert( InVectorBase, out OutVectorBase ) ) );

			// Treat them as to be of any type
			Array OutData = ( Array ) OutVectorBase.GetSubArrayAsObject( 0, 1 );
			
			// Check the value
			Assert.IsTrue( ( double ) OutData.GetValue( 0 ) == 12500 );
		}
			
		[TestMethod()]
		public void ConvertVector_GiveM_ReturnKM ()
		{	VectorBase InVectorBase = new Vector< double >( new double[] { 12500, 13600, 23700, 34800, 105755 } );
		
		
			UnitProviderTest.UnitProvider
				UnitProvider = new UnitProviderTest.UnitProvider( "" );
				
			Assert.IsNotNull( UnitProvider );
			
			// Check the correctness of response from the class
			// First function must return empty string
			UnitConversionDirective UnitConversionDirective;
			Assert.IsTrue( string.IsNullOrEmpty( UnitProvider.GetDirective( "m", "km", out UnitConversionDirective ) ) );
			Assert.IsNotNull( UnitConversionDirective );

			VectorBase OutVectorBase;
			Assert.IsTrue( string.IsNullOrWhiteSpace( UnitConversionDirective.Convert( InVectorBase, out OutVectorBase ) ) );

			// Treat them as to be of any type
			Array OutData = ( Array ) OutVectorBase.GetSubArrayAsObject( 0, 1 );
			
			// Check the value
			Assert.IsTrue( ( double ) OutData.GetValue( 0 ) == 12.5 );
		}

		[TestMethod()]
		public void ConvertVector_GiveC_ReturnK ()
		{	VectorBase InVectorBase = new Vector< double >( new double[] { 12500, 13600, 23700, 34800, 105755 } );
		
		
			UnitProviderTest.UnitProvider
				UnitProvider = new UnitProviderTest.UnitProvider( "" );
				
			Assert.IsNotNull( UnitProvider );
			
			// Check the correctness of response from the class
			// First function must return empty string
			UnitConversionDirective UnitConversionDirective;
			Assert.IsTrue( string.IsNullOrEmpty( UnitProvider.GetDirective( "C", "K", out UnitConversionDirective ) ) );
			Assert.IsNotNull( UnitConversionDirective );

			VectorBase OutVectorBase;
			Assert.IsTrue( string.IsNullOrWhiteSpace( UnitConversionDirective.Convert( InVectorBase, out OutVectorBase ) ) );

			// Treat them as to be of any type
			Array OutData = ( Array ) OutVectorBase.GetSubArrayAsObject( 0, 1 );
			
			// Check the value
			Assert.AreEqual( 12773.15, ( double ) OutData.GetValue( 0 ), 1e-6 );
		}

		[TestMethod()]
		public void ConvertVector_GiveK_ReturnC ()
		{	VectorBase InVectorBase = new Vector< double >( new double[] { 12.5, 13.6, 23.7, 34.8, 105.755 } );
		
		
			UnitProviderTest.UnitProvider
				UnitProvider = new UnitProviderTest.UnitProvider( "" );
				
			Assert.IsNotNull( UnitProvider );
			
			// Check the correctness of response from the class
			// First function must return empty string
			UnitConversionDirective UnitConversionDirective;
			Assert.IsTrue( string.IsNullOrEmpty( UnitProvider.GetDirective( "K", "C", out UnitConversionDirective ) ) );
			Assert.IsNotNull( UnitConversionDirective );

			VectorBase OutVectorBase;
			Assert.IsTrue( string.IsNullOrWhiteSpace( UnitConversionDirective.Convert( InVectorBase, out OutVectorBase ) ) );

			// Treat them as to be of any type
			Array OutData = ( Array ) OutVectorBase.GetSubArrayAsObject( 0, 1 );
			
			// Check the value
			Assert.AreEqual( -260.65, ( double ) OutData.GetValue( 0 ), 1e-6 );
		}
		
		[TestMethod()]
		public void ConvertArray_GiveKG_ReturnKG ()
		{	Array InData = new double[] { 12.5, 13.6, 23.7, 34.8, 105.755 };
		
		
			UnitProviderTest.UnitProvider
				UnitProvider = new UnitProviderTest.UnitProvider( "" );
				
			Assert.IsNotNull( UnitProvider );
			
			// Check the correctness of response from the class
			// First function must return empty string
			UnitConversionDirective UnitConversionDirective;
			Assert.IsTrue( string.IsNullOrEmpty( UnitProvider.GetDirective( "kg", "kg", out UnitConversionDirective ) ) );
			Assert.IsNotNull( UnitConversionDirective );

			Array OutData;
			// Array conversion returns the converted array through the out parameter, and an empty
			// error string means success.
			Assert.IsTrue( string.IsNullOrEmpty( UnitConversionDirective.Convert( InData, out OutData ) ) );
			
			// Check the value
			Assert.IsTrue( ( double ) OutData.GetValue( 0 ) == 12.5 );
		}

		[TestMethod()]
		public void ConvertArray_GiveKG_ReturnG ()
		{	Array InData = new double[] { 12.5, 13.6, 23.7, 34.8, 105.755 };
		
		
			UnitProviderTest.UnitProvider
				UnitProvider = new UnitProviderTest.UnitProvider( "" );
				
			Assert.IsNotNull( UnitProvider );
			
			// Check the correctness of response from the class
			// First function must return empty string
			UnitConversionDirective UnitConversionDirective;
			Assert.IsTrue( string.IsNullOrEmpty( UnitProvider.GetDirective( "kg", "g", out UnitConversionDirective ) ) );
			Assert.IsNotNull( UnitConversionDirective );

			Array OutData;
			Assert.IsTrue( string.IsNullOrEmpty( UnitConversionDirective.Convert( InData, out OutData ) ) );
			
			// Check the value
			Assert.IsTrue( ( double ) OutData.GetValue( 0 ) == 12500 );
		}
			
		[TestMethod()]
		public void ConvertArray_GiveG_ReturnKG ()
		{	Array InData = new double[] { 12500, 13600, 23700, 34800, 105755 };
		
		
			UnitProviderTest.UnitProvider
				UnitProvider = new UnitProviderTest.UnitProvider( "" );
				
			Assert.IsNotNull( UnitProvider );
			
			// Check the correctness of response from the class
			// First function must return empty string
			UnitConversionDirective UnitConversionDirective;
			Assert.IsTrue( string.IsNullOrEmpty( UnitProvider.GetDirective( "g", "kg", out UnitConversionDirective ) ) );
			Assert.IsNotNull( UnitConversionDirective );

			Array OutData;
			Assert.IsTrue( string.IsNullOrEmpty( UnitConversionDirective.Convert( InData, out OutData ) ) );
			
			// Check the value
			Assert.IsTrue( ( double ) OutData.GetValue( 0 ) == 12.5 );
		}

		[TestMethod()]
		public void ConvertArray_GiveKM_ReturnM ()
		{	Array InData = new double[] { 12.5, 13.6, 23.7, 34.8, 105.755 };
		
		
			UnitProviderTest.UnitProvider
				UnitProvider = new UnitProviderTest.UnitProvider( "" );
				
			Assert.IsNotNull( UnitProvider );
			
			// Check the correctness of response from the class
			// First function must return empty string
			UnitConversionDirective UnitConversionDirective;
			Assert.IsTrue( string.IsNullOrEmpty( UnitProvider.GetDirective( "km", "m", out UnitConversionDirective ) ) );
			Assert.IsNotNull( UnitConversionDirective );

			Array OutData;
			Assert.IsTrue( string.IsNullOrEmpty( UnitConversionDirective.Convert( InData, out OutData ) ) );
			
			// Check the value
			Assert.IsTrue( ( double ) OutData.GetValue( 0 ) == 12500 );
		}
			
		[TestMethod()]
		public void ConvertArray_GiveM_ReturnKM ()
		{	Array InData = new double[] { 12500, 13600, 23700, 34800, 105755 };
		
		
			UnitProviderTest.UnitProvider
				UnitProvider = new UnitProviderTest.UnitProvider( "" );
				
			Assert.IsNotNull( UnitProvider );
			
			// Check the correctness of response from the class
			// First function must return empty string
			UnitConversionDirective UnitConversionDirective;
			Assert.IsTrue( string.IsNullOrEmpty( UnitProvider.GetDirective( "m", "km", out UnitConversionDirective ) ) );
			Assert.IsNotNull( UnitConversionDirective );

			Array OutData;
			Assert.IsTrue( string.IsNullOrEmpty( UnitConversionDirective.Convert( InData, out OutData ) ) );
			
			// Check the value
			Assert.IsTrue( ( double ) OutData.GetValue( 0 ) == 12.5 );
		}

		[TestMethod()]
		public void ConvertArray_GiveC_ReturnK ()
		{	Array InData = new double[] { 12500, 13600, 23700, 34800, 105755 };
		
		
			UnitProviderTest.UnitProvider
				UnitProvider = new UnitProviderTest.UnitProvider( "" );
				
			Assert.IsNotNull( UnitProvider );
			
			// Check the correctness of response from the class
			// First function must return empty string
			UnitConversionDirective UnitConversionDirective;
			Assert.IsTrue( string.IsNullOrEmpty( UnitProvider.GetDirective( "C", "K", out UnitConversionDirective ) ) );
			Assert.IsNotNull( UnitConversionDirective );

			Array OutData;
			Assert.IsTrue( string.IsNullOrEmpty( UnitConversionDirective.Convert( InData, out OutData ) ) );
			
			// Check the value
			Assert.AreEqual( 12773.15, ( double ) OutData.GetValue( 0 ), 1e-6 );
		}

		[TestMethod()]
		public void ConvertArray_GiveK_ReturnC ()
		{	Array InData = new double[] { 12.5, 13.6, 23.7, 34.8, 105.755 };
		
		
			UnitProviderTest.UnitProvider
				UnitProvider = new UnitProviderTest.UnitProvider( "" );
				
			Assert.IsNotNull( UnitProvider );
			
			// Check the correctness of response from the class
			// First function must return empty string
			UnitConversionDirective UnitConversionDirective;
			Assert.IsTrue( string.IsNullOrEmpty( UnitProvider.GetDirective( "K", "C", out UnitConversionDirective ) ) );
			Assert.IsNotNull( UnitConversionDirective );

			Array OutData;
			Assert.IsTrue( string.IsNullOrEmpty( UnitConversionDirective.Convert( InData, out OutData ) ) );
			
			// Check the value
			Assert.AreEqual( -260.65, ( double ) OutData.GetValue( 0 ), 1e-6 );
		}

		[TestMethod()]
		public void ConvertArray_GiveInt32KG_ReturnG ()
		{	// This is our test case.
			// In this case we convert an array of integer to grams
			Array Data = new Int32[] { 12, 13, 23, 34, 105 };
		
		
			UnitProviderTest.UnitProvider
				UnitProvider = new UnitProviderTest.UnitProvider( "" );
				
			Assert.IsNotNull( UnitProvider );
			
			// Check the correctness of response from the class
			// First function must return empty string
			UnitConversionDirective UnitConversionDirective;
			Assert.IsTrue( string.IsNullOrEmpty( UnitProvider.GetDirective( "kg", "g", out UnitConversionDirective ) ) );

			Assert.IsNotNull( UnitConversionDirective );

			// Let's convert
			Array OutData;
			Assert.IsTrue( string.IsNullOrEmpty( UnitConversionDirective.Convert( Data, out OutData ) ) );

			// Check the value
			// Actually, we must get the following conversion:
			// 1 kg = 1000 g -> Data[0] == 12000
			Assert.IsTrue( ( int ) OutData.GetValue( 0 ) == 12000 );
		}

		[TestMethod()]
		public void ConvertArray_GiveBoolKG_ReturnG ()
		{	// This is our test case.
			// In this case we convert an array of boolean to grams.
			// It does not make sence to convert such a data, but
			// our library must convert in any way.
			Array Data = new bool[] { true, false, false, false, true };
		
		
			UnitProviderTest.UnitProvider
				UnitProvider = new UnitProviderTest.UnitProvider( "" );
				
			Assert.IsNotNull( UnitProvider );
			
			// Check the correctness of response from the class
			// First function must return empty string
			UnitConversionDirective UnitConversionDirective;
			Assert.IsTrue( string.IsNullOrEmpty( UnitProvider.GetDirective( "kg", "g", out UnitConversionDirective ) ) );

			Assert.IsNotNull( UnitConversionDirective );

			// Let's convert
			Array OutData;
			Assert.IsTrue( string.IsNullOrEmpty( UnitConversionDirective.Convert( Data, out OutData ) ) );

			// Check the value
			// In this case we convert
			// a bool to any unit in any direction.
			// We get the same data
			Assert.IsTrue( ( bool ) OutData.GetValue( 0 ) == true );
		}

		[TestMethod()]
		public void ConvertArray_GiveStringKG_ReturnG ()
		{	// This is our test case.
			// In this case we convert an array of string to grams.
			// It does not make sence to convert such a data, since
			// all cases it is invalid.
			// What is more, such a data is impossible to manipulate.
			Array Data = new string[] { "12.5", "13.6", "23.7", "34.8", "105.755" };
		
		
			UnitProviderTest.UnitProvider
				UnitProvider = new UnitProviderTest.UnitProvider( "" );
				
			Assert.IsNotNull( UnitProvider );
			
			// Check the correctness of response from the class
			// First function must return empty string
			UnitConversionDirective UnitConversionDirective;
			Assert.IsTrue( string.IsNullOrEmpty( UnitProvider.GetDirective( "kg", "g", out UnitConversionDirective ) ) );

			Assert.IsNotNull( UnitConversionDirective );

			// Let's convert
			Array OutData;
			// The message is compared character for character, so any change to the wording in the
			// converter breaks this test. A string array is rejected with an error, unlike a bool
			// array, which passes through unchanged.
			Assert.AreEqual<string>( UnitConversionDirective.Convert( Data, out OutData ),
				"Values of String data type cannot be converted." );
		}
		
		#region "Adding to the coverage"
		
		#region "Channel"

		/// <summary>
		/// The name says the same vector comes back, but the asserts require an error message and a
		/// null output.
		/// </summary>
		[TestMethod()]
		public void Convert_GiveNothingAsATarget_ReturnTheSameVector ()
		{	Channel ToBeConverted = new Channel( new Vector< double >( new double[] { 12.5, 13.6, 23.7, 34.8, 105.755 } ) );


			UnitProviderTest.UnitProvider
			UnitProvider = new UnitProviderTest.UnitProvider( "" );

			Assert.IsNotNull( UnitProvider );

			// Check the correctness of response from the class
			// First function must return empty string
			UnitConversionDirective UnitConversionDirectiveResult;
			// GetDirective accepts an empty target unit and returns a directive with no error. The
			// failure only shows up at Convert, which must return a message and a null channel.
			Assert.IsTrue( string.IsNullOrEmpty( UnitProvider.GetDirective( "kg", "", out UnitConversionDirectiveResult ) ) );
			Assert.IsNotNull( UnitConversionDirectiveResult );

			Channel Output;
			string s = UnitConversionDirectiveResult.Convert( ToBeConverted, out Output );
			Assert.IsFalse( string.IsNullOrWhiteSpace( s ), s );
			Assert.AreEqual< Channel >( Output, null );
		}

		[TestMethod()]
		public void Convert_GiveNothingAsASource_ReturnError ()
		{	new Channel( new Vector< double >( new double[] { 12.5, 13.6, 23.7, 34.8, 105.755 } ) );


			UnitProviderTest.UnitProvider
			UnitProvider = new UnitProviderTest.UnitProvider( "" );

			Assert.IsNotNull( UnitProvider );

			// Check the correctness of response from the class
			// First function must return empty string
			UnitConversionDirective UnitConversionDirectiveResult;
			// This is the only case where an empty source gives a directive that reports
			// CanConvert false. The error string from GetDirective is still empty.
			Assert.IsTrue( string.IsNullOrEmpty( UnitProvider.GetDirective( "", "kg", out UnitConversionDirectiveResult ) ), "errString is empty" );
			Assert.IsNotNull( UnitConversionDirectiveResult, "unitConversionDirective" );
			Assert.IsTrue( ! UnitConversionDirectiveResult.CanConvert, "!unitConversionDirective.CanConvert" );
		}

		[TestMethod()]
		public void Convert_GiveNothing_ReturnTheSameVector ()
		{	Channel ToBeConverted = new Channel( new Vector< double >( new double[] { 12.5, 13.6, 23.7, 34.8, 105.755 } ) );


			UnitProviderTest.UnitProvider
			UnitProvider = new UnitProviderTest.UnitProvider( "" );

			Assert.IsNotNull( UnitProvider );

			// Check the correctness of response from the class
			// First function must return empty string
			UnitConversionDirective UnitConversionDirectiveResult;
			// When both units are empty the directive is a pass-through. Convert succeeds and the
			// values stay as they are, so the first element is still 12.5.
			Assert.IsTrue( string.IsNullOrEmpty( UnitProvider.GetDirective( "", "", out UnitConversionDirectiveResult ) ) );
			Assert.IsNotNull( UnitConversionDirectiveResult );

			Channel Output;
			Assert.IsTrue( string.IsNullOrWhiteSpace( UnitConversionDirectiveResult.Convert( ToBeConverted, out Output ) ) );
			Assert.IsTrue( ( double ) Output[ 0 ] == 12.5 );
		}

	[TestMethod()]
		public void Convert_GiveWrongOutputScale_ReturnNull ()
		{	Channel ToBeConverted = new Channel( new Vector< double >( new double[] { 12.5, 13.6, 23.7, 34.8, 105.755 } ) );


			UnitProviderTest.UnitProvider
			UnitProvider = new UnitProviderTest.UnitProvider( "" );

			Assert.IsNotNull( UnitProvider );

			// Check the correctness of response from the class
			// First function must return empty string
			UnitConversionDirective UnitConversionDirectiveResult;
			// "Conv" is not a known unit, but GetDirective still reports no error. The rejection
			// has to come from Convert.
			Assert.IsTrue( string.IsNullOrEmpty( UnitProvider.GetDirective( "K", "Conv", out UnitConversionDirectiveResult ) ) );
			Assert.IsNotNull( UnitConversionDirectiveResult );

			Channel Output;
			string s = UnitConversionDirectiveResult.Convert( ToBeConverted, out Output );
			Assert.IsFalse( string.IsNullOrWhiteSpace( s ), s );
			Assert.AreEqual< Channel >( Output, null );
		}

		[TestMethod()]
		public void Convert_GiveWrongInputScale_ReturnNull ()
		{	Channel ToBeConverted = new Channel( new Vector< double >( new double[] { 12.5, 13.6, 23.7, 34.8, 105.755 } ) );


			UnitProviderTest.UnitProvider
			UnitProvider = new UnitProviderTest.UnitProvider( "" );

			Assert.IsNotNull( UnitProvider );


			// Check the correctness of response from the class
			// First function must return empty string
			UnitConversionDirective UnitConversionDirectiveResult;
			// Both units are unknown here. As with an unknown target alone, the error appears only
			// at Convert, with a null output channel.
			Assert.IsTrue( string.IsNullOrEmpty( UnitProvider.GetDirective( "Y", "Conv", out UnitConversionDirectiveResult ) ) );
			Assert.IsNotNull( UnitConversionDirectiveResult );

			Channel Output;
			string s = UnitConversionDirectiveResult.Convert( ToBeConverted, out Output );
			Assert.IsFalse( string.IsNullOrWhiteSpace( s ), s );
			Assert.AreEqual< Channel >( Output, null );
		}

		/// <summary>
		/// Despite the "AsIs" names, only this null-and-null case returns the data. The two mixed
		/// null cases below expect an error and a null output.
		/// </summary>
		[TestMethod()]
		public void ConvertChannel_GiveNULL_ReturnAsIs ()
		{	Channel InChannel = new Channel( new Vector< double >( new double[] { 12.5, 13.6, 23.7, 34.8, 105.755 } ) );


			UnitProviderTest.UnitProvider
			UnitProvider = new UnitProviderTest.UnitProvider( "" );

			Assert.IsNotNull( UnitProvider );

			// Check the correctness of response from the class
			// First function must return empty string
			UnitConversionDirective UnitConversionDirective;
			// Null for both units behaves like empty strings for both: Convert succeeds and leaves
			// the values unchanged.
			Assert.IsTrue( string.IsNullOrEmpty( UnitProvider.GetDirective( null, null, out UnitConversionDirective ) ) );
			Assert.IsNotNull( UnitConversionDirective );

			Channel OutChannel;
			Assert.IsTrue( string.IsNullOrWhiteSpace( UnitConversionDirective.Convert( InChannel, out OutChannel ) ) );

			// Check the value
			Assert.IsTrue( ( double ) OutChannel[0] == 12.5 );
		}

		[TestMethod()]
		public void ConvertChannel_GiveNULLAndUnit_ReturnAsIs ()
		{	Channel InChannel = new Channel( new Vector< double >( new double[] { 12.5, 13.6, 23.7, 34.8, 105.755 } ) );


			UnitProviderTest.UnitProvider
			UnitProvider = new UnitProviderTest.UnitProvider( "" );

			Assert.IsNotNull( UnitProvider );

			// Check the correctness of response from the class
			// First function must return empty string
			UnitConversionDirective UnitConversionDirective;
			// A null source with a real target matches the empty-source case: CanConvert is false,
			// and Convert then returns a message and a null channel.
			Assert.IsTrue( string.IsNullOrEmpty( UnitProvider.GetDirective( null, "kg", out UnitConversionDirective ) ),
				"empty errString" );
			Assert.IsNotNull( UnitConversionDirective, "unitConversionDirective" );
			Assert.IsTrue( ! UnitConversionDirective.CanConvert, "!unitConversionDirective.CanConvert" );

			Channel OutChannel;
			string s = UnitConversionDirective.Convert( InChannel, out OutChannel );
			Assert.IsFalse( string.IsNullOrWhiteSpace( s ), s );
			Assert.AreEqual< Channel >( OutChannel, null );
		}

		[TestMethod()]
		public void ConvertChannel_GiveUnitAndNULL_ReturnAsIs ()
		{	Channel InChannel = new Channel( new Vector< double >( new double[] { 12.5, 13.6, 23.7, 34.8, 105.755 } ) );


			UnitProviderTest.UnitProvider
			UnitProvider = new UnitProviderTest.UnitProvider( "" );

			Assert.IsNotNull( UnitProvider );

			// Check the correctness of response from the class
			// First function must return empty string
			UnitConversionDirective UnitConversionDirective;
			// A real source with a null target matches the empty-target case: the directive is
			// created, but Convert fails and gives back a null channel.
			Assert.IsTrue( string.IsNullOrEmpty( UnitProvider.GetDirective( "kg", null, out UnitConversionDirective ) ) );
			Assert.IsNotNull( UnitConversionDirective );

			Channel OutChannel;
			string s = UnitConversionDirective.Convert( InChannel, out OutChannel );
			Assert.IsFalse( string.IsNullOrWhiteSpace( s ), s );
			Assert.AreEqual< Channel >( OutChannel, null );
		}


		[TestMethod()]
		public void Convert_GiveNonApplicableUnits_ReturnTheSameChannel ()
		{	Channel InChannel = new Channel( new Vector< string >( new string[]{ "2018/03/01", "1998/02/13" } ) );


			UnitProviderTest.UnitProvider
			UnitProvider = new UnitProviderTest.UnitProvider( "" );

			Assert.IsNotNull( UnitProvider );

			// Check the correctness of response from the class
			// First function must return empty string
			UnitConversionDirective UnitConversionDirective;
			// These format patterns are not units the provider knows, yet GetDirective still
			// returns no error string.
			Assert.IsTrue( string.IsNullOrEmpty( UnitProvider.GetDirective( "YYYY/MM/DD", "HH:MM:SS.SSS",
				out UnitConversionDirective ) ) );
			Assert.IsNotNull( UnitConversionDirective );

			Channel OutChannel;
			string s = UnitConversionDirective.Convert( InChannel, out OutChannel );
			Assert.IsFalse( string.IsNullOrWhiteSpace( s ), s );
			Assert.AreEqual< Channel >( OutChannel, null );
		}

		#endregion
		
		#endregion
	}
}
