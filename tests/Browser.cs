using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

/// <summary>
/// Uses a page over HTTP as a browser does: keeps the session cookie, and posts the form back with
/// its hidden fields (view state), text boxes, checked radio buttons and list selections, plus the
/// button that was pushed.
/// </summary>
class Browser
{
	CookieContainer cookies = new CookieContainer();
	public Uri Url { get; private set; }
	public string Html { get; private set; }
	public HttpStatusCode Status { get; private set; }
	public string Location { get; private set; }

	public string Get(string url) => Send(new Uri(url), null);

	/// <summary>Drops the cookies, as when the server's session has expired.</summary>
	public void EndSession() => cookies = new CookieContainer();

	/// <summary>Pushes the index-th submit button showing this text, or named so; fields are matched by name or its last part.</summary>
	public string Click(string button, int index = 0, IDictionary<string, string> fields = null)
	{
		var values = FormValues();
		var inputs = Regex.Matches(Html, "<input[^>]*>", RegexOptions.IgnoreCase).Cast<Match>().Select(m => m.Value)
			.Where(i => Attr(i, "type") == "submit" && (Attr(i, "value") == button || Attr(i, "name") == button || Attr(i, "id") == button)).ToList();
		string pushed = inputs[index];
		values.Add(new KeyValuePair<string, string>(Attr(pushed, "name"), Attr(pushed, "value")));
		return Post(values, fields);
	}

	/// <summary>Posts the form back for a control that submits itself (a list or radio button with AutoPostBack).</summary>
	public string PostBack(string target, IDictionary<string, string> fields = null)
	{
		var values = FormValues().Where(v => v.Key != "__EVENTTARGET").ToList();
		values.Add(new KeyValuePair<string, string>("__EVENTTARGET", target));
		return Post(values, fields);
	}

	string Post(List<KeyValuePair<string, string>> values, IDictionary<string, string> fields)
	{
		foreach (var field in fields ?? new Dictionary<string, string>())
		{
			string name = values.Select(v => v.Key).Concat(Names()).FirstOrDefault(n => n == field.Key || n.EndsWith("$" + field.Key)) ?? field.Key;
			values.RemoveAll(v => v.Key == name);
			values.Add(new KeyValuePair<string, string>(name, field.Value));
		}
		string action = HttpUtility.HtmlDecode(Attr(Regex.Match(Html, "<form[^>]*>", RegexOptions.IgnoreCase).Value, "action"));
		string body = string.Join("&", values.Select(v => HttpUtility.UrlEncode(v.Key) + "=" + HttpUtility.UrlEncode(v.Value)));
		return Send(new Uri(Url, action), body);
	}

	IEnumerable<string> Names() =>
		Regex.Matches(Html, "<(input|select|textarea)[^>]*>", RegexOptions.IgnoreCase).Cast<Match>().Select(m => Attr(m.Value, "name")).Where(n => n != null);

	/// <summary>What the form sends as it stands, buttons left out.</summary>
	List<KeyValuePair<string, string>> FormValues()
	{
		var values = new List<KeyValuePair<string, string>>();
		foreach (Match m in Regex.Matches(Html, "<input[^>]*>", RegexOptions.IgnoreCase))
		{
			string type = Attr(m.Value, "type") ?? "text", name = Attr(m.Value, "name");
			if (name == null || type == "submit" || type == "button" || type == "image")
				continue;
			if ((type == "radio" || type == "checkbox") && !Regex.IsMatch(m.Value, @"\bchecked\b", RegexOptions.IgnoreCase))
				continue;
			values.Add(new KeyValuePair<string, string>(name, HttpUtility.HtmlDecode(Attr(m.Value, "value") ?? (type == "checkbox" ? "on" : ""))));
		}
		foreach (Match m in Regex.Matches(Html, "<textarea([^>]*)>(.*?)</textarea>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
			values.Add(new KeyValuePair<string, string>(Attr(m.Groups[1].Value, "name"), HttpUtility.HtmlDecode(m.Groups[2].Value)));
		foreach (Match m in Regex.Matches(Html, "<select([^>]*)>(.*?)</select>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
			foreach (Match o in Regex.Matches(m.Groups[2].Value, "<option[^>]*selected[^>]*>", RegexOptions.IgnoreCase))
				values.Add(new KeyValuePair<string, string>(Attr(m.Groups[1].Value, "name"), HttpUtility.HtmlDecode(Attr(o.Value, "value"))));
		return values;
	}

	public static string Attr(string tag, string name)
	{
		Match m = Regex.Match(tag, @"\b" + name + "\\s*=\\s*\"([^\"]*)\"", RegexOptions.IgnoreCase);
		return m.Success ? m.Groups[1].Value : null;
	}

	/// <summary>The text of the element with this id, tags stripped.</summary>
	public string Text(string id)
	{
		Match m = Regex.Match(Html, "<(\\w+)[^>]*\\bid=\"" + id + "\"[^>]*>(.*?)</\\1>", RegexOptions.Singleline);
		return m.Success ? HttpUtility.HtmlDecode(Regex.Replace(m.Groups[2].Value, "<[^>]*>", "")).Trim() : null;
	}

	/// <summary>The rows of the table with this id, each a list of its cells' texts.</summary>
	public List<List<string>> Rows(string id)
	{
		Match table = Regex.Match(Html, "<table[^>]*\\bid=\"" + id + "\"[^>]*>(.*?)</table>", RegexOptions.Singleline);
		return Regex.Matches(table.Groups[1].Value, "<tr[^>]*>(.*?)</tr>", RegexOptions.Singleline).Cast<Match>()
			.Select(r => Regex.Matches(r.Groups[1].Value, "<td[^>]*>(.*?)</td>", RegexOptions.Singleline).Cast<Match>()
				.Select(c => HttpUtility.HtmlDecode(Regex.Replace(c.Groups[1].Value, "<[^>]*>", "")).Trim()).ToList())
			.ToList();
	}

	string Send(Uri url, string body)
	{
		var request = (HttpWebRequest)WebRequest.Create(url);
		request.CookieContainer = cookies;
		request.AllowAutoRedirect = false;
		request.Timeout = 120000;
		if (body != null)
		{
			request.Method = "POST";
			request.ContentType = "application/x-www-form-urlencoded";
			byte[] bytes = Encoding.UTF8.GetBytes(body);
			using (Stream s = request.GetRequestStream())
				s.Write(bytes, 0, bytes.Length);
		}
		HttpWebResponse response;
		try
		{
			response = (HttpWebResponse)request.GetResponse();
		}
		catch (WebException e) when (e.Response != null)
		{
			response = (HttpWebResponse)e.Response;
		}
		using (response)
		using (var reader = new StreamReader(response.GetResponseStream()))
		{
			Status = response.StatusCode;
			Location = response.Headers["Location"];
			string html = reader.ReadToEnd();
			// a failed request leaves the page as it was, as a browser's back button does
			if (Status == HttpStatusCode.OK)
			{
				Url = url;
				Html = html;
			}
			return html;
		}
	}
}
