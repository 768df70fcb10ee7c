/*
 * Checks the Polish amount-in-words conversion: whole units and hundredths are spelled separately
 * around " / ", each followed by the noun form its number needs, and negative amounts or one
 * trillion are refused with ArgumentException.
 */
using System;
using CurrencyConverters;
using Xunit;

namespace MemViewer.Tests
{
    public class CurrencyConverterTests
    {
        [Fact]
        public void EveryGroupInZlotys()
        {
            // Every three-digit group from billions down is spelled; 912 ends in 12, so the noun
            // is "złotych", while 1022 below ends in 22 and takes "złote".
            Assert.Equal("dwa miliardy trzysta czterdzieści pięć milionów sześćset siedemdziesiąt osiem tysięcy "
                + "dziewięćset dwanaście złotych / dwadzieścia jeden groszy",
                PolishCurrencyConverter.ConvertToWords(2345678912.21m));
        }

        [Fact]
        public void EuroWithPluralFormsAndZero()
        {
            Assert.Equal("jeden euro / dwa centy", 1.02m.ToPolishWords(PolishCurrencyConverter.CurrencyType.EUR));
            Assert.Equal("zero złotych / zero groszy", PolishCurrencyConverter.ConvertToWords(0m));
            Assert.Equal("jeden tysiąc dwadzieścia dwa złote / zero groszy", PolishCurrencyConverter.ConvertToWords(1022m));
            // 1.999 is rounded to whole hundredths first, so it reads as 2 złote and 0 groszy
            // rather than 1 and 99.
            Assert.Equal("dwa złote / zero groszy", PolishCurrencyConverter.ConvertToWords(1.999m));
        }

        [Fact]
        public void NegativeAndTooLargeAreRefused()
        {
            Assert.Throws<ArgumentException>(() => PolishCurrencyConverter.ConvertToWords(-0.01m));
            Assert.Throws<ArgumentException>(() => PolishCurrencyConverter.ConvertToWords(1000000000000m));
        }
    }
}
