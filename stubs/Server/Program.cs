// Stand-in for the product update server and the CA's services (FrontendWS, OCSP, CA-issuer
// addresses): a small program on 127.0.0.1 that answers the client for real from the data file that
// stubs/standins.sh copies into the run folder (TM_RUN). Not the real servers.
using System.Text.Json.Nodes;
using SoapCore;
using TokenManager.EntityService.FrontendWSService;

var run = Environment.GetEnvironmentVariable("TM_RUN") ?? Path.GetTempPath();
var data = JsonNode.Parse(File.ReadAllText(Path.Combine(run, "data.json")));
var ca = new TestCa(Path.Combine(run, "ca"));
var frontend = new FrontendService(ca, data, Path.Combine(run, "mail.log"));

var builder = WebApplication.CreateBuilder(args);
builder.Services.AddSoapCore();
builder.Services.AddSingleton<FrontendWS>(frontend);
var app = builder.Build();

// ProductUpdater.CheckForNewVersion: GET ?currentVersion=V, answered with an UpdateResponse.
app.MapGet("/update", (HttpRequest req, string currentVersion) =>
{
    var update = data["update"];
    if (!Version.TryParse(currentVersion ?? "", out var current))
        return Results.Json(new { code = 400, message = "currentVersion is missing or not a version" }, statusCode: 400);
    var newest = Version.Parse((string)update["version"]);
    if (current >= newest)
        return Results.Json(new { code = 201, message = "You are using the newest version" });
    var package = Path.Combine(AppContext.BaseDirectory, (string)update["package"]);
    return Results.Json(new
    {
        code = 200,
        message = "A new version is available",
        response = new
        {
            appName = (string)update["appName"],
            version = newest.ToString(),
            releaseDate = (string)update["releaseDate"],
            fileSize = new FileInfo(package).Length.ToString(),
            url = $"{req.Scheme}://{req.Host}/update/package"
        }
    });
});
app.MapGet("/update/package", () =>
    Results.File(Path.Combine(AppContext.BaseDirectory, (string)data["update"]["package"]), "application/octet-stream"));

// ProductUpdater.SendInstallInfo: GET ?info=JSON; each report is kept as a line of installs.log.
app.MapGet("/install", (string info) =>
{
    if (string.IsNullOrEmpty(info)) return Results.BadRequest();
    File.AppendAllText(Path.Combine(run, "installs.log"), info.ReplaceLineEndings(" ") + "\n");
    app.Logger.LogInformation("Install report: {Info}", info);
    return Results.Ok();
});

// The test CA's certificates, at the CA-issuer addresses that its certificates carry.
app.MapGet("/ca.cer", () => Results.File(Path.Combine(run, "ca", "ca.cer"), "application/pkix-cert"));
app.MapGet("/root.cer", () => Results.File(Path.Combine(run, "ca", "root.cer"), "application/pkix-cert"));

// The CA's FrontendWS web service (SOAP 1.1), and its operator's approval of a renewal request.
((IApplicationBuilder)app).UseSoapEndpoint<FrontendWS>("/FrontendWS", new SoapEncoderOptions(), SoapSerializer.XmlSerializer);
app.MapPost("/approve", (string tokenSerial, string certSerial) =>
    frontend.Approve(tokenSerial, certSerial) ? Results.Text("APPROVED") : Results.NotFound("No pending request"));

// The test CA's OCSP responder (RFC 6960 over HTTP POST).
app.MapPost("/ocsp", async (HttpRequest req) =>
{
    using var body = new MemoryStream();
    await req.Body.CopyToAsync(body);
    return Results.Bytes(ca.AnswerOcsp(body.ToArray()), "application/ocsp-response");
});

app.Run();
