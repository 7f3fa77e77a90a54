/*
 * Tests the updater against a server whose base URL comes from TM_SERVER. Version checks must
 * return a status code with release details, and every failure must return null. The install test
 * writes a Version value to the registry, builds the install JSON from it and from machine and
 * token data, and posts it. It then checks that the server logged that JSON and offered an update
 * to that version, and deletes the registry value afterwards.
 */
using System;
using System.IO;
using System.Net.NetworkInformation;
using Microsoft.Win32;
using Newtonsoft.Json;
using TokenManager.Pkcs11Service;
using TokenManager.Updater;
using TokenManager.Util;
using Xunit;

namespace Tests
{
    // Install info, registry values and updates: the part under the window, against the update
    // server stand-in.
    public class UpdaterTests
    {
        /// <summary>
        /// When TM_SERVER is unset, the tests use a local server on port 5080.
        /// </summary>
        public static readonly string Server = Environment.GetEnvironmentVariable("TM_SERVER") ?? "http://127.0.0.1:5080";

        [Fact]
        public void OlderVersionIsOfferedTheNewestWithItsDetails()
        {
            var resp = ProductUpdater.CheckForNewVersion(Server + "/update", "1.0.0");
            Assert.Equal(ProductUpdater.Code.SUCCESSFULL, resp.code);
            Assert.Equal("2.1.0", resp.response.version);
            Assert.False(string.IsNullOrEmpty(resp.response.appName));
            Assert.False(string.IsNullOrEmpty(resp.response.releaseDate));
            // fileSize is a string, so it is compared with the downloaded byte count after
            // conversion, and the advertised size must match the real package length exactly.
            using (var web = new System.Net.WebClient())
                Assert.Equal(resp.response.fileSize, web.DownloadData(resp.response.url).Length.ToString());
        }

        [Fact]
        public void NewestVersionGets201()
        {
            Assert.Equal(ProductUpdater.Code.SUCCESSFULL_BUT_NOT_GOOD, ProductUpdater.CheckForNewVersion(Server + "/update", "2.1.0").code);
        }

        [Fact]
        public void FailuresGiveNull()
        {
            // a bad version (HTTP 400), a server that is down, a body that is not JSON
            Assert.Null(ProductUpdater.CheckForNewVersion(Server + "/update", "abc"));
            // No server is expected to listen on this loopback port, so the connection fails.
            Assert.Null(ProductUpdater.CheckForNewVersion("http://127.0.0.1:9", "1.0.0"));
            Assert.Null(ProductUpdater.CheckForNewVersion(Server + "/update/package", "1.0.0"));
        }

        [Fact]
        public void InstallInfoReachesTheServer()
        {
            // What the welcome page shows and _sendInstallInfor sends, from the installer's
            // registry values, the machine and the token.
            SystemUtil.SetAppRegKey("Version", "2.0.0");
            // The finally block removes the Version value even when an assertion fails.
            try
            {
                string json = JsonConvert.SerializeObject(new
                {
                    productId = 7,
                    version = SystemUtil.GetAppRegKey("Version"),
                    machineId = SystemUtil.GetMotherBoardID(),
                    clientIp = SystemUtil.GetLocalIpv4(NetworkInterfaceType.Ethernet),
                    clientOs = SystemUtil.GetWindowsVersion(),
                    tokenName = TokenConnector.GetInstance().GetTokenInfo().Name,
                    tokenSerial = StandIns.TokenSerial
                });
                Assert.Contains("\"version\":\"2.0.0\"", json);
                ProductUpdater.SendInstallInfo(Server + "/install", json);
                // The server must write each received body as one whole line, because Contains
                // compares full lines.
                Assert.Contains(json, File.ReadAllLines(Path.Combine(StandIns.Run, "installs.log")));
                // 2.0.0 is older than 2.1.0, so an update is offered.
                Assert.Equal(ProductUpdater.Code.SUCCESSFULL, ProductUpdater.CheckForNewVersion(Server + "/update", SystemUtil.GetAppRegKey("Version")).code);
            }
            finally
            {
                // The key is opened writable because DeleteValue needs that.
                using (var key = Registry.CurrentUser.OpenSubKey(@"Software\NORVOVAN CA\Token Manager", true))
                {
                    key.DeleteValue("Version");
                }
            }
        }
    }
}
