/*
 * Loads a tab-separated shop table into a fixed array of 20 entries and answers lookups on it.
 * setupExchange must run before any getter: it picks the table by PlayerProgress.GetAorB(), resets
 * every slot to No_Type, then fills one slot per data row and counts the rows of each type. Most
 * getters take an ordinal within one type, which counts only rows of that type in file order. When
 * the ordinal is out of range they return an empty string, 0 or a default tier. The static comp
 * property points at the most recently awakened instance.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Supersonic;

public class Exchange : MonoBehaviour
{
	#region "Variables"

	static public Exchange comp
	{
		get { return m_component; }
	}
	static Exchange m_component = null;
	void Awake() { m_component = this; }

	[SerializeField] TextAsset WBWS_Exchange;
	
	public enum exchangeType {
		No_Type,
		Buy_Special,
		Buy_Lives,
		Buy_Pups,
		Buy_Repeat,
		Buy_NextLevel
	}

	/// <summary>
	/// One table row. Each field comes from one tab-separated column, indexes 1 through 8 in
	/// declaration order; column 0 is never read.
	/// </summary>
	public struct exchangeData
	{
		public exchangeType type;
		public string pricetier;
		public string currency;
		public string itemID;
		public int baseamount;
		public int extrafree;
		public string name;
		public string name2;
	}

	/// <summary>
	/// Fixed capacity: setupExchange writes one slot per data row, so a table must hold at most 20
	/// data rows, and numItems marks how many slots are valid.
	/// </summary>
	exchangeData[] exchangedata = new exchangeData[20];

	int numItems;
	int numSpecialItems;
	int numLivesItems;
	int numPupsItems;
	int numRepeatItems;
	int numNextLevelItems;
	static Dictionary<string, int> tokens;

	#endregion

	#region "monobehaviour"

	void Start () {
	}

	void Update () {
	}

	#endregion

	#region "Non-Purchase"

	public void setupExchange()
	{
		// Resetting every type first means a repeat call with a shorter table leaves no stale
		// typed rows behind.
		for(int j=0; j<20; j++) exchangedata[j].type = exchangeType.No_Type;

		bool success = false;

		//added AorB variant
		string dataName = "WBWS_Exchange";
		// A GetAorB() value of 1 selects the B table; any other value keeps the default table
		// name.
		if(PlayerProgress.GetAorB()==1) dataName = "WBWS_Exchange_B";

		string exchangeText = Data.instance.GetText(dataName);

		TextUtils.LineFilter filter = new TextUtils.LineFilter();
		filter.m_StartsWith.m_Require = new string[] {"#"};

		string[] rows = TextUtils.Lines(exchangeText, filter);
		
		numSpecialItems = 0;
		numLivesItems = 0;
		numPupsItems = 0;
		numRepeatItems = 0;
		numNextLevelItems = 0;
		
		int i=0;
		foreach(string row in rows)
		{
			// RemoveEmptyEntries drops empty cells, so an empty column shifts later fields left.
			// Each row needs nine non-empty cells, indexes 0 to 8.
			string[] split = row.Split(new [] {'\t'}, StringSplitOptions.RemoveEmptyEntries);
			
			exchangeType et = exchangeType.No_Type;
			// A type name not matched below stays No_Type. The row is still stored and counted in
			// numItems but in no per-type count, so no ordinal getter reaches it.
			switch(split[1]) {
			case "Buy_Special":
				et = exchangeType.Buy_Special;
				numSpecialItems++;
				break;
			case "Buy_Lives":
				et = exchangeType.Buy_Lives;
				numLivesItems++;
				break;
			case "Buy_Pups":
				et = exchangeType.Buy_Pups;
				numPupsItems++;
				break;
			case "Buy_Repeat":
				et = exchangeType.Buy_Repeat;
				numRepeatItems++;
				break;
			case "Buy_NextLevel":
				et = exchangeType.Buy_NextLevel;
				numNextLevelItems++;
				break;
			}
			exchangedata[i].type = et;

			exchangedata[i].pricetier = split[2];
			exchangedata[i].currency = split[3];
			exchangedata[i].itemID = split[4];
			
			// TryParse sets the field to 0 when the cell is not an integer, so a bad amount reads
			// as 0.
			success = int.TryParse(split[5], out exchangedata[i].baseamount);
			success = int.TryParse(split[6], out exchangedata[i].extrafree);
			exchangedata[i].name = split[7];
			exchangedata[i].name2 = split[8];

			i++;
		}

		numItems = i;
	}

	/// <summary>
	/// Searches for the first row whose itemID matches and returns its name when name1or2 is 0, or
	/// name2 for any other value. Returns an empty string when no row matches.
	/// </summary>
	public string getNameStringFromProductID(string ID, int name1or2)
	{
		for(int i=0; i<numItems; i++)
		{
			if(exchangedata[i].itemID == ID)
			{
				if(name1or2 == 0) return exchangedata[i].name;
				else return exchangedata[i].name2;
			}
		}

		return string.Empty;
	}
	
	/// <summary>
	/// Only a Buy_Special row with this ID gives false; unknown IDs and rows of other types give
	/// true.
	/// </summary>
	public bool getConsumableFromProductID(string ID)
	{
		for(int i=0; i<numItems; i++)
		{
			if(exchangedata[i].itemID == ID && exchangedata[i].type == exchangeType.Buy_Special) return false;
		}
		
		return true;
	}

	/// <summary>
	/// Ordinal lookup where i counts only Buy_Special rows: for rows typed Lives, Special, Pups,
	/// Special, num 1 returns the fourth row. name1or2 must be 0 or 1; any other value matches no
	/// branch and ends in an empty string.
	/// </summary>
	public string GetItemNameForSpecialNumber(int num, int name1or2)
	{
		int i = 0;
		for(int j=0; j<numItems; j++)
		{
			if(exchangedata[j].type == exchangeType.Buy_Special)
			{
				if(i == num && name1or2 == 0) return exchangedata[j].name;
				else if(i == num && name1or2 == 1) return exchangedata[j].name2;
				else i++;
			}
		}

		return string.Empty;
	}

	public string GetItemNameForLivesNumber(int num, int name1or2)
	{
		int i = 0;

		for(int j=0; j<numItems; j++)
		{
			if(exchangedata[j].type == exchangeType.Buy_Lives)
			{
				if(i == num && name1or2 == 0) return exchangedata[j].name;
				else if(i == num && name1or2 == 1) return exchangedata[j].name2;
				else i++;
			}
		}

		return string.Empty;
	}

	public string GetItemNameForPupsNumber(int num, int name1or2)
	{
		int i = 0;
		
		for(int j=0; j<numItems; j++)
		{
			if(exchangedata[j].type == exchangeType.Buy_Pups)
			{
				if(i == num && name1or2 == 0) return exchangedata[j].name;
				else if(i == num && name1or2 == 1) return exchangedata[j].name2;
				else i++;
			}
		}
		
		return string.Empty;
	}

	public int HowManyLivesItems()
	{
		return numLivesItems;
	}

	public int HowManyPupsItems()
	{
		return numPupsItems;
	}

	public int GetBaseAmountForLivesPackNumber(int num)
	{
		int i = 0;

		for(int j=0; j<numItems; j++)
		{
			if(exchangedata[j].type == exchangeType.Buy_Lives)
			{
				if(i == num) return exchangedata[j].baseamount;
				else i++;
			}
		}

		return 0;
	}

	public int GetBaseAmountForPupsPackNumber(int num)
	{
		int i = 0;
		
		for(int j=0; j<numItems; j++)
		{
			if(exchangedata[j].type == exchangeType.Buy_Pups)
			{
				if(i == num) return exchangedata[j].baseamount;
				else i++;
			}
		}
		
		return 0;
	}

	public int GetBaseAmountForRepeatPackNumber(int num)
	{
		int i = 0;
		
		for(int j=0; j<numItems; j++)
		{
			if(exchangedata[j].type == exchangeType.Buy_Repeat)
			{
				if(i == num) return exchangedata[j].baseamount;
				else i++;
			}
		}
		
		return 0;
	}

	public int GetExtraFreeForLivesPackNumber(int num)
	{
		int i = 0;
		
		for(int j=0; j<numItems; j++)
		{
			if(exchangedata[j].type == exchangeType.Buy_Lives)
			{
				if(i == num) return exchangedata[j].extrafree;
				else i++;
			}
		}
		
		return 0;
	}

	public int GetExtraFreeForPupsPackNumber(int num)
	{
		int i = 0;
		
		for(int j=0; j<numItems; j++)
		{
			if(exchangedata[j].type == exchangeType.Buy_Pups)
			{
				if(i == num) return exchangedata[j].extrafree;
				else i++;
			}
		}
		
		return 0;
	}

	public int GetExtraFreeForRepeatPackNumber(int num)
	{
		int i = 0;
		
		for(int j=0; j<numItems; j++)
		{
			if(exchangedata[j].type == exchangeType.Buy_Repeat)
			{
				if(i == num) return exchangedata[j].extrafree;
				else i++;
			}
		}
		
		return 0;
	}

	/// <summary>
	/// Sums the base and free amounts of the same Lives pack, e.g. baseamount 5 and extrafree 2
	/// give 7. An ordinal past the last pack gives 0 + 0. Both reads go through the static comp
	/// rather than this instance.
	/// </summary>
	public int GetLivesForItemNumber(int num)
	{
		int lives = 0;
		lives = comp.GetBaseAmountForLivesPackNumber(num);
		lives+= comp.GetExtraFreeForLivesPackNumber(num);
		return lives;
	}

	public int GetPupsForItemNumber(int num)
	{
		int pups = 0;
		pups = comp.GetBaseAmountForPupsPackNumber(num);
		pups+= comp.GetExtraFreeForPupsPackNumber(num);
		return pups;
	}

	#endregion

	#region "Purchase"

	public int HowManyItems()
	{
		return numItems;
	}

	/// <summary>
	/// Indexes by row position across all types, not by per-type ordinal; num must be below 20.
	/// </summary>
	public string GetItemID(int num)
	{
		return exchangedata[num].itemID;
	}

	public string GetItemIDForLivesPackNumber(int num)
	{
		int i = 0;
		
		for(int j=0; j<numItems; j++)
		{
			if(exchangedata[j].type == exchangeType.Buy_Lives)
			{
				if(i == num) return exchangedata[j].itemID;
				else i++;
			}
		}
		
		return string.Empty;
	}

	public string GetItemIDForPupsPackNumber(int num)
	{
		int i = 0;
		
		for(int j=0; j<numItems; j++)
		{
			if(exchangedata[j].type == exchangeType.Buy_Pups)
			{
				if(i == num) return exchangedata[j].itemID;
				else i++;
			}
		}
		
		return string.Empty;
	}

	public string GetItemIDForRepeatPackNumber(int num)
	{
		int i = 0;
		
		for(int j=0; j<numItems; j++)
		{
			if(exchangedata[j].type == exchangeType.Buy_Repeat)
			{
				if(i == num) return exchangedata[j].itemID;
				else i++;
			}
		}
		
		return string.Empty;
	}

	public string GetItemIDForNextLevelPackNumber(int num)
	{
		int i = 0;
		
		for(int j=0; j<numItems; j++)
		{
			if(exchangedata[j].type == exchangeType.Buy_NextLevel)
			{
				if(i == num) return exchangedata[j].itemID;
				else i++;
			}
		}
		
		return string.Empty;
	}

	public int HowManySpecialItems()
	{
		return numSpecialItems;
	}

	public string GetItemIDForSpecialNumber(int num)
	{
		int i = 0;

		for(int j=0; j<numItems; j++)
		{
			if(exchangedata[j].type == exchangeType.Buy_Special)
			{
				if(i == num) return exchangedata[j].itemID;
				else i++;
			}
		}
		
		return string.Empty;
	}

	/// <summary>
	/// Falls back to "TIER1" rather than an empty string when num is past the last Buy_Special row.
	/// </summary>
	public string GetPriceTierForSpecialsPackNumber(int num)
	{
		int i = 0;
		
		for(int j=0; j<numItems; j++)
		{
			if(exchangedata[j].type == exchangeType.Buy_Special)
			{
				if(i == num) return exchangedata[j].pricetier;
				else i++;
			}
		}
		
		return "TIER1";
	}

	public int GetBaseAmountForSpecialNumber(int num)
	{
		int i = 0;

		for(int j=0; j<numItems; j++)
		{
			if(exchangedata[j].type == exchangeType.Buy_Special)
			{
				if(i == num) return exchangedata[j].baseamount;
				else i++;
			}
		}

		return 0;
	}

	/// <summary>
	/// Returns the index of the first entry in Example.comp.allProducts whose id matches. Only the
	/// first numItems entries are scanned, and they must exist. A missing ID also yields 0, the
	/// same as a match at index 0.
	/// </summary>
	public int getProductNumInList(string ID)
	{
		int n = 0;
		
		for(int i = 0; i <  HowManyItems(); i++)
		{
			if(ID == Example.comp.allProducts[i].id)
			{
				n = i;
				break;
			}
		}
		
		return n;
	}

	#endregion
}
