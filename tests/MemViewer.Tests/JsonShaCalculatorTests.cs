/*
 * Checks how JsonShaCalculator picks the text to hash for each document version and returns the
 * SHA-256 and the signature bytes. It is used through static calls, so each SetJson replaces the
 * document the later calls work on. Sha hashes the code page 852 bytes of an expected text and
 * B64Url is base64url without padding, so the expected values are built independently.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json.Linq;
using Xunit;

namespace MemViewer.Tests
{
    public class JsonShaCalculatorTests
    {
        static byte[] Sha(string text)
        {
            return SHA256.Create().ComputeHash(Encoding.GetEncoding("CP852").GetBytes(text));
        }

        static string B64Url(string text)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text)).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        }

        [Fact]
        public void V3HashesTheDocumentFields()
        {
            string json = "{\"JPK\":{\"naglowek\":{\"wersja\":\"JPK_KASA_v3-0\"},\"podmiot1\":{\"NIP\":\"5250000000\",\"nrUnik\":\"abc12345678\"},"
                + "\"content\":[{\"paragon\":{\"nrDok\":\"17\",\"podsum\":{\"sumaBrutto\":\"1230\"},\"zakSprzed\":\"2026-01-02T10:11:12\",\"podpis\":{\"RSA\":\"0AFF\"}}}]}}";
            Assert.True(JsonShaCalculator.SetJson(json));
            Assert.False(JsonShaCalculator.IsSkip());
            // Version 3 hashes NIP, nrUnik upper-cased, nrDok, sumaBrutto and zakSprzed joined;
            // the RSA hex "0AFF" comes back as bytes 0x0A, 0xFF.
            Assert.Equal(Sha("5250000000ABC12345678171230" + "2026-01-02T10:11:12"), JsonShaCalculator.GetSHA256());
            Assert.Equal(new byte[] { 0x0A, 0xFF }, JsonShaCalculator.GetJsonRSA());
        }

        [Fact]
        public void V1HashesTheTextCutAtPodpis()
        {
            string head = "{\"JPK\":{\"naglowek\":{\"wersja\":\"JPK_KASA_v1-0\"},\"content\":[{\"rapDob\":{\"nrRap\":\"3\",\"sprzedBrutto\":\"500\"";
            string json = head + ",\"podpis\":{\"RSA\":\"01\",\"SHA\":\"x\"}}}]}}";
            Assert.True(JsonShaCalculator.SetJson(json));
            // Version 1 hashes the JSON text itself, with the podpis member and its leading comma
            // cut out and the closing "}}]}}" kept.
            Assert.Equal(Sha(head + "}}]}}"), JsonShaCalculator.GetSHA256());
        }

        [Fact]
        public void EParagonHashesTheJwsHeaderAndBody()
        {
            string json = "{\"dokument\":{\"naglowek\":{\"wersja\":\"JPK_KASA_PARAGON_v2-0\"},\"podmiot1\":{\"nrUnik\":\"ABC12345678\"},"
                + "\"paragon\":{\"nrDok\":\"5\",\"zakSprzed\":\"2026-01-02T10:11:12\",\"stopka\":\"x\",\"eParagon.mf.gov.pl\":\"EP1\","
                + "\"podpis\":{\"RSA\":\"0102\"}}}}";
            byte[] pem = Encoding.ASCII.GetBytes("-----BEGIN CERTIFICATE-----\r\nQUJD\r\nREVG\r\n-----END CERTIFICATE-----\r\n");
            Assert.True(JsonShaCalculator.SetJson(json));
            Assert.True(JsonShaCalculator.IsEParagon());
            // The test calls PrepareJwsBody, SetX5C and PrepareJwsHeader in this order before
            // asking for the hash.
            JsonShaCalculator.PrepareJwsBody();
            JsonShaCalculator.SetX5C(pem);
            JsonShaCalculator.PrepareJwsHeader();

            // The body keeps the document but drops stopka, podpis and the extra paragon key; that
            // key moves into the header, next to RS256 and the metadata whose correlation id joins
            // "DFD", nrUnik and zakSprzed.
            string body = "{\"dokument\":{\"naglowek\":{\"wersja\":\"JPK_KASA_PARAGON_v2-0\"},\"podmiot1\":{\"nrUnik\":\"ABC12345678\"},"
                + "\"paragon\":{\"nrDok\":\"5\",\"zakSprzed\":\"2026-01-02T10:11:12\"}}}";
            string meta = B64Url("{\"correlationId\":\"DFD.ABC12345678.2026-01-02T10:11:12\",\"compression\":\"NONE\"}");
            // x5c is the certificate's base64 lines joined, without the BEGIN and END lines.
            string header = "{\"x5c\":[\"QUJDREVG\"],\"alg\":\"RS256\",\"jpkmetadata\":\"" + meta + "\",\"eParagon.mf.gov.pl\":\"EP1\"}";
            // The hash covers the JWS signing input: base64url header, a dot, base64url body.
            Assert.Equal(Sha(B64Url(header) + "." + B64Url(body)), JsonShaCalculator.GetSHA256());
            Assert.Equal(new byte[] { 1, 2 }, JsonShaCalculator.GetJsonRSA());
        }

        [Fact]
        public void EventIsSkippedAndBadJsonRefused()
        {
            Assert.True(JsonShaCalculator.SetJson("{\"JPK\":{\"content\":[{\"zdarzenie\":{}}]}}"));
            Assert.True(JsonShaCalculator.IsSkip());
            // A truncated document makes SetJson fail and leaves no document set, even after an
            // earlier success.
            Assert.False(JsonShaCalculator.SetJson("{\"JPK\":"));
            Assert.False(JsonShaCalculator.IsJsonSet());
        }
    }
}
