/*
 * Spells out a non-negative decimal amount as Polish words for złoty/grosz or euro/cent, producing
 * text such as "dwadzieścia dwa złote / pięć groszy". ConvertToWords checks the range, rounds to
 * two places and splits the value into whole units and hundredths. It spells each part with
 * ConvertNumberToWords, which cuts a number into groups of three digits and hands each group to
 * ConvertHundreds. GetPluralForm picks one of three grammatical forms, and that index selects from
 * the *Forms tables both for the scale words and, through GetCurrencyForm, for the currency name.
 * All lookup tables are read-only static arrays, so the methods share no mutable state.
 */
using System;
using System.Text;

namespace CurrencyConverters
{
    public static class PolishCurrencyConverter
    {
        /// <summary>
        /// Chooses which pair of noun tables GetCurrencyForm reads: the main unit for the integer
        /// part and the minor unit for the hundredths.
        /// </summary>
        public enum CurrencyType
        {
            PLN,   // Polish złoty
            EUR    // Euro
        }

        /// <summary>
        /// Index is the value minus one, covering 1 to 10, so 10 is spelled here and not in Teens.
        /// </summary>
        private static readonly string[] Units = {
        "jeden", "dwa", "trzy", "cztery", "pięć", "sześć", "siedem", "osiem", "dziewięć", "dziesięć"
    };

        /// <summary>
        /// Index is the value minus 11, covering only 11 to 19.
        /// </summary>
        private static readonly string[] Teens = {
        "jedenaście", "dwanaście", "trzynaście", "czternaście",
        "piętnaście", "szesnaście", "siedemnaście", "osiemnaście", "dziewiętnaście"
    };

        /// <summary>
        /// Indexed by the tens digit, which is only read for values of 20 or more, so slots 0 and 1
        /// stay empty.
        /// </summary>
        private static readonly string[] Tens = {
        "", "", "dwadzieścia", "trzydzieści", "czterdzieści",
        "pięćdziesiąt", "sześćdziesiąt", "siedemdziesiąt", "osiemdziesiąt", "dziewięćdziesiąt"
    };

        /// <summary>
        /// Indexed by the hundreds digit, which is only read for values of 100 or more; slot 0 is
        /// never reached.
        /// </summary>
        private static readonly string[] Hundreds = {
        "", "sto", "dwieście", "trzysta", "czterysta", "pięćset",
        "sześćset", "siedemset", "osiemset", "dziewięćset"
    };

        /// <summary>
        /// Every *Forms table is indexed by GetPluralForm: 0 for exactly one, 1 for endings 2 to 4
        /// outside the teens, 2 for all other values.
        /// </summary>
        private static readonly string[] ThousandForms = { "tysiąc", "tysiące", "tysięcy" };
        private static readonly string[] MillionForms = { "milion", "miliony", "milionów" };
        private static readonly string[] BillionForms = { "miliard", "miliardy", "miliardów" };

        private static readonly string[] ZlotyForms = { "złoty", "złote", "złotych" };
        private static readonly string[] GroszForms = { "grosz", "grosze", "groszy" };

        /// <summary>
        /// All three entries are the same word, so euro amounts can use the same three-way index as
        /// every other table.
        /// </summary>
        private static readonly string[] EuroForms = { "euro", "euro", "euro" };
        private static readonly string[] CentForms = { "cent", "centy", "centów" };

        /// <summary>
        /// Example: 1234.56 gives "jeden tysiąc dwieście trzydzieści cztery złote / pięćdziesiąt
        /// sześć groszy", because GetPluralForm(1234) returns 1 (last digit 4) and
        /// GetPluralForm(56) returns 2. Negative amounts and amounts above 999999999999.99 throw
        /// ArgumentException.
        /// </summary>
        public static string ConvertToWords(decimal amount, CurrencyType currencyType = CurrencyType.PLN)
        {
            if (amount < 0)
                throw new ArgumentException("Amount cannot be negative", nameof(amount));

            if (amount > 999999999999.99m)
                throw new ArgumentException("Amount too large", nameof(amount));

            StringBuilder result = new StringBuilder();

            // Round to 2 decimal places and split into integer and decimal parts, so that a
            // fraction of .995 or more carries over into the integer part.
            amount = Math.Round(amount, 2);
            // The amount is non-negative here, so Floor equals truncation, and the upper limit
            // keeps the result well within long.
            long integerPart = (long)Math.Floor(amount);
            // After rounding to two places the difference times 100 is a whole number from 0 to
            // 99, so the outer Round only converts it.
            int decimalPart = (int)Math.Round((amount - integerPart) * 100);

            // Convert integer part
            if (integerPart == 0)
            {
                result.Append("zero ");
                // Zero takes form index 2, giving "zero złotych" or "zero euro".
                result.Append(GetCurrencyForm(2, currencyType, true)); // plural for zero
            }
            else
            {
                string integerWords = ConvertNumberToWords(integerPart);
                int pluralForm = GetPluralForm(integerPart);

                result.Append(integerWords);
                result.Append(" ");
                result.Append(GetCurrencyForm(pluralForm, currencyType, true));
            }

            // Convert decimal part
            result.Append(" / ");
            // The minor part is always written, so a whole amount ends in "/ zero groszy" or "/
            // zero centów".
            if (decimalPart == 0)
            {
                result.Append("zero ");
                result.Append(GetCurrencyForm(2, currencyType, false)); // plural for zero
            }
            else
            {
                string decimalWords = ConvertNumberToWords(decimalPart);
                int pluralForm = GetPluralForm(decimalPart);

                result.Append(decimalWords);
                result.Append(" ");
                result.Append(GetCurrencyForm(pluralForm, currencyType, false));
            }

            return result.ToString().Trim();
        }

        /// <summary>
        /// Example: 2000005 gives "dwa miliony pięć": the millions group 2 takes MillionForms[1],
        /// the empty thousands group is skipped, and 5 is spelled by ConvertHundreds.
        /// </summary>
        private static string ConvertNumberToWords(long number)
        {
            if (number == 0)
                return "zero";

            StringBuilder words = new StringBuilder();

            // Billions
            if (number >= 1000000000)
            {
                long billions = number / 1000000000;
                // The caller caps amounts below one trillion, so the billions count is at most 999
                // and fits ConvertHundreds.
                words.Append(ConvertHundreds((int)billions));
                words.Append(" ");
                // The scale noun follows the group's own count, so 5000 uses "tysięcy" and 3000
                // uses "tysiące".
                words.Append(BillionForms[GetPluralForm(billions)]);
                words.Append(" ");
                number %= 1000000000;
            }

            // Millions
            if (number >= 1000000)
            {
                long millions = number / 1000000;
                words.Append(ConvertHundreds((int)millions));
                words.Append(" ");
                words.Append(MillionForms[GetPluralForm(millions)]);
                words.Append(" ");
                number %= 1000000;
            }

            // Thousands
            if (number >= 1000)
            {
                long thousands = number / 1000;
                words.Append(ConvertHundreds((int)thousands));
                words.Append(" ");
                words.Append(ThousandForms[GetPluralForm(thousands)]);
                words.Append(" ");
                number %= 1000;
            }

            // Hundreds, tens and units
            if (number > 0)
            {
                words.Append(ConvertHundreds((int)number));
            }

            // Each group appends a trailing space, which Trim removes from the final text.
            return words.ToString().Trim();
        }

        /// <summary>
        /// Spells 1 to 999; example: 315 gives "trzysta " from Hundreds[3], then the remaining 15
        /// goes to Teens[4], "piętnaście". A zero input gives an empty string.
        /// </summary>
        private static string ConvertHundreds(int number)
        {
            if (number == 0)
                return "";

            StringBuilder result = new StringBuilder();

            // Hundreds
            if (number >= 100)
            {
                result.Append(Hundreds[number / 100]);
                result.Append(" ");
                number %= 100;
            }

            // Tens and units
            if (number >= 20)
            {
                result.Append(Tens[number / 10]);
                // Round tens such as 40 take no unit word.
                if (number % 10 > 0)
                {
                    result.Append(" ");
                    result.Append(Units[number % 10 - 1]);
                }
            }
            else if (number >= 11)
            {
                result.Append(Teens[number - 11]);
            }
            else if (number >= 1)
            {
                result.Append(Units[number - 1]);
            }

            return result.ToString().Trim();
        }

        /// <summary>
        /// Examples: 1 gives 0, 22 gives 1, 12 gives 2 because the teens are checked first, and 21
        /// gives 2 because only the value one itself is singular.
        /// </summary>
        private static int GetPluralForm(long number)
        {
            if (number == 1)
                return 0; // singular

            long lastDigit = number % 10;
            long lastTwoDigits = number % 100;

            // 11-19 always use plural genitive
            if (lastTwoDigits >= 11 && lastTwoDigits <= 19)
                return 2; // plural genitive

            // 2-4 use plural nominative
            if (lastDigit >= 2 && lastDigit <= 4)
                return 1; // plural nominative

            // All other numbers use plural genitive
            return 2; // plural genitive
        }

        private static string GetCurrencyForm(int pluralForm, CurrencyType currencyType, bool isMainCurrency)
        {
            switch (currencyType)
            {
                case CurrencyType.PLN:
                    return isMainCurrency ? ZlotyForms[pluralForm] : GroszForms[pluralForm];
                case CurrencyType.EUR:
                    return isMainCurrency ? EuroForms[pluralForm] : CentForms[pluralForm];
                default:
                    // Reached only by a CurrencyType value outside the declared members, for
                    // example an integer cast to the enum.
                    throw new ArgumentException("Unsupported currency type", nameof(currencyType));
            }
        }
    }

    // Extension methods for easier usage
    public static class CurrencyExtensions
    {
        public static string ToPolishWords(this decimal amount, PolishCurrencyConverter.CurrencyType currency = PolishCurrencyConverter.CurrencyType.PLN)
        {
            return PolishCurrencyConverter.ConvertToWords(amount, currency);
        }

        public static string ToPolishWords(this double amount, PolishCurrencyConverter.CurrencyType currency = PolishCurrencyConverter.CurrencyType.PLN)
        {
            // The double is converted to decimal before ConvertToWords applies its range and
            // rounding checks.
            return PolishCurrencyConverter.ConvertToWords((decimal)amount, currency);
        }
    }
}
