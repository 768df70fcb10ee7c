/*
 * Turns a range picked in a dialog into a ProtMem.Request plus a list of day numbers from the
 * global index, then narrows decoded jpkContent records to match that request. Zdarzenia and
 * PchrSelect read the dialog's range mode, set the request type and bounds, and append the DayNo
 * of each index entry the range touches to globalIndeksy. PchrSelect can also set an advanced
 * search. Filter.Content later reads the fields those methods set and narrows the records in a
 * fixed order: by range type, then by event type, then by advanced search.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MemViewer
{
    public static class SwitchDataBy
    {
        /// <summary>
        /// Zakres picks one of four modes, and any other value leaves every argument untouched.
        /// globalIndeksy is only appended to, so whatever the caller put in it stays in front. If a
        /// number bound fails to parse, only statusText changes and the request keeps its previous
        /// type and bounds.
        /// </summary>
        public static void Zdarzenia(oknoRaportyZdarzen dataWindow, List<ProtMem.GlobalIndexFile> protGlobalIndex, ref List<int> globalIndeksy, ref ProtMem.Request requestData, ref string statusText)
        {
            switch (dataWindow.Zakres)
            {
                case "all":
                    {
                        requestData.Type = ProtMem.Request.RequestType.allRange;
                        // Takes every index entry in index order and sets no bounds, so
                        // Filter.Content's range stage passes records through for allRange.
                        foreach (var d in protGlobalIndex) globalIndeksy.Add(d.Doba.DayNo);
                    }
                    break;
                case "numery":
                    {
                        // Both bounds must parse as int. The break inside the if leaves the whole
                        // switch, not just this block.
                        if (!int.TryParse(dataWindow.NrStart, out int start) || !int.TryParse(dataWindow.NrKoniec, out int end))
                        {
                            statusText = "Błędny Parametr";
                            break;
                        }
                        else
                        {
                            requestData.Type = ProtMem.Request.RequestType.byFiscalDay;
                            requestData.FiskalDayStart = start;
                            requestData.FiskalDayEnd = end;

                            // Bounds are inclusive. The loop stops at the first DayNo above end,
                            // so it only finds every match when the index is in ascending DayNo
                            // order. Example: start 3, end 5, DayNo 1..8 gives 3, 4, 5 and then
                            // stops at 6. If start is greater than end, nothing is added, and the
                            // loop stops at the first DayNo above end.
                            foreach (var z in protGlobalIndex)
                            {
                                if (z.Doba.DayNo >= start && z.Doba.DayNo <= end) globalIndeksy.Add(z.Doba.DayNo);
                                else if (z.Doba.DayNo > end) break;
                            }
                        }
                    }
                    break;
                case "daty":
                    {
                        // The request keeps the dialog dates as given, while the index comparisons
                        // below use UTC copies of them.
                        requestData.Type = ProtMem.Request.RequestType.byDate;
                        requestData.StartDate = dataWindow.DataStart;
                        requestData.EndDate = dataWindow.DataKoniec;

                        var parsedDateStart = dataWindow.DataStart.ToUniversalTime();
                        var parsedDateEnd = dataWindow.DataKoniec.ToUniversalTime();

                        foreach (var z in protGlobalIndex)
                        {
                            // A day is taken when the requested start falls inside its span, when
                            // the requested end falls inside it, or when the day ends inside the
                            // request. This covers days that straddle either edge and days fully
                            // inside. A day that fails all three stops the loop once its DateTo is
                            // past the stored EndDate.
                            if ((parsedDateStart >= z.Doba.DateFrom && parsedDateStart <= z.Doba.DateTo) || (parsedDateEnd >= z.Doba.DateFrom && parsedDateEnd <= z.Doba.DateTo) || (z.Doba.DateTo >= parsedDateStart && z.Doba.DateTo <= parsedDateEnd)) globalIndeksy.Add(z.Doba.DayNo);
                            else if (z.Doba.DateTo > requestData.EndDate) break;
                        }
                    }
                    break;
                case "jpkid":
                    {
                        // The JPK bounds are parsed as int here, while PchrSelect parses them as
                        // long.
                        if (!int.TryParse(dataWindow.JpkIdStart, out int start) || !int.TryParse(dataWindow.JpkIdKoniec, out int end))
                        {
                            statusText = "Błędny Parametr";
                            break;
                        }
                        else
                        {
                            requestData.Type = ProtMem.Request.RequestType.byJpkId;
                            requestData.JPKIDFrom = start;
                            requestData.JPKIDTo = end;

                            foreach (var z in protGlobalIndex)
                            {
                                // Same overlap rule as the date mode. Example: a request of
                                // 150..320 takes a day spanning 100–200 (start inside), one
                                // spanning 201–300 (fully inside) and one spanning 301–400 (end
                                // inside). A day spanning 401–500 matches none of the tests, and
                                // because its JPKIDTo is above 320 the loop stops there.
                                if ((start >= z.Doba.JPKIDFrom && start <= z.Doba.JPKIDTo) || (end >= z.Doba.JPKIDFrom && end <= z.Doba.JPKIDTo) || (z.Doba.JPKIDFrom >= start && z.Doba.JPKIDTo <= end)) globalIndeksy.Add(z.Doba.DayNo);
                                else if (z.Doba.JPKIDTo > end) break;
                            }
                        }
                    }
                    break;
            }
            return;
        }

        /// <summary>
        /// Works like Zdarzenia, but in number mode it reads requestData.JsonType, so that must be
        /// set before the call. Afterwards it may also set an advanced search.
        /// </summary>
        public static void PchrSelect(oknoPchrSelect dataWindow, List<ProtMem.GlobalIndexFile> protGlobalIndex, ref List<int> globalIndeksy, ref ProtMem.Request requestData, ref string statusText)
        {
            switch (dataWindow.Zakres)
            {
                case "all":
                    {
                        requestData.Type = ProtMem.Request.RequestType.allRange;
                        foreach (var d in protGlobalIndex) globalIndeksy.Add(d.Doba.DayNo);
                    }
                    break;
                case "numery":
                    {
                            if (!int.TryParse(dataWindow.NrStart, out int start) || !int.TryParse(dataWindow.NrKoniec, out int end))
                            {
                                statusText = "Błędny Parametr";
                                break;
                            }
                            else
                            {
                                // For events and day reports the numbers are fiscal day numbers
                                // and are checked against the index like in Zdarzenia. Every other
                                // JSON type treats them as document numbers.
                                if (requestData.JsonType == ProtMem.JsonIndexType.NEJ_DFI_TYPE_EVENT || requestData.JsonType == ProtMem.JsonIndexType.NEJ_DFI_TYPE_DAY_REP )
                                {
                                    requestData.Type = ProtMem.Request.RequestType.byFiscalDay;
                                    requestData.FiskalDayStart = start;
                                    requestData.FiskalDayEnd = end;

                                    foreach (var z in protGlobalIndex)
                                    {
                                        if (z.Doba.DayNo >= start && z.Doba.DayNo <= end) globalIndeksy.Add(z.Doba.DayNo);
                                        else if (z.Doba.DayNo > end) break;
                                    }
                                }
                                else
                                {
                                    // The index is not checked against document numbers here, so
                                    // every day is listed. The real narrowing happens in
                                    // Filter.Content's byDokNr case, on each record's Numer.
                                    requestData.Type = ProtMem.Request.RequestType.byDokNr;
                                    requestData.DocNrFrom = start;
                                    requestData.DocNrTo = end;

                                    foreach (var z in protGlobalIndex) globalIndeksy.Add(z.Doba.DayNo);
                                }
                            }

                    }
                    break;
                case "daty":
                    {
                        requestData.Type = ProtMem.Request.RequestType.byDate;
                        requestData.StartDate = dataWindow.DataStart;
                        requestData.EndDate = dataWindow.DataKoniec;

                        var parsedDateStart = dataWindow.DataStart.ToUniversalTime();
                        var parsedDateEnd = dataWindow.DataKoniec.ToUniversalTime();

                        foreach (var z in protGlobalIndex)
                        {
                            if ((parsedDateStart >= z.Doba.DateFrom && parsedDateStart <= z.Doba.DateTo) || (parsedDateEnd >= z.Doba.DateFrom && parsedDateEnd <= z.Doba.DateTo) || (z.Doba.DateTo >= parsedDateStart && z.Doba.DateTo <= parsedDateEnd)) globalIndeksy.Add(z.Doba.DayNo);
                            else if (z.Doba.DateTo > requestData.EndDate) break;
                        }
                    }
                    break;
                case "jpkid":
                    {
                        // Parsed as long, matching the long bounds stored in the request. No break
                        // is needed because the success path is in the else.
                        if (!long.TryParse(dataWindow.JpkIdStart, out long start) || !long.TryParse(dataWindow.JpkIdKoniec, out long end))
                        {
                            statusText = "Błędny Parametr";
                        }
                        else
                        {
                            requestData.Type = ProtMem.Request.RequestType.byJpkId;
                            requestData.JPKIDFrom = start;
                            requestData.JPKIDTo = end;

                            foreach (var z in protGlobalIndex)
                            {
                                if ((start >= z.Doba.JPKIDFrom && start <= z.Doba.JPKIDTo) || (end >= z.Doba.JPKIDFrom && end <= z.Doba.JPKIDTo) || (z.Doba.JPKIDFrom >= start && z.Doba.JPKIDTo <= end)) globalIndeksy.Add(z.Doba.DayNo);
                                else if (z.Doba.JPKIDTo > end) break;
                            }
                        }
                    }
                    break;
            }

            // This runs after the range switch even when a bound failed to parse. It applies only
            // to receipts, invoices and their cancellations. A SzukajSelectedIndex other than 0–2
            // leaves advSearch as it already was.
            if (dataWindow.Wyszukiwanie)
            {
                if (requestData.JsonType == ProtMem.JsonIndexType.NEJ_DFI_TYPE_RECEIPT || requestData.JsonType == ProtMem.JsonIndexType.NEJ_DFI_TYPE_RECEIPT_CANC || requestData.JsonType == ProtMem.JsonIndexType.NEJ_DFI_TYPE_INVOICE || requestData.JsonType == ProtMem.JsonIndexType.NEJ_DFI_TYPE_INVOICE_CANC)
                {
                    switch (dataWindow.SzukajSelectedIndex)
                    {
                        case 0:
                            requestData.advSearch = ProtMem.Request.AdvancedSearch.searchRates;
                            requestData.advParams.searchRate = dataWindow.SzukajStawkaId;
                            break;
                        case 1:
                            requestData.advSearch = ProtMem.Request.AdvancedSearch.searchNames;
                            requestData.advParams.searchName = dataWindow.SzukajNazwa;
                            break;
                        case 2:
                            requestData.advSearch = ProtMem.Request.AdvancedSearch.searchNip;
                            requestData.advParams.searchNIP = dataWindow.SzukajNIP;
                            break;
                    }
                }
            }
        }

        public static class Filter
        {
            /// <summary>
            /// Each stage builds a new list and replaces doWizualizacji through the ref, so the
            /// caller ends up with the narrowed list. allRange matches no case, so the range stage
            /// leaves the list as it is.
            /// </summary>
            public static void Content(ref ProtMem.Request requestData, ref List<jpkContent> doWizualizacji)
            {
                switch (requestData.Type) // przetwarza parametry na wyszukiwanie
                {
                    case ProtMem.Request.RequestType.byJpkId:
                        {
                            var temp = new List<jpkContent>();
                            foreach (var doba in doWizualizacji) // filtrowanie po dobach
                            {
                                    // Bounds are inclusive on the record's own JPKID, so a record
                                    // outside the range is dropped even when its day was selected
                                    // from the index.
                                    if (doba.JPKID >= requestData.JPKIDFrom && doba.JPKID <= requestData.JPKIDTo) temp.Add(doba);
                            }
                            doWizualizacji = temp;
                        }
                        break;
                    case ProtMem.Request.RequestType.byFiscalDay:
                        {
                            var temp = new List<jpkContent>();
                            foreach (var doba in doWizualizacji) // filtrowanie po dobach
                            {

                                    // byFiscalDay and byDokNr both compare the record's Numer;
                                    // only the bounds taken from the request differ.
                                    if (doba.Numer >= requestData.FiskalDayStart && doba.Numer <= requestData.FiskalDayEnd) temp.Add(doba);
                            }
                            doWizualizacji = temp;
                        }
                        break;
                    case ProtMem.Request.RequestType.byDokNr:
                        {
                            var temp = new List<jpkContent>();
                            foreach (var doba in doWizualizacji) // filtrowanie po dobach
                            {
                                
                                    if (doba.Numer >= requestData.DocNrFrom && doba.Numer <= requestData.DocNrTo) temp.Add(doba);
                            }
                            doWizualizacji = temp;
                        }
                        break;
                    case ProtMem.Request.RequestType.byDate:
                        {
                            var temp = new List<jpkContent>();
                            foreach (var doba in doWizualizacji) // filtrowanie po dobach
                            {
                                // DateTime.MinValue marks an unset DATALOCAL. When it is set it
                                // takes precedence; otherwise DATA is used. Both are compared with
                                // the request dates as stored, inclusively.
                                if(doba.DATALOCAL != DateTime.MinValue)
                                {
                                    if (doba.DATALOCAL >= requestData.StartDate && doba.DATALOCAL <= requestData.EndDate) temp.Add(doba);
                                }
                                else if(doba.DATA >= requestData.StartDate && doba.DATA <= requestData.EndDate) temp.Add(doba);
                            }
                            doWizualizacji = temp;
                        }
                        break;
                }

                // -1 means no event filter. EventTypes also passes the list through for -1, so
                // this check only skips the call.
                if(requestData.EventType != -1)
                {
                    var temp = new List<jpkContent>();
                    EventTypes(doWizualizacji, out temp, requestData.EventType);
                    doWizualizacji = temp;
                }

                // The advanced search runs last, on the list the range and event stages have
                // already narrowed. Any other advSearch value leaves the list as it is.
                switch (requestData.advSearch)
                {
                    case ProtMem.Request.AdvancedSearch.searchRates: // wyszukaj stawki fr
                        {
                            var temp = new List<jpkContent>();
                            Rates(doWizualizacji, out temp, requestData.advParams.searchRate);
                            doWizualizacji = temp;
                        }
                        break;
                    case ProtMem.Request.AdvancedSearch.searchNames: // wyszukaj nazwy towa lub usł
                        {
                            var temp = new List<jpkContent>();
                            Names(doWizualizacji, out temp, requestData.advParams.searchName);
                            doWizualizacji = temp;
                        }
                        break;
                    case ProtMem.Request.AdvancedSearch.searchNip: // wyszukiwanie po nip
                        {
                            var temp = new List<jpkContent>();
                            Nip(doWizualizacji, out temp, requestData.advParams.searchNIP);
                            doWizualizacji = temp;
                        }
                        break;
                }
            }

            /// <summary>
            /// Each code picks one field of zdarzenie.typ that must be non-null. The code does not
            /// always equal the field suffix: 17 checks _13, for example. For -1 the result is the
            /// source list itself, not a copy. A code with no case gives an empty list. Every case
            /// except -1 and 14 drops records whose zdarzenie is null.
            /// </summary>
            public static void EventTypes(List<jpkContent> source, out List<jpkContent> result, int eventType)
            {
                var tempContent = new List<jpkContent>();
                switch(eventType)
                {
                    case -1:
                        tempContent = source;
                        break;
                    // Codes 18 and 19 both need _14 and differ only by its tryb, 1 or 2. A record
                    // whose _14 has any other tryb matches neither code.
                    case 18:
                        foreach(var day in source) 
                            if(day.zdarzenie != null && day.zdarzenie.typ._14 != null && day.zdarzenie.typ._14.tryb == 1) tempContent.Add(day);
                        break;
                    case 19:
                        foreach (var day in source)
                            if (day.zdarzenie != null && day.zdarzenie.typ._14 != null && day.zdarzenie.typ._14.tryb == 2) tempContent.Add(day);
                        break;
                    case 4:
                        foreach (var day in source)
                            if (day.zdarzenie != null && day.zdarzenie.typ._04 != null) tempContent.Add(day);
                        break;
                    case 2:
                        foreach (var day in source)
                            if (day.zdarzenie != null && day.zdarzenie.typ._02 != null) tempContent.Add(day);
                        break;
                    case 1:
                        foreach (var day in source)
                            if (day.zdarzenie != null && day.zdarzenie.typ._01 != null) tempContent.Add(day);
                        break;
                    case 6:
                        foreach (var day in source)
                            if (day.zdarzenie != null && day.zdarzenie.typ._06 != null) tempContent.Add(day);
                        break;
                    case 5:
                        foreach (var day in source)
                            if (day.zdarzenie != null && day.zdarzenie.typ._05 != null) tempContent.Add(day);
                        break;
                    case 3:
                        foreach (var day in source)
                            if (day.zdarzenie != null && day.zdarzenie.typ._03 != null) tempContent.Add(day);
                        break;
                    case 17:
                        foreach (var day in source)
                            if (day.zdarzenie != null && day.zdarzenie.typ._13 != null) tempContent.Add(day);
                        break;
                    case 8:
                        foreach (var day in source)
                            if (day.zdarzenie != null && day.zdarzenie.typ._08 != null) tempContent.Add(day);
                        break;
                    case 20:
                        foreach (var day in source)
                            if (day.zdarzenie != null && day.zdarzenie.typ._15 != null) tempContent.Add(day);
                        break;
                    case 23:
                        foreach (var day in source)
                            if (day.zdarzenie != null && day.zdarzenie.typ._17 != null) tempContent.Add(day);
                        break;
                    case 11:
                        foreach (var day in source)
                            if (day.zdarzenie != null && day.zdarzenie.typ._10 != null) tempContent.Add(day);
                        break;
                    case 24:
                        foreach (var day in source)
                            if (day.zdarzenie != null && day.zdarzenie.typ._19 != null) tempContent.Add(day);
                        break;
                    case 21:
                        foreach (var day in source)
                            if (day.zdarzenie != null && day.zdarzenie.typ._16 != null) tempContent.Add(day);
                        break;
                    case 22:
                        foreach (var day in source)
                            if (day.zdarzenie != null && day.zdarzenie.typ._11 != null) tempContent.Add(day);
                        break;
                    case 16:
                        foreach (var day in source)
                            if (day.zdarzenie != null && day.zdarzenie.typ._12 != null) tempContent.Add(day);
                        break;
                    case 9:
                        foreach (var day in source)
                            if (day.zdarzenie != null && day.zdarzenie.typ._09 != null) tempContent.Add(day);
                        break;
                    // This is the only code that looks at rapFisk instead of zdarzenie.
                    case 14: // raport fiskaly
                        foreach (var day in source)
                            if (day.rapFisk != null) tempContent.Add(day);
                        break;
                    case 27:
                        foreach (var day in source)
                            if (day.zdarzenie != null && day.zdarzenie.typ._18 != null) tempContent.Add(day);
                        break;
                    case 7:
                        foreach (var day in source)
                            if (day.zdarzenie != null && day.zdarzenie.typ._07 != null) tempContent.Add(day);
                        break;
                }
                result = tempContent;
            }

            /// <summary>
            /// Keeps records in which at least one item carries the VAT rate id picked by index.
            /// For -1 it hands back the source list itself.
            /// </summary>
            public static void Rates(List<jpkContent> source, out List<jpkContent> result, int rateIndex)
            {
                var tempContent = new List<jpkContent>();
                if(rateIndex == -1)
                {
                    result = source;
                    return;
                }

                string idStawki = "";
                // The index maps to a letter by adding 65: 0 gives "A", 2 gives "C", and 6 gives
                // "G". 7 gives "ND" instead. Values above 7 keep counting letters, so 8 gives "I".
                if (rateIndex != 7) idStawki += ((char)(rateIndex + 65)).ToString();
                else idStawki = "ND";

                foreach (var day in source)
                {
                    // Items with a null towar or idStPTU are skipped. The stored id is uppercased,
                    // so "a" matches "A". The four sections are checked separately, so a record
                    // that has more than one matching section is added once for each of them.
                    if(day.paragon != null)
                        if (day.paragon.pozycja != null)
                            if (day.paragon.pozycja.Where(st => st.towar != null && st.towar.idStPTU != null).ToList().Exists(st => st.towar.idStPTU.ToUpperInvariant() == idStawki))
                                tempContent.Add(day);

                    if (day.paragAnul != null)
                        if(day.paragAnul.pozycja != null)
                            if (day.paragAnul.pozycja.Where(st => st.towar != null && st.towar.idStPTU != null).ToList().Exists(st => st.towar.idStPTU.ToUpperInvariant() == idStawki))
                                tempContent.Add(day);

                    // Invoices and cancelled invoices hold a towar list directly, with no pozycja
                    // wrapper.
                    if (day.faktura != null)
                        if (day.faktura.towar != null)
                            if (day.faktura.towar.Where(st => st.idStPTU != null).ToList().Exists(st => st.idStPTU.ToUpperInvariant() == idStawki))
                                tempContent.Add(day);

                    if (day.faAnul != null)
                        if (day.faAnul.towar != null)
                            if (day.faAnul.towar.Where(st => st.idStPTU != null).ToList().Exists(st => st.idStPTU.ToUpperInvariant() == idStawki))
                                tempContent.Add(day);
                }
                result = tempContent;
            }

            /// <summary>
            /// Keeps records in which an item name contains targetName, ignoring case, so "ab"
            /// matches "xABy". An empty targetName returns the source list itself. As in Rates, a
            /// record can be added once per matching section.
            /// </summary>
            public static void Names(List<jpkContent> source, out List<jpkContent> result, string targetName)
            {
                var tempContent = new List<jpkContent>();
                if (targetName == "")
                {
                    result = source;
                    return;
                }
                foreach (var day in source)
                {
                    if(day.paragon != null) 
                        if(day.paragon.pozycja != null) 
                            if (day.paragon.pozycja.Where(st => st.towar != null && st.towar.nazwa != null).ToList().Exists(st => st.towar.nazwa.ToLower().Contains(targetName.ToLower())))
                                tempContent.Add(day);

                    if (day.paragAnul != null)
                        if (day.paragAnul.pozycja != null)
                            if (day.paragAnul.pozycja.Where(st => st.towar != null && st.towar.nazwa != null).ToList().Exists(st => st.towar.nazwa.ToLower().Contains(targetName.ToLower())))
                                tempContent.Add(day);

                    if (day.faktura != null)
                        if (day.faktura.towar != null)
                            if (day.faktura.towar.Where(st => st.nazwa != null).ToList().Exists(st => st.nazwa.ToLower().Contains(targetName.ToLower())))
                                tempContent.Add(day);

                    if (day.faAnul != null)
                        if (day.faAnul.towar != null)
                            if (day.faAnul.towar.Where(st => st.nazwa != null).ToList().Exists(st => st.nazwa.ToLower().Contains(targetName.ToLower())))
                                tempContent.Add(day);

                }
                result = tempContent;
            }

            /// <summary>
            /// An empty searchNip returns the source list itself. A null searchNip keeps every
            /// record that has any NIP in a section. Otherwise the NIP must be exactly equal, with
            /// case counted, and a record can be added once per matching section.
            /// </summary>
            public static void Nip(List<jpkContent> source, out List<jpkContent> result, string searchNip)
            {
                var tempContent = new List<jpkContent>();
                if(searchNip == "")
                {
                    result = source;
                    return;
                }
                bool searchNipNull = false;
                if(searchNip == null)
                {
                    searchNipNull = true;
                }
                foreach (var day in source)
                {
                    if(day.paragon != null)
                    {
                        if(day.paragon.NIP != null)
                        {
                            if (searchNipNull == true) // jak parametr był nullem to wyświetlamy
                            {
                                tempContent.Add(day);
                            }
                            else
                            {
                                if (day.paragon.NIP == searchNip) tempContent.Add(day);
                            }
                        }
                    }
                    if (day.paragAnul != null)
                    {
                        if (day.paragAnul.NIP != null)
                        {
                            if (searchNipNull == true) // jak parametr był nullem to wyświetlamy
                            {
                                tempContent.Add(day);
                            }
                            else
                            {
                                if (day.paragAnul.NIP == searchNip) tempContent.Add(day);
                            }
                        }
                    }
                    // The else binds to the nabywca check. When an invoice exists but has no
                    // buyer, continue moves on to the next record and its faAnul section is never
                    // checked.
                    if (day.faktura != null)
                        if (day.faktura.nabywca != null)
                        {
                            if (day.faktura.nabywca.NIP != null)
                            {
                                if (searchNipNull == true) // jak parametr był nullem to wyświetlamy
                                {
                                    tempContent.Add(day);
                                }
                                else
                                {
                                    if (day.faktura.nabywca.NIP == searchNip) tempContent.Add(day);
                                }
                            }
                        }
                        else continue;

                    // Reached only when the record has no invoice, or when its invoice has a
                    // buyer.
                    if (day.faAnul != null)
                        if (day.faAnul.nabywca != null)
                            if (day.faAnul.nabywca.NIP != null)
                            {
                                if (searchNipNull == true) // jak parametr był nullem to wyświetlamy
                                {
                                    tempContent.Add(day);
                                }
                                else
                                {
                                    if (day.faAnul.nabywca.NIP == searchNip) tempContent.Add(day);
                                }
                            }
                }
                // The order of the result follows the source; records matched in several sections
                // appear together, in section order.
                result = tempContent;
            }
        }
    }
}
