// Stand-in for the Parse SDK (Parse.ParseAnalytics): there is no analytics server, so an event is
// printed as one line with its dimensions, and the returned task is already completed.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Parse
{
	public static class ParseAnalytics
	{
		public static Task TrackEventAsync(string name, IDictionary<string, string> dimensions)
		{
			string parameters = dimensions == null ? string.Empty : string.Join(", ", dimensions.Select(p => p.Key + "=" + p.Value));
			Console.WriteLine("[Parse] event " + name + " {" + parameters + "}");
			return Task.CompletedTask;
		}
	}
}
