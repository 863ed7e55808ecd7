/*
 * Checks keyword density expectations. Each test builds statistics from a word array and takes
 * terms of one or two words through ByLength. It then reads each term's density as a percentage of
 * all terms of that length, with Top ranking terms from 1.
 */
namespace Sitecore.SeoToolkit.Tests
{
  using NUnit.Framework;
  using Sitecore.SeoToolkit.Service;

  [TestFixture]
  public class KeywordStatisticsTester
  {
    [Test]
    public void DifferentWordsDensityTest()
    {
      // Two distinct words each occur once out of two one-word terms, so each is expected at 50.
      var stat = new KeywordStatistics(new[] { "test", "blah" }, 3);
      var words = stat.ByLength(1);
      Assert.AreEqual(2, words.Count, "keyword count");

      //Both words Density is 50
      Assert.AreEqual(50, words.Top(1).Density, "first keyword density");
      Assert.AreEqual(50, words.Top(2).Density, "second keyword density");
      Assert.AreEqual(50, words.Term("test").Density, "test keyword density");
      Assert.AreEqual(50, words.Term("blah").Density, "blah keyword density");
    }

    [Test]
    public void RepeatingAndUniqueWordsTest()
    {
      var stat = new KeywordStatistics(new[] { "unique","repeat","repeat" }, 3);
      var words = stat.ByLength(1);
      Assert.AreEqual(2, words.Count, "one word keyword count");

      Assert.AreEqual("repeat", words.Top(1).Term, "top 1 keyword term");
      // Expects repeat at 2 of 3 terms, 66.67 percent, which the int cast truncates to 66; unique
      // is 1 of 3, 33.33, truncated to 33.
      Assert.AreEqual(66, (int)words.Top(1).Density, "rounded top1 density");
      Assert.AreEqual("unique", words.Top(2).Term, "top 2 keyword term");
      Assert.AreEqual(33, (int)words.Top(2).Density, "rounded top2 density");
    }

    [Test]
    public void SameWordDensityTest()
    {
      var stat = new KeywordStatistics(new[] { "test", "test" }, 3);
      var words = stat.ByLength(1);
      // Repeated occurrences merge into one term, so the count is 1 and its density is 2 of 2,
      // which is 100.
      Assert.AreEqual(1, words.Count, "one word keyword count");

      Assert.AreEqual(100, words.Top(1).Density, "one word keyword density");
      Assert.AreEqual(100, words.Term("test").Density, "test keyword density");
    }

    [Test]
    public void TwoWordsCollidingTerms()
    {
      var stat = new KeywordStatistics(new[] { "first", "second", "third" }, 3);
      // Three words yield two overlapping two-word terms, first second and second third, each 1 of
      // 2, so 50 apiece.
      var words = stat.ByLength(2);
      Assert.AreEqual(2, words.Count, "keyword count");

      Assert.IsNotNull(words.Term("first second"), "'first second' term");
      Assert.AreEqual(50, words.Term("first second").Density, "'first second' term density");

      Assert.IsNotNull(words.Term("second third"), "'second third' term");
      Assert.AreEqual(50, words.Term("second third").Density, "'second third' term density");
    }

    [Test]
    public void TwoWordsSingleTerm()
    {
      var stat = new KeywordStatistics(new[] { "first", "second"}, 3);
      // Two words yield exactly one two-word term, which therefore holds 100 percent density.
      var words = stat.ByLength(2);
      Assert.AreEqual(1, words.Count, "two word keyword count");

      Assert.AreEqual("first second", words.Top(1).Term, "top 2word term");
      Assert.AreEqual(100, words.Top(1).Density, "top 2word keyword density");

      Assert.IsNotNull(words.Term("first second"), "2word term lookup");
    }
  }
}
