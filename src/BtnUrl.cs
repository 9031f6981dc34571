/*
 * Opens external pages from UI buttons: a privacy policy page, and either this app's own store
 * listing or a publisher's list of apps. OpenPolicy takes the URL from GBNHZinit and falls back to
 * a table keyed by Application.companyName when that URL is too short. OpenGameURL picks its
 * target from the isMoreGames field and the company name. Neither method keeps state between
 * calls, so buttons can call them in any order.
 */
using UnityEngine;
using FyberPlugin;

public class BtnUrl : MonoBehaviour {
	
	/// <summary>
	/// When false, OpenGameURL opens this app's own listing; when true, it opens a publisher page
	/// chosen by company name.
	/// </summary>
	public bool isMoreGames;
	

	public void OpenPolicy()
	{
		// The check below treats any value shorter than 10 characters, including an empty string,
		// as having no usable URL.
		string url = GBNHZinit.GetUrlPolicy();

		// Any configured URL under 10 characters is replaced from the table below. Spaces are
		// stripped from the company name first, so "Dorsa Tix" matches "DorsaTix". An unlisted
		// company keeps the URL as returned.
		if(url.Length<10)
		{
		// Matching is case-sensitive, so a lowercase spelling of a listed name falls through and
		// keeps the short URL.
		switch (Application.companyName.Replace(" ",string.Empty))
		{
		case "DorsaTix":
		url="https://policy01.example/privacy-policy";
		break;
			case "TalneDex":
		url="http://policy02.example/privacy-policy";
		break;
			case "LANRIDOR":
		url="http://policy03.example/privacy-policy";
		break;
			case "DalbeVex":
		url="http://policy04.example/privacy-policy";
		break;
		case "TalneLor":
		url="http://policy05.example/privacy-policy";
		break;
			case "FensaZo":
		url="http://policy06.example/privacy-policy";
		break;
			case "BribeRio":
		url="https://policy07.example/privacy-policy";
		break;
			case "ZendeVex":
		url="https://policy08.example/privacy-policy";
		break;
		case "NorroTec":
		url="https://policy09.example/privacy-policy";
		break;
		case "FenviVo":
		url="https://policy10.example/privacy-policy";
		break;
		case "ValdaTix":
		url="https://policy11.example/privacy-policy";
		break;
		case "GalnoNor":
		url="https://policy12.example/privacy-policy";
		break;
		case "TorsaVia":
		url="https://policy13.example/privacy-policy";
		break;
		case "BranoTor":
		url="https://policy14.example/privacy-policy";
		break;

		case "MelleTo":
		url="https://policy15.example/privacy-policy";
		break;
			case "IxsaRo":
		url="https://policy16.example/privacy-policy";
		break;
			case "ValreZa":
		url="https://policy17.example/privacy-policy";
		break;
			case "CalroLor":
		url="https://policy18.example/privacy-policy";
		break;
			case "TorroVik":
		url="https://policy19.example/privacy-policy";
		break;
			case "CalmeVex":
		url="https://policy20.example/privacy-policy";
		break;
			case "EvveNor":
		url="https://policy21.example/privacy-policy";
		break;
			case "QuasaTo":
		url="https://policy22.example/privacy-policy";
		break;
			case "MelveVan":
		url="https://policy23.example/privacy-policy";
		break;
			case "LannoVex":
		url="https://policy24.example/privacy-policy";
		break;
			case "BranoNex":
		url="https://policy25.example/privacy-policy";
		break;
			case "DraleVan":
		url="https://policy26.example/privacy-policy";
		break;

		}

		}

		// Opens whatever url holds at this point, including a short value left unchanged for an
		// unlisted company.
		Application.OpenURL(url);
	}

	/// <summary>
	/// Builds the store link from Application.bundleIdentifier for the app's own listing, or from a
	/// per-company table for the publisher page.
	/// </summary>
	public void OpenGameURL ()
	{
		if(!isMoreGames)
		{
			
			// This comparison uses the raw company name with its spaces; every other name gets the
			// Google Play listing.
			if(Application.companyName!="ValnoNix")
			{				
				// The market scheme hands the request to the device's store app, with the listing
				// keyed by this app's bundle identifier.
				Application.OpenURL("market://details?id="+Application.bundleIdentifier);
			}
			else
			{				
				// Amazon appstore listing, keyed by the same bundle identifier as the Google Play
				// branch.
				Application.OpenURL("http://www.amazon.com/gp/mas/dl/android?p="+Application.bundleIdentifier);
			}

		}
		else 
		{
			// The first matching name wins. ValdaBex shares BribeRio's page. A company not listed
			// here opens nothing.
			if(Application.companyName.Replace(" ",string.Empty)=="ValnoNix")
			{
			Application.OpenURL("http://www.amazon.com/s/ref=bl_sr_mobile-apps?_encoding=UTF8&field-brandtextbin=Amazing%203D%20Games&node=2350149011");
			}
			else
			if(Application.companyName.Replace(" ",string.Empty)=="FensaZo")
			{
			Application.OpenURL("https://play.google.com/store/apps/developer?id=FensaZo");
			}
			else
				if(Application.companyName.Replace(" ",string.Empty)=="TalneDex")
			{
				Application.OpenURL("https://play.google.com/store/apps/developer?id=TalneDex");
			}
			else
				if(Application.companyName.Replace(" ",string.Empty)=="DalbeVex")
			{
				// Here the developer id in the query differs from the matched company name, so
				// renaming one does not change the other.
				Application.OpenURL("https://play.google.com/store/apps/developer?id=Trigger%20Team");
			}
			else
				if(Application.companyName.Replace(" ",string.Empty)=="LANRIDOR")
			{
				Application.OpenURL("https://play.google.com/store/apps/developer?id=LANRIDOR,+Llc");
			}
			else
				if(Application.companyName.Replace(" ",string.Empty)=="DorsaTix")
			{
				Application.OpenURL("https://play.google.com/store/apps/developer?id=DorsaTix");
			}
			else
				if(Application.companyName.Replace(" ",string.Empty)=="TalneLor")
			{
				Application.OpenURL("https://play.google.com/store/apps/developer?id=TalneLor");
			}
			else
				if(Application.companyName.Replace(" ",string.Empty)=="ZendeVex")
			{
				Application.OpenURL("https://play.google.com/store/apps/developer?id=ZendeVex");
			}
			else
				if(Application.companyName.Replace(" ",string.Empty)=="BribeRio" || Application.companyName.Replace(" ",string.Empty)=="ValdaBex"  )
			{
				Application.OpenURL("https://play.google.com/store/apps/developer?id=BribeRio");
			}
			else
				if(Application.companyName.Replace(" ",string.Empty)=="NorroTec")
			{
				Application.OpenURL("https://play.google.com/store/apps/developer?id=NorroTec");
			}
			else
				if(Application.companyName.Replace(" ",string.Empty)=="ValdaTix")
			{
				// As above, the store developer id here is not the company name used for matching.
				Application.OpenURL("https://play.google.com/store/apps/developer?id=Cartoon+World+Games");
			}
			else
				if(Application.companyName.Replace(" ",string.Empty)=="FenviVo")
			{
				Application.OpenURL("https://play.google.com/store/apps/developer?id=Big%20Mad%20Games");
			}
			else
				if(Application.companyName.Replace(" ",string.Empty)=="GalnoNor")
			{
				Application.OpenURL("https://play.google.com/store/apps/developer?id=Pixel%20Island");
			}
			else
				if(Application.companyName.Replace(" ",string.Empty)=="TorsaVia")
			{
				// This entry and the next use the store's dev path with a developer id instead of
				// the developer path with a name.
				Application.OpenURL("https://play.google.com/store/apps/dev?id=DEVELOPER_ID_1");
			}
			else
				if(Application.companyName.Replace(" ",string.Empty)=="BranoTor")
			{
				Application.OpenURL("https://play.google.com/store/apps/dev?id=DEVELOPER_ID_2");
			}

						else
				if(Application.companyName.Replace(" ",string.Empty)=="IxdaLix")
			{
				// This company has no row in OpenPolicy's table, so its policy link comes only
				// from GBNHZinit.
				Application.OpenURL("https://play.google.com/store/apps/developer?id=Fair+Casino+Games");
			}
			else
				if(Application.companyName.Replace(" ",string.Empty)=="IxsaRo")
			{
				Application.OpenURL("https://play.google.com/store/apps/developer?id=Wild%20Animals%20Life");
			}
			else
				if(Application.companyName.Replace(" ",string.Empty)=="CalroLor")
			{
				Application.OpenURL("https://play.google.com/store/apps/developer?id=Go%20Reality");
			}
			else
				if(Application.companyName.Replace(" ",string.Empty)=="MelleTo")
			{
				Application.OpenURL("https://play.google.com/store/apps/developer?id=Life%20Sim%20Games");
			}
			else
				if(Application.companyName.Replace(" ",string.Empty)=="TorroVik")
			{
				// This is the last branch; a company that matches none of these opens no page.
				Application.OpenURL("https://play.google.com/store/apps/developer?id=TorroVik");
			}
		}
	


	}



}
