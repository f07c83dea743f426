// Stand-in for the real-name and holiday web service that AntiSetting's URLs name (isHolidayUrl, isRealIdUrl).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace AntiAddictionServer
{
	/// <summary>
	/// Answers from the request itself: GET /isHoliday[?date=yyyy-MM-dd] gives "1" on a Saturday, a Sunday or a
	/// date in its holiday list, "0" otherwise (today when no date is given); GET /VerifyIdcard?cardNo=&amp;realName=&amp;projectName=
	/// checks the 18-character ID number (digits, date of birth, check character) and the name, and answers the JSON
	/// fields the game's RealNameResult reads: result "1" with isok, realname and idcard, or result "0" with
	/// error_code and reason.
	/// </summary>
	public sealed class Server : IDisposable
	{
		/// <summary>Fixed-date public holidays (month-day).</summary>
		static readonly string[] Holidays = { "01-01", "05-01", "05-02", "05-03", "10-01", "10-02", "10-03" };
		static readonly int[] Weights = { 7, 9, 10, 5, 8, 4, 2, 1, 6, 3, 7, 9, 10, 5, 8, 4, 2 };
		const string CheckCodes = "10X98765432";

		readonly HttpListener listener = new HttpListener();
		public readonly int Port;

		Server(int port)
		{
			Port = port;
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			Task.Run(Loop);
		}

		/// <summary>Listens on 127.0.0.1 at the port; throws HttpListenerException when it is taken.</summary>
		public static Server Start(int port)
		{
			return new Server(port);
		}

		public static int Main(string[] args)
		{
			int port = args.Length > 0 ? int.Parse(args[0], CultureInfo.InvariantCulture) : 18080;
			using (Server server = Start(port))
			{
				Console.WriteLine("Anti-addiction service on http://127.0.0.1:" + port + "/ (Enter ends it)");
				Console.ReadLine();
			}
			return 0;
		}

		async Task Loop()
		{
			while (listener.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = await listener.GetContextAsync();
				}
				catch (Exception)
				{
					return;
				}
				string path = context.Request.Url.AbsolutePath.TrimEnd('/');
				string body;
				int status = 200;
				if (path == "/isHoliday")
				{
					body = IsHoliday(context.Request.QueryString["date"]);
				}
				else if (path == "/VerifyIdcard")
				{
					body = VerifyIdcard(context.Request.QueryString["cardNo"], context.Request.QueryString["realName"],
						context.Request.QueryString["projectName"]);
				}
				else
				{
					status = 404;
					body = "not found";
				}
				byte[] bytes = Encoding.UTF8.GetBytes(body);
				context.Response.StatusCode = status;
				context.Response.ContentType = path == "/VerifyIdcard" ? "application/json; charset=utf-8" : "text/plain; charset=utf-8";
				context.Response.ContentLength64 = bytes.Length;
				context.Response.OutputStream.Write(bytes, 0, bytes.Length);
				context.Response.Close();
			}
		}

		public static string IsHoliday(string date)
		{
			DateTime day = DateTime.Now.Date;
			if (!string.IsNullOrEmpty(date) && !DateTime.TryParseExact(date, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out day))
			{
				return "0";
			}
			bool holiday = day.DayOfWeek == DayOfWeek.Saturday || day.DayOfWeek == DayOfWeek.Sunday
				|| Array.IndexOf(Holidays, day.ToString("MM-dd", CultureInfo.InvariantCulture)) >= 0;
			return holiday ? "1" : "0";
		}

		public static string VerifyIdcard(string cardNo, string realName, string projectName)
		{
			Dictionary<string, object> reply = new Dictionary<string, object>();
			string error = null;
			if (string.IsNullOrEmpty(projectName))
			{
				error = "projectName is missing";
			}
			else if (string.IsNullOrEmpty(realName) || !Regex.IsMatch(realName, "^[\u4e00-\u9fa5]{2,}([·•][\u4e00-\u9fa5]+)*$"))
			{
				error = "realName is not a Chinese name";
			}
			else if (!IsValidIdNumber(cardNo))
			{
				error = "cardNo is not a valid ID number";
			}
			if (error != null)
			{
				reply["result"] = "0";
				reply["isok"] = false;
				reply["error_code"] = "400";
				reply["reason"] = error;
			}
			else
			{
				reply["result"] = "1";
				reply["isok"] = true;
				reply["realname"] = realName;
				reply["idcard"] = cardNo.ToUpperInvariant();
			}
			return JsonSerializer.Serialize(reply);
		}

		/// <summary>18 characters: 17 digits whose 7th-14th form a past date of birth, then the check character.</summary>
		static bool IsValidIdNumber(string id)
		{
			if (id == null || id.Length != 18 || !Regex.IsMatch(id, "^[0-9]{17}[0-9Xx]$"))
			{
				return false;
			}
			DateTime birthday;
			if (!DateTime.TryParseExact(id.Substring(6, 8), "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out birthday)
				|| birthday > DateTime.Now || birthday.Year < 1900)
			{
				return false;
			}
			int sum = 0;
			for (int i = 0; i < 17; i++)
			{
				sum += (id[i] - '0') * Weights[i];
			}
			return char.ToUpperInvariant(id[17]) == CheckCodes[sum % 11];
		}

		public void Dispose()
		{
			listener.Close();
		}
	}
}
