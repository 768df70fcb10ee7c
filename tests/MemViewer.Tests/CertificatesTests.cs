/*
 * Exercises the Certificates class with throwaway RSA keys. TestCertificate builds a self-signed
 * X.509 certificate through BouncyCastle. The first fact checks signature verification with an
 * explicit certificate, after LoadCertificate, and through the historic-key list. The second
 * checks what loading and validating a certificate that no root issued gives.
 */
using System;
using System.Security.Cryptography;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using Telviro.Certification;
using Xunit;

namespace MemViewer.Tests
{
    public class CertificatesTests
    {
        /// <summary>A self-signed test certificate for the key; no built-in root issued it.</summary>
        internal static byte[] TestCertificate(RSACryptoServiceProvider rsa, string cn)
        {
            var keys = DotNetUtilities.GetRsaKeyPair(rsa);
            var gen = new X509V3CertificateGenerator();
            var name = new X509Name("CN=" + cn);
            gen.SetSerialNumber(BigInteger.One);
            gen.SetIssuerDN(name);
            gen.SetSubjectDN(name);
            // The validity window runs from a day back to a year ahead, so the certificate is
            // within its dates whenever the test runs.
            gen.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            gen.SetNotAfter(DateTime.UtcNow.AddYears(1));
            gen.SetPublicKey(keys.Public);
            return gen.Generate(new Asn1SignatureFactory("SHA256WITHRSA", keys.Private)).GetEncoded();
        }

        [Fact]
        public void SignatureVerifiesAgainstCertificateAndFailsWhenChanged()
        {
            var rsa = new RSACryptoServiceProvider(2048);
            byte[] cert = TestCertificate(rsa, "Test Printer");
            var certificates = new Certificates();
            byte[] sha = certificates.ComputeSHA256(new byte[] { 1, 2, 3 });
            // The SHA-256 digest itself is signed, so VerifySignatureRSA is handed the hash rather
            // than the original bytes.
            byte[] signature = rsa.SignHash(sha, CryptoConfig.MapNameToOID("SHA256"));

            Assert.True(certificates.VerifySignatureRSA(sha, signature, cert));
            Assert.True(certificates.LoadCertificate(cert));
            Assert.True(certificates.VerifySignatureRSA(sha, signature));
            // Flipping one bit must make both the explicit-certificate and the loaded-certificate
            // checks fail; the bit is flipped back below so the historic checks see a valid
            // signature.
            signature[10] ^= 1;
            Assert.False(certificates.VerifySignatureRSA(sha, signature, cert));
            Assert.False(certificates.VerifySignatureRSA(sha, signature));

            // historic keys: the key that matched is found again after duplicates are removed
            signature[10] ^= 1;
            byte[] other = TestCertificate(new RSACryptoServiceProvider(2048), "Other");
            // Other is added twice so that RemoveHistoricDupicates has a duplicate to drop; cert,
            // added last, is the only historic key this signature matches.
            Assert.True(certificates.AddHistoricKeyFromCertificate(other));
            Assert.True(certificates.AddHistoricKeyFromCertificate(other));
            Assert.True(certificates.AddHistoricKeyFromCertificate(cert));
            Assert.True(certificates.VerifyRSAHistoric(sha, signature));
            certificates.RemoveHistoricDupicates();
            Assert.True(certificates.VerifyRSAHistoric(sha, signature));
        }

        [Fact]
        public void CertificateNotFromTheRootsLoadsButFailsValidation()
        {
            var certificates = new Certificates();
            Assert.True(certificates.LoadCertificate(TestCertificate(new RSACryptoServiceProvider(2048), "Test Printer")));
            Assert.Equal("Test Printer", certificates.SignedFor);
            // The certificate loads and its CN becomes SignedFor, yet Validate fails because it is
            // self-signed, and ErrorInfo then holds the fixed message checked next.
            Assert.False(certificates.Validate());
            Assert.Equal("Niezgodne certyfikaty", certificates.ErrorInfo);
        }
    }
}
