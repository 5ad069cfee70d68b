/*
 * Holds the per-slot sponsor weights that JsonUtility fills from the downloaded ratio JSON by
 * matching field names. Each Rate gives AdManager.GetSponsor an admob weight and an adgeneration
 * weight.
 */
using System;
using UnityEngine;

[Serializable]
public class AdRateData{
	public Rate banner;
	public Rate rectangle;
	public Rate result_rectangle;
	public Rate result_banner;
	
	public AdRateData(Rate banner, Rate rectangle,Rate result_rectangle,Rate result_banner){
	this.banner = banner;
	this.rectangle = rectangle;
	this.result_rectangle = result_rectangle;
	this.result_banner = result_banner;
	}
}

[Serializable]
public class Rate{
	public int adgeneration;
	public int admob;
	
	public Rate(int adgeneration, int admob){
	this.adgeneration = adgeneration;
	this.admob = admob;
	}
}
