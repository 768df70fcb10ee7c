/*
 * Builds settlement, monthly and document-summary reports from records read out of a fiscal memory
 * dump, and loads those records from files on disk. Each report method first collects a range from
 * a dialog. It then starts a background thread on `_watek` that filters `GetListDaily` or
 * `GetListJournal` and hands the result to `fmPokaz` between `StartCzekaj` and `StopCzekaj`.
 * `parseFMFiles` fills the shared `rekordy*` lists from fixed-size binary records, plus the static
 * header data in `FMWizualizacja`. `loadFromFiles` runs that parse first and then copies the
 * derived identifiers into `fmPokaz`, so reports depend on a successful load having happened
 * before.
 */
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;

namespace MemViewer
{
	public partial class GlowneOkno : Form
	{
		#region Raport Rozliczeniowy Pełny
		/// <summary>
		/// Produces the full settlement report for all daily records, a range of record numbers, or
		/// a date range, as chosen in `oknoPchrSelect`. Both range bounds are inclusive. For
		/// example, NrStart "10" and NrKoniec "12" select records 10, 11 and 12. If start is
		/// greater than end, nothing matches and the user gets a message.
		/// </summary>
		private void RaportRozliczeniowyPelny()
		{
			// Checked before the dialog opens, so an empty dump never shows the range picker.
			if (GetListDaily.Count == 0)
			{
				UIThreadMsg("Brak Zapisanych Raportów Dobowych");
				return;
			}

			oknoPchrSelect szczegolowe = new oknoPchrSelect();
			szczegolowe.NazwaOkna = "Raport Rozliczeniowy Pełny";
			szczegolowe.LabelZakres = "Zakres raportu";

			if (szczegolowe.ShowDialog() == DialogResult.OK)
			{
				// Cleared on the UI thread before the worker starts, so the old output is gone
				// even if the chosen range then turns out empty or invalid.
				rtfOutput.Clear();
				// All filtering and report building runs off the UI thread, and messages go
				// through `UIThreadMsg`. A `Zakres` value other than the three cases below does
				// nothing.
				_watek = new System.Threading.Thread(() => {
					switch (szczegolowe.Zakres)
					{
						case "all":
							{
								this.StartCzekaj(false);
								// The cash register label comes from the stored fiscal-data
								// extension when working from files, or from an ASCII read through
								// `Odczytaj_zDF` when connected. Newlines are then turned into
								// spaces, and a '#' is put in front for the report header.
								string numerKasy = "";
								if (this.isOffline)
								{
									numerKasy = GetCashRegisterNumber();
								}
								else
								{
									numerKasy = Odczytaj_zDF("ESC MFB L o ESC MFE", Odczytaj_zDF_Type.ASCII);
								}
								fmPokaz.RaportSzczegolowy(GetListDaily, GetListEvent, true, "RAPORT FISKALNY OKRESOWY ROZLICZENIOWY", "ŁĄCZNY RAPORT ROZLICZENIOWY", "#" + numerKasy.Replace('\n', ' '));
								StopCzekaj();
							}
							break;

						case "numery":
							{
								int start = 0; int koniec = 0;
								// Both fields must parse as integers. A blank or non-numeric field
								// falls through to the "Błędne numery dób" message.
								if (int.TryParse(szczegolowe.NrStart, out start) && int.TryParse(szczegolowe.NrKoniec, out koniec))
								{
									// Running `Exists` before `FindAll` means the wait indicator
									// and device read only happen when the report has at least one
									// record.
									if (GetListDaily.Exists((dR) => { return (dR.iNumber >= start) && (dR.iNumber <= koniec); }))
									{
										this.StartCzekaj(false);
										string numerKasy = "";
										if (this.isOffline)
										{
											numerKasy = GetCashRegisterNumber();
										}
										else
										{
											numerKasy = Odczytaj_zDF("ESC MFB L o ESC MFE", Odczytaj_zDF_Type.ASCII);
										}
										fmPokaz.RaportSzczegolowy(GetListDaily.FindAll((dR) => { return (dR.iNumber >= start) && (dR.iNumber <= koniec); }), GetListEvent, true, "RAPORT FISKALNY OKRESOWY ROZLICZENIOWY", "ŁĄCZNY RAPORT ROZLICZENIOWY", "#" + numerKasy.Replace('\n', ' '));
										StopCzekaj();
									}
									else
										UIThreadMsg("Brak zapisanych Raportów Dobowych o podanych numerach");
								}
								else
									UIThreadMsg("Błędne numery dób");
							}
							break;

						case "daty":
							{
								KTime KTStart = new KTime(0);
								KTime KTKoniec = new KTime(0);
								// Each bound is converted with `KTime.set_date` and compared as
								// `getTime()` values against `iDatePrint`. Either conversion
								// failing reports a bad date range.
								if (KTStart.set_date(szczegolowe.DataStart) && KTKoniec.set_date(szczegolowe.DataKoniec))
								{
									if (GetListDaily.Exists((dR) => { return (dR.iDatePrint >= KTStart.getTime()) && (dR.iDatePrint <= KTKoniec.getTime()); }))
									{
										this.StartCzekaj(false);
										string numerKasy = "";
										if (this.isOffline)
										{
											numerKasy = GetCashRegisterNumber();
										}
										else
										{
											numerKasy = Odczytaj_zDF("ESC MFB L o ESC MFE", Odczytaj_zDF_Type.ASCII);
										}
										fmPokaz.RaportSzczegolowy(GetListDaily.FindAll((dR) => { return (dR.iDatePrint >= KTStart.getTime()) && (dR.iDatePrint <= KTKoniec.getTime()); }), GetListEvent, true, "RAPORT FISKALNY OKRESOWY ROZLICZENIOWY", "ŁĄCZNY RAPORT ROZLICZENIOWY", "#" + numerKasy.Replace('\n', ' '));
										StopCzekaj();
									}
									else
										UIThreadMsg("Brak zapisanych Raportów Dobowych w wybranym zakresie");
								}
								else
									UIThreadMsg("Błędny zakres dat");
							}
							break;
					}
				});
				_watek.Start();
			}
		}
		#endregion Raport Rozliczeniowy Pełny

		#region Raport Rozliczeniowy Sumaryczny
		/// <summary>
		/// Same range selection and filtering as the full settlement report. The matching records
		/// go to `fmPokaz.RaportSumaryczny` with a single title line instead of
		/// `RaportSzczegolowy`.
		/// </summary>
		private void RaportRozliczeniowySumaryczny()
		{
			if (GetListDaily.Count == 0)
			{
				UIThreadMsg("Brak Zapisanych Raportów Dobowych");
				return;
			}

			oknoPchrSelect sumaryczne = new oknoPchrSelect();
			sumaryczne.NazwaOkna = "Raport Rozliczeniowy Sumaryczny";
			sumaryczne.LabelZakres = "Zakres raportu";

			if (sumaryczne.ShowDialog() == DialogResult.OK)
			{
				rtfOutput.Clear();
				_watek = new System.Threading.Thread(() => {
					switch (sumaryczne.Zakres)
					{
						case "all":
							{
								this.StartCzekaj(false);
								string numerKasy = "";
								if (this.isOffline)
								{
									numerKasy = GetCashRegisterNumber();
								}
								else
								{
									numerKasy = Odczytaj_zDF("ESC MFB L o ESC MFE", Odczytaj_zDF_Type.ASCII);
								}
								// "all" passes the whole daily list with no further check, since
								// emptiness was already rejected before the dialog.
								fmPokaz.RaportSumaryczny(GetListDaily, GetListEvent, true, "ŁĄCZNY RAPORT FISKALNY OKRESOWY ROZLICZENIOWY","#" + numerKasy.Replace('\n', ' '));
								StopCzekaj();
							}
							break;

						case "numery":
							{
								int start = 0; int koniec = 0;
								if (int.TryParse(sumaryczne.NrStart, out start) && int.TryParse(sumaryczne.NrKoniec, out koniec))
								{
									if (GetListDaily.Exists((dR) => { return (dR.iNumber >= start) && (dR.iNumber <= koniec); }))
									{
										this.StartCzekaj(false);
										string numerKasy = "";
										if (this.isOffline)
										{
											numerKasy = GetCashRegisterNumber();
										}
										else
										{
											numerKasy = Odczytaj_zDF("ESC MFB L o ESC MFE", Odczytaj_zDF_Type.ASCII);
										}
										fmPokaz.RaportSumaryczny(GetListDaily.FindAll((dR) => { return (dR.iNumber >= start) && (dR.iNumber <= koniec); }), GetListEvent, true, "ŁĄCZNY RAPORT FISKALNY OKRESOWY ROZLICZENIOWY", "#" + numerKasy.Replace('\n', ' '));
										StopCzekaj();
									}
									else
										UIThreadMsg("Brak zapisanych Raportów Dobowych o podanych numerach");
								}
								else
									UIThreadMsg("Błędne numery dób");
							}
							break;

						case "daty":
							{
								KTime KTStart = new KTime(0);
								KTime KTKoniec = new KTime(0);
								if (KTStart.set_date(sumaryczne.DataStart) && KTKoniec.set_date(sumaryczne.DataKoniec))
								{
									if (GetListDaily.Exists((dR) => { return (dR.iDatePrint >= KTStart.getTime()) && (dR.iDatePrint <= KTKoniec.getTime()); }))
									{
										StartCzekaj(false);
										string numerKasy = "";
										if (this.isOffline)
										{
											numerKasy = GetCashRegisterNumber();
										}
										else
										{
											numerKasy = Odczytaj_zDF("ESC MFB L o ESC MFE", Odczytaj_zDF_Type.ASCII);
										}
										fmPokaz.RaportSumaryczny(GetListDaily.FindAll((dR) => { return (dR.iDatePrint >= KTStart.getTime()) && (dR.iDatePrint <= KTKoniec.getTime()); }), GetListEvent, true, "ŁĄCZNY RAPORT FISKALNY OKRESOWY ROZLICZENIOWY", "#" + numerKasy.Replace('\n', ' '));
										StopCzekaj();
									}
									else
										UIThreadMsg("Brak zapisanych Raportów Dobowych w wybranym zakresie");
								}
								else
									UIThreadMsg("Błędny zakres dat");
							}
							break;
					}
				});
				_watek.Start();
			}
		}
		
		#endregion Raport Rozliczeniowy Sumaryczny

		#region Raport Miesięczny Pełny
		/// <summary>
		/// Builds the detailed monthly report for the month picked in `oknoRaportMiesieczny`, which
		/// is seeded with `czasZrzutu` read from the dump's ID file. It passes false where the
		/// settlement reports pass true.
		/// </summary>
		private void RaportMiesiecznyPelny()
		{
			var raport = new oknoRaportMiesieczny(czasZrzutu);
			if (DialogResult.OK == raport.ShowDialog())
			{
				_watek = new System.Threading.Thread(() => {
					// Unlike the settlement reports, the output here is cleared inside the worker
					// thread, through `op`.
					op.Clear();

					KTime KTStart = new KTime(0);
					KTime KTKoniec = new KTime(0);
					// `selectedMonth` is used as the start instant as-is. The month window is
					// therefore only whole if the dialog returns the first moment of the month.
					var start = raport.selectedMonth;
					// The end bound is inclusive, so it is the last second of the month.
					var stop = raport.selectedMonth.AddMonths(1).AddSeconds(-1);
					if (KTStart.set_date(start) && KTKoniec.set_date(stop))
					{
						// Only days whose print time falls inside the month count. If there are
						// none, no wait indicator or device read happens.
						if (GetListDaily.Exists((dR) => { return (dR.iDatePrint >= KTStart.getTime()) && (dR.iDatePrint <= KTKoniec.getTime()); }))
						{
							StartCzekaj(false);
							string numerKasy = "";
							if (this.isOffline)
							{
								numerKasy = GetCashRegisterNumber();
							}
							else
							{
								numerKasy = Odczytaj_zDF("ESC MFB L o ESC MFE", Odczytaj_zDF_Type.ASCII);
							}
							fmPokaz.RaportSzczegolowy(GetListDaily.FindAll((dR) => { return (dR.iDatePrint >= KTStart.getTime()) && (dR.iDatePrint <= KTKoniec.getTime()); }), GetListEvent, false, "RAPORT FISKALNY MIESIECZNY", "ŁĄCZNY RAPORT MIESIECZNY", "#" + numerKasy.Replace('\n', ' '));
							StopCzekaj();
						}
						else
							UIThreadMsg("Brak zapisanych Raportów Dobowych w wybranym zakresie");
					}
					else
						UIThreadMsg("Błąd dat");
				});
				_watek.Start();
			}
		}
		#endregion Raport Miesięczny Pełny

		#region Raport Miesięczny Sumaryczny
		/// <summary>
		/// Monthly counterpart of the summary settlement report. It uses the same month window as
		/// `RaportMiesiecznyPelny`, but renders through `RaportSumaryczny`.
		/// </summary>
		private void RaportMiesiecznySumaryczny()
		{
			var raport = new oknoRaportMiesieczny(czasZrzutu);
			if (DialogResult.OK == raport.ShowDialog())
			{
				_watek = new System.Threading.Thread(() => {
					op.Clear();

					KTime KTStart = new KTime(0);
					KTime KTKoniec = new KTime(0);
					var start = raport.selectedMonth;
					// Adding a month and stepping back one second makes the end bound the last
					// whole second before the next month begins. This holds for months of any
					// length.
					var stop = raport.selectedMonth.AddMonths(1).AddSeconds(-1);
					if (KTStart.set_date(start) && KTKoniec.set_date(stop))
					{
						if (GetListDaily.Exists((dR) => { return (dR.iDatePrint >= KTStart.getTime()) && (dR.iDatePrint <= KTKoniec.getTime()); }))
						{
							StartCzekaj(false);
							string numerKasy = "";
							if (this.isOffline)
							{
								numerKasy = GetCashRegisterNumber();
							}
							else
							{
								numerKasy = Odczytaj_zDF("ESC MFB L o ESC MFE", Odczytaj_zDF_Type.ASCII);
							}
							fmPokaz.RaportSumaryczny(GetListDaily.FindAll((dR) => { return (dR.iDatePrint >= KTStart.getTime()) && (dR.iDatePrint <= KTKoniec.getTime()); }), GetListEvent, false, "ŁĄCZNY RAPORT FISKALNY MIESIECZNY", "#" + numerKasy.Replace('\n', ' '));
							StopCzekaj();
						}
						else
							UIThreadMsg("Brak zapisanych Raportów Dobowych w wybranym zakresie");
					}
					else
						UIThreadMsg("Błąd dat");
				});
				_watek.Start();
			}
		}
		#endregion Raport Miesięczny Sumaryczny

		#region Skróty Dokumentów
		/// <summary>
		/// Lists sales document summaries from the journal, filtered by a date range and by the
		/// document kinds ticked in `oknoSkroty`. It returns at once if `notBusy()` reports that
		/// other work is running.
		/// </summary>
		private void btnSkroty_Click(object sender, System.EventArgs e)
		{
			if (!notBusy())
				return;

			if (GetListJournal.Count > 0)
			{
				var skroty = new oknoSkroty();
				skroty.NazwaOkna = "Skróty Dokumentów Sprzedaży";
				if (DialogResult.OK == skroty.ShowDialog())
				{
					// The worker replaces `_watek`, the same field the report methods use.
					_watek = new System.Threading.Thread(() => {
						op.Clear();
						List<FMStructs.Journal.NFMJournal> sprzedaz = new List<FMStructs.Journal.NFMJournal>();
						List<FMStructs.Journal.NFMJournal> wybrane = new List<FMStructs.Journal.NFMJournal>();
						// An unrecognised `Zakres` leaves `sprzedaz` empty. A date range with no
						// matches does the same after its message, so the kind filters below then
						// select nothing and an empty list is shown.
						switch (skroty.Zakres)
						{
							case "all":
								{
									sprzedaz = GetListJournal;
								}
								break;

							case "daty":
								{
									KTime KTStart = new KTime(0);
									KTime KTKoniec = new KTime(0);
									if (KTStart.set_date(skroty.DataStart) && KTKoniec.set_date(skroty.DataKoniec))
									{
										// Journal entries are matched on `iDate`, not the daily
										// records' `iDatePrint`, and both bounds are inclusive.
										if (GetListJournal.Exists((sk) => { return (sk.iDate >= KTStart.getTime()) && (sk.iDate <= KTKoniec.getTime()); }))
										{
											sprzedaz = GetListJournal.FindAll((sk) => { return (sk.iDate >= KTStart.getTime()) && (sk.iDate <= KTKoniec.getTime()); });
										}
										else
											UIThreadMsg("Brak zapisanych dokumentów w wybranym zakresie");
									}
									else
										UIThreadMsg("Błędny zakres dat");
								}
								break;
						}
						// Each ticked checkbox adds the entries of one `iType` value (1 to 4), in
						// that fixed order. Since each entry has one type, no entry is added
						// twice.
						if (skroty.GetParagon)
							wybrane.AddRange(sprzedaz.FindAll((sk) => { return (sk.iType == 1); }));
						if (skroty.GetFaktura)
							wybrane.AddRange(sprzedaz.FindAll((sk) => { return (sk.iType == 2); }));
						if (skroty.GetParAnul)
							wybrane.AddRange(sprzedaz.FindAll((sk) => { return (sk.iType == 3); }));
						if (skroty.GetFaAnul)
							wybrane.AddRange(sprzedaz.FindAll((sk) => { return (sk.iType == 4); }));

						// `OrderBy` is a stable sort, so entries with equal `iDate` keep the group
						// order above. For example, a type 1 and a type 3 entry with the same time
						// stay type 1 first.
						wybrane = wybrane.OrderBy((sk) => { return sk.iDate; }).ToList();

						StartCzekaj(false);
						fmPokaz.SkrotyDokumentow(wybrane);
						StopCzekaj();
					});
					_watek.Start();
				}
			}
			else
				UIThreadMsg("Brak Zapisanych Skrótów Dokumentów");
		}
		#endregion Skróty Dokumentów

		#region ładowanie z plików
		/// <summary>
		/// Parses the dump files and, on success, fills `fmPokaz` with values derived from the
		/// event and extension lists. Those lists must already be populated, which is why the parse
		/// comes first. The status bar and progress are reset on both success and failure.
		/// </summary>
		bool loadFromFiles()
		{
			if (parseFMFiles())
			{
				SetProgressBarMin(0);
				SetProgressBarCurrent(0);
				SetStatusLabel("Wczytano Dane");

				// These getters all read `GetListEvent`, so a dump whose event file held no valid
				// first record gives them an empty list.
				fmPokaz.NumerUnikatowy = fmPokaz.GetDFId(GetListEvent);
				fmPokaz.NumerFabryczny = fmPokaz.GetFactoryNr(GetListEvent);
				fmPokaz.fwVerAtFiscal = fmPokaz.GetFwVerAtFiscal(GetListEvent);
				fmPokaz.sumaZm = fmPokaz.GetSumZm(GetListEvent);
				fmPokaz.TypDrukarki = modelDrukarki;
				fmPokaz.extensions = GetListExtension;
				fmPokaz.keyExtensions = this.GetListKeyExtension;

				// This takes the character just before the first '.' in the firmware version; a
				// version with no character there names no type.
				var dotIndex = fmPokaz.fwVerAtFiscal.IndexOf('.');
				var version_codename = dotIndex > 0 ? fmPokaz.fwVerAtFiscal[dotIndex - 1] : ' ';
				// Only the character '4' in that position switches `KTime` to the "V2" printer
				// type. Any other value, or a missing one, leaves the `KTime` setting as it was.
				if (version_codename == '4')
				{
					KTime.setPrinterType("V2");
				}

				// The fiscal tab is only enabled when working against a connected device. On
				// failure, however, it is disabled in both modes. `Invoke` marshals the change
				// onto the UI thread because this can run from a worker.
				if (!isOffline)
				{
					tabMemoryType.Invoke(new MethodInvoker(() => {
						fiskTabEnabled(true);
					}));
				}
				return true;
			}

			SetProgressBarMin(0);
			SetProgressBarCurrent(0);
			SetStatusLabel("Błąd Danych");

			tabMemoryType.Invoke(new MethodInvoker(() => {
				fiskTabEnabled(false);
			}));

			return false;
		}
		/// <summary>
		/// Reads every dump file from `fiskalDirPath` in a fixed order: ID, daily, event,
		/// extension, journal, key extension. It rebuilds the five `rekordy*` lists from scratch.
		/// Any missing file or any file shorter than one record ends the parse with false. A file
		/// whose first record fails its validity test is accepted, but leaves its list empty.
		/// </summary>
		bool parseFMFiles()
		{
			string path = fiskalDirPath;

			rekordyDobowe = new List<FMStructs.NFMDailyRecord>();
			rekordyEventow = new List<FMStructs.Events.NFMEventRecord>();
			rekordyExtension = new List<FMStructs.Extensions.NFMExtension>();
			rekordyJournal = new List<FMStructs.Journal.NFMJournal>();
			rekordyKeyExtensions = new List<FMStructs.Extensions.NFMSpecialKeyExtension>();

			byte[] fileBytes;
			// How many records ahead the sparse-file scans look for the next valid record before
			// treating the rest of the file as empty.
			int searchLength = 12;

			bool fullParse = true;
			try
			{
				fullParse = true;
				// The ID file is one ';'-separated line: printer name, dump time, model, then a
				// CRC stored as uppercase hex. A line with fewer than four fields throws, and the
				// outer catch turns that into false.
				if (File.Exists(path + Memory.Id.Filename))
				{
					var fileInfoLines = File.ReadAllText(path + Memory.Id.Filename).Split(';');
					nazwaDrukarki = fileInfoLines[0];
					czasZrzutu = fileInfoLines[1];
					modelDrukarki = fileInfoLines[2];
					var storedCrc32 = fileInfoLines[3];

					int calculatedCrc32;
					if (!filesCRC32(out calculatedCrc32))
						return false;

					// Format "X2" gives at least two uppercase hex digits with no leading zeros
					// beyond that. The stored text must be written the same way to match.
					if (storedCrc32 != calculatedCrc32.ToString("X2"))
						return false;
				}
				else
					fullParse = false;
				// `OverrideLoadFileBin` lets loading go on without an ID file. In that case
				// `nazwaDrukarki`, `czasZrzutu` and `modelDrukarki` keep whatever values they had
				// before.
				if (OverrideLoadFileBin)
					fullParse = true;


				if (!fullParse)
					return false;

				fullParse = true;
				if (File.Exists(path + Memory.Daily.Filename))
				{
					fileBytes = File.ReadAllBytes(path + Memory.Daily.Filename);

					if (fileBytes.Length < Memory.Daily.recordSize)
						fullParse = false;
					else if (fileBytes[0] == 221 && fileBytes[0xFF] == 170 && fileBytes[0x1FF] == 85)
					{

						rekordyDobowe.Clear();

						int i;
						// Unlike the other files, daily records are read strictly in sequence. The
						// first record without its markers ends the list, with no look-ahead.
						for (i = 0; (i + Memory.Daily.recordSize) <= fileBytes.Length; i += Memory.Daily.recordSize)
						{
							if (fileBytes[i] != 221 || fileBytes[i + 0xFF] != 170 || fileBytes[i + 0x1FF] != 85)
								break;
							rekordyDobowe.Add(FMStructs.FM.Deserialize<FMStructs.NFMDailyRecord>(fileBytes.SubArray(i, Memory.Daily.recordSize)));
						}
					}
				}
				else
					fullParse = false;


				if (!fullParse)
					return false;

				fullParse = true;
				if (File.Exists(path + Memory.Event.Filename))
				{
					fileBytes = File.ReadAllBytes(path + Memory.Event.Filename);

					if (fileBytes.Length < Memory.Event.recordSize)
						fullParse = false;
					else if (fileBytes[0] != 0 && fileBytes[0] < 30)
					{
						rekordyEventow.Clear();

						int i;
						for (i = 0; (i + Memory.Event.recordSize) <= fileBytes.Length; i += Memory.Event.recordSize)
						{
							if (fileBytes[i] != 0 && fileBytes[i] < 30)
								rekordyEventow.Add(FMStructs.FM.Deserialize<FMStructs.Events.NFMEventRecord>(fileBytes.SubArray(i, Memory.Event.recordSize)));
							else
							{
								// On an invalid record, the code checks up to `searchLength`
								// following records. If one is valid, `i` is set one record before
								// it, so the loop's own increment lands on it. For example, with
								// record 5 invalid and record 8 valid, j becomes 3, `i` moves to
								// record 7, and the next pass reads 8. If the look-ahead finds
								// nothing, or runs off the end of the file, reading stops.
								bool pustyRekord = true;
								for (var j = 1; j <= searchLength; j++)
								{
									var nastepne = i + (j * Memory.Event.recordSize);
									if ((nastepne + Memory.Event.recordSize) > fileBytes.Length)
										break;
									if (fileBytes[nastepne] != 0 && fileBytes[nastepne] < 30)
									{
										pustyRekord = false;
										i = nastepne - Memory.Event.recordSize;
										break;
									}
								}
								if (pustyRekord)
									break;
							}
						}
					}
				}
				else
					fullParse = false;

				if (!fullParse)
					return false;

				fullParse = true;
				if (File.Exists(path + Memory.Extension.Filename))
				{
					fileBytes = File.ReadAllBytes(path + Memory.Extension.Filename);

					if (fileBytes.Length < Memory.Extension.recordSize)
						fullParse = false;
					else if (fileBytes[0] != 0 && fileBytes[0] < 6)
					{
						rekordyExtension.Clear();

						int i;
						for (i = 0; (i + Memory.Extension.recordSize) <= fileBytes.Length; i += Memory.Extension.recordSize)
						{
							if (fileBytes[i] != 0 && fileBytes[i] < 6)
								rekordyExtension.Add(FMStructs.FM.Deserialize<FMStructs.Extensions.NFMExtension>(fileBytes.SubArray(i, Memory.Extension.recordSize)));
							else
							{
								bool pustyRekord = true;
								for (var j = 1; j <= searchLength; j++)
								{
									var nastepne = i + (j * Memory.Extension.recordSize);
									if ((nastepne + Memory.Extension.recordSize) > fileBytes.Length)
										break;
									if (fileBytes[nastepne] != 0 && fileBytes[nastepne] < 6)
									{
										pustyRekord = false;
										i = nastepne - Memory.Extension.recordSize;
										break;
									}
								}
								if (pustyRekord)
									break;
							}
						}
					}
				}
				else
					fullParse = false;


				if (!fullParse)
					return false;

				// Type 2 extensions hold the header name. The last one wins, so a later change to
				// the name replaces an earlier one.
				if (rekordyExtension.Exists((e) => { return (e.iType == 2); }))
				{
					var naglowekData = rekordyExtension.FindLast((e) => { return (e.iType == 2); });
					var headerName = FMStructs.FM.Deserialize<FMStructs.Extensions.EXT_HeaderName>(naglowekData.aData);

					var linie = FMWizualizacja.GetString(headerName.aName).Split('\n');

					FMWizualizacja.NaglowekData.Nazwa.Clear();
					// Blank lines are dropped, but `aJustify` is still indexed by the line's
					// position in the split text. Each kept line therefore keeps the alignment of
					// its original slot.
					for (int i = 0; i < linie.Length; i++)
					{
						var linia = new FMWizualizacja.NaglowekData.LiniaNazwy();
						if (!string.IsNullOrWhiteSpace(linie[i]))
						{
							linia.linia = linie[i];
							linia.format = headerName.aJustify[i];
							FMWizualizacja.NaglowekData.Nazwa.Add(linia);
						}
					}
				}

				var wizualizacjaStreet = false;
				// Type 3 holds the address. Like the name, the last recorded one is used.
				if (rekordyExtension.Exists((e) => { return (e.iType == 3); }))
				{
					var adresData = rekordyExtension.FindLast((e) => { return (e.iType == 3); });
					var headerStreet = FMStructs.FM.Deserialize<FMStructs.Extensions.EXT_HeaderStreet>(adresData.aData);

					FMWizualizacja.NaglowekData.miejscowosc = FMWizualizacja.GetString(headerStreet.szLocality);
					FMWizualizacja.NaglowekData.kodPocztowy = FMWizualizacja.GetString(headerStreet.szZipCode);
					FMWizualizacja.NaglowekData.ulica = FMWizualizacja.GetString(headerStreet.szStreet);
					FMWizualizacja.NaglowekData.nrBudynku = FMWizualizacja.GetString(headerStreet.szHouse);
					FMWizualizacja.NaglowekData.nrLokalu = FMWizualizacja.GetString(headerStreet.szUnit);
					FMWizualizacja.NaglowekData.poczta = FMWizualizacja.GetString(headerStreet.szPost);

					wizualizacjaStreet = true;

				}

				var nipWizualizacja = false;
				// The tax number is taken from the first type 1 record, found with `Find`.
				// `GetCashRegisterNumber` instead reads the last type 1 record.
				if (rekordyExtension.Exists((e) => e.iType == 1))
				{
					FMWizualizacja.NaglowekData.NIP = FMWizualizacja.GetString(FMStructs.FM.Deserialize<FMStructs.Extensions.EXT_FiscalData>(rekordyExtension.Find((e) => e.iType == 1).aData).szNip);
					nipWizualizacja = true;
				}

				// The header counts as set only when both an address and a tax number were found.
				// A header name alone is not enough.
				if (wizualizacjaStreet && nipWizualizacja)
					FMWizualizacja.NaglowekData.set = true;

				
				fullParse = true;
				if (File.Exists(path + Memory.Journal.Filename))
				{
					fileBytes = File.ReadAllBytes(path + Memory.Journal.Filename);

					// A missing or too-short journal file fails the whole load. The same applies
					// to the key-extension file after it.
					if (fileBytes.Length < Memory.Journal.recordSize)
						fullParse = false;
					else if (fileBytes[0] != 0 && fileBytes[0] < 7)
					{
						rekordyJournal.Clear();
						for (var i = 0; (i + Memory.Journal.recordSize) <= fileBytes.Length; i += Memory.Journal.recordSize)
						{
							if (fileBytes[i] != 0 && fileBytes[i] < 7)
								rekordyJournal.Add(FMStructs.FM.Deserialize<FMStructs.Journal.NFMJournal>(fileBytes.SubArray(i, Memory.Journal.recordSize)));
							else
							{
								bool pustyRekord = true;
								for (var j = 1; j <= searchLength; j++)
								{
									var nastepne = i + (j * Memory.Journal.recordSize);
									if ((nastepne + Memory.Journal.recordSize) > fileBytes.Length)
										break;
									if (fileBytes[nastepne] != 0 && fileBytes[nastepne] < 7)
									{
										pustyRekord = false;
										i = nastepne - Memory.Journal.recordSize;
										break;
									}
								}
								if (pustyRekord)
									break;
							}
						}
					}
				}
				else
					fullParse = false;

				if (!fullParse)
					return false;

				fullParse = true;
				if (File.Exists(path + Memory.KeyExtension.Filename))
				{
					fileBytes = File.ReadAllBytes(path + Memory.KeyExtension.Filename);

					if (fileBytes.Length < Memory.KeyExtension.recordSize)
						fullParse = false;
					else if (fileBytes[0] != 0 && fileBytes[0] < 3)
					{
						rekordyKeyExtensions.Clear();

						int i;
						for (i = 0; (i + Memory.KeyExtension.recordSize) <= fileBytes.Length; i += Memory.KeyExtension.recordSize)
						{
							if (fileBytes[i] != 0 && fileBytes[i] < 3)
								rekordyKeyExtensions.Add(FMStructs.FM.Deserialize<FMStructs.Extensions.NFMSpecialKeyExtension>(fileBytes.SubArray(i, Memory.KeyExtension.recordSize)));
							else
							{
								bool pustyRekord = true;
								for (var j = 1; j <= searchLength; j++)
								{
									var nastepne = i + (j * Memory.KeyExtension.recordSize);
									if ((nastepne + Memory.KeyExtension.recordSize) > fileBytes.Length)
										break;
									if (fileBytes[nastepne] != 0 && fileBytes[nastepne] < 3)
									{
										pustyRekord = false;
										i = nastepne - Memory.KeyExtension.recordSize;
										break;
									}
								}
								if (pustyRekord)
									break;
							}
						}
					}
				}
				else
					fullParse = false;

				if (!fullParse)
					return false;

			}
			catch
			{
				// Any exception during reading, deserialising or indexing is reported only as a
				// false result, with no detail kept.
				return false;
			}

			return true;
		}

		/// <summary>
		/// Sprawdza czy w załadowanym pliku z drukarki znajdują się rozszerzenia kluczy <br/>
		/// i ładuję je jeżeli takie exstensje występują.
		/// </summary>
		/// <returns>false jeżeli nie udało się załadować kluczy, jeżeli nie ma rozszerzeń kluczy false nie jest zwracane</returns>
		private bool GetAndParseKeyExtensions()
		{
			// Keys already parsed from the dump files are reused. A device read through
			// `getFMDump` only happens when the list is null or empty.
			if (rekordyKeyExtensions != null && rekordyKeyExtensions.Count > 0)
				return true;

			if (!getFMDump(Memory.Types.KeyExtensions))
				return false;
			if (!ParseKeyExtensions())
				return false;

			SetStatusLabel("Odczytano klucze");
			SetProgressBarCurrent(0);

			return true;
		}

		/// <summary>
		/// Repeats the key-extension scan from `parseFMFiles` on its own: valid records have a
		/// first byte of 1 or 2, with the same 12-record look-ahead. It returns false only for a
		/// missing or too-short file. A file whose first record is invalid still returns true, with
		/// an empty list.
		/// </summary>
		bool ParseKeyExtensions() {
			rekordyKeyExtensions = new List<FMStructs.Extensions.NFMSpecialKeyExtension>();

			byte[] fileBytes;
			var path = fiskalDirPath;
			int searchLength = 12;

			if (File.Exists(path + Memory.KeyExtension.Filename))
			{
				fileBytes = File.ReadAllBytes(path + Memory.KeyExtension.Filename);

				if (fileBytes.Length < Memory.KeyExtension.recordSize)
					return false;
				else if (fileBytes[0] != 0 && fileBytes[0] < 3)
				{
					rekordyKeyExtensions.Clear();

					int i;
					for (i = 0; (i + Memory.KeyExtension.recordSize) <= fileBytes.Length; i += Memory.KeyExtension.recordSize)
					{
						if (fileBytes[i] != 0 && fileBytes[i] < 3)
							rekordyKeyExtensions.Add(FMStructs.FM.Deserialize<FMStructs.Extensions.NFMSpecialKeyExtension>(fileBytes.SubArray(i, Memory.KeyExtension.recordSize)));
						else
						{
							bool pustyRekord = true;
							for (var j = 1; j <= searchLength; j++)
							{
								var nastepne = i + (j * Memory.KeyExtension.recordSize);
								if ((nastepne + Memory.KeyExtension.recordSize) > fileBytes.Length)
									break;
								if (fileBytes[nastepne] != 0 && fileBytes[nastepne] < 3)
								{
									pustyRekord = false;
									i = nastepne - Memory.KeyExtension.recordSize;
									break;
								}
							}
							if (pustyRekord)
								break;
						}
					}
				}
			}
			else
				return false;

			return true;
		}

		/// <summary>
		/// Passes each stored key to `certData`, truncated to its recorded `iKeySize` bytes. It
		/// returns true if `AddHistoricKey` returned true for at least one of them.
		/// </summary>
		private bool LoadKeyExtensionsIntoCertData() {
			var dodano = false;
			var ilosc_kluczy = 0;
			foreach (var k in this.rekordyKeyExtensions)
			{
				if (this.certData.AddHistoricKey(k.aKey.SubArray(0, (int)k.iKeySize)))
					dodano = true;
				ilosc_kluczy++;
			}
			return dodano;
		}
		
		private string GetCashRegisterNumber()
		{
			// Uses the last type 1 extension. The POS and cashier identifiers are joined with
			// '\n', which the report callers replace with a space when building the "#..." header
			// label.
			var extension = FMStructs.FM.Deserialize<FMStructs.Extensions.EXT_FiscalData>(rekordyExtension.FindLast((e) => e.iType == 1).aData);
			return FMWizualizacja.GetString(extension.szPosId) + "\n" + FMWizualizacja.GetString(extension.szCashierId);
		}
		#endregion ładowanie z plików
	}
}
