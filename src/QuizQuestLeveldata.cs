/*
 * Parses the tab-separated "QQ_Leveldata" text into four fixed-size arrays: per-level quiz
 * settings, map button positions, background map sprites, and path dots between buttons. Each
 * section is picked out by the tag that starts its lines, and the tag itself is column 0, so the
 * data fields start at index 1. Until setupLevelData runs, every entry holds zeros and null
 * strings, so it must be called after Awake has set comp and before other code reads levelData or
 * the map arrays. Button and dot y values are shifted down by 1460 for every ten rows, placing
 * each block of ten levels on its own map screen.
 */
using UnityEngine;
using System;
using Supersonic;


public class QuizQuestLeveldata : MonoBehaviour {
	//GLOBALISE
	private static QuizQuestLeveldata m_component = null;
	public static QuizQuestLeveldata comp {
		get {
			return m_component;
		}
	}

	/// <summary>
	/// One entry per LEVELDATA row, in file order; the row count must not exceed 100.
	/// </summary>
	public levels[] levelData = new levels[100];
	public levelsMapSpriteCoords[] buttonMapSpriteCoordData = new levelsMapSpriteCoords[100];
	public levelsMapSpriteCoords[] backgroundMapSpriteCoordData = new levelsMapSpriteCoords[QuizQuestCreate.NUM_MAP_BACKGROUND_SPRITES] ;
	/// <summary>
	/// Each DOTPOSONMAP row fills four entries, so 400 entries hold 100 rows.
	/// </summary>
	public levelsMapDotSpriteCoords[] dotMapSpriteCoordData = new levelsMapDotSpriteCoords[400] ;

	public struct levels{
		public int chapter;
		public int level;
		public int startQuestion;
		public int numQuestionsAvailable;
		public int time;
		public int timePerQuestion;
		public int numQuestions;
		public int specialLevel;
		public string categoryMess;
	}
	public struct levelsMapSpriteCoords{
		public int x;
		public int y;
		public int spriteNum;
		public int depth;
		public int xsize;
		public int ysize;
		public int renderer;
	}
	public struct levelsMapDotSpriteCoords{
		public int x;
		public int y;
	}
	void Awake()
	{
		m_component = this;
	}
	
	void Start()
	{

	}
	void Update()
	{
	}

	public void setupLevelData(){
		string[] lines;
		string[] words;
		TextUtils.LineFilter lf = new TextUtils.LineFilter();

		string Leveldata = Data.instance.GetText("QQ_Leveldata");

		lf.m_StartsWith.m_Require = new string[1]{"LEVELDATA"};
		lines = Supersonic.TextUtils.Lines(Leveldata, lf);
		int loop=0;
		foreach (var line in lines){
			// RemoveEmptyEntries collapses repeated tabs, so an empty column shifts later fields
			// left instead of producing an empty field.
			words = line.Split(new char[]{'\t'}, StringSplitOptions.RemoveEmptyEntries);
			// A field that fails to parse leaves the value at 0, because TryParse writes 0 on
			// failure.
			int.TryParse(words[1], out this.levelData[loop].chapter);
			int.TryParse(words[2], out this.levelData[loop].level);
			int.TryParse(words[3], out this.levelData[loop].startQuestion);
			int.TryParse(words[4], out this.levelData[loop].numQuestionsAvailable);
			int.TryParse(words[5], out this.levelData[loop].time);
			int.TryParse(words[6], out this.levelData[loop].timePerQuestion);
			int.TryParse(words[7], out this.levelData[loop].numQuestions);
			int.TryParse(words[8], out this.levelData[loop].specialLevel);
			this.levelData[loop].categoryMess = words[9];
			loop++;
		}

		lf.m_StartsWith.m_Require = new string[1]{"BUTTONPOSONMAP"};
		lines = Supersonic.TextUtils.Lines(Leveldata, lf);
		loop=0;
		foreach (var line in lines){
			words = line.Split(new char[]{'\t'}, StringSplitOptions.RemoveEmptyEntries);
			int.TryParse(words[1], out this.buttonMapSpriteCoordData[loop].x);
			int.TryParse(words[2], out this.buttonMapSpriteCoordData[loop].y);
			int ypos = this.buttonMapSpriteCoordData[loop].y;
			// Integer division groups rows in tens: rows 0–9 are unchanged, rows 10–19 move up by
			// 1460, and row 25 moves by 2 × 1460 = 2920.
			ypos = ypos - (1460 * (loop / 10));
			this.buttonMapSpriteCoordData[loop].y = ypos;
			loop++;
		}

		lf.m_StartsWith.m_Require = new string[1]{"SPRITEPOSONMAP"};
		lines = Supersonic.TextUtils.Lines(Leveldata, lf);
		loop=0;
		foreach (var line in lines){
			words = line.Split(new char[]{'\t'}, StringSplitOptions.RemoveEmptyEntries);
			int.TryParse(words[1], out this.backgroundMapSpriteCoordData[loop].x);
			int.TryParse(words[2], out this.backgroundMapSpriteCoordData[loop].y);
			int.TryParse(words[3], out this.backgroundMapSpriteCoordData[loop].spriteNum);
			int.TryParse(words[4], out this.backgroundMapSpriteCoordData[loop].depth);
			int.TryParse(words[5], out this.backgroundMapSpriteCoordData[loop].xsize);
			int.TryParse(words[6], out this.backgroundMapSpriteCoordData[loop].ysize);
			int.TryParse(words[7], out this.backgroundMapSpriteCoordData[loop].renderer);
			loop++;
		}

		lf.m_StartsWith.m_Require = new string[1]{"DOTPOSONMAP"};
		lines = Supersonic.TextUtils.Lines(Leveldata, lf);
		loop=0;
		foreach (var line in lines){
			words = line.Split(new char[]{'\t'}, StringSplitOptions.RemoveEmptyEntries);
			for (int dotloop = 0; dotloop < 4; dotloop++){
				// Entries for row r and dot d are at r*4+d, and each row needs at least nine
				// columns (the tag plus four x,y pairs).
				int.TryParse(words[1+(dotloop*2)], out this.dotMapSpriteCoordData[(loop*4)+dotloop].x);
				int.TryParse(words[2+(dotloop*2)], out this.dotMapSpriteCoordData[(loop*4)+dotloop].y);
				int tx = this.dotMapSpriteCoordData[(loop*4)+dotloop].x ;
				int ty = this.dotMapSpriteCoordData[(loop*4)+dotloop].y ;
				// Only non-zero pairs are shifted, so a (0,0) entry keeps those values after the
				// screen offset.
				if (tx !=0 || ty!=0){
					ty = ty - (1460 * (loop / 10));
					this.dotMapSpriteCoordData[(loop*4)+dotloop].y = ty;
				}
			}
			loop++;
		}
	}	
}
