// Stand-in for the CA's PKI: the test CA that stubs/standins.sh made (an openssl "ca" database in
// .run/ca). It issues certificates through Debian's openssl and answers OCSP from the database.
using System.Diagnostics;
using System.Globalization;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Ocsp;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.X509;

public class TestCa
{
    private readonly string _dir;

    public TestCa(string dir)
    {
        _dir = dir;
    }

    /// <summary>
    /// One line of index.txt: status (V valid, R revoked, E expired), expiry, revocation, serial, subject.
    /// </summary>
    public record Entry(string Status, DateTime NotAfter, DateTime? RevokedAt, string Serial, string Subject);

    public List<Entry> Entries()
    {
        var entries = new List<Entry>();
        foreach (var line in File.ReadAllLines(Path.Combine(_dir, "index.txt")))
        {
            var f = line.Split('\t');
            if (f.Length < 6) continue;
            DateTime? revoked = f[2].Length > 0 ? Time(f[2].Split(',')[0]) : null;
            entries.Add(new Entry(f[0], Time(f[1]), revoked, NormalSerial(f[3]), f[5]));
        }
        return entries;
    }

    public Entry Find(string serial) => Entries().FirstOrDefault(e => e.Serial == NormalSerial(serial ?? ""));

    public static string NormalSerial(string serial) => serial.Trim().TrimStart('0').ToUpperInvariant();

    private static DateTime Time(string value) =>
        DateTime.ParseExact(value, value.Length == 13 ? "yyMMddHHmmss'Z'" : "yyyyMMddHHmmss'Z'",
            CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);

    /// <summary>
    /// A certificate that the CA issued, by serial.
    /// </summary>
    public X509Certificate Certificate(string serial)
    {
        string name = NormalSerial(serial);
        name = name.Length % 2 == 1 ? "0" + name : name;
        return new X509CertificateParser().ReadCertificate(File.ReadAllBytes(Path.Combine(_dir, "newcerts", name + ".pem")));
    }

    /// <summary>
    /// Issues a certificate for the PEM request's key and subject, valid until endDate; DER.
    /// </summary>
    public byte[] Issue(string csrPem, DateTime endDate)
    {
        string csr = Path.Combine(_dir, Guid.NewGuid() + ".csr"), crt = Path.ChangeExtension(csr, ".crt");
        File.WriteAllText(csr, csrPem);
        try
        {
            var start = new ProcessStartInfo("openssl") { RedirectStandardError = true };
            foreach (var arg in new[] { "ca", "-batch", "-config", Path.Combine(_dir, "ca.cnf"), "-in", csr, "-out", crt,
                                        "-enddate", endDate.ToUniversalTime().ToString("yyyyMMddHHmmss'Z'") })
                start.ArgumentList.Add(arg);
            using var process = Process.Start(start);
            string error = process.StandardError.ReadToEnd();
            process.WaitForExit();
            if (process.ExitCode != 0) throw new InvalidOperationException("openssl ca: " + error);
            return new X509CertificateParser().ReadCertificate(File.ReadAllBytes(crt)).GetEncoded();
        }
        finally
        {
            File.Delete(csr);
            File.Delete(crt);
        }
    }

    /// <summary>
    /// A signed OCSP answer for each certificate asked about, from the CA's database.
    /// </summary>
    public byte[] AnswerOcsp(byte[] request)
    {
        var ca = new X509CertificateParser().ReadCertificate(File.ReadAllBytes(Path.Combine(_dir, "ca.cer")));
        AsymmetricKeyParameter key;
        using (var reader = File.OpenText(Path.Combine(_dir, "ca.key")))
            key = (AsymmetricKeyParameter)new PemReader(reader).ReadObject();
        var entries = Entries();
        var generator = new BasicOcspRespGenerator(new RespID(ca.SubjectDN));
        foreach (Req req in new OcspReq(request).GetRequestList())
        {
            CertificateID id = req.GetCertID();
            Entry entry = id.MatchesIssuer(ca) ? entries.FirstOrDefault(e => e.Serial == NormalSerial(id.SerialNumber.ToString(16))) : null;
            CertificateStatus status = entry == null ? new UnknownStatus()
                : entry.Status == "R" ? new RevokedStatus(entry.RevokedAt.Value, 0)
                : CertificateStatus.Good;
            generator.AddResponse(id, status);
        }
        var basic = generator.Generate(new Asn1SignatureFactory("SHA256WITHRSA", key), new[] { ca }, DateTime.UtcNow);
        return new OCSPRespGenerator().Generate(OCSPRespGenerator.Successful, basic).GetEncoded();
    }
}
