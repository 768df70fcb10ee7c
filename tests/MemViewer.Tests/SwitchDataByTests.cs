/*
 * Checks SwitchDataBy.Filter.Content, which narrows a list of jpkContent by a Request, both passed
 * by ref. Paragony builds four receipts that differ in JPKID, number, dates, item name, rate and
 * NIP. Filtruj runs the filter on a fresh copy and returns the JPKIDs that are left, so each
 * assertion lists the receipts a request keeps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProtMem;
using Xunit;

namespace MemViewer.Tests
{
    public class SwitchDataByTests
    {
        // Receipts 1..4 with JPKIDs 101..104, closed on March 1..4 (DATALOCAL left empty on the
        // last one, so DATA is used); receipt 2 sells rate B "Chleb" to NIP 111, the rest "Mleko" at
        // rate A, the last one with no rate id and no name, and cancelled as well.
        static List<jpkContent> Paragony()
        {
            var list = new List<jpkContent>();
            for (int i = 1; i <= 4; i++)
            {
                // Receipt 2 uses a lowercase "b", and receipt 4 has a null name and rate, so each
                // search must handle both.
                var towar = new TParagonTowar { nazwa = i == 2 ? "Chleb żytni" : i == 4 ? null : "Mleko", idStPTU = i == 2 ? "b" : i == 4 ? null : "A" };
                list.Add(new jpkContent
                {
                    JPKID = 100 + i,
                    Numer = i,
                    DATA = new DateTime(2024, 3, i, 8, 0, 0),
                    DATALOCAL = i == 4 ? DateTime.MinValue : new DateTime(2024, 3, i, 9, 0, 0),
                    paragon = new TDaneParagonu { pozycja = new List<TPozycja> { new TPozycja { towar = towar } }, NIP = i == 2 ? "111" : null },
                    paragAnul = i == 4 ? new TDaneParagonuAnulowanego { pozycja = new List<TPozycja> { new TPozycja { towar = towar } } } : null
                });
            }
            return list;
        }

        static List<long> Filtruj(Request request)
        {
            var list = Paragony();
            // The filtered list comes back through the ref argument, replacing the original.
            SwitchDataBy.Filter.Content(ref request, ref list);
            return list.Select(c => c.JPKID).ToList();
        }

        [Fact]
        public void RangesKeepTheDocumentsInsideBothEnds()
        {
            // Both ends count: 102 to 103 keeps both documents.
            Assert.Equal(new long[] { 102, 103 }, Filtruj(new Request { Type = Request.RequestType.byJpkId, JPKIDFrom = 102, JPKIDTo = 103 }));
            // Days 1 to 2 keep the first two receipts.
            Assert.Equal(new long[] { 101, 102 }, Filtruj(new Request { Type = Request.RequestType.byFiscalDay, FiskalDayStart = 1, FiskalDayEnd = 2 }));
            // An upper bound past the last number is accepted, so 4 to 9 leaves only 104.
            Assert.Equal(new long[] { 104 }, Filtruj(new Request { Type = Request.RequestType.byDokNr, DocNrFrom = 4, DocNrTo = 9 }));
            // The local time wins over DATA: day 2's 08:00 is inside, its local 09:00 is not.
            Assert.Empty(Filtruj(new Request { Type = Request.RequestType.byDate, StartDate = new DateTime(2024, 3, 2, 7, 0, 0), EndDate = new DateTime(2024, 3, 2, 8, 30, 0) }));
            // Day 4 has no local time, so its DATA is compared.
            Assert.Equal(new long[] { 103, 104 }, Filtruj(new Request { Type = Request.RequestType.byDate, StartDate = new DateTime(2024, 3, 3, 8, 30, 0), EndDate = new DateTime(2024, 3, 4, 8, 0, 0) }));
            // allRange keeps every entry, including the cancelled receipt 4.
            Assert.Equal(4, Filtruj(new Request { Type = Request.RequestType.allRange }).Count);
        }

        [Fact]
        public void EventTypeKeepsOnlyItsDocuments()
        {
            var list = Paragony();
            // Only the third entry gets rapFisk, and event type 14 keeps only that entry.
            list[2].rapFisk = new TDaneRaportuFiskalizacji();
            var request = new Request { EventType = 14 };
            SwitchDataBy.Filter.Content(ref request, ref list);
            Assert.Equal(new long[] { 103 }, list.Select(c => c.JPKID));
        }

        [Fact]
        public void SearchesByRateNameAndNip()
        {
            var request = new Request { advSearch = Request.AdvancedSearch.searchRates };
            // searchRate 1 keeps only receipt 2, whose rate id is the lowercase "b".
            request.advParams.searchRate = 1;
            Assert.Equal(new long[] { 102 }, Filtruj(request));

            request = new Request { advSearch = Request.AdvancedSearch.searchNames };
            // An uppercase search term still finds "Chleb żytni", so name matching ignores case,
            // including non-ASCII letters.
            request.advParams.searchName = "ŻYTNI";
            Assert.Equal(new long[] { 102 }, Filtruj(request));

            request = new Request { advSearch = Request.AdvancedSearch.searchNip };
            request.advParams.searchNIP = "111";
            Assert.Equal(new long[] { 102 }, Filtruj(request));
            // The same request is reused; a NIP no receipt carries leaves nothing.
            request.advParams.searchNIP = "222";
            Assert.Empty(Filtruj(request));
        }
    }
}
