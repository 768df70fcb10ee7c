/*
 * Holds a root certificate and a printerCertificate, checks that printerCertificate chains up to
 * the root, and verifies or recovers RSA signatures with printerCertificate's key or with a list
 * of older RSA public keys. The constructor loads the first embedded root, and LoadRoot or
 * LoadDefaultRootNo2 can replace it. LoadCertificate must run after the root is in place, because
 * it builds printerChain once with that root as an extra store. Validate then compares chain ends
 * by thumbprint according to ValidationType. VerifySignatureRSA switches to the historic keys as
 * soon as any exist and caches the index of the key that verified in lastHistoric, which
 * DecryptRSAHistoric reads later. Failures come back as false or null, with text left in ErrorInfo
 * and ExInfo until ClearError runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Numerics;
using System.IO;
using System.Net.NetworkInformation;
using System.Security;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto.Parameters;

namespace Telviro.Certification
{
	/// <summary>
	/// Instances keep mutable state that is shared across calls (root, both chains, historic keys
	/// and the cached key index), and no locking is done around any of it.
	/// </summary>
	class Certificates
	{
        /// <summary>
        /// Holds the last error text set by a failing method. Successful calls other than
        /// VerifyRSAHistoric leave it unchanged, so read it right after a false or null result and
        /// reset it with ClearError.
        /// </summary>
        public string ErrorInfo { get { return error; } }

        /// <summary>
        /// Holds exception text, or a copy of ErrorInfo when a chain fails to build, from the last
        /// failure that recorded one. LoadCertificate and the default root loaders append the step
        /// marker they reached so the failing step can be found.
        /// </summary>
        public string ExInfo { get { return exMessage; } }

        /// <summary>
        /// Reads buildStatus, which only LoadRoot assigns, after a failed build. It is never reset,
        /// so the result reflects the most recent LoadRoot failure even after later successes.
        /// </summary>
        public string[] LastChainStatusString
        {
            get {
                List<string> chainStatusString = new List<string>();
                if (buildStatus != null)
                {
                    foreach (var status in buildStatus)
                    {
                        chainStatusString.Add(status.StatusInformation);
                    }
                }
                // An unset or empty status yields a single placeholder entry, so callers always
                // get at least one string.
                if (chainStatusString.Count > 0)
                    return chainStatusString.ToArray();
                else
                    return new string[] { "No X509ChainStatus Content" };
            }
        }

        /// <summary>
        /// Extracts the common name from the subject of printerCertificate. For the subject
        /// "CN=Unit7, O=Shop", the split gives "CN=Unit7" and " O=Shop", and the first piece
        /// returns "Unit7".
        /// </summary>
        public string SignedFor
        {
            get
            {
                if (printerCertificate == null)
                    return "";

                // Exits early with the same empty result the loop would give when no attribute can
                // match.
                if (!printerCertificate.SubjectName.Name.Contains("CN="))
                    return "";

                string[] attributes = printerCertificate.SubjectName.Name.Split(',');

                // The first attribute containing CN= wins, so a subject with several such entries
                // reports the first one in Name order.
                foreach (string attribute in attributes)
                {
                    if (attribute.Contains("CN="))
                    {
                        return attribute.Replace("CN=", "");
                    }
                }

                return "";
            }
        }

        /// <summary>
        /// Resets only the two message fields; buildStatus, the chains and the cached key index
        /// stay as they are.
        /// </summary>
        public void ClearError()
        {
            error = string.Empty;
            exMessage = string.Empty;
        }

        public enum ValidationMode
        {
            /// <summary>
            /// Accepts when the last element of printerChain, the top of the built chain, is the
            /// loaded root.
            /// </summary>
            OnlyRoot,
            /// <summary>
            /// Accepts when root is the top of printerChain or the element just below it, so root
            /// may also be an intermediate issuer.
            /// </summary>
            RootAndSub,
            /// <summary>
            /// Accepts when printerChain and rootChain end in the same certificate, even if root
            /// itself is not that top certificate.
            /// </summary>
            AllowSameRoot
        }

        /// <summary>
        /// Validate reads this on each call. Both chains are kept, so changing the mode needs no
        /// reload.
        /// </summary>
        public ValidationMode ValidationType = ValidationMode.RootAndSub;

        /// <summary>
        /// Index into historicKeys of the key that last verified a signature, or -1 when none is
        /// cached. Any change that rebuilds or reorders the list must reset it.
        /// </summary>
        private int lastHistoric = -1;
        private string error = "";
        private string exMessage = "";

        /// <summary>
        /// The root is added as an extra store when printerChain is built and is the comparison
        /// target in Validate. It becomes null after any failed root load.
        /// </summary>
        private X509Certificate2 root;
        /// <summary>
        /// LoadCertificate sets this and nulls it on failure, so a non-null value means its chain
        /// built.
        /// </summary>
        private X509Certificate2 printerCertificate;
        /// <summary>
        /// RSA public keys that VerifyRSAHistoric tries in list order after the cached one. Entries
        /// come from SetCertToHistoric, AddHistoricKey and AddHistoricKeyFromCertificate.
        /// </summary>
        private List<RSACryptoServiceProvider> historicKeys;
        /// <summary>
        /// Chain that the root loaders build for root. The AllowSameRoot mode reads its last
        /// element.
        /// </summary>
        private X509Chain rootChain;
        /// <summary>
        /// Chain built in LoadCertificate. Validate reads its ChainElements from the top end.
        /// </summary>
        private X509Chain printerChain;
        private X509ChainStatus[] buildStatus;

        /// <summary>
        /// DER certificate bytes that the constructor loads as root through LoadDefaultRootNo1.
        /// </summary>
        private byte[] defaultRootNo1 = new byte[] { 48, 130, 4, 155, 48, 130, 2, 131, 160, 003, 002, 001, 002, 002, 019, 019, 000, 000, 000, 002, 047, 016, 190, 056, 052, 055, 108, 226, 000, 000, 000, 000, 000, 002, 048, 013, 006, 009, 042, 134, 072, 134, 247, 013, 001, 001, 013, 005, 000, 048, 031, 049, 029, 048, 027, 006, 003, 085, 004, 003, 019, 020, 069, 120, 111, 114, 105, 103, 111, 045, 085, 112, 111, 115, 032, 082, 111, 111, 116, 032, 067, 065, 048, 030, 023, 013, 049, 056, 048, 050, 050, 053, 050, 048, 052, 048, 050, 048, 090, 023, 013, 051, 051, 048, 050, 050, 053, 050, 048, 053, 048, 050, 048, 090, 048, 096, 049, 018, 048, 016, 006, 010, 009, 146, 038, 137, 147, 242, 044, 100, 001, 025, 022, 002, 112, 108, 049, 023, 048, 021, 006, 010, 009, 146, 038, 137, 147, 242, 044, 100, 001, 025, 022, 007, 101, 120, 111, 114, 105, 103, 111, 049, 019, 048, 017, 006, 010, 009, 146, 038, 137, 147, 242, 044, 100, 001, 025, 022, 003, 119, 097, 110, 049, 028, 048, 026, 006, 003, 085, 004, 003, 019, 019, 069, 120, 111, 114, 105, 103, 111, 045, 085, 112, 111, 115, 032, 083, 117, 098, 032, 067, 065, 048, 130, 001, 034, 048, 013, 006, 009, 042, 134, 072, 134, 247, 13, 001, 001, 001, 005, 000, 003, 130, 001, 015, 000, 048, 130, 001, 010, 002, 130, 001, 001, 000, 160, 109, 236, 066, 153, 196, 240, 067, 197, 021, 090, 192, 178, 209, 104, 103, 219, 15, 75, 201, 42, 12, 50, 148, 72, 211, 116, 240, 193, 220, 50, 187, 099, 150, 204, 135, 043, 28, 180, 101, 253, 251, 131, 224, 201, 229, 97, 234, 119, 224, 251, 59, 241, 195, 14, 48, 218, 48, 126, 249, 73, 164, 151, 143, 45, 212, 102, 160, 170, 84, 40, 6, 159, 134, 67, 20, 114, 64, 137, 255, 122, 255, 80, 147, 109, 34, 106, 212, 120, 224, 17, 86, 112, 66, 205, 51, 154, 136, 230, 49, 149, 79, 114, 199, 239, 94, 23, 247, 197, 11, 114, 127, 42, 137, 211, 90, 218, 50, 54, 108, 125, 50, 148, 101, 123, 93, 231, 55, 126, 86, 206, 16, 108, 109, 146, 216, 157, 179, 183, 133, 88, 1, 44, 217, 227, 28, 159, 219, 83, 116, 128, 199, 163, 177, 10, 95, 13, 14, 231, 159, 119, 234, 88, 112, 31, 194, 129, 199, 197, 249, 194, 112, 169, 64, 2, 214, 9, 198, 92, 208, 201, 227, 43, 218, 3, 174, 54, 46, 54, 161, 253, 106, 0, 240, 43, 235, 2, 100, 245, 149, 150, 175, 9, 123, 35, 202, 240, 134, 38, 125, 225, 13, 56, 236, 121, 151, 145, 74, 132, 67, 134, 201, 32, 164, 50, 146, 62, 41, 21, 14, 165, 15, 108, 132, 248, 99, 57, 136, 201, 252, 41, 001, 150, 150, 144, 188, 165, 93, 84, 11, 171, 84, 225, 243, 88, 99, 002, 003, 001, 000, 001, 163, 129, 142, 048, 129, 139, 048, 016, 006, 009, 043, 006, 001, 004, 001, 130, 055, 021, 001, 004, 003, 002, 001, 000, 048, 029, 006, 003, 085, 029, 014, 004, 022, 004, 020, 131, 201, 156, 118, 095, 226, 068, 118, 189, 250, 126, 214, 095, 055, 197, 077, 152, 108, 173, 165, 048, 025, 006, 009, 043, 006, 001, 004, 001, 130, 055, 020, 002, 004, 012, 030, 010, 000, 083, 000, 117, 000, 098, 000, 067, 000, 065, 048, 011, 006, 003, 085, 029, 015, 004, 004, 003, 002, 001, 134, 048, 015, 006, 003, 085, 029, 019, 001, 001, 255, 004, 005, 048, 003, 001, 001, 255, 048, 031, 006, 003, 085, 029, 035, 004, 024, 048, 022, 128, 020, 123, 092, 128, 205, 102, 209, 151, 16, 001, 054, 230, 010, 113, 207, 155, 74, 035, 061, 011, 132, 048, 013, 006, 009, 042, 134, 072, 134, 247, 13, 001, 001, 013, 005, 000, 003, 130, 002, 001, 000, 073, 077, 008, 163, 022, 057, 230, 49, 214, 124, 163, 100, 111, 43, 52, 51, 23, 244, 120, 196, 222, 80, 188, 110, 201, 244, 77, 80, 212, 224, 109, 17, 89, 96, 17, 107, 190, 115, 231, 9, 153, 240, 252, 241, 130, 180, 42, 73, 206, 244, 177, 245, 117, 102, 44, 157, 159, 235, 78, 142, 22, 122, 119, 1, 116, 166, 56, 227, 62, 168, 153, 14, 26, 27, 105, 74, 206, 82, 127, 85, 180, 63, 55, 85, 66, 198, 60, 70, 227, 189, 223, 197, 185, 152, 82, 145, 39, 155, 208, 124, 121, 40, 58, 193, 147, 216, 237, 20, 81, 165, 127, 146, 230, 41, 91, 202, 152, 98, 78, 151, 220, 228, 99, 127, 22, 226, 180, 98, 234, 217, 29, 76, 127, 158, 20, 191, 182, 145, 227, 113, 249, 197, 36, 212, 128, 242, 187, 96, 67, 7, 199, 96, 208, 134, 63, 55, 204, 84, 125, 130, 92, 1, 113, 40, 51, 211, 90, 51, 207, 32, 249, 85, 117, 251, 58, 164, 201, 91, 23, 113, 15, 169, 79, 104, 233, 32, 146, 181, 88, 141, 102, 91, 3, 208, 159, 1, 154, 147, 205, 82, 23, 254, 142, 190, 251, 52, 33, 14, 103, 202, 156, 229, 231, 204, 168, 192, 82, 93, 140, 206, 71, 170, 127, 180, 198, 26, 91, 162, 104, 175, 76, 241, 61, 141, 7, 147, 220, 35, 202, 91, 7, 148, 47, 147, 236, 134, 125, 223, 39, 27, 5, 88, 194, 210, 188, 109, 2, 157, 53, 90, 183, 61, 164, 23, 38, 83, 224, 100, 203, 111, 96, 106, 167, 108, 33, 38, 163, 34, 160, 159, 226, 135, 117, 143, 20, 32, 253, 237, 211, 38, 141, 216, 73, 228, 25, 167, 187, 33, 0, 235, 44, 54, 249, 7, 64, 117, 143, 218, 103, 97, 234, 203, 132, 178, 47, 181, 140, 97, 98, 128, 86, 214, 71, 97, 5, 72, 35, 190, 236, 24, 2, 78, 246, 182, 107, 212, 87, 8, 235, 148, 19, 94, 133, 98, 148, 197, 151, 236, 239, 112, 16, 104, 230, 96, 47, 77, 223, 252, 186, 119, 48, 189, 217, 162, 252, 90, 106, 168, 76, 212, 245, 87, 72, 32, 67, 99, 95, 90, 107, 18, 238, 169, 1, 58, 171, 130, 1, 144, 190, 34, 29, 134, 151, 36, 180, 127, 120, 169, 189, 105, 153, 34, 207, 2, 168, 151, 203, 235, 70, 151, 233, 129, 161, 200, 7, 1, 149, 188, 21, 174, 245, 77, 210, 85, 179, 96, 66, 37, 29, 246, 212, 182, 145, 147, 160, 187, 241, 239, 76, 60, 189, 17, 53, 237, 245, 44, 76, 78, 198, 25, 45, 207, 251, 35, 251, 06, 006, 192, 006, 000, 156, 60, 151, 167, 154, 227, 73, 005, 195, 237, 49, 210, 245, 178, 49, 105, 223, 80, 52, 80, 36, 100, 126, 198, 130, 13, 185, 126, 204, 162, 208, 227, 201, 66, 244, 35, 140, 251, 183, 183, 78, 190, 176, 196, 244, 134, 247, 144, 174, 2, 192, 67 };

        /// <summary>
        /// DER certificate bytes loaded as root by LoadDefaultRootNo2. No method in this class
        /// calls that loader itself.
        /// </summary>
        private byte[] defaultRootNo2 = new byte[] { 48, 130, 3, 157, 48, 130, 02, 133, 160, 003, 002, 001, 002, 002, 016, 021, 164, 129, 251, 195, 050, 074, 150, 067, 199, 142, 163, 161, 104, 169, 204, 048, 013, 006, 009, 042, 134, 072, 134, 247, 13, 001, 001, 011, 005, 000, 048, 097, 049, 021, 048, 019, 006, 010, 009, 146, 038, 137, 147, 242, 044, 100, 001, 025, 022, 005, 108, 111, 099, 097, 108, 049, 028, 048, 026, 006, 010, 009, 146, 038, 137, 147, 242, 044, 100, 001, 025, 022, 012, 112, 111, 115, 045, 104, 097, 114, 100, 119, 097, 114, 101, 049, 042, 048, 040, 006, 003, 085, 004, 003, 019, 033, 069, 120, 111, 114, 105, 103, 111, 045, 085, 112, 111, 115, 032, 080, 079, 083, 032, 072, 097, 114, 100, 119, 097, 114, 101, 032, 082, 111, 111, 116, 032, 067, 065, 048, 030, 023, 013, 049, 057, 048, 049, 050, 053, 049, 049, 051, 054, 053, 052, 090, 023, 013, 051, 057, 048, 049, 050, 053, 049, 049, 052, 054, 053, 051, 090, 048, 097, 049, 021, 048, 019, 006, 010, 009, 146, 038, 137, 147, 242, 044, 100, 001, 025, 022, 005, 108, 111, 099, 097, 108, 049, 028, 048, 026, 006, 010, 009, 146, 038, 137, 147, 242, 044, 100, 001, 025, 022, 012, 112, 111, 115, 045, 104, 097, 114, 100, 119, 097, 114, 101, 049, 042, 048, 040, 006, 003, 085, 004, 003, 019, 033, 069, 120, 111, 114, 105, 103, 111, 045, 085, 112, 111, 115, 032, 080, 079, 083, 032, 072, 097, 114, 100, 119, 097, 114, 101, 032, 082, 111, 111, 116, 032, 067, 065, 048, 130, 001, 034, 048, 013, 006, 009, 042, 134, 072, 134, 247, 13, 001, 001, 001, 005, 000, 003, 130, 001, 015, 000, 048, 130, 001, 010, 002, 130, 001, 001, 000, 173, 090, 171, 065, 208, 169, 004, 159, 034, 010, 177, 093, 226, 156, 177, 050, 175, 215, 248, 145, 219, 149, 181, 146, 226, 061, 148, 126, 167, 029, 145, 045, 128, 150, 115, 152, 058, 152, 224, 200, 148, 236, 26, 144, 38, 77, 119, 194, 210, 096, 196, 051, 122, 136, 18, 217, 197, 57, 212, 201, 246, 227, 55, 130, 158, 242, 118, 85, 158, 88, 10, 112, 189, 160, 53, 58, 105, 242, 86, 218, 117, 33, 99, 209, 54, 3, 229, 139, 125, 8, 252, 63, 123, 174, 209, 150, 15, 62, 149, 162, 242, 123, 15, 36, 105, 13, 159, 194, 140, 170, 242, 22, 94, 103, 181, 210, 235, 27, 115, 98, 81, 200, 156, 191, 5, 33, 6, 249, 149, 234, 189, 181, 184, 251, 49, 99, 118, 163, 32, 118, 145, 124, 114, 144, 161, 36, 208, 210, 252, 206, 127, 145, 174, 30, 41, 240, 208, 71, 68, 186, 117, 87, 118, 163, 136, 104, 72, 208, 160, 222, 79, 169, 129, 122, 116, 215, 79, 32, 166, 153, 225, 86, 197, 155, 173, 20, 170, 25, 71, 109, 196, 164, 215, 191, 203, 235, 125, 14, 38, 134, 74, 34, 124, 164, 37, 10, 235, 61, 101, 39, 159, 54, 16, 20, 36, 183, 226, 83, 85, 233, 241, 4, 253, 38, 246, 167, 149, 25, 238, 38, 161, 92, 164, 116, 160, 193, 173, 132, 128, 27, 77, 143, 69, 134, 65, 210, 215, 250, 20, 123, 224, 11, 46, 44, 167, 223, 2, 3, 1, 00, 1, 163, 81, 48, 79, 48, 11, 6, 3, 85, 29, 15, 4, 4, 3, 2, 1, 134, 48, 15, 6, 3, 85, 29, 19, 1, 1, 255, 4, 5, 48, 3, 1, 1, 255, 48, 29, 6, 3, 85, 29, 14, 4, 22, 4, 20, 195, 162, 154, 94, 203, 50, 173, 34, 45, 68, 255, 128, 122, 81, 195, 197, 232, 88, 64, 93, 48, 16, 6, 9, 43, 6, 1, 4, 1, 130, 55, 21, 1, 4, 3, 2, 1, 00, 48, 013, 006, 009, 042, 134, 072, 134, 247, 13, 001, 001, 011, 005, 000, 003, 130, 001, 001, 000, 115, 222, 81, 160, 66, 221, 162, 157, 154, 8, 6, 39, 185, 123, 192, 221, 210, 168, 153, 192, 202, 119, 85, 005, 229, 34, 95, 73, 60, 61, 189, 93, 168, 199, 97, 229, 6, 86, 156, 28, 100, 195, 96, 64, 220, 30, 87, 198, 180, 22, 212, 176, 24, 66, 237, 164, 156, 94, 53, 237, 154, 231, 223, 198, 244, 8, 127, 232, 198, 110, 77, 210, 237, 98, 84, 49, 121, 90, 21, 75, 180, 199, 99, 192, 191, 248, 236, 150, 58, 128, 60, 223, 160, 103, 225, 157, 53, 107, 154, 52, 18, 120, 166, 105, 70, 172, 234, 194, 165, 88, 103, 242, 110, 171, 250, 128, 144, 247, 39, 203, 31, 63, 124, 114, 124, 32, 115, 191, 146, 9, 118, 185, 177, 222, 215, 157, 16, 77, 29, 154, 200, 21, 154, 112, 105, 244, 224, 206, 245, 21, 142, 143, 111, 33, 81, 20, 251, 235, 253, 64, 12, 193, 99, 13, 142, 167, 205, 195, 72, 103, 124, 147, 250, 4, 218, 122, 165, 125, 134, 203, 231, 41, 88, 39, 127, 200, 247, 229, 202, 31, 148, 152, 213, 76, 3, 54, 113, 105, 224, 187, 176, 145, 213, 80, 250, 155, 90, 151, 39, 224, 20, 39, 249, 123, 76, 78, 242, 81, 125, 56, 233, 113, 21, 55, 18, 239, 77, 153, 15, 110, 84, 132, 19, 77, 147, 101, 177, 7, 243, 184, 243, 151, 17, 96, 107, 225, 106, 156, 130, 112, 42, 127, 217, 90, 33, 215 };

        public Certificates()
        {
			// Loading the default root first means a fresh instance already has root set for
			// LoadCertificate. The result is ignored here, so a failure shows only through
			// ErrorInfo and a null root.
			LoadDefaultRootNo1();
			historicKeys = new List<RSACryptoServiceProvider>();
		}

        public void ClearHistoricCerts()
		{
			// A new list replaces the old one and the cached index is reset, because an index into
			// the old list could point at the wrong key or past the end.
			historicKeys = new List<RSACryptoServiceProvider>();
			lastHistoric = -1;
		}

		/// <summary>
		/// Any key at all makes the two-argument VerifySignatureRSA use only historic keys and stop
		/// using printerCertificate.
		/// </summary>
		public bool IsHistoricCertsSet()
		{
			if (historicKeys.Count > 0)
				return true;
			else
				return false;
		}

		/// <summary>
		/// Keeps the current certificate's key so it still verifies after printerCertificate is
		/// replaced. Does nothing when no certificate is loaded, and the cast throws
		/// InvalidCastException if the key object is not an RSACryptoServiceProvider.
		/// </summary>
		public void SetCertToHistoric()
		{
			if (printerCertificate == null)
				return;

			historicKeys.Add((RSACryptoServiceProvider)printerCertificate.PublicKey.Key);
		}

		/// <summary>
		/// Filters certsPaths in place. It keeps only the entries whose certificate has the same
		/// RSA exponent and modulus as a historic key or as printerCertificate, and drops
		/// unreadable certificates with an error recorded. Paths are joined by plain concatenation,
		/// so protDirPath must already end with a separator. File read errors and non-RSA keys
		/// throw out of the method.
		/// </summary>
		public void CheckCertsWithHistoric(List<string> certsPaths, string protDirPath)
		{
			for (int i = 0; i < certsPaths.Count; i++)
			{
				bool isHistoric = false;
				byte[] cert = File.ReadAllBytes(protDirPath + certsPaths[i]);

				X509Certificate2 X509Cert;
				try
				{
					X509Cert = new X509Certificate2(cert);
				}
				catch (Exception e)
				{
					error = "Błąd wczytania certyfikatu";
					exMessage = e.ToString();

					// After RemoveAt the next entry shifts into index i, so i is stepped back to
					// visit it. For example, removing index 2 of 5 moves the old index 3 to 2.
					certsPaths.RemoveAt(i);
					i--;
					continue;
				}

				// Only public parameters are exported, so certificates without private keys can be
				// compared.
				RSAParameters X509CertPublicKey = ((RSA)X509Cert.PublicKey.Key).ExportParameters(false);

				// Every historic key is compared without stopping at the first match; the result
				// is the same either way.
				if (historicKeys != null && historicKeys.Count != 0)
				{
					for (int j = 0; j < historicKeys.Count; j++)
					{
						RSAParameters hKey = historicKeys[j].ExportParameters(false);

						if (ByteArrayEquals(X509CertPublicKey.Exponent, hKey.Exponent))
						{
							if (ByteArrayEquals(X509CertPublicKey.Modulus, hKey.Modulus))
							{
								isHistoric = true;
							}
						}
					}
				}

				// The current certificate also counts as a match, so its own file survives the
				// filter even before it is added to historicKeys.
				if (printerCertificate != null)
				{
					RSAParameters prtCertPublicKey = ((RSA)printerCertificate.PublicKey.Key).ExportParameters(false);
					if (ByteArrayEquals(X509CertPublicKey.Exponent, prtCertPublicKey.Exponent))
					{
						if (ByteArrayEquals(X509CertPublicKey.Modulus, prtCertPublicKey.Modulus))
						{
							isHistoric = true;
						}
					}
				}

				// Entries that match neither source are removed, using the same index step-back as
				// above.
				if (!isHistoric)
				{
					certsPaths.RemoveAt(i);
					i--;
				}
			}
		}

		/// <summary>
		/// The lengths are compared first so the loop cannot index past a2. Two empty arrays
		/// compare equal, and null arguments throw NullReferenceException.
		/// </summary>
		public bool ByteArrayEquals(byte[] a1, byte[] a2)
		{
			if (a1.Length != a2.Length)
				return false;

			for (int i = 0; i < a1.Length; i++)
			{
				if (a1[i] != a2[i])
					return false;
			}
			return true;
		}

		/// <summary>
		/// Accepts either a DER RSAPublicKey (modulus and exponent) or a longer blob that
		/// RePackPubKey converts into one. Parse or import failures are swallowed and reported only
		/// by a false return, with ErrorInfo untouched.
		/// </summary>
		public bool AddHistoricKey(byte[] rawKey)
		{
			try
			{
				// The input is normalized by RePackPubKey first, then decoded as an ASN.1
				// RSAPublicKey sequence.
				RsaPublicKeyStructure pub = RsaPublicKeyStructure.GetInstance(Asn1Object.FromByteArray(RePackPubKey(rawKey)));
				var rsaParameters = new RSAParameters();
				// ToByteArrayUnsigned drops the sign byte a signed encoding would add, giving the
				// unsigned big-endian form that RSAParameters expects.
				rsaParameters.Modulus = pub.Modulus.ToByteArrayUnsigned();
				rsaParameters.Exponent = pub.PublicExponent.ToByteArrayUnsigned();

				RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();
				rsa.ImportParameters(rsaParameters);

				// Appending keeps earlier indices valid, so lastHistoric needs no reset here.
				historicKeys.Add(rsa);
				return true;
			}
			catch
			{ }
			return false;
		}

		/// <summary>
		/// Adds only the public key of the given certificate. A parse failure sets ErrorInfo and
		/// ExInfo and returns false, while a non-RSA key throws from the cast.
		/// </summary>
		public bool AddHistoricKeyFromCertificate(byte[] rawCertificate)
		{
			X509Certificate2 X509Cert;

			try
			{
				X509Cert = new X509Certificate2(rawCertificate);
			}
			catch (Exception e)
			{
				error = "Błąd wczytania certyfikatu";
				exMessage = e.ToString();
				return false;
			}

			historicKeys.Add((RSACryptoServiceProvider)X509Cert.PublicKey.Key);

			return true;
		}

		/// <summary>
		/// Rebuilds historicKeys so each public key appears once. Each check exports keys again, so
		/// the cost grows with the square of the list size.
		/// </summary>
		public void RemoveHistoricDupicates()
		{
			List<RSACryptoServiceProvider> noDupicates = new List<RSACryptoServiceProvider>();
			foreach (RSACryptoServiceProvider hKey in historicKeys)
			{
				// Duplicates are found by comparing exported public key strings; the first
				// occurrence is kept, and insertion order is preserved.
				if (noDupicates.Exists(key => key.PublicKeyString() == hKey.PublicKeyString()) == false)
				{
					noDupicates.Add(hKey);
				}
			}
			historicKeys = noDupicates;
			// The list is replaced, so the key that matched last is looked up again.
			lastHistoric = -1;
		}

		/// <summary>
		/// Parses the certificate and builds printerChain against the current root. On any failure
		/// printerCertificate becomes null, which Validate and SignedFor treat as no certificate.
		/// Call this after the intended root is loaded, because a later root change does not
		/// rebuild this chain.
		/// </summary>
		public bool LoadCertificate(byte[] rawCertificate)
        {
            // Holds the last step marker reached, which is appended to ExInfo on exception.
            string debugLog = "";
            try
            {
                debugLog = "LoadCertificate() #1";
                printerCertificate = new X509Certificate2(rawCertificate);
                debugLog = "LoadCertificate() #2";
                printerChain = new X509Chain();
                debugLog = "LoadCertificate() #3";
                if (root != null)
                {
                    debugLog = "LoadCertificate() #4";
                    // Adding the root here lets Build place it in the chain. If root is null the
                    // chain is built without it, and Validate later stops at its null root check.
                    printerChain.ChainPolicy.ExtraStore.Add(root);
                }
                debugLog = "LoadCertificate() #5";
                // Revocation is not checked, so building needs no access to revocation lists.
                printerChain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
                debugLog = "LoadCertificate() #6";
                printerChain.ChainPolicy.VerificationFlags = X509VerificationFlags.IgnoreWrongUsage;
                debugLog = "LoadCertificate() #7";
                // With this flag an untrusted root still lets Build return true, which is why
                // Validate separately compares the chain's top against root.
                printerChain.ChainPolicy.VerificationFlags |= X509VerificationFlags.AllowUnknownCertificateAuthority;
                debugLog = "LoadCertificate() #8";

                // Build still returns false for chain problems that the flags above do not cover,
                // and the status array is not kept here.
                if (!printerChain.Build(printerCertificate))
                {
                    debugLog = "LoadCertificate() #9";
                    error = "Certyfikat nie poprawny";
                    // Clearing the certificate keeps a failed load from passing Validate.
                    // printerChain stays assigned but is not read while printerCertificate is
                    // null.
                    printerCertificate = null;
                    exMessage = error;
                    return false;
                }
            }
            catch (Exception e)
            {
                error = "Błąd pliku certyfikatu\r\nZrestartuj Drukarkę.";
                printerCertificate = null;
                // ExInfo gets the exception followed by the last marker. For example, a trailing
                // "#8" means the exception came from Build.
                exMessage = e.ToString() + Environment.NewLine + debugLog;
                return false;
            }

            return true;
        }

		/// <summary>
		/// Builds rootChain for the first embedded root. On success root and rootChain replace any
		/// earlier root; on failure root becomes null.
		/// </summary>
		public bool LoadDefaultRootNo1()
		{
            string debugLog = "";
			try
			{
				// If the field has been set to null, reLoadDefaultRootNo1 refills it before
				// parsing.
				if (defaultRootNo1 == null)
				{
					reLoadDefaultRootNo1();
                    debugLog = "LoadDefaultRootNo1() #1";
                }
                // Replacing root here does not touch printerChain; call LoadCertificate again for
                // the new root to be part of that chain.
                root = new X509Certificate2(defaultRootNo1);
                debugLog = "LoadDefaultRootNo1() #2";
                rootChain = new X509Chain();
                debugLog = "LoadDefaultRootNo1() #3";
                rootChain.ChainPolicy.ExtraStore.Add(root);
                debugLog = "LoadDefaultRootNo1() #3.1";
                rootChain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
                debugLog = "LoadDefaultRootNo1() #4";
                rootChain.ChainPolicy.VerificationFlags = X509VerificationFlags.IgnoreWrongUsage;
                debugLog = "LoadDefaultRooNo1t() #4.1";
                rootChain.ChainPolicy.VerificationFlags |= X509VerificationFlags.AllowUnknownCertificateAuthority;
                debugLog = "LoadDefaultRootNo1() #5";

                // Build runs on root alone. With unknown authorities allowed, a false result means
                // a problem those flags do not cover, and root is then discarded.
                if (!rootChain.Build(root))
                {
                    debugLog = "LoadDefaultRootNo1() #6";
                    error = "Certyfikat nie poprawny";

                    debugLog = "LoadDefaultRootNo1() #7";
                    debugLog = "LoadDefaultRootNo1() #8";
                    root = null;
                    debugLog = "LoadDefaultRootNo1() #9";
                    exMessage = error;
                    return false;
                }
                debugLog = "LoadDefaultRootNo1() #11";
            }
			catch (Exception e)
			{
				error = "Błąd pliku certyfikatu #1";
				root = null;
                exMessage = e.ToString() + Environment.NewLine + debugLog;
                return false;
			}

			return true;
		}

		/// <summary>
		/// Repeats the steps of LoadDefaultRootNo1 with the second embedded array and its own
		/// exception text, so either default root can be chosen at run time.
		/// </summary>
		public bool LoadDefaultRootNo2()
		{
            string debugLog = "";

            try
            {
                if (defaultRootNo2 == null)
                {
                    reLoadDefaultRootNo2();
                    debugLog = "LoadDefaultRootNo2() #1";
                }
                root = new X509Certificate2(defaultRootNo2);
                debugLog = "LoadDefaultRootNo2() #2";
                rootChain = new X509Chain();
                debugLog = "LoadDefaultRootNo2() #3";
                rootChain.ChainPolicy.ExtraStore.Add(root);
                debugLog = "LoadDefaultRootNo2() #3.1";
                rootChain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
                debugLog = "LoadDefaultRootNo2() #4";
                rootChain.ChainPolicy.VerificationFlags = X509VerificationFlags.IgnoreWrongUsage;
                debugLog = "LoadDefaultRootNo2() #4.1";
                rootChain.ChainPolicy.VerificationFlags |= X509VerificationFlags.AllowUnknownCertificateAuthority;
                debugLog = "LoadDefaultRootNo2() #5";
                if (!rootChain.Build(root))
                {
                    debugLog = "LoadDefaultRootNo2() #6";
                    error = "Certyfikat nie poprawny";

                    debugLog = "LoadDefaultRootNo2() #7";
                    debugLog = "LoadDefaultRootNo2() #8";
                    root = null;
                    debugLog = "LoadDefaultRootNo2() #9";
                    exMessage = error;
                    return false;
                }
                debugLog = "LoadDefaultRootNo2() #11";
            }
            catch (Exception e)
            {
                error = "Błąd pliku certyfikatu #2";
                root = null;
                exMessage = e.ToString() + Environment.NewLine + debugLog;
                return false;
            }

            return true;
        }

		/// <summary>
		/// Loads a root supplied by the caller, using the same chain policy as the defaults. Unlike
		/// the defaults, a failed build stores the chain status in buildStatus for
		/// LastChainStatusString and leaves ExInfo unchanged.
		/// </summary>
		public bool LoadRoot(byte[] rawCertificate)
		{
			try
			{
				root = new X509Certificate2(rawCertificate);
                rootChain = new X509Chain();
                rootChain.ChainPolicy.ExtraStore.Add(root);
                rootChain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
                rootChain.ChainPolicy.VerificationFlags = X509VerificationFlags.IgnoreWrongUsage;
                rootChain.ChainPolicy.VerificationFlags |= X509VerificationFlags.AllowUnknownCertificateAuthority;

                if (!rootChain.Build(root))
				{
					error = "Certyfikat nie poprawny";
					root = null;
					buildStatus = rootChain.ChainStatus;
					return false;
				}
			}
			catch (Exception e)
			{
				error = "Błąd pliku certyfikatu";
				root = null;
				exMessage = e.ToString();
				return false;
			}
			return true;
		}

		/// <summary>
		/// Requires both a root and a loaded printerCertificate, then applies ValidationType. Every
		/// mismatch ends in the same error text and a false result.
		/// </summary>
		public bool Validate()
		{
			if (root == null)
			{
				error = "Brak Poprawnego Root Certyfikatu";
				return false;
			}

			if (printerCertificate == null)
			{
				error = "Brak Poprawnego Certyfikatu";
				return false;
			}

			switch (ValidationType)
			{
				// ChainElements runs from the end certificate upward, so the last element is the
				// top of the built chain.
				case ValidationMode.OnlyRoot:
					X509Certificate2 checkRootCertificate = printerChain.ChainElements[printerChain.ChainElements.Count - 1].Certificate;
					if (CompareCertificates(root, checkRootCertificate))
						return true;
					break;
				// For example, a chain [device, sub CA, top CA] passes when root is the top CA at
				// index 2 or the sub CA at index 1.
				case ValidationMode.RootAndSub:
					checkRootCertificate = printerChain.ChainElements[printerChain.ChainElements.Count - 1].Certificate;
					if (CompareCertificates(root, checkRootCertificate))
						return true;

					// A one-element chain has nothing below its top, so the second check is
					// skipped.
					if (printerChain.ChainElements.Count > 1)
					{
						checkRootCertificate = printerChain.ChainElements[printerChain.ChainElements.Count - 2].Certificate;
						if (CompareCertificates(root, checkRootCertificate))
							return true;
					}

					break;

				// Reads rootChain, which must come from a successful root load. Only the chain
				// tops are compared, so root and the certificate's issuer may differ as long as
				// both chains end in one certificate.
				case ValidationMode.AllowSameRoot:
					X509Certificate2 checkLastRootCertificate = rootChain.ChainElements[rootChain.ChainElements.Count - 1].Certificate;
					X509Certificate2 checkNewRootCertificate = printerChain.ChainElements[printerChain.ChainElements.Count - 1].Certificate;

					if (CompareCertificates(checkLastRootCertificate, checkNewRootCertificate))
						return true;

					break;
			}

			error = "Niezgodne certyfikaty";
			return false;
		}

		/// <summary>
		/// Two certificates count as the same when their Thumbprint strings match, so one
		/// certificate parsed from separate byte arrays still compares equal.
		/// </summary>
		private bool CompareCertificates(X509Certificate2 First, X509Certificate2 Second)
		{
			if (First.Thumbprint == Second.Thumbprint)
			{
				return true;
			}
			return false;
		}

        /// <summary>
        /// Checks a signature over a precomputed SHA-256 hash with the key of a certificate passed
        /// as bytes, without changing printerCertificate or the historic state. The hash must be
        /// the digest, such as ComputeSHA256 returns, not the raw data.
        /// </summary>
        public bool VerifySignatureRSA(byte[] hash, byte[] signature, byte[] rawCertificate)
        {
            X509Certificate2 X509Cert;

            try
            {
                X509Cert = new X509Certificate2(rawCertificate);
            }
            catch (Exception e)
            {
                error = "Błąd wczytania certyfikatu";
                exMessage = e.ToString();
                return false;
            }

            try
            {
                // Errors raised by the cast or by VerifyHash are caught and reported as a
                // verification error with a false result.
                return ((RSACryptoServiceProvider)X509Cert.PublicKey.Key).VerifyHash(hash, CryptoConfig.MapNameToOID("SHA256"), signature);
            }
            catch (Exception e)
            {
                error = "Błąd weryfikacji podpisu";
                exMessage = e.ToString();
                return false;
            }
        }

		/// <summary>
		/// Chooses the key source. Once any historic key exists, printerCertificate's key is no
		/// longer tried here, so add it with SetCertToHistoric if it should still count.
		/// </summary>
		public bool VerifySignatureRSA(byte[] hash, byte[] signature)
		{
			if (IsHistoricCertsSet())
				return VerifyRSAHistoric(hash, signature);
			else
				return VerifyRSACurrent(hash, signature);
		}

		/// <summary>
		/// A missing printerCertificate throws inside the try and is reported as a verification
		/// error with a false result.
		/// </summary>
		public bool VerifyRSACurrent(byte[] hash, byte[] signature)
		{
			try
			{
				return ((RSACryptoServiceProvider)printerCertificate.PublicKey.Key).VerifyHash(hash, CryptoConfig.MapNameToOID("SHA256"), signature);
            }
			catch (Exception e)
			{
				error = "Błąd weryfikacji podpisu";
				exMessage = e.ToString();
				return false;
			}
        }

		/// <summary>
		/// Tries the cached key first, then every other key in list order, and caches the index of
		/// the first key that verifies. For example, with keys [A, B, C] and lastHistoric 1, it
		/// tries B, then A, then C; if C verifies, lastHistoric becomes 2.
		/// </summary>
		public bool VerifyRSAHistoric(byte[] hash, byte[] signature)
		{
			if (historicKeys == null || historicKeys.Count == 0)
			{
				error = "Błąd weryfikacji podpisu. Brak historycznych kluczy";
				return false;
			}

			// The cached key matched last time, so trying it first can avoid the loop when
			// consecutive signatures use one key.
			if (lastHistoric != -1)
			{
				if (historicKeys[lastHistoric].VerifyHash(hash, CryptoConfig.MapNameToOID("SHA256"), signature))
				{
					return true;
				}
			}

			for (int i = 0; i < historicKeys.Count; i++)
			{
				// Skips the cached index, which was already tried above.
				if (i != lastHistoric)
				{
					try
					{
						// Cleared before each attempt so that only an exception from the latest
						// key remains; a plain false from VerifyHash leaves it empty.
						error = String.Empty;
						if (historicKeys[i].VerifyHash(hash, CryptoConfig.MapNameToOID("SHA256"), signature))
						{
							// DecryptRSAHistoric relies on this index to pick the same key.
							lastHistoric = i;
							return true;
						}
					}
					catch (Exception e)
					{
						error = "Błąd weryfikacji podpisu";
						exMessage = e.ToString();
					}
				}
			}
			// No key verified. ErrorInfo holds text only if the last key tried threw.
			return false;
		}

		/// <summary>
		/// Returns the 32-byte digest that the VerifySignatureRSA overloads take. A new hasher is
		/// created for each call.
		/// </summary>
		public byte[] ComputeSHA256(byte[] data)
		{
			var sha = new SHA256Managed();
			return sha.ComputeHash(data);
		}

		/// <summary>
		/// Turns a longer key blob into the DER RSAPublicKey that AddHistoricKey parses. Inputs
		/// under 280 bytes are passed through unchanged.
		/// </summary>
		private byte[] RePackPubKey(byte[] rawKey)
		{
			if (rawKey.Length < 280)
				return rawKey;

			List<byte> retArr = new List<byte>();
			// SEQUENCE header declaring 0x010A = 266 content bytes, then INTEGER tag 02 with a
			// two-byte length whose first byte is 0x01. The second length byte must be the first
			// byte of the slice that follows.
			retArr.AddRange(new byte[] { 0x30, 0x82, 0x01, 0x0A, 0x02, 0x82, 0x01, });

			// 266 = 3 (INTEGER tag and first two length bytes) + 258 + 5, so the slice must supply
			// 258 bytes: the remaining length byte plus the modulus bytes.
			retArr.AddRange(rawKey.SubArray(22, 258));

			// Appends INTEGER 01 00 01, the public exponent 65537, in place of any exponent in the
			// source blob.
			retArr.AddRange(new byte[] { 0x02, 0x03, 0x01, 0x00, 0x01 });

			return retArr.ToArray();
		}

		/// <summary>
		/// Recovers the signed block with the key that last verified through VerifyRSAHistoric, so
		/// verification has to be called first. With no cached key it falls back to
		/// printerCertificate's key. Any failure returns null.
		/// </summary>
		public byte[] DecryptRSAHistoric(byte[] signature)
		{
			if (lastHistoric == -1)
			{
				return DecryptRSA(signature);
			}

			try
			{
				return ManualDecrypt.Decrypt(historicKeys[lastHistoric], signature);
			}
			catch
			{ }
			return null;
		}

		/// <summary>
		/// Uses printerCertificate's key. If no certificate is loaded, the NullReferenceException
		/// is caught and null is returned.
		/// </summary>
		public byte[] DecryptRSA(byte[] signature)
		{
			try
			{
				return ManualDecrypt.Decrypt((RSACryptoServiceProvider)printerCertificate.PublicKey.Key, signature);
			}
			catch
			{ }
			return null;
		}

		/// <summary>
		/// Does the same recovery with a certificate passed as bytes. Returns null when the bytes
		/// do not parse or the operation fails, without setting ErrorInfo.
		/// </summary>
		public byte[] DecryptRSA(byte[] signature, byte[] rawCertificate)
        {
            X509Certificate2 X509Cert;

            try
            {
                X509Cert = new X509Certificate2(rawCertificate);
            }
            catch
            {
                return null;
            }

            try
            {
                return ManualDecrypt.Decrypt((RSACryptoServiceProvider)X509Cert.PublicKey.Key, signature);
            }
            catch
            { }
            return null;
        }

        /// <summary>
        /// Restores defaultRootNo1 from a literal when the field is null; only LoadDefaultRootNo1
        /// calls this.
        /// </summary>
        private void reLoadDefaultRootNo1()
        {
            defaultRootNo1 = new byte[] { 48, 130, 4, 155, 48, 130, 2, 131, 160, 3, 2, 1, 2, 2, 19, 19, 0, 0, 0, 2, 47, 16, 190, 56, 52, 55, 108, 226, 0, 0, 0, 0, 0, 2, 48, 13, 6, 9, 42, 134, 72, 134, 247, 13, 1, 1, 13, 5, 0, 48, 31, 49, 29, 48, 27, 6, 3, 85, 4, 3, 19, 20, 69, 120, 111, 114, 105, 103, 111, 45, 85, 112, 111, 115, 32, 82, 111, 111, 116, 32, 67, 65, 48, 30, 23, 13, 49, 56, 48, 50, 50, 53, 50, 48, 52, 48, 50, 48, 90, 23, 13, 51, 51, 48, 50, 50, 53, 50, 48, 53, 48, 50, 48, 90, 48, 96, 49, 18, 48, 16, 6, 10, 9, 146, 38, 137, 147, 242, 44, 100, 1, 25, 22, 2, 112, 108, 49, 23, 48, 21, 6, 10, 9, 146, 38, 137, 147, 242, 44, 100, 1, 25, 22, 7, 101, 120, 111, 114, 105, 103, 111, 49, 19, 48, 17, 6, 10, 9, 146, 38, 137, 147, 242, 44, 100, 1, 25, 22, 3, 119, 97, 110, 49, 28, 48, 26, 6, 3, 85, 4, 3, 19, 19, 69, 120, 111, 114, 105, 103, 111, 45, 85, 112, 111, 115, 32, 83, 117, 98, 32, 67, 65, 48, 130, 1, 34, 48, 13, 6, 9, 42, 134, 72, 134, 247, 13, 1, 1, 1, 5, 0, 3, 130, 1, 15, 0, 48, 130, 1, 10, 2, 130, 1, 1, 0, 160, 109, 236, 66, 153, 196, 240, 67, 197, 21, 90, 192, 178, 209, 104, 103, 219, 15, 75, 201, 42, 12, 50, 148, 72, 211, 116, 240, 193, 220, 50, 187, 99, 150, 204, 135, 43, 28, 180, 101, 253, 251, 131, 224, 201, 229, 97, 234, 119, 224, 251, 59, 241, 195, 14, 48, 218, 48, 126, 249, 73, 164, 151, 143, 45, 212, 102, 160, 170, 84, 40, 6, 159, 134, 67, 20, 114, 64, 137, 255, 122, 255, 80, 147, 109, 34, 106, 212, 120, 224, 17, 86, 112, 66, 205, 51, 154, 136, 230, 49, 149, 79, 114, 199, 239, 94, 23, 247, 197, 11, 114, 127, 42, 137, 211, 90, 218, 50, 54, 108, 125, 50, 148, 101, 123, 93, 231, 55, 126, 86, 206, 16, 108, 109, 146, 216, 157, 179, 183, 133, 88, 1, 44, 217, 227, 28, 159, 219, 83, 116, 128, 199, 163, 177, 10, 95, 13, 14, 231, 159, 119, 234, 88, 112, 31, 194, 129, 199, 197, 249, 194, 112, 169, 64, 2, 214, 9, 198, 92, 208, 201, 227, 43, 218, 3, 174, 54, 46, 54, 161, 253, 106, 0, 240, 43, 235, 2, 100, 245, 149, 150, 175, 9, 123, 35, 202, 240, 134, 38, 125, 225, 13, 56, 236, 121, 151, 145, 74, 132, 67, 134, 201, 32, 164, 50, 146, 62, 41, 21, 14, 165, 15, 108, 132, 248, 99, 57, 136, 201, 252, 41, 1, 150, 150, 144, 188, 165, 93, 84, 11, 171, 84, 225, 243, 88, 99, 2, 3, 1, 0, 1, 163, 129, 142, 48, 129, 139, 48, 16, 6, 9, 43, 6, 1, 4, 1, 130, 55, 21, 1, 4, 3, 2, 1, 0, 48, 29, 6, 3, 85, 29, 14, 4, 22, 4, 20, 131, 201, 156, 118, 95, 226, 68, 118, 189, 250, 126, 214, 95, 55, 197, 77, 152, 108, 173, 165, 48, 25, 6, 9, 43, 6, 1, 4, 1, 130, 55, 20, 2, 4, 12, 30, 10, 0, 83, 0, 117, 0, 98, 0, 67, 0, 65, 48, 11, 6, 3, 85, 29, 15, 4, 4, 3, 2, 1, 134, 48, 15, 6, 3, 85, 29, 19, 1, 1, 255, 4, 5, 48, 3, 1, 1, 255, 48, 31, 6, 3, 85, 29, 35, 4, 24, 48, 22, 128, 20, 123, 92, 128, 205, 102, 209, 151, 16, 1, 54, 230, 10, 113, 207, 155, 74, 35, 61, 11, 132, 48, 13, 6, 9, 42, 134, 72, 134, 247, 13, 1, 1, 13, 5, 0, 3, 130, 2, 1, 0, 73, 77, 8, 163, 22, 57, 230, 49, 214, 124, 163, 100, 111, 43, 52, 51, 23, 244, 120, 196, 222, 80, 188, 110, 201, 244, 77, 80, 212, 224, 109, 17, 89, 96, 17, 107, 190, 115, 231, 9, 153, 240, 252, 241, 130, 180, 42, 73, 206, 244, 177, 245, 117, 102, 44, 157, 159, 235, 78, 142, 22, 122, 119, 1, 116, 166, 56, 227, 62, 168, 153, 14, 26, 27, 105, 74, 206, 82, 127, 85, 180, 63, 55, 85, 66, 198, 60, 70, 227, 189, 223, 197, 185, 152, 82, 145, 39, 155, 208, 124, 121, 40, 58, 193, 147, 216, 237, 20, 81, 165, 127, 146, 230, 41, 91, 202, 152, 98, 78, 151, 220, 228, 99, 127, 22, 226, 180, 98, 234, 217, 29, 76, 127, 158, 20, 191, 182, 145, 227, 113, 249, 197, 36, 212, 128, 242, 187, 96, 67, 7, 199, 96, 208, 134, 63, 55, 204, 84, 125, 130, 92, 1, 113, 40, 51, 211, 90, 51, 207, 32, 249, 85, 117, 251, 58, 164, 201, 91, 23, 113, 15, 169, 79, 104, 233, 32, 146, 181, 88, 141, 102, 91, 3, 208, 159, 1, 154, 147, 205, 82, 23, 254, 142, 190, 251, 52, 33, 14, 103, 202, 156, 229, 231, 204, 168, 192, 82, 93, 140, 206, 71, 170, 127, 180, 198, 26, 91, 162, 104, 175, 76, 241, 61, 141, 7, 147, 220, 35, 202, 91, 7, 148, 47, 147, 236, 134, 125, 223, 39, 27, 5, 88, 194, 210, 188, 109, 2, 157, 53, 90, 183, 61, 164, 23, 38, 83, 224, 100, 203, 111, 96, 106, 167, 108, 33, 38, 163, 34, 160, 159, 226, 135, 117, 143, 20, 32, 253, 237, 211, 38, 141, 216, 73, 228, 25, 167, 187, 33, 0, 235, 44, 54, 249, 7, 64, 117, 143, 218, 103, 97, 234, 203, 132, 178, 47, 181, 140, 97, 98, 128, 86, 214, 71, 97, 5, 72, 35, 190, 236, 24, 2, 78, 246, 182, 107, 212, 87, 8, 235, 148, 19, 94, 133, 98, 148, 197, 151, 236, 239, 112, 16, 104, 230, 96, 47, 77, 223, 252, 186, 119, 48, 189, 217, 162, 252, 90, 106, 168, 76, 212, 245, 87, 72, 32, 67, 99, 95, 90, 107, 18, 238, 169, 1, 58, 171, 130, 1, 144, 190, 34, 29, 134, 151, 36, 180, 127, 120, 169, 189, 105, 153, 34, 207, 2, 168, 151, 203, 235, 70, 151, 233, 129, 161, 200, 7, 1, 149, 188, 21, 174, 245, 77, 210, 85, 179, 96, 66, 37, 29, 246, 212, 182, 145, 147, 160, 187, 241, 239, 76, 60, 189, 17, 53, 237, 245, 44, 76, 78, 198, 25, 45, 207, 251, 35, 251, 6, 6, 192, 6, 0, 156, 60, 151, 167, 154, 227, 73, 5, 195, 237, 49, 210, 245, 178, 49, 105, 223, 80, 52, 80, 36, 100, 126, 198, 130, 13, 185, 126, 204, 162, 208, 227, 201, 66, 244, 35, 140, 251, 183, 183, 78, 190, 176, 196, 244, 134, 247, 144, 174, 2, 192, 67 };
        }

        /// <summary>
        /// Restores defaultRootNo2 from a literal when the field is null; only LoadDefaultRootNo2
        /// calls this.
        /// </summary>
        private void reLoadDefaultRootNo2()
        {
            defaultRootNo2 = new byte[] { 48, 130, 3, 157, 48, 130, 2, 133, 160, 3, 2, 1, 2, 2, 16, 21, 164, 129, 251, 195, 50, 74, 150, 67, 199, 142, 163, 161, 104, 169, 204, 48, 13, 6, 9, 42, 134, 72, 134, 247, 13, 1, 1, 11, 5, 0, 48, 97, 49, 21, 48, 19, 6, 10, 9, 146, 38, 137, 147, 242, 44, 100, 1, 25, 22, 5, 108, 111, 99, 97, 108, 49, 28, 48, 26, 6, 10, 9, 146, 38, 137, 147, 242, 44, 100, 1, 25, 22, 12, 112, 111, 115, 45, 104, 97, 114, 100, 119, 97, 114, 101, 49, 42, 48, 40, 6, 3, 85, 4, 3, 19, 33, 69, 120, 111, 114, 105, 103, 111, 45, 85, 112, 111, 115, 32, 80, 79, 83, 32, 72, 97, 114, 100, 119, 97, 114, 101, 32, 82, 111, 111, 116, 32, 67, 65, 48, 30, 23, 13, 49, 57, 48, 49, 50, 53, 49, 49, 51, 54, 53, 52, 90, 23, 13, 51, 57, 48, 49, 50, 53, 49, 49, 52, 54, 53, 51, 90, 48, 97, 49, 21, 48, 19, 6, 10, 9, 146, 38, 137, 147, 242, 44, 100, 1, 25, 22, 5, 108, 111, 99, 97, 108, 49, 28, 48, 26, 6, 10, 9, 146, 38, 137, 147, 242, 44, 100, 1, 25, 22, 12, 112, 111, 115, 45, 104, 97, 114, 100, 119, 97, 114, 101, 49, 42, 48, 40, 6, 3, 85, 4, 3, 19, 33, 69, 120, 111, 114, 105, 103, 111, 45, 85, 112, 111, 115, 32, 80, 79, 83, 32, 72, 97, 114, 100, 119, 97, 114, 101, 32, 82, 111, 111, 116, 32, 67, 65, 48, 130, 1, 34, 48, 13, 6, 9, 42, 134, 72, 134, 247, 13, 1, 1, 1, 5, 0, 3, 130, 1, 15, 0, 48, 130, 1, 10, 2, 130, 1, 1, 0, 173, 90, 171, 65, 208, 169, 4, 159, 34, 10, 177, 93, 226, 156, 177, 50, 175, 215, 248, 145, 219, 149, 181, 146, 226, 61, 148, 126, 167, 29, 145, 45, 128, 150, 115, 152, 58, 152, 224, 200, 148, 236, 26, 144, 38, 77, 119, 194, 210, 96, 196, 51, 122, 136, 18, 217, 197, 57, 212, 201, 246, 227, 55, 130, 158, 242, 118, 85, 158, 88, 10, 112, 189, 160, 53, 58, 105, 242, 86, 218, 117, 33, 99, 209, 54, 3, 229, 139, 125, 8, 252, 63, 123, 174, 209, 150, 15, 62, 149, 162, 242, 123, 15, 36, 105, 13, 159, 194, 140, 170, 242, 22, 94, 103, 181, 210, 235, 27, 115, 98, 81, 200, 156, 191, 5, 33, 6, 249, 149, 234, 189, 181, 184, 251, 49, 99, 118, 163, 32, 118, 145, 124, 114, 144, 161, 36, 208, 210, 252, 206, 127, 145, 174, 30, 41, 240, 208, 71, 68, 186, 117, 87, 118, 163, 136, 104, 72, 208, 160, 222, 79, 169, 129, 122, 116, 215, 79, 32, 166, 153, 225, 86, 197, 155, 173, 20, 170, 25, 71, 109, 196, 164, 215, 191, 203, 235, 125, 14, 38, 134, 74, 34, 124, 164, 37, 10, 235, 61, 101, 39, 159, 54, 16, 20, 36, 183, 226, 83, 85, 233, 241, 4, 253, 38, 246, 167, 149, 25, 238, 38, 161, 92, 164, 116, 160, 193, 173, 132, 128, 27, 77, 143, 69, 134, 65, 210, 215, 250, 20, 123, 224, 11, 46, 44, 167, 223, 2, 3, 1, 0, 1, 163, 81, 48, 79, 48, 11, 6, 3, 85, 29, 15, 4, 4, 3, 2, 1, 134, 48, 15, 6, 3, 85, 29, 19, 1, 1, 255, 4, 5, 48, 3, 1, 1, 255, 48, 29, 6, 3, 85, 29, 14, 4, 22, 4, 20, 195, 162, 154, 94, 203, 50, 173, 34, 45, 68, 255, 128, 122, 81, 195, 197, 232, 88, 64, 93, 48, 16, 6, 9, 43, 6, 1, 4, 1, 130, 55, 21, 1, 4, 3, 2, 1, 0, 48, 13, 6, 9, 42, 134, 72, 134, 247, 13, 1, 1, 11, 5, 0, 3, 130, 1, 1, 0, 115, 222, 81, 160, 66, 221, 162, 157, 154, 8, 6, 39, 185, 123, 192, 221, 210, 168, 153, 192, 202, 119, 85, 5, 229, 34, 95, 73, 60, 61, 189, 93, 168, 199, 97, 229, 6, 86, 156, 28, 100, 195, 96, 64, 220, 30, 87, 198, 180, 22, 212, 176, 24, 66, 237, 164, 156, 94, 53, 237, 154, 231, 223, 198, 244, 8, 127, 232, 198, 110, 77, 210, 237, 98, 84, 49, 121, 90, 21, 75, 180, 199, 99, 192, 191, 248, 236, 150, 58, 128, 60, 223, 160, 103, 225, 157, 53, 107, 154, 52, 18, 120, 166, 105, 70, 172, 234, 194, 165, 88, 103, 242, 110, 171, 250, 128, 144, 247, 39, 203, 31, 63, 124, 114, 124, 32, 115, 191, 146, 9, 118, 185, 177, 222, 215, 157, 16, 77, 29, 154, 200, 21, 154, 112, 105, 244, 224, 206, 245, 21, 142, 143, 111, 33, 81, 20, 251, 235, 253, 64, 12, 193, 99, 13, 142, 167, 205, 195, 72, 103, 124, 147, 250, 4, 218, 122, 165, 125, 134, 203, 231, 41, 88, 39, 127, 200, 247, 229, 202, 31, 148, 152, 213, 76, 3, 54, 113, 105, 224, 187, 176, 145, 213, 80, 250, 155, 90, 151, 39, 224, 20, 39, 249, 123, 76, 78, 242, 81, 125, 56, 233, 113, 21, 55, 18, 239, 77, 153, 15, 110, 84, 132, 19, 77, 147, 101, 177, 7, 243, 184, 243, 151, 17, 96, 107, 225, 106, 156, 130, 112, 42, 127, 217, 90, 33, 215 };
        }

        /// <summary>
        /// Applies the raw RSA public operation to recover the padded block, instead of the
        /// provider's Decrypt, which requires a private key.
        /// </summary>
        public static class ManualDecrypt
		{
			/// <summary>
			/// Throws ArgumentNullException for null cipherData. Other failures surface as
			/// exceptions, which the callers in this class turn into null.
			/// </summary>
			public static byte[] Decrypt(RSACryptoServiceProvider rsa, byte[] cipherData)
			{
				if (cipherData == null)
				{
					throw new ArgumentNullException("cipherData");
				}

				// The signature bytes are big-endian, as RSA signatures are, so GetBig is used to
				// read them as a non-negative number.
				BigInteger encrypted = GetBig(cipherData);

				// Only the public parameters are exported, and a public-key-only provider supports
				// that.
				var publicKeyParams = rsa.ExportParameters(false);

				BigInteger exponent = GetBig(publicKeyParams.Exponent);
				BigInteger modulus = GetBig(publicKeyParams.Modulus);

				// Computes m = c^e mod n. With toy numbers n = 33, e = 3 and c = 4: 4^3 = 64, and
				// 64 mod 33 = 31.
				BigInteger decrypted = BigInteger.ModPow(encrypted, exponent, modulus);

				// ToByteArray is little-endian two's complement, so the most significant byte
				// comes last, and an extra 0x00 is added when the top bit is set.
				byte[] decryptedBytes = decrypted.ToByteArray();

				// Drops the final, most significant byte of the little-endian array; for example,
				// 10 bytes become 9.
				byte[] trimmed = new byte[decryptedBytes.Length - 1];
				Array.Copy(decryptedBytes, trimmed, trimmed.Length);

				// Four more high-order bytes are removed next; for example, 9 bytes become 5,
				// still in little-endian order.
				trimmed = RemovePadding(trimmed);

				// Reversal restores big-endian order for the caller.
				Array.Reverse(trimmed);

				return trimmed;

			}

			/// <summary>
			/// Converts unsigned big-endian bytes, the form RSAParameters and signatures use, to a
			/// non-negative BigInteger.
			/// </summary>
			private static BigInteger GetBig(byte[] data)
			{
				byte[] invertedData = (byte[])data.Clone();
				Array.Reverse(invertedData);
				// The extra zero lands in the high byte in little-endian order, so {0x80} becomes
				// {0x80, 0x00}, which is 128 instead of -128.
				byte[] forBigInt = new byte[invertedData.Length + 1];
				Array.Copy(invertedData, forBigInt, invertedData.Length);

				return new BigInteger(forBigInt);
			}

			private static byte[] RemovePadding(byte[] data)
			{

				// Keeps all but the last four bytes, which are the highest-order bytes of the
				// little-endian value. Data shorter than four bytes gives a negative array size,
				// which throws OverflowException.
				byte[] retval = new byte[(data.Length - 4)];
				Array.Copy(data, retval, retval.Length);

				return retval;
			}
		}
	}
}
