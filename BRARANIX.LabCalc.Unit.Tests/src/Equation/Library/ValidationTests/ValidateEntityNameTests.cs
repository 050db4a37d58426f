/*
 * Checks LibraryEntity.ValidateEntityName, a static check that returns true or false for a
 * candidate name and entity kind and gives back a message through an out parameter. Each test
 * fixes one EquationEntity kind, Section or Channel, and feeds it accepted and rejected names that
 * cover length, the first character, stray punctuation and brace patterns. Channel names may hold
 * {Prefix:Name} patterns while section names reject every brace form, so the two tests share most
 * cases but differ on braces. The out message is never asserted; only the boolean result is
 * checked.
 */
using BRARANIX.LabCalc.Equation.Library.Storage;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using LibraryEntity = BRARANIX.LabCalc.Equation.Library.StorageXML.EquationLibrary;

namespace BRARANIX.LabCalc.Equation.Library.ValidationTests
{

	[TestClass]
	public class ValidateEntityNameTests
	{
		#region Text Group Entity Tests

		/// <summary>
		/// Section names: a single character, the shorter all-x string and a name starting with '.'
		/// that holds '@', '$', digits and '_' all pass; a trailing colon, empty text, a leading
		/// digit, '!', the longer all-x string and any brace pattern fail.
		/// </summary>
		[TestMethod]
		public void ValidateSectionNameTest()
		{
			EquationEntity entityType = EquationEntity.Section;
			string validationMessage = string.Empty;
			Assert.IsTrue(LibraryEntity.ValidateEntityName("x", entityType, out validationMessage),
			              "Valid value is assumed to be valid even if it is short.");
			// This all-x string and the rejected one further down differ only in length, so
			// together they bracket the longest accepted name.
			Assert.IsTrue(LibraryEntity.ValidateEntityName("xxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxx",
			                       entityType, out validationMessage),
			              "Valid value is assumed to be valid even if it is loooong.");
			// A leading '.' passes while '1x' fails, so the first-character rule rejects the digit
			// but not the '.'.
			Assert.IsTrue(LibraryEntity.ValidateEntityName(".@$Test36.Results_1", entityType, out validationMessage),
			              "Valid value is assumed to be valid even if it contains invalid characters.");
			Assert.IsFalse(LibraryEntity.ValidateEntityName("x:", entityType, out validationMessage),
			               "Invalid value is assumed to be valid.");
			Assert.IsFalse(LibraryEntity.ValidateEntityName(string.Empty, entityType, out validationMessage),
			               "Empty value is assumed to be valid.");
			Assert.IsFalse(LibraryEntity.ValidateEntityName("1x", entityType, out validationMessage),
			               "Invalid value is assumed to be valid.");
			Assert.IsFalse(LibraryEntity.ValidateEntityName("x!", entityType, out validationMessage),
			               "Invalid value is assumed to be valid.");
			Assert.IsFalse(LibraryEntity.ValidateEntityName("xxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxx",
			                        entityType, out validationMessage),
			               "Invalid value is assumed to be valid.");
			// Braces are rejected for sections even in this short form, and the next check extends
			// the rejection to the full two-pattern name that channel names accept.
			Assert.IsFalse(LibraryEntity.ValidateEntityName("x{y}", entityType, out validationMessage),
			               "Invalid value is assumed to be valid.");

			// the following is a real life known use case for a group name, so test it!
			Assert.IsFalse(LibraryEntity.ValidateEntityName("MassPerDist1.{PatternVectors_:MeasuredModalComponents2}.{@Pattern.Vectors999:$MeasuredModalProbes}.Weighted",
			                        entityType, out validationMessage),
			               "Invalid value is assumed to be valid.");
		}

		#endregion // Text Group Entity Tests

		#region Equation Entity Tests

		/// <summary>
		/// Channel names accept every name the section test accepts, plus one or more brace
		/// patterns of the form {a:b}, either alone or between plain parts.
		/// </summary>
		[TestMethod]
		public void ValidateChannelNameTest()
		{
			EquationEntity entityType = EquationEntity.Channel;
			string validationMessage = string.Empty;
			Assert.IsTrue(LibraryEntity.ValidateEntityName("x", entityType, out validationMessage),
			              "Valid value is assumed to be valid even if it is short.");
			Assert.IsTrue(LibraryEntity.ValidateEntityName("xxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxx",
			                       entityType, out validationMessage),
			              "Valid value is assumed to be valid even if it is loooong.");
			Assert.IsTrue(LibraryEntity.ValidateEntityName(".@$Test36.Results_1", entityType, out validationMessage),
			              "Valid value is assumed to be valid even if it contains invalid characters.");
			// A pattern needs both braces and a colon with text on each side: x{y:z} passes while
			// x{y}, xy:z}, x{y:z and x{} fail further down.
			Assert.IsTrue(LibraryEntity.ValidateEntityName("x{y:z}", entityType, out validationMessage),
			              "Valid value is assumed to be valid even if it contains pattern.");
			// A name may be a pattern alone, and the pattern parts may start with '$' or '@' and
			// contain '.' or '_', just like plain names.
			Assert.IsTrue(LibraryEntity.ValidateEntityName("{$$@Pattern548Vectors:_MeasuredPhase_Components.}", entityType, out validationMessage),
			              "Valid value is assumed to be valid even if it contains pattern.");
			// This is the same two-pattern name that the section test rejects.
			Assert.IsTrue(LibraryEntity.ValidateEntityName("MassPerDist1.{PatternVectors_:MeasuredModalComponents2}.{@Pattern.Vectors999:$MeasuredModalProbes}.Weighted",
			                        entityType, out validationMessage),
			              "Valid value is assumed to be valid even if it contains multiple patterns as in MMD regulation.");
			Assert.IsFalse(LibraryEntity.ValidateEntityName("x:", entityType, out validationMessage),
			               "Invalid value is assumed to be valid.");
			Assert.IsFalse(LibraryEntity.ValidateEntityName(string.Empty, entityType, out validationMessage),
			               "Empty value is assumed to be valid.");
			Assert.IsFalse(LibraryEntity.ValidateEntityName("1x", entityType, out validationMessage),
			               "Invalid value is assumed to be valid.");
			Assert.IsFalse(LibraryEntity.ValidateEntityName("x!", entityType, out validationMessage),
			               "Invalid value is assumed to be valid.");
			Assert.IsFalse(LibraryEntity.ValidateEntityName("xxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxx",
			                        entityType, out validationMessage),
			               "Invalid value is assumed to be valid.");
			Assert.IsFalse(LibraryEntity.ValidateEntityName("x{y}", entityType, out validationMessage),
			               "Invalid value is assumed to be valid.");
			Assert.IsFalse(LibraryEntity.ValidateEntityName("xy:z}", entityType, out validationMessage),
			               "Invalid value is assumed to be valid.");
			Assert.IsFalse(LibraryEntity.ValidateEntityName("x{y:z", entityType, out validationMessage),
			               "Invalid value is assumed to be valid.");
			Assert.IsFalse(LibraryEntity.ValidateEntityName("x{}", entityType, out validationMessage),
			               "Invalid value is assumed to be valid.");
			// The part before the colon and the part after it each have a length limit: stretching
			// either one with y or z makes the name fail.
			Assert.IsFalse(LibraryEntity.ValidateEntityName("x{yyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyyy:z}",
			                        entityType, out validationMessage),
			               "Invalid value is assumed to be valid.");
			Assert.IsFalse(LibraryEntity.ValidateEntityName("x{y:zzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzz}",
			                        entityType, out validationMessage),
			               "Invalid value is assumed to be valid.");
			// Pattern parts follow the same start and character rules as plain names, so a leading
			// digit or a '!' in either part is rejected.
			Assert.IsFalse(LibraryEntity.ValidateEntityName("x{1y:z}", entityType, out validationMessage),
			               "Invalid value is assumed to be valid.");
			Assert.IsFalse(LibraryEntity.ValidateEntityName("x{y:1z}", entityType, out validationMessage),
			               "Invalid value is assumed to be valid.");
			Assert.IsFalse(LibraryEntity.ValidateEntityName("x{y!:z}", entityType, out validationMessage),
			               "Invalid value is assumed to be valid.");
			// An over-long leading part fails even when it is followed by a valid pattern, so a
			// valid pattern does not excuse the length.
			Assert.IsFalse(LibraryEntity.ValidateEntityName("xxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxx{y:z}",
			                        entityType, out validationMessage),
			               "Invalid value is assumed to be valid.");
		}

		#endregion // Equation Entity Tests
	}
}
