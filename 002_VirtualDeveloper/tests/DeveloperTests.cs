/*
 * Unit tests of Developer and the transformers it is given, checking how Code spreads transformers
 * and filler words over the lines of its input.
 */
using System;
using System.IO;
using VirtualDeveloper.CodeTransformation;
using Xunit;

namespace VirtualDeveloper.Tests
{
    public class DeveloperTests
    {
        private static string Lines(params string[] lines) => string.Join(Environment.NewLine, lines);

        [Fact]
        public void FixedTransformersAndFillerWordsEachCycleOnePerLine()
        {
            var developer = new Developer(new AddCodeToEnd(), new DoNothing());

            var code = developer.Code(Lines("a", "b", "c", "d", "e"), "x", "y", "z");

            // Both lists cycle per line. Transformers go End, Nothing, End, Nothing, End and words
            // go x, y, z, x, y, so "c" gets z and "e" gets y.
            Assert.Equal(Lines("a x", "b", "c z", "d", "e y"), code);
        }

        [Fact]
        public void NoFillerWordsGiveAnEmptyFiller()
        {
            // With no filler words the filler is empty, which leaves only the separating space
            // before "a".
            Assert.Equal(" a", new Developer(new AddCodeToBeginning()).Code("a"));
        }

        [Fact]
        public void CodeWithoutArgumentsReturnsTheEmbeddedExistingCode()
        {
            var existingCode = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "ExistingCode.txt"));

            Assert.Equal(existingCode, new Developer().Code());
        }

        [Fact]
        public void ReplaceCodeGivesTheLineOnceThenTheFiller()
        {
            // One instance serves all three calls, because ReplaceCode keeps state: the first call
            // returns the line and later calls return the filler.
            var replaceCode = new ReplaceCode();

            Assert.Equal("a", replaceCode.ModifyLine("a", "x"));
            Assert.Equal("y", replaceCode.ModifyLine("b", "y"));
            Assert.Equal("z", replaceCode.ModifyLine("c", "z"));
        }
    }
}
