/*
 * Exercises the FIS proxy client classes end to end against a FisStandIn server that every test
 * instance starts and disposes. Each test builds a config for a sample account, calls one client
 * class (Loginer, FisDataRetriever, SecretChanger, PasswordReseter or PasswordChanger) and checks
 * the returned result. Side effects are often confirmed by logging in again with a fresh Loginer.
 * xUnit creates a new class instance for every test, so each test gets its own server and data
 * copy, and spent lookups or a reset password never carry over into another test.
 */
using System;
using System.IO;
using Branevik.FisProxyClient;
using Branevik.FisProxyClient.FisService;
using Xunit;

namespace Branevik.Tests
{
    public class FisProxyClientTests : IDisposable
    {
        // base64 SHA1 of "appraise1", the stand-in's sample account password.
        private const string Password = "zbpQAoeEkml8LfssyLkMkmhYLq0=";
        /// <summary>
        /// Created with each test instance; Dispose stops the server and deletes its data copy.
        /// </summary>
        private readonly FisStandIn fis = new FisStandIn();

        public void Dispose()
        {
            fis.Dispose();
        }

        [Fact]
        public void LoginTellsSuccessFromRefusal()
        {
            // A correct hash logs in and reports the lookup allowance and expiry. The 25 here is
            // the baseline that the other tests count down from.
            LoginResult good = new Loginer(fis.Config("appraiser", Password)).DoLogin();
            Assert.True(good.Successful);
            Assert.Equal(25, good.LookupsRemaining);
            Assert.Equal(new DateTime(2030, 12, 31), good.ExpirationDate);

            // A refused login still returns the account's secret question, which the reset flow
            // relies on.
            LoginResult bad = new Loginer(fis.Config("appraiser", "wrong")).DoLogin();
            Assert.False(bad.Successful);
            Assert.Equal("First street you lived on?", bad.SecretQuestion);
        }

        [Fact]
        public void LookupReturnsTheReportAndCountsDown()
        {
            FisProxyClientConfig config = fis.Config("appraiser", Password);
            // Looks up by street, city, state and zip. The last two arguments (FIPS and APN) stay
            // empty.
            GetFisDataResult data = new FisDataRetriever(config, "1200 Oak Street", "Springfield", "IL", "62704-1523", "", "").GetData();

            Assert.Equal(FisMatchCode.SuccessfulNoError, data.MatchCode);
            Assert.Equal("21500", data.ReportResult.AssessmentInfo.AssessedLandValue);
            Assert.Equal(2, data.ReportResult.TransferHistory.Length);
            Assert.Equal("150000", data.ReportResult.ComparableSales[0].PriorSales[1].SalePrice);
            // A delivered report spends one lookup: 25 before, 24 after.
            Assert.Equal(24, new Loginer(config).DoLogin().LookupsRemaining);
        }

        [Fact]
        public void LookupSortsOutCandidatesAndBadAddresses()
        {
            FisProxyClientConfig config = fis.Config("appraiser", Password);
            // Only street and state are given, so the sample data yields two candidate locations
            // instead of a report.
            GetFisDataResult many = new FisDataRetriever(config, "45 Maple Avenue", "", "IL", "", "", "").GetData();
            Assert.Equal(FisMatchCode.SuccessfulMultipleMatch, many.MatchCode);
            Assert.Equal(2, many.Locations.Length);

            Location second = many.Locations[1];
            // With every address field empty, a candidate's FIPS and APN select that parcel
            // directly.
            GetFisDataResult chosen = new FisDataRetriever(config, "", "", "", "", second.FIPS, second.APN).GetData();
            Assert.Equal("ORTIZ SAM", chosen.ReportResult.AssessmentInfo.OwnerName);

            Assert.Equal(FisMatchCode.UnsuccessfulNoLocationsFound,
                new FisDataRetriever(config, "9 Nowhere Road", "Springfield", "IL", "", "", "").GetData().MatchCode);
            Assert.Equal(FisMatchCode.UnsuccessfulNoncoverageArea,
                new FisDataRetriever(config, "1 Main Street", "Austin", "TX", "", "", "").GetData().MatchCode);
            // The expired account is expected to yield the error match code, not a location
            // outcome.
            Assert.Equal(FisMatchCode.UnsuccessfulBranevikError,
                new FisDataRetriever(fis.Config("expired", "zaPbRO1+/BFjWYamS1E2ZyU1QoE="), "1200 Oak Street", "", "IL", "", "", "").GetData().MatchCode);
        }

        [Fact]
        public void AccountChangesTakeEffect()
        {
            FisProxyClientConfig config = fis.Config("appraiser", Password);
            // The new question is returned by the very next login.
            Assert.True(new SecretChanger(config, "me@localhost", "Pet?", "Rex").ChangeSecret().Successful);
            Assert.Equal("Pet?", new Loginer(config).DoLogin().SecretQuestion);

            // The first answer is rejected and the lowercase form of the answer just set is
            // accepted, so the check is expected to ignore case.
            Assert.False(new PasswordReseter(config, "appraiser", "Elm").ResetPassword().Successful);
            Assert.True(new PasswordReseter(config, "appraiser", "rex").ResetPassword().Successful);
            // After a reset the old hash no longer logs in, and a file named after the user
            // appears in the data copy's outbox.
            Assert.False(new Loginer(config).DoLogin().Successful);
            Assert.True(File.Exists(Path.Combine(fis.DataDir, "outbox", "appraiser.txt")));

            // With the password reset, the old hash can no longer authorise a password change
            // either.
            Assert.False(new PasswordChanger(config, "new").ChangePassword().Successful);
        }

        [Fact]
        public void ChangedPasswordSignsIn()
        {
            // Changing with the current hash makes the new value the one that login accepts.
            Assert.True(new PasswordChanger(fis.Config("appraiser", Password), "newhash").ChangePassword().Successful);
            Assert.True(new Loginer(fis.Config("appraiser", "newhash")).DoLogin().Successful);
        }
    }
}
