/*
 * Plain data record for an in-app purchase entry; Init blanks the image link and SKU and sets
 * isOntime true.
 */
using System;
using UnityEngine;

public class DataIAPOntime
{
	public int id;
	public string strLinkImage;
    public string SkuOnTime;
	public bool isOntime;
	public bool isActive;
	public void Init()
	{
		strLinkImage = String.Empty;
		SkuOnTime = String.Empty;
		isOntime = true;
	}
}
