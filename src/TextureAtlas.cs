/*
 * Parses an atlas description in JSON, decoded by Prime31.Json, into an array of sub-texture
 * records that callers look up by name or index. The constructor first reads meta.size into the
 * atlas width and height. It then walks frames, turning each entry's frame, spriteSourceSize and
 * sourceSize into rects and vectors. It also derives normalised UV corners from the frame and the
 * atlas size. The size must be read before the frames because every UV divides by it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

[System.Serializable]
public class TextureAtlas {

	/// <summary>
	/// One frame holds its pixel rects as read from the JSON, plus UV corners that the constructor
	/// computes.
	/// </summary>
	[System.Serializable]
	public class SubTexture {
		public string name;

		public bool rotated;
		public bool trimmed;
		public Rect frame;
		public Rect spriteSourceSize;
		public Vector2 sourceSize;

		public Vector2 uvMin;
		public Vector2 uvMax;

		public SubTexture() {
		}

		// Override ToString
		public override string ToString() {
			return string.Format("[TextureAtlas.SubTexture name={0}, rotated={1}, trimmed={2}, frame={3}, spriteSourceSize={4}, sourceSize={5}, uvMin={6}, uvMax={7}]", name, rotated, trimmed, frame, spriteSourceSize, sourceSize, uvMin, uvMax);
		}
	}

	protected SubTexture[] m_SubTextures;
	protected int m_Width;
	protected int m_Height;

	/// <summary>
	/// Expects a top-level object with meta and frames keys; a missing key throws
	/// KeyNotFoundException, and a value whose text is not an integer makes int.Parse throw.
	/// </summary>
	public TextureAtlas(string jsonString) {

		// Read in the JSON
		Dictionary<string, object> jsonDecode = (Dictionary<string, object>)Prime31.Json.jsonDecode(jsonString);

		Dictionary<string, object> meta = (Dictionary<string, object>)jsonDecode["meta"];

		// If meta has no size entry, width and height stay 0, and every UV below divides by zero.
		foreach (KeyValuePair<string, object> entityDefEntry in meta)
		{
			if(entityDefEntry.Key == "size") {
				Dictionary<string, object> size = (Dictionary<string, object>)entityDefEntry.Value;
				int w = int.Parse(size["w"].ToString());
				int h = int.Parse(size["h"].ToString());
				m_Width = w;
				m_Height = h;
			}
		}
		
		Dictionary<string, object> frames = (Dictionary<string, object>)jsonDecode["frames"];

		Vector2 size2 = new Vector2(m_Width, m_Height);

		// Parse the sub textures
		Dictionary<string, SubTexture> subTexturesMap = new Dictionary<string, SubTexture>();

		foreach (KeyValuePair<string, object> entityDefEntry in frames)
		{
			SubTexture subTexture = new SubTexture();

			int x, y, w, h;

			// Frame y is counted from the top of the atlas in pixels, which is why the UV y values
			// below are flipped.
			Dictionary<string, object> frameHashtable = (Dictionary<string, object>)((Dictionary<string, object>)entityDefEntry.Value)["frame"];

			x = int.Parse(frameHashtable["x"].ToString());
			y = int.Parse(frameHashtable["y"].ToString());
			w = int.Parse(frameHashtable["w"].ToString());
			h = int.Parse(frameHashtable["h"].ToString());
			subTexture.frame = new Rect(x, y, w, h);
			
			subTexture.rotated = (bool)((Dictionary<string, object>)entityDefEntry.Value)["rotated"];
			subTexture.trimmed = (bool)((Dictionary<string, object>)entityDefEntry.Value)["trimmed"];

			Dictionary<string, object> spriteSourceSizeHashtable = (Dictionary<string, object>)((Dictionary<string, object>)entityDefEntry.Value)["spriteSourceSize"];
			x = int.Parse(spriteSourceSizeHashtable["x"].ToString());
			y = int.Parse(spriteSourceSizeHashtable["y"].ToString());
			w = int.Parse(spriteSourceSizeHashtable["w"].ToString());
			h = int.Parse(spriteSourceSizeHashtable["h"].ToString());
			subTexture.spriteSourceSize = new Rect(x, y, w, h);

			Dictionary<string, object> sourceSizeHashtable = (Dictionary<string, object>)((Dictionary<string, object>)entityDefEntry.Value)["sourceSize"];
			w = int.Parse(sourceSizeHashtable["w"].ToString());
			h = int.Parse(sourceSizeHashtable["h"].ToString());
			subTexture.sourceSize = new Vector2(w, h);

			subTexture.uvMin.x = subTexture.frame.xMin / size2.x;
			// Example: a 512x256 atlas with frame x=64, y=32, w=128, h=64 gives uvMin (0.125,
			// 1-96/256=0.625) and uvMax (192/512=0.375, 1-32/256=0.875).
			subTexture.uvMin.y = 1.0f - (subTexture.frame.yMin + subTexture.frame.height) / size2.y;
			subTexture.uvMax.x = (subTexture.frame.xMin + subTexture.frame.width) / size2.x;
			subTexture.uvMax.y = 1.0f - subTexture.frame.yMin / size2.y;

			string key = entityDefEntry.Key.ToString();
			subTexture.name = key;

			// Keys come from a decoded dictionary, so Add never meets a duplicate name.
			subTexturesMap.Add(key, subTexture);
		}

		// Array order follows the map's enumeration order, and index lookups use that order.
		m_SubTextures = subTexturesMap.Select(pair => pair.Value).ToArray();
	}

	public SubTexture[] subTextures {
		get {
			return m_SubTextures;
		}
	}

	public int width {
		get {
			return m_Width;
		}
	}

	public int height {
		get {
			return m_Height;
		}
	}
	
	/// <summary>
	/// Linear scan; returns null when no sub-texture has that name.
	/// </summary>
	public SubTexture GetSubTexture(string name) {
		return m_SubTextures
			.Where(st => st.name == name)
			.FirstOrDefault();
	}

	/// <summary>
	/// Walks the array and returns null for any index outside it, including negatives.
	/// </summary>
	public SubTexture GetSubTexture(int index) {
		return m_SubTextures
			.Where((st, i) => i == index)
			.FirstOrDefault();
	}

	public int GetNumSubTextures() {
		// Returns 0 when the array was never assigned.
		if(m_SubTextures == null) {
			return 0;
		}
		
		return m_SubTextures.Length;
	}

	// Override ToString
	public override string ToString() {
		string str = "[TextureAtlas ";
		foreach(SubTexture subTexture in m_SubTextures) {
			str += " ";
			str += subTexture.ToString();
		}
		str += "]";
		return str;
	}
}
