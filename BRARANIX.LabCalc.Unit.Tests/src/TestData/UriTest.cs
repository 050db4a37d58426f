/*
 * Unit tests for the URI helpers that model a path of "/"-separated segments, each written as
 * "[Tag]Name", optionally followed by a "#key=value,..." fragment. The tests cover the static
 * `Parse` splitter, building a `UriHandler` from loose text, and the canonical string it produces.
 * They also cover moving up the path via `Parent`, `ParentUri` and `GetEntityUri`, editing via
 * `Name` and `AddChild`, the `UriFragments` dictionary, equality, and helpers that turn a name
 * into an identifier or folder name. `UriELHandler` is checked separately against its own
 * `ELtagsInXML` tag set. Every test builds its own instances, so no state is shared and the tests
 * may run in any order.
 */
using System;
using BRARANIX.LabCalc.Environment.Utilities;
using BRARANIX.LabCalc.TestData.Cache;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace BRARANIX.LabCalc.TestData
{
    [TestClass]
    public class UriTest 
    {
        [TestMethod]
        public void TakesAUriReturnsAnArrayOfUriElementsCheckElementsAreEqual()
        {
            // `Parse` splits on "/" and drops the empty piece before the leading slash, so
            // "/WHTC/Input" yields exactly two elements.
            string uriElementInput = @"/WHTC/Input";
            string[] elementsActual = new string[] { "WHTC", "Input" };
            CollectionAssert.AreEqual(BaseUriHandler<Entity>.Parse(uriElementInput), elementsActual);
        }

        [TestMethod]
        public void TakesAUriReturnsAnArrayOfUriElementsCheckElementsCount()
        {
            string uriElementInput = @"/WHTC/Input";
            // Only the lengths are compared here, so the differing first element does not affect
            // the result.
            string[] elementsActual = new string[] { "Test", "Input" };
            Assert.IsTrue(BaseUriHandler<Entity>.Parse(uriElementInput).Length.Equals(elementsActual.Length));
        }

        [TestMethod]
        public void takeSpacies()
        {
            // This test has no assert and passes as long as `Create` does not throw on tags
            // outside `Entity` ([sect], [ch], [cond]) and on a space inside the last name.
            UriHandler.Create(@"/[sect]TestResults/[ch]TimeOfDay.Recorder.Begin.Abs/[cond]ChannelWideUniqueEquationNameIdentifier ToBeUsedOptionalByLinkAttribute");
        }

        [TestMethod]
        public void TakesAUriReturnsAnArrayOfUriElementsCheckElementsAreNotEqual()
        {
            string uriElementInput = @"/WHTC/Input";
            string[] elementsActual = new string[] { "Test", "Input" };
            CollectionAssert.AreNotEqual(BaseUriHandler<Entity>.Parse(uriElementInput), elementsActual);
        }

        [TestMethod]
        public void TakesAUriReturnsAnArrayOfUriElementsCheckForNull()
        {
            // Parsing a well-formed path must not produce null elements.
            CollectionAssert.AllItemsAreNotNull(BaseUriHandler<Entity>.Parse(@"/WHTC/Input"));
        }

        [TestMethod]
        [ExpectedException(typeof(LabCalcException))]
        public void TakesAUriAndThrowsAnArgumentNullException()
        {
            // An empty input makes `Parse` throw `LabCalcException`, which the `ExpectedException`
            // attribute above requires.
            BaseUriHandler<Entity>.Parse(string.Empty);
        }

        [TestMethod]
        public void TakesAUriAndThrowsAFormatExceptionThatTooManyElements()
        {
            // A path with five segments is accepted, and the assertion expects all five elements
            // back.
            Assert.AreEqual(BaseUriHandler<Entity>.Parse(@"/WHTC/Input/Channel/Vector/SubVector").Length,5);
        }

        [TestMethod]
        public void TakesAUriAndThrowsAFormatExceptionThatLessThenOneElement()
        {
            BaseUriHandler<Entity>.Parse(@"//");
        }

        [TestMethod]
        public void CreateUriObjectWithSpaces()
        {
            // Spaces before or after a segment, or around its tag, are expected to be removed in
            // the canonical form shown in `goalUri`.
            string uri = @"/[TypeN]SomeNameN/[Test]TestName /[Section] SectionName/ [Channel]ChannelName";
            string goalUri = @"/[TypeN]SomeNameN/[Test]TestName/[Section]SectionName/[Channel]ChannelName";
            UriHandler uriTest = new UriHandler(uri);
            uriTest.ToString();
            Assert.AreEqual(uriTest.ToString(), goalUri);
        }

        [TestMethod]
        public void CreateUriObjectParent()
        {
            // The input has no leading slash, yet `ParentUri` is expected to start with one and to
            // drop only the last segment.
            string uri = @"[TypeN]SomeNameN/[Test]TestName/[Section]SectionName/[Channel]ChannelName";
            string parentGoal = @"/[TypeN]SomeNameN/[Test]TestName/[Section]SectionName";
            UriHandler uriTest = new UriHandler(uri);
            string parentUri = uriTest.ParentUri;
            uriTest.ToString();
            Assert.AreEqual(parentUri, parentGoal);
            parentGoal = @"/[TypeN]SomeNameN/[Test]TestName";
            // Each `Parent` steps back one segment, so going up twice from the Channel path leaves
            // the [TypeN] and [Test] segments. The cast is needed to reach `Parent` and `ToString`
            // on the result.
            parentUri = ((BaseUriHandler<Entity>)(((BaseUriHandler<Entity>)new UriHandler(uri).Parent).Parent)).ToString();
            Assert.AreEqual(parentUri, parentGoal);
        }

        [TestMethod]
        public void UriEntityPrefix()
        {
            string equal = @"[Section]";
            // `EntityPrefix` wraps the enum member's name in square brackets, for example
            // `Entity.Section` gives "[Section]".
            Assert.AreEqual(UriHandler.EntityPrefix(Entity.Section), equal);
            equal = @"[Channel]";
            Assert.AreEqual(UriHandler.EntityPrefix(Entity.Channel), equal);
            equal = @"[Test]";
            Assert.AreEqual(UriHandler.EntityPrefix(Entity.Test), equal);
            equal = @"[Any]";
            Assert.AreEqual(UriHandler.EntityPrefix(Entity.Any), equal);
        }   

        [TestMethod]
        public void UriRecognaze()
        {
            string test = @"[TypeN]SomeNameN/[Test]TestName/[Section]SectionName/[Channel]ChannelName";
            Entity equal = Entity.Channel;
            // `EntityType` comes from the tag of the last segment, and each `Parent` moves that
            // answer one level up: Channel, then Section, then Test.
            Assert.AreEqual(new UriHandler(test).EntityType, equal);
            equal = Entity.Section;
            Assert.AreEqual(((BaseUriHandler<Entity>)new UriHandler(test).Parent).EntityType, equal);
            equal = Entity.Test;
            Assert.AreEqual(((BaseUriHandler<Entity>)((BaseUriHandler<Entity>)new UriHandler(test).Parent).Parent).EntityType, equal);
        }

        [TestMethod]
        public void UriChangeName()
        {
            // The lower-case tags and the "#SG=Boss" fragment test two things at once. The
            // expected `CurrentUri` has capitalised tags and no fragment, while the fragment is
            // still kept in `Fragment`.
            string test = @"[TypeN]SomeNameN/[Test]TestName/[section]SectionName/[channel]ChannelName#SG=Boss";
            string goal = @"/[TypeN]SomeNameN/[Test]TestName/[Section]SectionName/[Channel]newName";
            UriHandler uriTest = new UriHandler(test);
            // Setting `Name` replaces only the name part of the last segment and keeps its tag.
            uriTest.Name = "newName";
            Assert.AreEqual(uriTest.CurrentUri, goal);
            Assert.AreEqual(uriTest.Fragment.Count, 1);
        }
         

        [TestMethod]
        public void UriNormalize()
        {
            // `Normalize` is expected to fix tag casing ([TeSt] to [Test]) and remove stray
            // spaces, giving the same canonical string as the other tests.
            string test = @"[TypeN]SomeNameN /[TeSt]TestName/   [sEction]SectionName/[channEL] ChannelName";
            string goal = @"/[TypeN]SomeNameN/[Test]TestName/[Section]SectionName/[Channel]ChannelName";
            UriHandler uriTest = new UriHandler(test);
            uriTest.Normalize();
            Assert.AreEqual(uriTest.ToString(), goal);
        }

        [TestMethod]
        public void UriAddChild()
        {
            string test = @"[TypeN]SomeNameN /[TeSt]TestName/   [sEction]SectionName";
            string goal = @"/[TypeN]SomeNameN/[Test]TestName/[Section]SectionName/[Channel]ChannelName";
            UriHandler uriTest = new UriHandler(test);
            // `AddChild` takes the child's tag from the current last segment: under [Section] the
            // new segment becomes [Channel].
            Assert.AreEqual(uriTest.AddChild(@"ChannelName").ToString(), goal);
        }

        [TestMethod]
        public void UriIndexer()
        {
            string test = @"[TypeN]SomeNameN /[TeSt]TestName/   [sEction]SectionName";
            string goalString = @"TestName";
            UriHandler uriTest = new UriHandler(test);
            // The indexer returns the bare name of a segment without its tag, counted from zero,
            // and `Length` counts segments, here three.
            Assert.AreEqual(uriTest[1], goalString);
            Assert.AreEqual(uriTest.Length, 3);
        }

        [TestMethod]
        public void UriFragments()
        {
            // The fragment text is split on commas and "=", with spaces trimmed from keys and
            // values, so " s =567 " is read as key "s" with value "567".
            UriFragments uriTest = new UriFragments("m= 1, s =567 ");
            Assert.AreEqual(uriTest.Count, 2);
            Assert.AreEqual(uriTest["m"], "1");
            Assert.AreEqual(uriTest["s"], "567");
            // Assigning through the indexer adds a missing key ("x") or overwrites an existing one
            // ("s").
            uriTest["x"] = "xxx";
            uriTest["s"] = "111" ;
            Assert.AreEqual(uriTest["x"], "xxx");
            Assert.AreEqual(uriTest["s"], "111");
            // A key set to an empty string still reads back as "", but it is left out of
            // `ToString` below, which is why "m" does not appear in the expected "#s=111,x=xxx".
            uriTest["m"] = "";
            Assert.AreEqual(uriTest["m"], "");
            var test = uriTest.ToString();
            var goal = @"#s=111,x=xxx";
            Assert.AreEqual(test, goal); 
            uriTest.Clear();
            // After `Clear`, `ToString` returns an empty string, with no bare "#".
            Assert.AreEqual(uriTest.ToString(), @"");

        }

        [TestMethod]
        public void UriEquals()
        {
            // Equality is expected to ignore the fragment, surrounding spaces and the letter case
            // of both tag and name, and `==` must agree with `Equals`.
            string test = @"[TeSt]TestName #aniki=1,beniki=2,eli=3,vareniki=4";
            string goal = @"[tEsT] testname";
            UriHandler uriTest1 = new UriHandler(test);
            UriHandler uriTest2 = new UriHandler(goal);

            Assert.AreEqual(true, uriTest1.Equals(uriTest2));
            Assert.AreEqual(true, uriTest1 == uriTest2);
        }

        [TestMethod]
        public void UriIndentifierForVB()
        {
            string test = @"[TeSt]TestName #aniki=1,beniki=2,eli=3,vareniki=4";
            string goal = @"TestName";
            UriHandler uriTest1 = new UriHandler(test);
            // The identifier is the last segment's name with its tag and fragment removed.
            Assert.AreEqual(uriTest1.BuildIndentifierForVB(), goal);

            // In this second case only the spaces are expected to be removed from the name, and
            // every other character is kept as it is.
            test= "[Test]ṇṈḚᴘ±¥\uF04A∑όὸ˃ʨМама мыла раму";
            goal = "ṇṈḚᴘ±¥\uF04A∑όὸ˃ʨМамамылараму";
            UriHandler uriTest2 = new UriHandler(test);
            Assert.AreEqual(uriTest2.BuildIndentifierForVB(), goal);

        } 

        [TestMethod]
        public void UriCompatibleFolderName()
        {
            string test = "[TypeN]SomeNameN /ṇṈḚᴘ±¥\uF04A∑όὸ˃ʨМама мыла раму";
            string goal = @"_Мамамылараму";
            // Only the part after the last "/" is expected in the result: the symbol characters
            // and spaces are dropped and an underscore is put in front.
            string name = UriHandler.GetCompatibleFolderName(test,false,false);
            Assert.AreEqual(name, goal);
        }

        [TestMethod]
        public void UriGetEntityUri()
        {
            // `GetEntityUri` cuts the path after the segment carrying the requested entity and
            // drops the fragment. `Entity.Any` maps to the [TypeN] level.
            UriHandler uriTest1 = new UriHandler(@"/[TypeN]SomeNameN/[Test]TestName /[Section] SectionName/ [Channel]ChannelName#rrr=rrr");
            string goalChannelUri = uriTest1.GetEntityUri(Entity.Channel);
            string goalSectionUri = uriTest1.GetEntityUri(Entity.Section);
            string goalTestUri = uriTest1.GetEntityUri(Entity.Test);
            string goalSuiteUri = uriTest1.GetEntityUri(Entity.Any);

            Assert.AreEqual(goalChannelUri, @"/[TypeN]SomeNameN/[Test]TestName/[Section]SectionName/[Channel]ChannelName");
            Assert.AreEqual(goalSectionUri, @"/[TypeN]SomeNameN/[Test]TestName/[Section]SectionName");
            Assert.AreEqual(goalTestUri, @"/[TypeN]SomeNameN/[Test]TestName");
            Assert.AreEqual(goalSuiteUri, @"/[TypeN]SomeNameN");

            UriHandler uriTest2 = new UriHandler(@"[Test]TestName /[Section] SectionName#rrr=rrr");
            // When the path has no segment for the requested level, `Entity.Any` yields just "/".
            Assert.AreEqual(uriTest2.GetEntityUri(Entity.Any), @"/");


            // Repeated [TypeN] segments are kept in order, and both of them stay in the truncated
            // Section path.
            UriHandler uriTest3 = new UriHandler(@"/[TypeN]SomeNameN/[TypeN]SomeNameN/[Test]TestName /[Section] SectionName/ [Channel]ChannelName#rrr=rrr");

            string goal = uriTest3.GetEntityUri(Entity.Section);
            Assert.AreEqual(goal, @"/[TypeN]SomeNameN/[TypeN]SomeNameN/[Test]TestName/[Section]SectionName");
            Assert.AreEqual(goal, @"/[TypeN]SomeNameN/[TypeN]SomeNameN/[Test]TestName/[Section]SectionName");
        }
         
        [TestMethod]
        public void UriGetELEntityUri()
        {
            // `UriELHandler` works with `ELtagsInXML` tags. `Storage` is expected to stop at the
            // [Test] segment, and `ch` and `sect` stop at their own segments.
            UriELHandler uriTest1 = new UriELHandler(@" /[Test]MVEG_Demo/[sect]CycleResultsFromModeResults/[ch]MassPerDist.CO2.Diluted/[cond]Chan/[cond]Chan/[cond]Chan");
              
            string goalChannelUri = uriTest1.GetEntityUri(ELtagsInXML.ch);
            string goalSectionUri = uriTest1.GetEntityUri(ELtagsInXML.sect);
            string goalTestUri = uriTest1.GetEntityUri(ELtagsInXML.Storage);
            string goalSuiteUri = uriTest1.GetEntityUri(ELtagsInXML.cond);

            Assert.AreEqual(goalChannelUri, @"/[Test]MVEG_Demo/[sect]CycleResultsFromModeResults/[ch]MassPerDist.CO2.Diluted");
            Assert.AreEqual(goalSectionUri, @"/[Test]MVEG_Demo/[sect]CycleResultsFromModeResults");
            Assert.AreEqual(goalTestUri, @"/[Test]MVEG_Demo");
            // For `cond` the expected value is the whole path with a leading "//", including all
            // three repeated [cond] segments.
            Assert.AreEqual(goalSuiteUri, @"//[Test]MVEG_Demo/[sect]CycleResultsFromModeResults/[ch]MassPerDist.CO2.Diluted/[cond]Chan/[cond]Chan/[cond]Chan");
        }

        [TestMethod]
        public void UriGetELEntityUri2()
        {
            // Here the input starts with " //" instead of " /", and the expected results are the
            // same as in the previous test.
            UriELHandler uriTest1 = new UriELHandler(@" //[Test]MVEG_Demo/[sect]CycleResultsFromModeResults/[ch]MassPerDist.CO2.Diluted/[cond]Chan/[cond]Chan/[cond]Chan");

            string goalChannelUri = uriTest1.GetEntityUri(ELtagsInXML.ch);
            string goalSectionUri = uriTest1.GetEntityUri(ELtagsInXML.sect);
            string goalTestUri = uriTest1.GetEntityUri(ELtagsInXML.Storage);
            string goalSuiteUri = uriTest1.GetEntityUri(ELtagsInXML.cond);

            Assert.AreEqual(goalChannelUri, @"/[Test]MVEG_Demo/[sect]CycleResultsFromModeResults/[ch]MassPerDist.CO2.Diluted");
            Assert.AreEqual(goalSectionUri, @"/[Test]MVEG_Demo/[sect]CycleResultsFromModeResults");
            Assert.AreEqual(goalTestUri, @"/[Test]MVEG_Demo");
            Assert.AreEqual(goalSuiteUri, @"//[Test]MVEG_Demo/[sect]CycleResultsFromModeResults/[ch]MassPerDist.CO2.Diluted/[cond]Chan/[cond]Chan/[cond]Chan");
        }

        [TestMethod]
        public void UriGetELEntityUri333()
        {
            // Without a [Test] segment, `Storage` is expected to yield "/". For `cond`, the whole
            // path is returned with a single leading slash.
            UriELHandler uriTest1 = new UriELHandler(@"/[sect]CycleResultsFromModeResults/[ch]MassPerDist.CO2.Diluted/[cond]Chan/[cond]Chan/[cond]Chan");

            string goalChannelUri = uriTest1.GetEntityUri(ELtagsInXML.ch);
            string goalSectionUri = uriTest1.GetEntityUri(ELtagsInXML.sect);
            string goalTestUri = uriTest1.GetEntityUri(ELtagsInXML.Storage);
            string goalSuiteUri = uriTest1.GetEntityUri(ELtagsInXML.cond);

            Assert.AreEqual(goalChannelUri, @"/[sect]CycleResultsFromModeResults/[ch]MassPerDist.CO2.Diluted");
            Assert.AreEqual(goalSectionUri, @"/[sect]CycleResultsFromModeResults");
            Assert.AreEqual(goalTestUri, @"/");
            Assert.AreEqual(goalSuiteUri, @"/[sect]CycleResultsFromModeResults/[ch]MassPerDist.CO2.Diluted/[cond]Chan/[cond]Chan/[cond]Chan");
        }



        [TestMethod]
        public void UriGetEntityUri2()
        {
            // Asking for a level below the last segment (Section on a path ending at Test) yields
            // an empty string, not "/".
            Assert.AreEqual(new UriHandler(@"/[TypeN]SomeNameN/[Test]TestName ").GetEntityUri(Entity.Section), string.Empty);
        }


        [TestMethod]
        public  void UriToString()
        {
            // `Create` accepts input without a leading slash, and `ToString` adds it.
            string result = UriHandler.Create("[Test]Demo/[Section]Input").ToString();
            Assert.AreEqual(result, @"/[Test]Demo/[Section]Input");
            string.Format("{0}", UriHandler.Create("[Test]Demo/[Section]Input")); 
            Assert.AreEqual(result, @"/[Test]Demo/[Section]Input");
        }

        [TestMethod]
        public void UriConstructPart()
        {
            // `ConstructPart` joins the entity prefix and the name with no separator.
            Assert.AreEqual(UriHandler.ConstructPart(Entity.Test,"nothing"), "[Test]nothing"); 
            // With an empty parent, the child gets the [Test] tag. Under a parent ending in
            // [Test], it gets [Section], one level below the parent's last tag.
            Assert.AreEqual((string)UriHandler.CombineWithParentUri("nothing", string.Empty), "/[Test]nothing"); 
            Assert.AreEqual((string)UriHandler.CombineWithParentUri("something", "/[Test]nothing"), "/[Test]nothing/[Section]something");
        }

        [TestMethod]
        public void UriConstructPart2()
        {
            // Backslashes are expected to be treated as separators, and untagged segments are kept
            // as plain names, so the path becomes "/A/A/B".
            UriHandler uriTest1 = UriHandler.Create("A\\A\\B");
            string t0 = uriTest1.CurrentUri;
            
            // When the last segment has no tag, `AddChild` is expected to give the child the
            // [Test] tag.
            UriHandler uriTest2 = uriTest1.AddChild("GoodTest");
            string t1 = uriTest2.CurrentUri;

            // An empty handler likewise takes a [Test] child, producing "/[Test]GoodTest".
            string t11 = UriHandler.Create(string.Empty).AddChild("GoodTest").CurrentUri;

            string t2 = uriTest2.GetEntityUri(Entity.Test);

            Assert.AreEqual(t1, @"/A/A/B/[Test]GoodTest");
            Assert.AreEqual(t11, @"/[Test]GoodTest");
        }
        [TestMethod]
        public void EquationUriTEst()
        {
           
            Entity[] testlist = (Entity[])Enum.GetValues(typeof(Entity));
            string resultString = "";

            foreach (var member in Enum.GetValues(typeof(Entity))) resultString += member.ToString();


            Assert.AreEqual(1, 1);
        }
    }
}
