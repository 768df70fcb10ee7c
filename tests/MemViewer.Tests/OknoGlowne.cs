/*
 * Runs the program's main window on its own STA thread and lets tests drive it from the test
 * thread. Every action on the window goes through Na, which blocks until the UI thread has run it.
 * Kliknij and Wybierz then poll the window's _watek field until its background work ends. A
 * responder thread looks at the open forms every 100 ms and posts each one back to the thread that
 * owns it. There, message boxes are recorded into Komunikaty and answered, file dialogs take the
 * next path from Pliki, and other forms run the answer registered for their type. Tests run one at
 * a time because each one writes the shared config file in the base directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MemViewer.Tests
{
    /// <summary>
    /// The main window run as the program runs it, on its own UI thread. Message boxes are
    /// answered and recorded, dialogs are filled by the test's answers and confirmed, and file
    /// dialogs are given the test's paths.
    /// </summary>
    internal sealed class OknoGlowne : IDisposable
    {
        public static readonly string Katalog = AppDomain.CurrentDomain.BaseDirectory;
        public GlowneOkno Okno;
        public readonly List<string> Komunikaty = new List<string>();
        public DialogResult OdpowiedzTakNie = DialogResult.Yes;
        public readonly Queue<string> Pliki = new Queue<string>();
        private readonly Dictionary<Type, Action<Form>> odpowiedzi = new Dictionary<Type, Action<Form>>();
        private readonly Thread watekUI;
        private volatile bool koniec;

        public OknoGlowne(string config = "")
        {
            // The config file is written before the window is created, so it is in place when the
            // window starts.
            File.WriteAllText(Katalog + "config", config);
            var gotowe = new ManualResetEvent(false);
            watekUI = new Thread(() =>
            {
                var okno = new GlowneOkno();
                okno.Shown += (s, e) => gotowe.Set();
                // Okno is assigned before Application.Run, so the constructor returns with Okno
                // already set once Shown signals.
                Okno = okno;
                Application.Run(okno);
            });
            // A window that hangs must fail its test, not keep the test run alive.
            watekUI.IsBackground = true;
            // Windows Forms controls and dialogs need a single-threaded apartment on the thread
            // that owns them.
            watekUI.SetApartmentState(ApartmentState.STA);
            watekUI.Start();
            // Waiting for Shown means the window handle exists before Na first calls BeginInvoke.
            // A window not shown within 30 s fails the test here.
            Assert.True(gotowe.WaitOne(30000));
            new Thread(Odpowiadaj) { IsBackground = true }.Start();
        }

        /// <summary>Every form of type T that opens is passed to ustaw, then confirmed with OK.</summary>
        public void Odpowiedz<T>(Action<T> ustaw = null) where T : Form
        {
            // Answers are keyed by exact type, so a later call for the same T replaces the earlier
            // answer and a subclass of T is not matched. Setting DialogResult on a modal form
            // closes it.
            lock (odpowiedzi)
                odpowiedzi[typeof(T)] = f => { if (ustaw != null) ustaw((T)f); f.DialogResult = DialogResult.OK; };
        }

        public void Na(Action akcja)
        {
            // A bounded wait is used instead of Invoke. A UI thread stuck in an unanswered dialog
            // then ends in a TimeoutException after 120 s rather than hanging the run.
            IAsyncResult wynik = Okno.BeginInvoke(new MethodInvoker(akcja));
            if (!wynik.AsyncWaitHandle.WaitOne(120000))
                throw new TimeoutException("Okno nie odpowiada");
            // EndInvoke rethrows on the test thread any exception the action threw on the UI
            // thread.
            Okno.EndInvoke(wynik);
        }

        public object Pole(string nazwa)
        {
            // Reads on the calling thread, not through Na. An unknown name makes GetField return
            // null, so the call ends in a NullReferenceException.
            return typeof(GlowneOkno).GetField(nazwa, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(Okno);
        }

        /// <summary>What the program holds once it has accepted the test printer's certificate.</summary>
        public void CertyfikatPrzyjety()
        {
            var certyfikaty = new Telviro.Certification.Certificates();
            // The certificate goes straight into certData, so the program's own certificate
            // loading is not run.
            Assert.True(certyfikaty.LoadCertificate(PamiecTestowa.Certyfikat));
            typeof(GlowneOkno).GetField("certData", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Okno, certyfikaty);
        }

        public static T Kontrolka<T>(object forma, string nazwa)
        {
            return (T)forma.GetType().GetField(nazwa, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(forma);
        }

        /// <summary>Calls a private method of the window on its UI thread.</summary>
        public object Wywolaj(string nazwa, params object[] argumenty)
        {
            // Overloads are told apart only by parameter count. Exceptions reach the caller
            // wrapped in TargetInvocationException, and unlike Kliknij this does not wait for
            // background work.
            var metoda = typeof(GlowneOkno).GetMethods(BindingFlags.NonPublic | BindingFlags.Instance)
                .First(m => m.Name == nazwa && m.GetParameters().Length == argumenty.Length);
            object wynik = null;
            Na(() => wynik = metoda.Invoke(Okno, argumenty));
            return wynik;
        }

        /// <summary>Clicks a button as the user does and waits for the work it starts.</summary>
        public void Kliknij(string przycisk)
        {
            // If the click opens a modal dialog, PerformClick returns only after the responder has
            // answered it, because the dialog's message loop runs the posted answer.
            Na(() => Kontrolka<Button>(Okno, przycisk).PerformClick());
            Czekaj();
        }

        /// <summary>Chooses an item of a menu the window showed, as a mouse click does.</summary>
        public void Wybierz(string menu, int pozycja)
        {
            Na(() =>
            {
                var cms = Kontrolka<ContextMenuStrip>(Okno, menu);
                // Raising ItemClicked through the protected OnItemClicked selects item pozycja
                // without the menu being shown on screen.
                typeof(ToolStrip).GetMethod("OnItemClicked", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(cms, new object[] { new ToolStripItemClickedEventArgs(cms.Items[pozycja]) });
            });
            Czekaj();
        }

        public void Czekaj()
        {
            // 1200 rounds of 50 ms give the window's work up to 60 s.
            for (int i = 0; i < 1200; i++)
            {
                var watek = (Thread)Pole("_watek");
                if (watek == null || !watek.IsAlive)
                {
                    // The empty call queues behind anything the finished thread posted to the UI
                    // thread, so that work has run when Czekaj returns.
                    Na(() => { });
                    return;
                }
                Thread.Sleep(50);
            }
            throw new TimeoutException("Praca okna nie skończyła się");
        }

        public string Tekst
        {
            get
            {
                string tekst = null;
                Na(() => tekst = Kontrolka<RichTextBox>(Okno, "rtfOutput").Text);
                return tekst;
            }
        }

        public string Komunikat
        {
            get { lock (Komunikaty) return string.Join(Environment.NewLine, Komunikaty); }
        }

        private void Odpowiadaj()
        {
            while (!koniec)
            {
                Thread.Sleep(100);
                try
                {
                    // ToArray takes a snapshot because forms can open or close during the walk. A
                    // form still visible in the next round may be posted again, so OdpowiedzNa
                    // first checks Visible and IsDisposed.
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                        if (f.Visible && f != Okno && !(f is oknoCzekajV2))
                            f.BeginInvoke(new MethodInvoker(() => OdpowiedzNa(f)));
                }
                catch (Exception)
                {
                    // a form closing while it is looked at is looked at again in the next round
                }
            }
        }

        private void OdpowiedzNa(Form f)
        {
            if (!f.Visible || f.IsDisposed)
                return;
            var pole = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            if (pole != null)
            {
                lock (Komunikaty)
                    Komunikaty.Add((string)pole.GetValue(f));
                // Any OdpowiedzTakNie other than Yes clicks No. A box with neither button is
                // closed instead, and its text is still recorded.
                Button tak = f.Controls.OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == (OdpowiedzTakNie == DialogResult.Yes ? "Yes" : "No"));
                if (tak != null)
                    tak.PerformClick();
                else
                    f.Close();
                return;
            }
            var wlasciciel = f.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance);
            // Each file dialog consumes one queued path. With none queued it falls through to the
            // registered answers and, finding none, stays open for a later round.
            if (wlasciciel != null && wlasciciel.GetValue(f) is FileDialog && Pliki.Count > 0)
            {
                var nazwa = (ComboBox)typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(wlasciciel.GetValue(f));
                nazwa.Text = Pliki.Dequeue();
                f.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == "Open" || b.Text.Replace("&", "") == "Save").PerformClick();
                return;
            }
            Action<Form> odpowiedz;
            lock (odpowiedzi)
                odpowiedzi.TryGetValue(f.GetType(), out odpowiedz);
            // A failing answer, such as a wrong control name, is recorded and its form closed, so
            // the error shows in Komunikat instead of the test waiting. A form with no registered
            // answer stays open, and the click that opened it ends in Na's timeout.
            try
            {
                if (odpowiedz != null)
                    odpowiedz(f);
            }
            catch (Exception e)
            {
                lock (Komunikaty)
                    Komunikaty.Add(e.ToString());
                f.Close();
            }
        }

        public void Dispose()
        {
            try
            {
                Na(() => Okno.Close());
                watekUI.Join(30000);
            }
            finally
            {
                // The responder stops at its next round. A worker still running is made a
                // background thread so it cannot keep the test process alive.
                koniec = true;
                var watek = (Thread)Pole("_watek");
                if (watek != null && watek.IsAlive)
                    watek.IsBackground = true;
            }
        }
    }
}
