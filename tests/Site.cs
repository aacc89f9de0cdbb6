using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using Npgsql;
using Xunit;

// The tests share one site and one database: no two run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TFS.Tests
{
    // A browser against the started site (./start.sh): cookies, GET, form POST; and the database behind it.
    public class Site
    {
        public const string Url = "http://127.0.0.1:8080/";
        const string Db = "Host=127.0.0.1;Database=tfsdb;Username=tfs;Password=tfs";

        public HttpClient Client { get; } = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() })
        {
            BaseAddress = new Uri(Url),
            Timeout = TimeSpan.FromMinutes(3)
        };

        public HttpResponseMessage LastResponse { get; private set; }

        public string Get(string path)
        {
            return Read(Client.GetAsync(path).Result);
        }

        public string Post(string path, params (string, string)[] fields)
        {
            return Read(Client.PostAsync(path, Form(fields)).Result);
        }

        public static FormUrlEncodedContent Form(params (string, string)[] fields)
        {
            var form = new List<KeyValuePair<string, string>>();
            foreach (var (name, value) in fields)
            {
                form.Add(new KeyValuePair<string, string>(name, value));
            }
            return new FormUrlEncodedContent(form);
        }

        public string Post(string path, HttpContent content)
        {
            return Read(Client.PostAsync(path, content).Result);
        }

        string Read(HttpResponseMessage response)
        {
            LastResponse = response;
            string body = response.Content.ReadAsStringAsync().Result;
            Assert.True(response.IsSuccessStatusCode, body);
            return body;
        }

        // Signs in through the sign-in form; returns the path the site sent the user to.
        public string SignIn(string name, string password)
        {
            Post("TeacherSystem/LogIn", ("inputName", name), ("inputPassword", password));
            return LastResponse.RequestMessage.RequestUri.AbsolutePath;
        }

        // A name that no earlier run has used.
        public static string Unique(string prefix)
        {
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        public static object Scalar(string sql, params object[] values)
        {
            using (var connection = new NpgsqlConnection(Db))
            {
                connection.Open();
                using (var command = new NpgsqlCommand(sql, connection))
                {
                    foreach (var value in values)
                    {
                        command.Parameters.Add(new NpgsqlParameter { Value = value });
                    }
                    return command.ExecuteScalar();
                }
            }
        }

        // Inserts a user row straight into the database (positional parameters $1, $2, ...), its password hashed
        // as the site stores it (iterations.salt.hash); returns its id.
        public static int AddUser(string nameId, string password, string designation)
        {
            var salt = new byte[16];
            password = "1000." + Convert.ToBase64String(salt) + "." + Convert.ToBase64String(Rfc2898DeriveBytes.Pbkdf2(password, salt, 1000, HashAlgorithmName.SHA256, 32));
            return (int)Scalar("INSERT INTO \"user\" (nameid, password, designation, state) VALUES ($1, $2, $3, 'ACTIVE') RETURNING id",
                nameId, password, designation);
        }

        // A file part as a browser sends it; "no file chosen" is an empty part with filename="".
        public static ByteArrayContent FilePart(byte[] bytes, string type, string fileName)
        {
            var file = new ByteArrayContent(bytes);
            file.Headers.ContentType = new MediaTypeHeaderValue(type);
            file.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data") { Name = "\"file\"", FileName = "\"" + fileName + "\"" };
            return file;
        }

        public static string Match(string body, string pattern)
        {
            var match = Regex.Match(body, pattern);
            Assert.True(match.Success, "no match for " + pattern);
            return match.Groups[1].Value;
        }
    }
}
