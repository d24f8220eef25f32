// Stand-in for Unity's engine (UnityEngine), not Unity itself: WWW and WWWForm. A request to the
// score service's address is answered by ScoreService in this process; any other address fails
// as on a machine without network.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class WWWForm
	{
		internal Dictionary<string, string> fields = new Dictionary<string, string>();
		public void AddField(string fieldName, string value) { fields[fieldName] = value; }
		public void AddField(string fieldName, int i) { fields[fieldName] = i.ToString(); }
	}

	/// <summary>The request is made when it is created, and it is done once answered.</summary>
	public class WWW
	{
		public string text;
		public string error;
		public bool isDone;

		public WWW(string url, WWWForm form)
		{
			if (url.StartsWith(ScoreService.address))
				text = ScoreService.Answer(url.Substring(ScoreService.address.Length), form.fields);
			else
				error = "Could not resolve host: " + new Uri(url).Host;
			isDone = true;
		}
	}
}
