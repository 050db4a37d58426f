/*
 * Integration tests that drive two COM objects, a test-data accessor and a property-value holder,
 * against the IntegrationTest instances named in their connect strings. Each COM object is created
 * lazily by a retrying property getter and cached in a field. MSTest builds a new class instance
 * for each test, so every test starts with fresh objects. Property tests fill an IPropertyValue
 * with SetValue, read it back with GetValue, and check the array type, length and DataType that
 * result. Store tests follow a sequence of Connect, then CreateChildren, SetProperties or Delete,
 * then an optional Disconnect and reconnect, then GetProperties or ListChildren, then Disconnect.
 * An assembly-level initializer restores instance folders and starts an executable before any test
 * runs.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;

using Microsoft.VisualStudio.TestTools.UnitTesting;

using BRARANIX.LabCalc.TestData.Cache;
using BRARANIX.LabCalc.TestData.DataModel;
using BRARANIX.LabCalc.Environment.Utilities;
using BRARANIX.LabCalc.TestData.Transformation;
using BRARANIX.LabCalc.Calculation.Tracker.File;
using BRARANIX.LabCalc.TestData;
using System.Reflection;
using System.Diagnostics;
using System.Security;

using BRARANIX.LabCalc;
using System.Threading;

namespace IntegrationTesting
{
#pragma warning disable 0618
   [TestClass] public class Test_Cache_usage
   {
      /// <summary>
      /// Connect string shared by Cache_Instance_Connect, Cache_Channels_Creating and
      /// Cache_Channels_Deleted. The other store tests pass their own literal with a different
      /// -ssid value.
      /// </summary>
      string constr = "-i IntegrationTest -ssid \"build\" ";
      /// <summary>
      /// Backing fields for the lazy getters below. There are two accessors and two property
      /// holders so that one test can hold two separate connections, as Cache_ListTestsInOtherSSis
      /// does, or pass two properties in one SetProperties array.
      /// </summary>
      private ITestDataAccessor _server;
      private ITestDataAccessor _server2;
      private IPropertyValue _prop2;
      private IPropertyValue _prop;
      private ITestDataAccessor server
      {
         // Returns the cached accessor and creates it on first use. Creation is tried up to ten
         // times. After an exception the loop records the message and sleeps 100 ms before the
         // next try, so the getter throws with the last message after about one second of
         // failures. If the new object does not cast to ITestDataAccessor, the as-cast leaves the
         // field null and null is returned; the tests' AreNotEqual(null, ...) checks catch that,
         // and the next access tries again.
         get
         {
            string errMsg = string.Empty;
            for (int i = 0; i < 10; i++)
            {
               try
               {
                  if (_server == null)
                  {
                     TestDataAccessorCOMobject comobject = new TestDataAccessorCOMobject();
                     _server = comobject as ITestDataAccessor;
                  }

                  return _server;
               }
               catch (Exception ex)
               {
                  errMsg = ex.Message;
               }

               Thread.Sleep(100);
            }

            throw new Exception("Cannot create COM-ITestDataAccessor: " + errMsg);
         }
         set { _server = value; }
      }

      /// <summary>
      /// Same retrying lazy creation as server, kept in its own field so that it yields a second,
      /// separate COM instance with its own connection.
      /// </summary>
      private ITestDataAccessor server2
      {
         get
         {
            string errMsg = string.Empty;
            for (int i = 0; i < 10; i++)
            {
               try
               {
                  if (_server2 == null)
                  {
                     TestDataAccessorCOMobject comobject = new TestDataAccessorCOMobject();
                     _server2 = comobject as ITestDataAccessor;
                  }

                  return _server2;
               }
               catch (Exception ex)
               {
                  errMsg = ex.Message;
               }

               Thread.Sleep(100);
            }

            throw new Exception("Cannot create COM-ITestDataAccessor: " + errMsg);
         }
         set { _server2 = value; }
      }

      /// <summary>
      /// Same pattern for the second property holder. Cache_SetChannelUnit, the rename tests and
      /// Cache_SetChannelPropertis_Test use it so that two named properties can be set or sent side
      /// by side.
      /// </summary>
      private IPropertyValue prop2
      {
         get
         {
            string errMsg = string.Empty;
            for (int i = 0; i < 10; i++)
            {
               try
               {
                  if (_prop2 == null)
                  {
                     PropertyValueCOMobject obj = new PropertyValueCOMobject();
                     _prop2 = obj as IPropertyValue;
                  }

                  return _prop2;
               }
               catch (Exception ex)
               {
                  errMsg = ex.Message;
               }

               Thread.Sleep(100);
            }

            throw new Exception("Cannot create COM-IPropertyValue: " + errMsg);
         }
         set { _prop2 = value; }
      }

      /// <summary>
      /// Primary property holder, created the same way. The field lives as long as the test
      /// instance, so its Name, DataType and value carry over from one step of a test to the next.
      /// </summary>
      private IPropertyValue prop
      {
         get
         {
            string errMsg = string.Empty;
            for (int i = 0; i < 10; i++)
            {
               try
               {
                  if (_prop == null)
                  {
                     PropertyValueCOMobject obj = new PropertyValueCOMobject();
                     _prop = obj as IPropertyValue;
                  }

                  return _prop;
               }
               catch (Exception ex)
               {
                  errMsg = ex.Message;
               }

               Thread.Sleep(100);
            }

            throw new Exception("Cannot create COM-IPropertyValue: " + errMsg);
         }
         set { _prop = value; }
      }

      /// <summary>
      /// Runs the same null set-and-get sequence as Cache_PropertyGet_Null_Vector inside a
      /// catch-all. No outcome of these calls, including a failure of the getter, makes the test
      /// fail.
      /// </summary>
      [TestMethod, Priority(1)] public void Cache_FirstTEst_mockup()
      {
         try
         {
            object value = null;
            prop.SetValue(value, string.Empty, false);
            prop.GetValue(DataType.Null, string.Empty, ref value);
            prop.GetValue(DataType.Double, string.Empty, ref value);
         }
         catch
         {
         }
      }

      [TestMethod, Priority(1)] public void Cache_PropertyGet_Null_Vector()
      {
         // A null value stored with autoCast false is read two ways. Requested as DataType.Null,
         // the output stays null; requested as DataType.Double, it comes back as an empty double[]
         // rather than null.
         Assert.AreNotEqual(null, prop, "PropertyValue COM-object is NULL.");

         object value = null;
         prop.SetValue(value, string.Empty, false);
         prop.GetValue(DataType.Null, string.Empty, ref value);
         Assert.AreEqual(null, value, "prop.GetValue does not return NULL array.");

         // value is still null from the previous read, so the non-null array checked here is
         // produced by this GetValue call itself.
         prop.GetValue(DataType.Double, string.Empty, ref value);
         Assert.AreNotEqual(null, value, "prop.GetValue does not return NULL array.");
         Assert.AreEqual(typeof(double[]), value.GetType(), "GetProperty as DataType.Double does not return a double[].");
         double[] vect = value as double[];
         Assert.AreNotEqual(null, vect, "prop.GetValue does not return double[].");
         Assert.AreEqual(0, vect.Length, "prop.GetValue does not return double[] with length = 0.");
      }

      [TestMethod, Priority(1)] public void Cache_PropertyGet_Scalar()
      {
         int number = 76767;
         Assert.AreNotEqual(null, prop, "PropertyValue COM-object is NULL.");

         // The number is stored as its string form "76767". Reading it with DataType.Int32
         // converts it back and wraps the scalar in a one-element int[] whose element must equal
         // 76767.
         prop.SetValue(number.ToString(), string.Empty, false);

         object value = null;
         // Requested as DataType.Null, the output is null even though a value is stored. The
         // requested type, not the stored one, decides the shape of the output.
         prop.GetValue(DataType.Null, string.Empty, ref value);
         Assert.AreEqual(null, value, "Get DataType.Null return not NULL array.");

         prop.GetValue(DataType.Int32, string.Empty, ref value);
         Assert.AreNotEqual(null, value, "prop.GetValue return NULL array.");
         Assert.AreEqual(typeof(int[]), value.GetType(), "GetProperty as DataType.Double does not return a double[].");
         int[] vect = value as int[];
         Assert.AreNotEqual(null, vect, "prop.GetValue does not return double[].");
         Assert.AreEqual(1, vect.Length, "prop.GetValue does not return double[] with length = 0.");
         Assert.AreEqual(number, vect[0], "vector[0] is not equal (" + number + ").");
      }

      [TestMethod, Priority(1)] public void Cache_PropertyDataType_manupulation()
      {
         int number = 76767;
         Assert.AreNotEqual(null, prop, "PropertyValue COM-object is NULL.");

         // With autoCast false, SetValue takes its DataType from the value, so a string input
         // leaves the property as DataType.String.
         prop.SetValue(number.ToString(), string.Empty, false);
         Assert.AreEqual(DataType.String, prop.DataType, "Property DataType changed.");

         ((dynamic)prop).DataType = DataType.Null;
         // After DataType.Null is forced, a SetValue with autoCast true keeps the forced type
         // instead of switching to String. The next assertion checks that a forced Double holds
         // without any SetValue. The assignments go through dynamic, so they bind at runtime
         // against the COM object.
         prop.SetValue(number.ToString(), string.Empty, true);
         Assert.AreEqual(DataType.Null, prop.DataType, "Property DataType changed.");

         ((dynamic)prop).DataType = DataType.Double;
         Assert.AreEqual(DataType.Double, prop.DataType, "Property DataType changed.");

         ((dynamic)prop).DataType = DataType.String;
         // Passing an int with autoCast true while the type is String must leave the type at
         // String.
         prop.SetValue(number, string.Empty, true);
         Assert.AreEqual(DataType.String, prop.DataType, "Property DataType does not change when reset vector.");
      }

      [TestMethod, Priority(1)] public void Cache_SetChannelUnit()
      {
         // Copies Units.dat from the Demo_UnitConversion input folder into the
         // IntegrationTest_UnitTransformation folder. This must happen before Connect, because the
         // -udb argument points at the copied file.
         Tools_IT.FileCopy(Constants_IT.dataPath + "IntegrationTest\\IntegrationTestsData\\InputFiles\\Demo_UnitConversion", Constants_IT.dataPath + "IntegrationTest_UnitTransformation", "Units.dat");
         server.Connect("-i IntegrationTest_UnitTransformation -udb \"" + Constants_IT.dataPath + "IntegrationTest_UnitTransformation\\Units.dat\"");

         // Both locals alias the class-level holders, so later SetValue calls on uname and
         // udatatype change prop and prop2.
         IPropertyValue uname = prop;
         IPropertyValue udatatype = prop2;

         // set equal unit names
         uname.Name = "Unit";
         ((dynamic)uname).DataType = DataType.String;
         // Unit is a String property and DataType an Int32 property. Each value is set as a
         // one-element array, and the DataType array holds the enum value itself.
         udatatype.Name = "DataType";
         ((dynamic)udatatype).DataType = DataType.Int32;

         uname.SetValue(new string[] { "cm3" }, "", false);
         udatatype.SetValue(new DataType[] { DataType.Double }, "", false);

         int[] failedIndexes;
         string[] errorMessages;
         // Inserts a channel with both properties in one call. An empty failedIndexes array counts
         // as success, which requires cm3 to be accepted with the copied unit file.
         server.SetProperties(@"\[Test]SetChannelUnit\[Section]sec\[Channel]channelDoubleIncm3", new IPropertyValue[] { uname, udatatype }, SetMode.Insert, out failedIndexes, out errorMessages);
         Assert.IsTrue(failedIndexes.Length == 0, "It is not possible to create channel channelDoubleIncm3 with existing cm3-unit in unit.dat file");

         // set different unit names
         uname.SetValue(new string[] { "cm4" }, "", false);
         udatatype.SetValue(new DataType[] { DataType.Int32 }, "", false);
         // The cm4 insert has no assertion on failedIndexes or errorMessages. The test only needs
         // the call to complete before Disconnect.
         server.SetProperties(@"\[Test]SetChannelUnit\[Section]sec\[Channel]channelInt32Incm4", new IPropertyValue[] { uname, udatatype }, SetMode.Insert, out failedIndexes, out errorMessages);

         server.Disconnect();
      }

      [TestMethod, Priority(1)] public void Cache_DataType_from_object()
      {
         // obj holds a boxed int. The cast below first unboxes it to int and then converts that
         // int to the enum.
         object obj = 13;
         // The enum's integer code 13 maps to DataType.String, which the DataType checks
         // elsewhere compare against.
         DataType actual = (DataType)(int)obj;
         Assert.AreEqual(DataType.String, actual);
      }

      [TestMethod, Priority(1)] public void Cache_Convert_Scalar_to_Array()
      {
         int value = 777;
         object obj = value;
         // For the boxed 777, obj.GetType() is System.Int32, so CreateInstance builds an int[1].
         // SetValue unboxes into slot 0, the as-cast to int[] succeeds, and src[0] is 777.
         Array ar = Array.CreateInstance(obj.GetType(), 1);
         ar.SetValue(obj, 0);
         int[] src = ar as int[];
         Assert.AreEqual(src[0], value);
      }

      [TestMethod, Priority(1)] public void Cache_Property_GetSet_Test()
      {
         Assert.AreNotEqual(null, prop, "PropertyValue COM-object is NULL.");

         object val = null;

         //***********
         // Test case //
         //***********
         //set prop as Scalar `name`
         prop.SetValue("name2", string.Empty, false);
         // A plain string stored with autoCast false makes the property a String array. IsArray is
         // true, and GetValue returns a one-element string[] holding "name2".
         Assert.AreEqual(true, ((dynamic)prop).IsArray);
         Assert.AreEqual(DataType.String, prop.DataType);

         prop.GetValue(DataType.String, string.Empty, ref val);
         Assert.AreNotEqual(null, val);
         string[] value = val as string[];
         Assert.AreEqual(1, value.Length);
         Assert.AreEqual("name2", value[0]);

         // Renaming the property does not touch its value; only the Name round trip is checked.
         prop.Name = "Name";
         Assert.AreEqual("Name", prop.Name);

         // Forces a collection and waits for finalizers, so COM wrappers that are no longer
         // referenced are finalized before the test method returns.
         System.GC.Collect();
         System.GC.WaitForPendingFinalizers();
      }

      [TestMethod, Priority(1)] public void Cache_SetChannelPropertis_Test()
      {
         Assert.AreNotEqual(null, server, "TestDataAccessor COM-object is NULL.");

         // Connects with SSID-3. Cache_RenameTest, Cache_Channel_SetFathers and the two null-value
         // tests use the same value and share its tree.
         server.Connect("-i IntegrationTest -ssid \"SSID-3\" ");

         int[] failedIndexes;
         string[] errorMessages;

         // create Test1 with Sec1

         string[] names = { "CH1", "CH2" };
         // The Update calls below on Test1 and on Test1\Sec1 rely on these nodes existing after
         // this call. The call's out arrays are not asserted.
         server.CreateChildren(@"\[Test]Test1\[Section]Sec1", Entity.Channel, names, out failedIndexes, out errorMessages);

         prop2.Name = "Description";
         prop2.SetValue("New Test1 Description", string.Empty, false);

         IPropertyValue[] t = { prop2 };
         // SetMode.Update changes the Description of the existing Test1 node. The read-back loop
         // asserts only when a property named Description is among those returned.
         server.SetProperties(@"\[Test]Test1", t, SetMode.Update, out failedIndexes, out errorMessages);

         IPropertyValue[] properties = null;
         server.GetProperties(@"\[Test]Test1", PropertyKind.All, out properties);
         foreach (IPropertyValue pp in properties)
         {
            string name = pp.Name;
            DataType dt = pp.DataType;
            bool ia = ((dynamic)pp).IsArray;
            if ("Description".Equals(name))
            {
               object val = null;
               Assert.AreEqual(true, pp.GetValue(DataType.String, string.Empty, ref val));
               string[] vectors = val as string[];
               Assert.AreEqual("New Test1 Description", vectors[0]);
            }
         }

         // modify Sec1 name
         prop2.Name = "Name";
         // Setting the Name property of Sec1 renames the section. The read that follows therefore
         // uses the new path New_Section1_Name, not the old uri.
         prop2.SetValue("New_Section1_Name", string.Empty, false);
         String uri = @"\[Test]Test1\[Section]Sec1";
         server.SetProperties(uri, new IPropertyValue[] { prop2 }, SetMode.Update, out failedIndexes, out errorMessages);
         server.GetProperties(@"\[Test]Test1\[Section]New_Section1_Name", PropertyKind.All, out properties);
         foreach (IPropertyValue pp in properties)
         {
            string name = pp.Name;
            DataType dt = pp.DataType;
            bool ia = ((dynamic)pp).IsArray;
            if ("Name".Equals(name))
            {
               object val = null;
               Assert.AreEqual(true, pp.GetValue(DataType.String, string.Empty, ref val));
               string[] vectors = val as string[];
               Assert.AreEqual("New_Section1_Name", vectors[0]);
            }
         }

         server.Disconnect();
         // Forces a collection and waits for finalizers after Disconnect, so the wrappers this
         // test no longer references are finalized before it returns.
         System.GC.Collect();
         System.GC.WaitForPendingFinalizers();
      }

      [TestMethod, Priority(1)] public void Cache_Property_GetSetVector_Test()
      {
         // The two Convert results are discarded. These calls fail the test only if a conversion
         // between double and string arrays throws.
         ArrayExtensions.Convert(new double[] { 1.0, 2.0, 3.0 }, typeof(string));
         ArrayExtensions.Convert(new string[] { "1", "2", "3" }, typeof(double));

         Assert.AreNotEqual(null, prop, "PropertyValue COM-object is NULL.");

         // A scalar 7 with autoCast false sets DataType.Int32 and is still held as an array. The
         // double[] that follows replaces it and switches the type to Double.
         Assert.AreEqual(true, prop.SetValue(7, string.Empty, false), "prop.SetValue #1");
         Assert.AreEqual(DataType.Int32, prop.DataType);
         Assert.AreEqual(true, ((dynamic)prop).IsArray);
         Assert.AreEqual(true, prop.SetValue(new double[] { 1.21, 2.1, 3.1, 4.1 }, string.Empty, false), "prop.SetValue #2");
         Assert.AreEqual(DataType.Double, prop.DataType);
         Assert.AreEqual(true, ((dynamic)prop).IsArray);

         object value = null;
         // Reading with the stored type must return the four doubles unchanged, and they are
         // compared exactly.
         Assert.AreEqual(true, prop.GetValue(DataType.Double, string.Empty, ref value), "prop.GetValue #1");
         Assert.AreNotEqual(null, value);
         double[] vect = value as double[];
         Assert.AreEqual(4, vect.Length);
         Assert.AreEqual(1.21, vect[0]);
         Assert.AreEqual(2.1, vect[1]);
         Assert.AreEqual(3.1, vect[2]);
         Assert.AreEqual(4.1, vect[3]);

         // Storing strings switches the type to String. GetValue with DataType.Double then
         // converts on the way out, parsing "1" to "4" into 1.0 to 4.0.
         Assert.AreEqual(true, prop.SetValue(new string[] { "1", "2", "3", "4" }, string.Empty, false), "prop.SetValue #3");
         Assert.AreEqual(DataType.String, prop.DataType);
         Assert.AreEqual(true, ((dynamic)prop).IsArray);

         value = null;
         Assert.AreEqual(true, prop.GetValue(DataType.Double, string.Empty, ref value), "prop.GetValue #2");
         Assert.AreNotEqual(null, value);
         vect = value as double[];
         Assert.AreEqual(4, vect.Length);
         Assert.AreEqual(1.0, vect[0]);
         Assert.AreEqual(2.0, vect[1]);
         Assert.AreEqual(3.0, vect[2]);
         Assert.AreEqual(4.0, vect[3]);

         System.GC.Collect();
         System.GC.WaitForPendingFinalizers();
      }

      [TestMethod, Priority(1)] public void Cache_SetValues()
      {
         Assert.AreNotEqual(null, server, "TestDataAccessor COM-object is NULL.");
         Assert.AreNotEqual(null, prop, "PropertyValue COM-object is NULL.");

         // Connects with SSID-1, which Cache_Change_DataType, Cache_InsertValues,
         // Cache_UpdateValues, Cache_RemoveValues, both rename tests and the casting test also
         // use.
         server.Connect("-i IntegrationTest -ssid \"SSID-1\" ");

         prop.Name = "Vector";
         Assert.AreEqual(true, prop.SetValue(new double[] { 1, 22, 333, 4444, 55555 }, string.Empty, false));

         int[] failedIndexes;
         string[] errorMessages;
         string uri = @"\[Test]Cache_SetValues\[Section]Sec1\[Channel]CH1";
         // Writes the five doubles into channel CH1 with SetMode.Insert. Both out arrays must come
         // back empty.
         server.SetProperties(uri, new IPropertyValue[] { prop }, SetMode.Insert, out failedIndexes, out errorMessages);
         Assert.AreEqual(true, failedIndexes.Length == 0);
         Assert.AreEqual(true, errorMessages.Length == 0);

         // Disconnecting and reconnecting before the read means the values are read in a new
         // session, not in the one that wrote them.
         server.Disconnect();
         server.Connect("-i IntegrationTest -ssid \"SSID-1\" ");
         IPropertyValue[] properties = null;
         server.GetProperties(uri, PropertyKind.All, out properties);
         // properties[0] is taken to be Vector, so this check depends on the order in which
         // GetProperties returns properties. The doubles are read as strings: 1.0 comes back as
         // "1" and 55555.0 as "55555".
         IPropertyValue prop_Vector = properties[0];
         object val_Vector = null;
         Assert.AreEqual(true, prop_Vector.GetValue(DataType.String, string.Empty, ref val_Vector));
         string[] result = val_Vector as string[];
         Assert.AreEqual(5, result.Length);
         Assert.AreEqual("1", result[0]);
         Assert.AreEqual("22", result[1]);
         Assert.AreEqual("333", result[2]);
         Assert.AreEqual("4444", result[3]);
         Assert.AreEqual("55555", result[4]);

         server.Disconnect();
      }

      [TestMethod, Priority(1)] public void Cache_Change_DataType()
      {
         Assert.AreNotEqual(null, server, "TestDataAccessor COM-object is NULL.");
         Assert.AreNotEqual(null, prop, "PropertyValue COM-object is NULL.");

         server.Connect("-i IntegrationTest -ssid \"SSID-1\" ");

         prop.Name = "Vector";
         Assert.AreEqual(true, prop.SetValue(new double[] { 1, 22, 333, 4444, 55555 }, string.Empty, false));

         int[] failedIndexes;
         string[] errorMessages;
         // Channel CH3 sits beside CH1 under the same Cache_SetValues section.
         string uri = @"\[Test]Cache_SetValues\[Section]Sec1\[Channel]CH3";
         server.SetProperties(uri, new IPropertyValue[] { prop }, SetMode.Insert, out failedIndexes, out errorMessages);
         Assert.AreEqual(true, failedIndexes.Length == 0);
         Assert.AreEqual(true, errorMessages.Length == 0);

         server.Disconnect();
         server.Connect("-i IntegrationTest -ssid \"SSID-1\" ");

         // Reuses the same prop under a new Name, replacing the Vector value it held. The new
         // value is an int[] holding the enum's integer code.
         prop.Name = "DataType";
         int[] vect = { (int)DataType.String };
         prop.SetValue(vect, string.Empty, false);
         server.SetProperties(uri, new IPropertyValue[] { prop }, SetMode.Insert, out failedIndexes, out errorMessages);

         IPropertyValue[] properties = null;
         server.GetProperties(uri, PropertyKind.All, out properties);
         foreach (IPropertyValue p in properties)
         {
            string name = p.Name;
            DataType dt = p.DataType;
            bool ia = ((dynamic)p).IsArray;

            if ("DataType".Equals(name))
            {
               object val = null;
               p.GetValue(DataType.String, string.Empty, ref val);
               string[] ss = val as string[];
               // The stored DataType is read back as a string and compared with "13", the integer
               // code that Cache_DataType_from_object checks against DataType.String.
               Assert.AreEqual("13", ss[0]);
            }
         }

         server.Disconnect();
      }

      [TestMethod, Priority(1)] public void Cache_InsertValues()
      {
         Assert.AreNotEqual(null, server, "TestDataAccessor COM-object is NULL.");
         Assert.AreNotEqual(null, prop, "PropertyValue COM-object is NULL.");

         server.Connect("-i IntegrationTest -ssid \"SSID-1\" ");

         prop.Name = "Vector";
         prop.SetValue(new int[] { 1, 2, 3, 4, 5 }, string.Empty, false);

         int[] failedIndexes;
         string[] errorMessages;
         // UriHandler wraps the channel path so that a fragment can be added later. The first
         // insert passes the handler itself and writes the full vector 1 to 5.
         UriHandler uri = UriHandler.Create(@"\[Test]Cache_SetValues\[Section]Sec1\[Channel]InsertValues");
         server.SetProperties(uri, new IPropertyValue[] { prop }, SetMode.Insert, out failedIndexes, out errorMessages);

         Assert.AreEqual(0, failedIndexes.Length);
         Assert.AreEqual(0, errorMessages.Length);

         // With row set to 2, the next Insert places 7,7,7 before index 2 of [1,2,3,4,5], giving
         // [1,2,7,7,7,3,4,5] of length 8. The request is sent as uri.ToString(), and the read goes
         // through uri.CurrentUri, expecting all eight elements.
         uri.Fragment["row"] = "2";
         prop.SetValue(new int[] { 7, 7, 7 }, string.Empty, false);

         server.SetProperties(uri.ToString(), new IPropertyValue[] { prop }, SetMode.Insert, out failedIndexes, out errorMessages);

         IPropertyValue[] properties = null;
         server.GetProperties(uri.CurrentUri, PropertyKind.All, out properties);
         IPropertyValue prop_Vector = properties[0];
         object val_Vector = null;
         Assert.AreEqual(true, prop_Vector.GetValue(DataType.String, string.Empty, ref val_Vector));
         string[] result = val_Vector as string[];
         Assert.AreEqual(8, result.Length);
         Assert.AreEqual("1", result[0]);
         Assert.AreEqual("2", result[1]);
         Assert.AreEqual("7", result[2]);
         Assert.AreEqual("7", result[3]);
         Assert.AreEqual("7", result[4]);
         Assert.AreEqual("3", result[5]);
         Assert.AreEqual("4", result[6]);
         Assert.AreEqual("5", result[7]);

         server.Disconnect();
      }

      [TestMethod, Priority(1)] public void Cache_UpdateValues()
      {
         Assert.AreNotEqual(null, server, "TestDataAccessor COM-object is NULL.");
         Assert.AreNotEqual(null, prop, "PropertyValue COM-object is NULL.");

         server.Connect("-i IntegrationTest -ssid \"SSID-1\" ");

         prop.Name = "Vector";
         prop.SetValue(new int[] { 5, 4, 3, 2, 1 }, string.Empty, false);

         int[] failedIndexes;
         string[] errorMessages;
         UriHandler uri = UriHandler.Create(@"\[Test]Cache_UpdateValues\[Section]Sec1\[Channel]InsertValues");
         server.SetProperties(uri, new IPropertyValue[] { prop }, SetMode.Insert, out failedIndexes, out errorMessages);

         // The reconnect between the insert and the update means the update works on the vector as
         // stored, in a new session.
         server.Disconnect();
         server.Connect("-i IntegrationTest -ssid \"SSID-1\" ");

         // With row set to 0, SetMode.Update overwrites in place. [8,8,8] replaces the first three
         // elements of [5,4,3,2,1], giving [8,8,8,2,1] at the unchanged length of 5.
         uri.Fragment["row"] = "0";
         prop.SetValue(new int[] { 8, 8, 8 }, string.Empty, false);

         server.SetProperties(uri.ToString(), new IPropertyValue[] { prop }, SetMode.Update, out failedIndexes, out errorMessages);

         Assert.AreEqual(0, failedIndexes.Length);
         Assert.AreEqual(0, errorMessages.Length);

         IPropertyValue[] properties = null;
         server.GetProperties(uri.CurrentUri, PropertyKind.All, out properties);
         IPropertyValue prop_Vector = properties[0];
         object val_Vector = null;
         Assert.AreEqual(true, prop_Vector.GetValue(DataType.Int32, string.Empty, ref val_Vector));
         int[] result = val_Vector as int[];
         Assert.AreEqual(5, result.Length);
         Assert.AreEqual(8, result[0]);
         Assert.AreEqual(8, result[1]);
         Assert.AreEqual(8, result[2]);
         Assert.AreEqual(2, result[3]);
         Assert.AreEqual(1, result[4]);

         server.Disconnect();
      }

      [TestMethod, Priority(1)] public void Cache_RemoveValues()
      {
         Assert.AreNotEqual(null, server, "TestDataAccessor COM-object is NULL.");
         Assert.AreNotEqual(null, prop, "PropertyValue COM-object is NULL.");

         server.Connect("-i IntegrationTest -ssid \"SSID-1\" ");

         prop.Name = "Vector";
         prop.SetValue(new int[] { 5, 4, 3, 2, 1 }, string.Empty, false);

         int[] failedIndexes;
         string[] errorMessages;
         UriHandler uri = UriHandler.Create(@"\[Test]Cache_RemoveValues\[Section]Sec1\[Channel]InsertValues");
         server.SetProperties(uri, new IPropertyValue[] { prop }, SetMode.Insert, out failedIndexes, out errorMessages);
         // row 1 and length 2, with an empty array and SetMode.Reset, remove two elements starting
         // at index 1. [5,4,3,2,1] loses 4 and 3 and becomes [5,2,1].
         uri.Fragment["row"] = "1";
         uri.Fragment["length"] = "2";
         prop.SetValue(new int[] { }, string.Empty, false);
         server.SetProperties(uri.ToString(), new IPropertyValue[] { prop }, SetMode.Reset, out failedIndexes, out errorMessages);

         Assert.AreEqual(0, failedIndexes.Length);
         Assert.AreEqual(0, errorMessages.Length);

         IPropertyValue[] properties = null;
         server.GetProperties(uri.CurrentUri, PropertyKind.All, out properties);
         IPropertyValue prop_Vector = properties[0];
         object val_Vector = null;
         Assert.AreEqual(true, prop_Vector.GetValue(DataType.Int32, string.Empty, ref val_Vector));
         int[] result = val_Vector as int[];
         Assert.AreEqual(3, result.Length);
         Assert.AreEqual(5, result[0]);
         Assert.AreEqual(2, result[1]);
         Assert.AreEqual(1, result[2]);

         server.Disconnect();
      }

      [TestMethod, Priority(1)] public void Cache_Rename_Channel()
      {
         Assert.AreNotEqual(null, server, "TestDataAccessor COM-object is NULL.");
         Assert.AreNotEqual(null, prop, "PropertyValue COM-object is NULL.");
         Assert.AreNotEqual(null, prop2, "PropertyValue COM-object is NULL.");

         server.Connect("-i IntegrationTest -ssid \"SSID-1\" ");

         prop.Name = "Vector";
         prop.SetValue(new int[] { 1, 2, 3, 4, 5 }, string.Empty, false);

         prop2.Name = "Description";
         prop2.SetValue("old Description", string.Empty, false);

         // newChannel is deleted first because Cache_RenameTest shows that renaming onto an
         // existing name is rejected. The delete's out arrays are not checked, so the test
         // continues whether or not the channel was there.
         int[] failedIndexes;
         string[] errorMessages;

         // remove channel "newChannel"
         server.Delete(new string[] { @"\[Test]Rename_Channel\[Section]Sec1\[Channel]newChannel" }, out failedIndexes, out errorMessages);

         // create channel "OldChannel" with vector [1 2 3 4 5] and descrition "old Description"
         UriHandler uri = UriHandler.Create(@"\[Test]Rename_Channel\[Section]Sec1\[Channel]OldChannel");
         // One Insert creates OldChannel with both the vector and the old description.
         server.SetProperties(uri, new IPropertyValue[] { prop, prop2 }, SetMode.Insert, out failedIndexes, out errorMessages);

         // rename channel to "newChannel" with vector [1 2 3 4 5] and descrition "new Description2"
         string name1 = "newChannel";
         // The same two holders are reused. prop now carries Name, which renames the channel, and
         // prop2 carries a new Description. Both are sent to the old path in one SetMode.Insert
         // call.
         prop.Name = "Name";
         prop.SetValue(name1, string.Empty, false);

         string descr1 = "new Description2";
         prop2.Name = "Description";
         prop2.SetValue(descr1, string.Empty, false);
         server.SetProperties(uri, new IPropertyValue[] { prop, prop2 }, SetMode.Insert, out failedIndexes, out errorMessages);

         // read channel properties "newChannel".
         IPropertyValue[] properties = null;

         // Setting uri.Name to the new name makes GetProperties read the renamed channel. The
         // Vector branch checks that 1 to 5 survived the rename.
         uri.Name = name1;
         server.GetProperties(uri, PropertyKind.All, out properties);
         foreach (IPropertyValue pp in properties)
         {
            string name = pp.Name;
            DataType dt = pp.DataType;
            bool ia = ((dynamic)pp).IsArray;
            if ("Name".Equals(name))
            {
               object val = null;
               pp.GetValue(DataType.String, string.Empty, ref val);
               string[] names = val as string[];
               Assert.AreEqual(name1, names[0], "Name does not change");
            }

            if ("Description".Equals(name))
            {
               object val = null;
               pp.GetValue(DataType.String, string.Empty, ref val);
               string[] names = val as string[];
               Assert.AreEqual(descr1, names[0], "Description does not change");
            }

            if ("Vector".Equals(name))
            {
               object val = null;
               pp.GetValue(DataType.Int32, string.Empty, ref val);
               int[] vector = val as int[];
               Assert.AreEqual(5, vector.Length, "Lenth of the new Channel is not 5");
               Assert.AreEqual(1, vector[0], " 1 element not equal 1");
               Assert.AreEqual(2, vector[1], " 2 element not equal 2");
               Assert.AreEqual(3, vector[2], " 3 element not equal 3");
               Assert.AreEqual(4, vector[3], " 4 element not equal 4");
               Assert.AreEqual(5, vector[4], " 5 element not equal 5");
            }
         }

         server.Disconnect();
      }

      [TestMethod, Priority(1)] public void Cache_Rename_Section()
      {
         Assert.AreNotEqual(null, server, "COM-object TestDataAccessor does not exist.");
         Assert.AreNotEqual(null, prop, "PropertyValue COM-object is NULL.");

         int[] failedIndexes;
         string[] errorMessages;

         // create ../Test/sec1/[k1,k3]
         string[] names = { "k1", "k3" };
         server.Connect("-i IntegrationTest -ssid \"SSID-1\" ");
         server.CreateChildren(@"\[Test]Cache_Rename_Section\[Section]sec1", Entity.Channel, names, out failedIndexes, out errorMessages);
         Assert.AreEqual(0, errorMessages.Length, "Errors occured: " + String.Join("; ", errorMessages));
         Assert.AreEqual(0, failedIndexes.Length, "Failed indexes found.");

         // Create Y=[ 1 2 3 4 5] for channel /Test/sec1/k3
         prop.Name = "Vector";
         prop.SetValue(new int[] { 1, 2, 3, 4, 5 }, string.Empty, false);
         // Channel k3 gets the vector 1 to 5 before the section is renamed.
         server.SetProperties(@"\[Test]Cache_Rename_Section\[Section]sec1\[Channel]k3", new IPropertyValue[] { prop }, SetMode.Insert, out failedIndexes, out errorMessages);
         Assert.AreEqual(0, errorMessages.Length, "Errors occured: " + String.Join("; ", errorMessages));
         Assert.AreEqual(0, failedIndexes.Length, "Failed indexes found.");

         // release /Test/sec1 and reconnect Test
         server.Disconnect();
         server.Connect("-i IntegrationTest -ssid \"SSID-1\" ");

         // Remove /Test/sec2 if exists
         server.Delete(new string[] { @"\[Test]Cache_Rename_Section\[Section]sec2" }, out failedIndexes, out errorMessages);
         // These assertions require the delete of sec2 to report nothing, whether or not sec2 was
         // present. The rename below needs the name sec2 to be free.
         Assert.AreEqual(0, errorMessages.Length, "Errors occured: " + String.Join("; ", errorMessages));
         Assert.AreEqual(0, failedIndexes.Length, "Failed indexes found.");

         // Rename section 
         prop.Name = "Name";
         prop.SetValue("sec2", string.Empty, false);
         // This rename uses SetMode.Insert, while Cache_SetChannelPropertis_Test and
         // Cache_RenameTest rename with SetMode.Update. Both forms occur in this class.
         server.SetProperties(@"\[Test]Cache_Rename_Section\[Section]sec1", new IPropertyValue[] { prop }, SetMode.Insert, out failedIndexes, out errorMessages);
         Assert.AreEqual(0, errorMessages.Length, "Errors occured: " + String.Join("; ", errorMessages));
         Assert.AreEqual(0, failedIndexes.Length, "Failed indexes found.");

         server.Disconnect();
      }

      [TestMethod, Priority(1)] public void Cache_IPropertyValue_Casting_and_resetting_semantics_in_SetValue()
      {
         Assert.AreNotEqual(null, server, "COM-object TestDataAccessor does not exist.");
         Assert.AreNotEqual(null, prop, "PropertyValue COM-object is NULL.");
         // Connect returns a string that must be empty. The string itself is the assertion
         // message, so any text returned appears in the failure.
         string out_connectionString = server.Connect("-i IntegrationTest -ssid \"SSID-1\" ");
         Assert.AreEqual(string.Empty, out_connectionString, out_connectionString);

         // prepare prop
         prop.Name = "Vector";
         prop.Unit = "g";
         ((dynamic)prop).DataType = DataType.Double;

         // set an contents to the instance of the IPropertyValue myVectorProperty
         object objectStringArray = null;
         // Because DataType.Double was forced before this SetValue with autoCast true, the string
         // array "11" to "55" is converted to doubles. The property must keep Double, and the unit
         // "g" is passed along.
         objectStringArray = new string[] { "11", "22", "33", "44", "55" };
         bool propSet = prop.SetValue(objectStringArray, "g", true); // try to set a vector
         Assert.AreEqual(true, propSet, "prop.SetValue failed with new string[] { '11', '22', '33', '44', '55' }");
         Assert.AreEqual(DataType.Double, prop.DataType, "Make a type case conversion string -> double fail.");

         int[] FailedIndexes;
         string[] ErrorTextArray;
         string objPath = @"\[Test]IPropertyValue_Casting\[Section]sec\[Channel]myChannelUri";
         server.SetProperties(objPath, new IPropertyValue[] { prop }, SetMode.Insert, out FailedIndexes, out ErrorTextArray);
         Assert.AreEqual(0, ErrorTextArray.Length, "Errors occured: " + String.Join("; ", ErrorTextArray));
         Assert.AreEqual(0, FailedIndexes.Length, "Failed indexes found.");

         // get value back from database
         IPropertyValue[] properties = null;
         server.GetProperties(objPath, PropertyKind.All, out properties);
         // Only a property named DataType is checked in this loop. Its value is read as a string
         // using the property's own unit.
         foreach (IPropertyValue p in properties)
         {
            string name = p.Name;
            DataType dt = p.DataType;
            bool ia = ((dynamic)p).IsArray;

            if ("DataType".Equals(name))
            {
               object val = null;
               Assert.AreEqual(true, p.GetValue(DataType.String, p.Unit, ref val));
               string[] ss = val as string[];
               Assert.AreEqual("11", ss[0]);
            }
         }

         ((dynamic)prop).DataType = DataType.Double;
         // With autoCast false, the same string array replaces the forced Double type with String.
         // Reading back as String then needs no conversion and must return true with a non-null
         // array.
         propSet = prop.SetValue(objectStringArray, string.Empty, false);
         Assert.AreEqual(true, propSet, "replace the contents of the myVectorProperty with the string array");
         Assert.AreEqual(DataType.String, prop.DataType, "resetting semantics");

         objectStringArray = null;
         propSet = prop.GetValue(DataType.String, string.Empty, ref objectStringArray);
         Assert.AreEqual(true, propSet, " no conversion semantics after previous");
         Assert.AreNotEqual(null, objectStringArray, "objectStringArray is NULL");

         server.Disconnect();
      }

      /// <summary>
      /// Runs once before any test in the assembly because of [AssemblyInitialize]. It restores the
      /// CalculationLibrary, CalculationSets and Configuration folders of IntegrationTest from the
      /// _Instance_ copies. It then starts the executable named by Constants_IT.Cache_FileName with
      /// -r under the Administrator account and sets a dummy unit provider for NoInstance and
      /// _Instance_. Any exception is caught and dropped, so the tests still run if a step fails.
      /// </summary>
      [AssemblyInitialize] public static void InitializeComServer(TestContext data)
      {
         try
         {
            // ProcessStartInfo.Password takes a SecureString, so the characters are appended to it
            // one at a time.
            SecureString ss = new SecureString();
            foreach (char s in "<ADMINISTRATOR_PASSWORD>".ToCharArray())
            {
               ss.AppendChar(s);
            }

            #region Backup and restore transformed calculation library
            // Restore back from backup

            Tools_IT.DirectoryCopy(Constants_IT.dataPath + "_Instance_" + "\\CalculationLibrary", Constants_IT.dataPath + "IntegrationTest" + "\\CalculationLibrary", true);
            Tools_IT.DirectoryCopy(Constants_IT.dataPath + "_Instance_" + "\\CalculationSets", Constants_IT.dataPath + "IntegrationTest" + "\\CalculationSets", true);
            Tools_IT.DirectoryCopy(Constants_IT.dataPath + "_Instance_" + "\\Configuration", Constants_IT.dataPath + "IntegrationTest" + "\\Configuration", true);

            // Setting UserName and Password requires UseShellExecute to be false. Path.GetFullPath
            // resolves the file name against the current working directory.
            ProcessStartInfo procAdminInfo = new ProcessStartInfo
            {
               UseShellExecute = false,
               FileName = Path.GetFullPath(Constants_IT.Cache_FileName),
               Arguments = "-r",
               Verb = "runas",
               UserName = "Administrator",
               Password = ss
            };

            Process adminProcess = new Process { StartInfo = procAdminInfo };
            adminProcess.Start();
            // After a fixed five-second pause the initializer moves on. The started process is not
            // awaited and its state is not checked.
            Thread.Sleep(5000);
            #endregion

            #region Set UnitProviderDummy for instances "NoInstance" and "_Instance_"
            // Called once per instance name, so both NoInstance and _Instance_ get the dummy
            // provider.
            Helpers.SetUnitProviderDummyForInstance("NoInstance");
            Helpers.SetUnitProviderDummyForInstance("_Instance_");
            #endregion

         }
         catch (Exception)
         {
         }
      }

      [TestMethod, Priority(1)] public void HelpExists()
      {
         // Checks only that a file exists at the path given by Constants_IT.Help_FileName.
         string fileNameFullPath = Constants_IT.Help_FileName;
         bool exists = File.Exists(fileNameFullPath);
         Assert.AreEqual(true, exists, "Help does not found in folder: " + fileNameFullPath);
      }

      [TestMethod, Priority(1)] public void Cache_Regexp_Filter()
      {
         // The case-insensitive pattern "ttu" matches in "ryttury" starting at index 2.
         Regex r = new Regex("ttu", RegexOptions.IgnoreCase);
         var m = r.Match("ryttury");
         Assert.AreEqual(true, m.Success, "Substring 'ttu' does not found inside string 'ryttury'");
      }

      [TestMethod, Priority(1)] public void Cache_ListTestsInOtherSSis()
      {
         Assert.AreNotEqual(null, server, "TestDataAccessor COM-object ITestDataAccessor is NULL.");
         Assert.AreNotEqual(null, server2, "TestDataAccessor COM-object ITestDataAccessor is NULL.");

         // Create test in other SSIS1
         server.Connect("-i IntegrationTest -ssid \"SSID-X\" ");
         // Both accessors connect with the same SSID-X value, each through its own COM instance,
         // so the two creations below go through separate sessions.
         server2.Connect("-i IntegrationTest -ssid \"SSID-X\" ");

         int[] failedIndexes = null;
         string[] errorMessages = null;
         string[] names = { "TestUnderSSID-1" };
         // server creates TestUnderSSID-1 at the root path "\", and server2 creates
         // TestUnderSSID-2 under "\trulala". Neither call's out arrays are checked.
         server.CreateChildren(@"\", Entity.Test, names, out failedIndexes, out errorMessages);

         // Create test under SSIS2 in the root folder
         names = new string[] { "TestUnderSSID-2" };
         server2.CreateChildren(@"\trulala", Entity.Test, names, out failedIndexes, out errorMessages);

         // find test by mask
         string[] outFullPath;
         // ListChildren from the root with the mask "TestUnderSSID" must return two paths, and the
         // first must be "/[Test]TestUnderSSID-1". Returned paths use forward slashes, while the
         // paths in requests use backslashes.
         server.ListChildren(@"\", "TestUnderSSID", Entity.Test, out outFullPath);
         Assert.AreEqual(2, outFullPath.Length, "One test ( TestUnderSSID-1 ) expected.");
         Assert.AreEqual(@"/[Test]TestUnderSSID-1", outFullPath[0], "Does not exists test 'TestUnderSSID-1'.");
         server.Disconnect();
         server2.Disconnect();
      }

      [TestMethod, Priority(1)] public void Cache_Instance_Connect()
      {
         Assert.AreNotEqual(null, server, "Cannot create instance of TestDataAccessor.");

         // Only checks that Connect and Disconnect with constr complete without an exception.
         server.Connect(constr);
         server.Disconnect();
      }

      [TestMethod, Priority(1)] public void Cache_Channels_Creating()
      {
         Assert.AreNotEqual(null, server, "TestDataAccessor COM-object is NULL.");

         server.Connect(constr);

         Assert.AreNotEqual(null, server, "COM-object TestDataAccessor does not exist.");

         int[] failedIndexes;
         string[] errorMessages;

         string[] names = { "k1", "k3" };
         // CreateChildren with Entity.Channel places k1 and k3 under the bbbb section of the test
         // Murzik.
         server.CreateChildren(@"\[Test]Murzik\[Section]bbbb", Entity.Channel, names, out failedIndexes, out errorMessages);
         Assert.AreEqual(0, errorMessages.Length, "Errors occured: " + String.Join("; ", errorMessages));
         Assert.AreEqual(0, failedIndexes.Length, "Failed indexes found.");

         // find test by mask
         string[] outFullPath;
         // An empty mask lists every channel of the section. The assertions expect exactly two
         // paths, k1 before k3, written with forward slashes.
         server.ListChildren(@"\[Test]Murzik\[Section]bbbb", "", Entity.Channel, out outFullPath);
         Assert.AreEqual(2, outFullPath.Length, "Two channels ( k1, k2 ) are expected.");
         Assert.AreEqual(@"/[Test]Murzik/[Section]bbbb/[Channel]k1", outFullPath[0], "Does not exists channel 'k1'.");
         Assert.AreEqual(@"/[Test]Murzik/[Section]bbbb/[Channel]k3", outFullPath[1], "Does not exists channel 'k3'.");

         server.Disconnect();
      }

      [TestMethod, Priority(1)] public void Cache_GC_usage()
      {
      }

      [TestMethod, Priority(1)] public void Cache_Channels_Deleted()
      {
         Assert.AreNotEqual(null, server, "TestDataAccessor COM-object is NULL.");

         server.Connect(constr);

         Assert.AreNotEqual(null, server, "COM-object TestDataAccessor does not exist.");

         // create test tree
         int[] failedIndexes;
         string[] errorMessages;
         string[] names = { "x1", "x2" };
         // x1 and x2 go under a separate section, Sect2, of the same test Murzik, so the bbbb
         // channels do not show up in this listing.
         server.CreateChildren(@"\[Test]Murzik\[Section]Sect2", Entity.Channel, names, out failedIndexes, out errorMessages);
         Assert.AreEqual(0, errorMessages.Length, "Errors occured: " + String.Join("; ", errorMessages));
         Assert.AreEqual(0, failedIndexes.Length, "Failed indexes found.");

         // remove channel x1
         server.Delete(new string[] { @"\[Test]Murzik\[Section]Sect2\[Channel]x1" }, out failedIndexes, out errorMessages);

         // find rest channels by mask
         string[] outFullPath;
         // After x1 is deleted, with the delete's out arrays unchecked, an empty-mask listing must
         // return x2 alone.
         server.ListChildren(@"\[Test]Murzik\[Section]Sect2", "", Entity.Channel, out outFullPath);
         Assert.AreEqual(1, outFullPath.Length, "One channel ( x2 ) is expected.");
         Assert.AreEqual(@"/[Test]Murzik/[Section]Sect2/[Channel]x2", outFullPath[0], "Does not exists channel 'x2'.");

         server.Disconnect();
      }


      [TestMethod, Priority(1)] public void Cache_RenameTest()
      {
         Assert.AreNotEqual(null, server, "TestDataAccessor COM-object is NULL.");
         server.Connect("-i IntegrationTest -ssid \"SSID-3\" ");

         int[] failedIndexes;
         String[] errorMessages;
         string[] names = { "RenameTest1", "RenameTest2" };
         // An empty parent path with Entity.Test creates the two tests at the root.
         server.CreateChildren("", Entity.Test, names, out failedIndexes, out errorMessages);

         // attempt rename test1 to existing test name( RenameTest2)
         prop2.Name = "Name";
         prop2.SetValue("RenameTest2", string.Empty, false);
         String uri = @"\[Test]RenameTest1";
         // Renaming RenameTest1 to the existing RenameTest2 must produce exactly one error
         // message.
         server.SetProperties(uri, new IPropertyValue[] { prop2 }, SetMode.Update, out failedIndexes, out errorMessages);
         Assert.AreEqual(1, errorMessages.Length, "Renaming Test to existed Test is available.");

         // write some data in the [RenameTest1]
         prop.Name = "Vector";
         prop.SetValue(new int[] { 1, 2, 3, 4, 5 }, string.Empty, false);
         server.SetProperties(@"\[Test]RenameTest1\[Section]sec1\[Channel]k1", new IPropertyValue[] { prop }, SetMode.Insert, out failedIndexes, out errorMessages);
         Assert.AreEqual(0, errorMessages.Length, "Errors occured: " + String.Join("; ", errorMessages));
         Assert.AreEqual(0, failedIndexes.Length, "Failed indexes found.");

         // After a reconnect, RenameTest3 is deleted so that the rename below has a free target
         // even if an earlier run left one behind.
         server.Disconnect();
         // reconnect
         server.Connect("-i IntegrationTest -ssid \"SSID-3\" ");

         // remove test3
         server.Delete(new string[] { @"\[Test]RenameTest3" }, out failedIndexes, out errorMessages);
         Assert.AreEqual(0, errorMessages.Length, "Errors occured: " + String.Join("; ", errorMessages));
         Assert.AreEqual(0, errorMessages.Length, "Remove RenameTest3 failed.");

         // rename RenameTest1 to RenameTest3
         prop2.SetValue("RenameTest3", string.Empty, false);
         // prop2 still carries the Name set before the failed rename, so only its value changes
         // here, and uri still names RenameTest1.
         server.SetProperties(uri, new IPropertyValue[] { prop2 }, SetMode.Update, out failedIndexes, out errorMessages);
         Assert.AreEqual(0, errorMessages.Length, "Errors occured: " + String.Join("; ", errorMessages));
         Assert.AreEqual(0, errorMessages.Length, "Renaming Test to 'RenameTest3' failed.");

         server.Disconnect();
         // reconnect
         server.Connect("-i IntegrationTest -ssid \"SSID-3\" ");

         IPropertyValue[] properties = null;
         // The vector written under RenameTest1 must now be readable under RenameTest3. It is read
         // as Int32 with the property's own unit.
         server.GetProperties(@"\[Test]RenameTest3\[Section]sec1\[Channel]k1", PropertyKind.All, out properties);
         IPropertyValue prop_Vector = properties[0];
         object val_Vector = null;
         prop_Vector.GetValue(DataType.Int32, prop_Vector.Unit, ref val_Vector);
         int[] result = val_Vector as int[];
         Assert.AreNotEqual(null, result, "GetProperty() return null collection");
         Assert.AreEqual(5, result.Length, "Lenth of the new Channel is not 5");
         Assert.AreEqual(1, result[0], " 1 element not equal 1");
         Assert.AreEqual(2, result[1], " 2 element not equal 2");
         Assert.AreEqual(3, result[2], " 3 element not equal 3");
         Assert.AreEqual(4, result[3], " 4 element not equal 4");
         Assert.AreEqual(5, result[4], " 5 element not equal 5");

         server.Disconnect();
      }

      [TestMethod, Priority(1)] public void Cache_Channel_SetFathers()
      {
         Assert.AreNotEqual(null, server, "TestDataAccessor COM-object is NULL.");
         server.Connect("-i IntegrationTest -ssid \"SSID-3\" ");

         int[] failedIndexes;
         String[] errorMessages;

         prop.Name = "Vector";
         prop.SetValue(new int[] { 1, 2, 3, 4, 5 }, string.Empty, false);
         // Writes k1 under sec1 of Channel_SetFathers and reads it back in the same session before
         // the move.
         server.SetProperties(@"\[Test]Channel_SetFathers\[Section]sec1\[Channel]k1", new IPropertyValue[] { prop }, SetMode.Insert, out failedIndexes, out errorMessages);
         Assert.AreEqual(0, errorMessages.Length, "Errors occured: " + String.Join("; ", errorMessages));
         Assert.AreEqual(0, failedIndexes.Length, "Failed indexes found.");

         IPropertyValue[] properties = null;
         server.GetProperties(@"\[Test]Channel_SetFathers\[Section]sec1\[Channel]k1", PropertyKind.All, out properties);
         IPropertyValue prop_Vector = properties[0];
         object val_Vector = null;
         prop_Vector.GetValue(DataType.Int32, string.Empty, ref val_Vector);
         int[] result = val_Vector as int[];
         Assert.AreEqual(5, result.Length, "Lenth of the new Channel is not 5");
         Assert.AreEqual(1, result[0], " 1 element not equal 1");
         Assert.AreEqual(2, result[1], " 2 element not equal 2");
         Assert.AreEqual(3, result[2], " 3 element not equal 3");
         Assert.AreEqual(4, result[3], " 4 element not equal 4");
         Assert.AreEqual(5, result[4], " 5 element not equal 5");
         server.Disconnect();

         server.Connect("-i IntegrationTest -ssid \"SSID-3\" ");

         // delete new folder
         server.Delete(new string[] { @"\[Test]Channel_SetFathers\[Section]sec2\[Channel]k1" }, out failedIndexes, out errorMessages);
         // The destination channel k1 under sec2 is deleted first. The delete must report no
         // errors or failed indexes, whether or not that channel was there.
         Assert.AreEqual(0, errorMessages.Length, "Errors occured: " + String.Join("; ", errorMessages));
         Assert.AreEqual(0, failedIndexes.Length, "Failed indexes found.");

         // move channel
         server.SetFathers(new string[] { @"\[Test]Channel_SetFathers\[Section]sec1\[Channel]k1" }, @"\[Test]Channel_SetFathers\[Section]sec2", out failedIndexes, out errorMessages);
         // SetFathers moves the listed channel paths under the given section. With one path, both
         // out arrays must be empty.
         Assert.AreEqual(0, errorMessages.Length, "Errors occured: " + String.Join("; ", errorMessages));
         Assert.AreEqual(0, failedIndexes.Length, "Failed indexes found.");

         server.Disconnect();

         server.Connect("-i IntegrationTest -ssid \"SSID-3\" ");

         // verify if exists in new place
         server.GetProperties(@"\[Test]Channel_SetFathers\[Section]sec2\[Channel]k1", PropertyKind.All, out properties);
         // After a reconnect, the channel must hold 1 to 5 at its new sec2 path.
         prop_Vector = properties[0];
         prop_Vector.GetValue(DataType.Int32, string.Empty, ref val_Vector);
         result = val_Vector as int[];
         Assert.AreEqual(5, result.Length, "Lenth of the new Channel is not 5");
         Assert.AreEqual(1, result[0], " 1 element not equal 1");
         Assert.AreEqual(2, result[1], " 2 element not equal 2");
         Assert.AreEqual(3, result[2], " 3 element not equal 3");
         Assert.AreEqual(4, result[3], " 4 element not equal 4");
         Assert.AreEqual(5, result[4], " 5 element not equal 5");

         server.Disconnect();
      }

      [TestMethod, Priority(1)] public void Cache_Set_NULL_Vector()
      {
         Assert.AreNotEqual(null, server, "TestDataAccessor COM-object is NULL.");
         server.Connect("-i IntegrationTest -ssid \"SSID-3\" ");

         int[] failedIndexes;
         String[] errorMessages;

         prop.Name = "Vector";
         // A null value with autoCast false is written into k1 of RenameTest1 with SetMode.Insert.
         // The store must accept it with both out arrays empty.
         prop.SetValue(null, string.Empty, false);
         server.SetProperties(@"\[Test]RenameTest1\[Section]sec1\[Channel]k1", new IPropertyValue[] { prop }, SetMode.Insert, out failedIndexes, out errorMessages);
         Assert.AreEqual(0, errorMessages.Length, "Errors occured: " + String.Join("; ", errorMessages));
         Assert.AreEqual(0, failedIndexes.Length, "Failed indexes found.");

         server.Disconnect();
      }

      [TestMethod, Priority(1)] public void Cache_Set_NULL_Property()
      {
         bool propSet = false;
         Assert.AreNotEqual(null, server, "TestDataAccessor COM-object is NULL.");
         server.Connect("-i IntegrationTest -ssid \"SSID-3\" ");

         // Set forcibly the property type and check of  resetting int -> null 
         prop.Name = "Vector";
         ((dynamic)prop).DataType = DataType.Int32;
         // With autoCast false, a null value resets the forced Int32 to DataType.Null.
         prop.SetValue(null, string.Empty, false);
         Assert.AreEqual(DataType.Null, prop.DataType, "autoCaset=false does not DataType of IProperty");

         // Set forcibly the property type and check that autoCast keeps int
         ((dynamic)prop).DataType = DataType.Int32;
         // With autoCast true, a null value leaves the forced Int32 in place, and SetValue returns
         // true.
         propSet = prop.SetValue(null, string.Empty, true);
         Assert.AreEqual(true, propSet);
         Assert.AreEqual(DataType.Int32, prop.DataType, "autoCaset=true reset DataType of IProperty");

         // set string to int[]
         ((dynamic)prop).DataType = DataType.Int32;
         // With autoCast true, "zzzz" cannot be converted to Int32, so SetValue returns false.
         propSet = prop.SetValue("zzzz", string.Empty, true);
         Assert.AreEqual(false, propSet, "Cast string to int exist for the value='zzzz'");

         // Set forcibly the property type and check of  resetting int -> string[]
         ((dynamic)prop).DataType = DataType.Int32;
         // With autoCast false, the same string replaces the forced Int32 with String, and
         // SetValue returns true.
         propSet = prop.SetValue("zzzz", string.Empty, false);
         Assert.AreEqual(true, propSet, "Cast string with autoCast=true fail.");
         Assert.AreEqual(DataType.String, prop.DataType, "autoCaset=true does not reset DataType of IProperty");

         // Try to cast back string to int
         object value = null;
         // GetValue also returns false when the stored "zzzz" cannot be converted to the requested
         // Int32.
         propSet = prop.GetValue(DataType.Int32, string.Empty, ref value);
         Assert.AreEqual(false, propSet, "Cast string to int exist for the value='zzzz'");

         server.Disconnect();
      }
   }
#pragma warning restore 
}
