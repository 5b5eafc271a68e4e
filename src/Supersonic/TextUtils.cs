/*
 * Splits text into lines, optionally keeping only lines whose starts pass an ignore and a require
 * prefix list.
 */
using System.Collections;
using System.IO;

namespace Supersonic
{
public static class TextUtils
{
	public class LineFilter
	{
		public class StartsWith
		{
			public string[] m_Ignore = null;
			public string[] m_Require = null;
		}
		public StartsWith	m_StartsWith = new StartsWith();
	}

	public static string[] Lines( string text )
	{
		return Lines(text, null);
	}

	public static string[] Lines( string text, LineFilter filter )
	{
		ArrayList list = new ArrayList();
		// ReadLine strips the line break, and a trailing break adds no empty last line.
		var reader = new StringReader(text);
		while(reader.Peek() != -1)
		{
			var include = true;
			var line = reader.ReadLine();
			if (filter != null)
			{
				if (filter.m_StartsWith.m_Ignore != null)
				{
					foreach (var x in filter.m_StartsWith.m_Ignore)
					{
						if (line.StartsWith(x))
						{
							include = false;
							break;
						}
					}
				}

				// When a require list is set it decides alone: a line starting with any of its
				// prefixes is kept even if the ignore list dropped it.
				if (filter.m_StartsWith.m_Require != null)
				{
					include = false;
					foreach (var x in filter.m_StartsWith.m_Require)
					{
						if (line.StartsWith(x))
						{
							include = true;
							break;
						}
					}
				}
			}
			
			if (include)
				list.Add(line);
		}
		
		return list.ToArray(typeof(string)) as string[];
	}
}
}
