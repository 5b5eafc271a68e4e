/*
 * Holds one bundled text list per platform; Data and DataDownload choose among them.
 */
using UnityEngine;


public class DataAsset : ScriptableObject
{
	public	DataListAsset	iOS;
    public	DataListAsset	android;
    public	DataListAsset	osx;
    public	DataListAsset	win;
    public	DataListAsset	wp8;
    public	DataListAsset	w8Store;
}
