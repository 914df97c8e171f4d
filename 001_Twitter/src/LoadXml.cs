using UnityEngine;
using System;
using System.Collections;
using System.Xml;

public class LoadXml:MonoBehaviour
{
	private int scoreRate;
	private int nendRate;
	private int imobileRate;
	private int bigNendRate;
	private int adEnable;
	private int actadRate;
	private int actadPackage;

	private string XMLFilePath ="http://game-server.example/shingekimegata/initadmegata.php";
	private int updateRag=-15;

	private XmlDocument doc;
	private XmlNodeList nodeListtext;

	void Awake () {
		StartCoroutine(LoadingXml());
	}

    void OnApplicationPause(bool pause){
        if (pause){
            StartCoroutine(LoadingXml());
        }       
    }

	IEnumerator LoadingXml()
	{
		string requestPath=XMLFilePath+"?version="+Crypt.GetString("version");
		
		Debug.Log("LoadXml:"+requestPath);
		Debug.Log("LoadXml:before_15min="+DateTime.Now.AddMinutes(updateRag));
		Debug.Log("LoadXml:prefsdate=" + DateTime.Parse(Crypt.GetString("getSettingXmlTime","01/01/2000 00:00:00")));
		Debug.Log("compeaaaaaaaaaa="+DateTime.Compare(DateTime.Now.AddMinutes(updateRag),DateTime.Parse(Crypt.GetString("getSettingXmlTime","01/01/2000 00:00:00"))));
		if(DateTime.Compare(DateTime.Now.AddMinutes(updateRag),DateTime.Parse(Crypt.GetString("getSettingXmlTime","01/01/2000 00:00:00")))<0){
			StartCoroutine(SendNotificationWindow());
			Debug.Log(" LoadXml:dont update");
			yield break;
		}
		Debug.Log("LoadXml:start update");
		
		Crypt.SetString("getSettingXmlTime",DateTime.Now.ToString());
		WWW www=new WWW(requestPath);
		Debug.Log(requestPath);
		yield return www;
		Debug.Log(www.text);
		string xmlstring = Crypt.Decrypt(www.text);
		Debug.Log(xmlstring);     
		
		doc = new XmlDocument();
		doc.XmlResolver = null;
		doc.LoadXml( xmlstring );
		
		nodeListtext=doc.SelectNodes("settings/nendorate");
		Debug.Log("nendRate="+nodeListtext[0].InnerText);
		if(int.TryParse(nodeListtext[0].InnerText, out nendRate))
		{
			Crypt.SetInt("nendRate",nendRate);
		}
		nodeListtext=doc.SelectNodes("settings/imobilerate");
		Debug.Log("imobileRate="+nodeListtext[0].InnerText);
		if(int.TryParse(nodeListtext[0].InnerText, out imobileRate))
		{
			Crypt.SetInt("imobileRate",imobileRate);
		}	
		nodeListtext=doc.SelectNodes("settings/bignendrate");
		Debug.Log("bigNendRate="+nodeListtext[0].InnerText);
		if(int.TryParse(nodeListtext[0].InnerText, out bigNendRate))
		{
			Crypt.SetInt("bigNendRate",bigNendRate);
		}
		nodeListtext=doc.SelectNodes("settings/actadpackage");
		Debug.Log("actadPackage="+nodeListtext[0].InnerText);
		if(int.TryParse(nodeListtext[0].InnerText, out actadPackage))
		{
			Crypt.SetInt("actadPackage",actadPackage);
			Debug.Log(actadPackage);
		}
		nodeListtext=doc.SelectNodes("settings/actadrate");
		Debug.Log("actadrate="+nodeListtext[0].InnerText);
		if(int.TryParse(nodeListtext[0].InnerText, out actadRate))
		{
			Crypt.SetInt("actadRate",actadRate);
			Debug.Log(actadRate);
		}
	}

	IEnumerator SendNotificationWindow()
	{
		yield return new WaitForSeconds (0.5f);
		GameObject.Find("NotificationWindow").SendMessage("NotificationWindowTitle");
	}


}
