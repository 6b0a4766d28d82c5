/*
 * Holds one catalog product and builds its URLs by putting a domain in front of a stored path. The
 * model path depends on the platform: imodel on iPhone, amodel otherwise, and null when that path
 * is null or empty.
 */
using UnityEngine;

public class ModelBeam {
	
	public int id;
	public int category;
	public string name;
	public string number;
	public string picture;
	public string amodel;
	public string imodel;
	
	public string GetFullPictureUrl(string domain)
	{
		return domain + picture;
	}
	
	public string GetFullModelUrl(string domain)
	{
		string model = Application.platform == RuntimePlatform.IPhonePlayer ? imodel : amodel;
		if(string.IsNullOrEmpty(model)){
			return null;
		}
		return domain + model;
	}
	
	public override string ToString()
	{
		return "id:" + id + " category:" + category + " name:" + name + " number:" + number + " picture:" + picture + " amodel:" + amodel + " imodel:" + imodel;
	}
}
