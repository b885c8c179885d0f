// Stand-in for the FIS web service, which is not here: a small SOAP server on HttpListener bound to
// localhost. It answers the five calls of Branevik.FisProxyClient.FisService.Service from its own data
// files (accounts.xml, properties.xml) and serves the files under www/ (the update information and file).
namespace Branevik.Stubs.FisService
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;
    using System.Security.Cryptography;
    using System.Text;
    using System.Threading;
    using System.Xml;
    using System.Xml.Serialization;
    using Branevik.FisProxyClient.FisService;

    public class Account
    {
        public string UserId;
        public string PasswordSha1;
        public string Email;
        public string SecretQuestion;
        public string SecretAnswer;
        public int LookupsRemaining;
        public DateTime ExpirationDate;
    }

    public class PropertyRecord
    {
        public Location Location;
        public ReportResult ReportResult;
    }

    public class FisServer : IDisposable
    {
        public const string Namespace = "http://fidelity.branevik.com/";
        private const string SoapNamespace = "http://schemas.xmlsoap.org/soap/envelope/";
        private readonly string dataDir;
        private readonly HttpListener listener = new HttpListener();
        private readonly object sync = new object();
        private List<Account> accounts;
        private List<PropertyRecord> properties;

        public FisServer(string dataDir)
        {
            this.dataDir = dataDir;
            accounts = Load<List<Account>>("accounts.xml");
            properties = Load<List<PropertyRecord>>("properties.xml");
        }

        public static void Main(string[] args)
        {
            string prefix = args.Length > 0 ? args[0] : "http://localhost:8731/";
            string dir = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FisData");
            using (FisServer server = new FisServer(dir))
            {
                server.Start(prefix);
                Console.WriteLine("FIS stand-in listening on " + prefix);
                Thread.Sleep(Timeout.Infinite);
            }
        }

        public void Start(string prefix)
        {
            listener.Prefixes.Add(prefix);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            listener.Close();
        }

        private T Load<T>(string file)
        {
            using (FileStream stream = File.OpenRead(Path.Combine(dataDir, file)))
                return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
        }

        private void SaveAccounts()
        {
            using (FileStream stream = File.Create(Path.Combine(dataDir, "accounts.xml")))
                new XmlSerializer(typeof(List<Account>)).Serialize(stream, accounts);
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                try
                {
                    if (context.Request.HttpMethod == "POST")
                        AnswerSoap(context);
                    else
                        ServeFile(context);
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine(e);
                    context.Response.StatusCode = 500;
                }
                context.Response.Close();
            }
        }

        private void ServeFile(HttpListenerContext context)
        {
            string root = Path.GetFullPath(Path.Combine(dataDir, "www"));
            string path = Path.GetFullPath(Path.Combine(root, context.Request.Url.AbsolutePath.TrimStart('/')));
            if (!path.StartsWith(root) || !File.Exists(path))
            {
                context.Response.StatusCode = 404;
                return;
            }
            byte[] bytes = File.ReadAllBytes(path);
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
        }

        private void AnswerSoap(HttpListenerContext context)
        {
            XmlDocument request = new XmlDocument();
            request.Load(context.Request.InputStream);
            XmlNamespaceManager names = new XmlNamespaceManager(request.NameTable);
            names.AddNamespace("soap", SoapNamespace);
            XmlElement call = (XmlElement)request.SelectSingleNode("/soap:Envelope/soap:Body/*", names);
            Dictionary<string, string> args = new Dictionary<string, string>();
            foreach (XmlNode node in call.ChildNodes)
                if (node is XmlElement)
                    args[node.LocalName] = node.InnerText;

            object result;
            lock (sync)
                result = Dispatch(call.LocalName, args);

            context.Response.ContentType = "text/xml; charset=utf-8";
            using (XmlWriter writer = XmlWriter.Create(context.Response.OutputStream, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
            {
                writer.WriteStartElement("soap", "Envelope", SoapNamespace);
                writer.WriteStartElement("Body", SoapNamespace);
                writer.WriteStartElement(call.LocalName + "Response", Namespace);
                XmlRootAttribute root = new XmlRootAttribute(call.LocalName + "Result") { Namespace = Namespace };
                new XmlSerializer(result.GetType(), root).Serialize(writer, result);
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
        }

        private static string Arg(Dictionary<string, string> args, string name)
        {
            string value;
            return args.TryGetValue(name, out value) ? value.Trim() : string.Empty;
        }

        private object Dispatch(string method, Dictionary<string, string> args)
        {
            string userId = Arg(args, method == "ResetPassword" ? "userName" : "userId");
            Account account = accounts.Find(a => string.Equals(a.UserId, userId, StringComparison.OrdinalIgnoreCase));
            bool signedIn = account != null && account.PasswordSha1 == Arg(args, "password");

            switch (method)
            {
                case "Login":
                    return Login(account, signedIn);
                case "ChangePassword":
                    if (!signedIn)
                        return Refusal();
                    account.PasswordSha1 = Arg(args, "newSha1Password");
                    SaveAccounts();
                    return new GeneralResult { Successful = true, Message = "Password changed." };
                case "ChangeSecret":
                    if (!signedIn)
                        return Refusal();
                    account.Email = Arg(args, "email");
                    account.SecretQuestion = Arg(args, "secretQuestion");
                    account.SecretAnswer = Arg(args, "secretAnswer");
                    SaveAccounts();
                    return new GeneralResult { Successful = true, Message = "Password recovery data changed." };
                case "ResetPassword":
                    return ResetPassword(account, Arg(args, "secretAnswer"));
                case "GetFisData":
                    return GetFisData(account, signedIn, args);
            }
            throw new InvalidOperationException("Unknown call " + method);
        }

        private static GeneralResult Refusal()
        {
            return new GeneralResult { Successful = false, Message = "Invalid user name or password." };
        }

        private static LoginResult Login(Account account, bool signedIn)
        {
            LoginResult result = new LoginResult { Successful = signedIn, Message = "Invalid user name or password." };
            if (account == null)
                return result;
            // The secret question is given even to a refused login, so a user who lost the password can recover it.
            result.SecretQuestion = account.SecretQuestion;
            if (!signedIn)
                return result;
            if (account.ExpirationDate < DateTime.Today)
            {
                result.Successful = false;
                result.Message = "The account expired on " + account.ExpirationDate.ToShortDateString() + ".";
                return result;
            }
            result.Message = "Login succeeded.";
            result.LookupsRemaining = account.LookupsRemaining;
            result.ExpirationDate = account.ExpirationDate;
            return result;
        }

        private GeneralResult ResetPassword(Account account, string secretAnswer)
        {
            if (account == null || string.IsNullOrEmpty(account.SecretAnswer) ||
                !string.Equals(account.SecretAnswer.Trim(), secretAnswer, StringComparison.OrdinalIgnoreCase))
                return new GeneralResult { Successful = false, Message = "The answer to the secret question is not correct." };

            byte[] random = new byte[6];
            using (RandomNumberGenerator generator = RandomNumberGenerator.Create())
                generator.GetBytes(random);
            string password = Convert.ToBase64String(random).Replace('+', 'x').Replace('/', 'y');
            using (SHA1 sha = SHA1.Create())
                account.PasswordSha1 = Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(password)));
            SaveAccounts();
            // The mail the real service sends is left in outbox/ instead.
            Directory.CreateDirectory(Path.Combine(dataDir, "outbox"));
            File.WriteAllText(Path.Combine(dataDir, "outbox", account.UserId + ".txt"),
                "To: " + account.Email + Environment.NewLine + "Your new password: " + password + Environment.NewLine);
            return new GeneralResult { Successful = true, Message = "A new password has been sent to " + account.Email + "." };
        }

        private GetFisDataResult GetFisData(Account account, bool signedIn, Dictionary<string, string> args)
        {
            GetFisDataResult result = new GetFisDataResult { MatchCode = FisMatchCode.UnsuccessfulBranevikError };
            if (!signedIn)
                result.Message = "Invalid user name or password.";
            else if (account.ExpirationDate < DateTime.Today)
                result.Message = "The account has expired.";
            else if (account.LookupsRemaining <= 0)
                result.Message = "No lookups remain on the account.";
            else
                Match(args, result);

            if (result.MatchCode == FisMatchCode.SuccessfulNoError)
            {
                account.LookupsRemaining--;
                SaveAccounts();
            }
            return result;
        }

        private void Match(Dictionary<string, string> args, GetFisDataResult result)
        {
            string street = Normalize(Arg(args, "street")), city = Normalize(Arg(args, "city"));
            string state = Arg(args, "state"), zip = Arg(args, "zip"), fips = Arg(args, "fips"), apn = Arg(args, "apn");
            // A zip may come with its plus-4 ("62704-1523"); the five-digit zip is matched.
            if (zip.Length > 5)
                zip = zip.Substring(0, 5);
            List<PropertyRecord> found;
            if (apn.Length > 0 && fips.Length > 0)
                found = properties.FindAll(p => p.Location.APN == apn && p.Location.FIPS == fips);
            else if (street.Length == 0 || zip.Length + city.Length + state.Length == 0)
            {
                result.MatchCode = FisMatchCode.UnsuccessfulInvalidAddress;
                result.Message = "The address is not complete.";
                return;
            }
            else if (state.Length > 0 && !properties.Exists(p => Same(p.Location.State, state)))
            {
                result.MatchCode = FisMatchCode.UnsuccessfulNoncoverageArea;
                result.Message = "The state " + state + " is not covered.";
                return;
            }
            else
                found = properties.FindAll(p => Normalize(p.Location.Address) == street
                    && (city.Length == 0 || Normalize(p.Location.City) == city)
                    && (state.Length == 0 || Same(p.Location.State, state))
                    && (zip.Length == 0 || p.Location.Zip == zip));

            if (found.Count == 0)
            {
                result.MatchCode = FisMatchCode.UnsuccessfulNoLocationsFound;
                result.Message = "No property was found at that address.";
            }
            else if (found.Count > 1)
            {
                result.MatchCode = FisMatchCode.SuccessfulMultipleMatch;
                result.Message = found.Count + " properties match.";
                result.Locations = found.ConvertAll(p => p.Location).ToArray();
            }
            else
            {
                result.MatchCode = FisMatchCode.SuccessfulNoError;
                result.Message = "Match found.";
                result.ReportResult = found[0].ReportResult;
                result.Locations = new Location[] { found[0].Location };
            }
        }

        private static bool Same(string a, string b)
        {
            return string.Equals((a ?? "").Trim(), b, StringComparison.OrdinalIgnoreCase);
        }

        private static string Normalize(string text)
        {
            return string.Join(" ", (text ?? "").ToUpperInvariant().Split(new[] { ' ', '\t', ',', '.' }, StringSplitOptions.RemoveEmptyEntries));
        }
    }
}
