/*
 * Checks the JSON converter that reads a single value or an array into a list, and the 64-column
 * line helpers of OperacjeNaLini.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Xunit;

namespace MemViewer.Tests
{
    public class LineLayoutTests
    {
        class Holder
        {
            [JsonConverter(typeof(SingleOrArrayConverter<int>))]
            public List<int> items { get; set; }
        }

        [Fact]
        public void SingleOrArrayReadsOneObjectAndAnArray()
        {
            Assert.Equal(new List<int> { 7 }, JsonConvert.DeserializeObject<Holder>("{\"items\":7}").items);
            Assert.Equal(new List<int> { 1, 2 }, JsonConvert.DeserializeObject<Holder>("{\"items\":[1,2]}").items);
        }

        [Fact]
        public void LinesAreLaidOutOn64Columns()
        {
            var op = new OperacjeNaLini();
            string line = op.LewoPrawo("Suma", "12.50");
            Assert.Equal(64, line.Length);
            Assert.StartsWith("Suma ", line);
            Assert.EndsWith(" 12.50", line);
            // (64 − 4) / 2 = 30 spaces put ABCD in the middle.
            Assert.Equal(new string(' ', 30) + "ABCD", op.DoSrodka("ABCD"));
            // 60 letters, a space and 5 digits exceed 64 columns, so the amount moves to the next
            // line, right-aligned.
            string tooLong = op.LewoPrawo(new string('a', 60), "12.50");
            Assert.EndsWith(System.Environment.NewLine + "12.50".PadLeft(64), tooLong);
            // Amounts are in hundredths, so 12345 is 123.45; the separator follows the culture,
            // hence the Replace, and the true flag adds a minus sign.
            Assert.Equal("123.45", op.Zlote(12345L).Replace(',', '.'));
            Assert.Equal("-0.05", op.Zlote(5L, true).Replace(',', '.'));
        }
    }
}
