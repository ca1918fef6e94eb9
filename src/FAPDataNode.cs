/*
 * Value types that copy fields out of decoded JSON Hashtables: a company entry with its product
 * list, a product with its features, colours and buttons, one feature with its text and position,
 * and a message. Each struct has one constructor that reads its keys from a table and one that
 * takes every field directly.
 */
using System.Collections;

public class FAPDataNode {

	public struct SModelDetailNode
	{
		public string company;
		public string logo;
		public string tel;
		public string web;
		public string email;
		public string mail;
		public string text;
		
		public ArrayList product;
		
		public SModelDetailNode(Hashtable table)
		{
			
			// String fields call ToString on each lookup, so a missing key yields null and throws
			// NullReferenceException. The table must hold every key read here.
			company = table["company"].ToString ();
			logo = table["logo"].ToString ();
			tel = table["tel"].ToString ();
			web = table["web"].ToString ();
			email = table["email"].ToString ();
			mail = table["mail"].ToString ();
			text = table["text"].ToString ();
			
			// List fields use an as cast instead, so a missing key, or a value that is not an
			// ArrayList, leaves the field null without throwing.
			product = table["product"] as ArrayList;
		}
		
		
		public SModelDetailNode(string company,string logo,string tel,string web,string email,string mail,string text,ArrayList product)
		{
			
			this.company = company;
			this.logo = logo;
			this.tel = tel;
			this.web = web;
			this.email = email;
			this.mail = mail;
			this.text= text;
			
			this.product = product;
			
		}
	}


	public struct ProductInfo
	{
		public string name;
		public string respath;
		
        public ArrayList feature;
        public ArrayList color;  
        public string buttonsp;  
        public ArrayList buttons;

        public ProductInfo(Hashtable table)
        {
            name = table["name"].ToString ();
			respath = table["respath"].ToString ();

            feature = table["feature"] as ArrayList;
            color = table["color"] as ArrayList;  
            buttonsp = table["buttonsp"].ToString ();  
            buttons = table["buttons"] as ArrayList;
        }


        public ProductInfo(string name, string respath, ArrayList feature, ArrayList color, string buttonsp,ArrayList buttons)
        {
            this.name = name;
            this.respath = respath;
            this.feature = feature;
            this.color = color;
            this.buttonsp = buttonsp;
            this.buttons = buttons;
        }
	}


    //一般情报
    public struct ProductFeature
    {
        public string title;
        public string info;
        public ArrayList position;

        public ProductFeature(Hashtable table)
        {
            title = table["title"].ToString ();
            info = table["info"].ToString ();
            // ProductFeature.SetFeaturePosition parses entries 0, 1 and 2 of this list as floats
            // for the feature's local position, so the list needs at least three numeric entries.
            position = table["position"] as ArrayList;
        }


        public ProductFeature(string title, string info, ArrayList position)
        {
            this.title = title;
            this.info = info;
            this.position = position;
        }
    }

	public struct SMessgae {
		public string app_id;
		public string sender_phone_email;
		public string summary;
		
		public SMessgae(Hashtable table){
			
			app_id = table["app_id"].ToString ();
			sender_phone_email = table["sender_phone_email"].ToString ();
			summary = table["summary"].ToString ();

		}

		public SMessgae(string app_id,string sender_phone_email,string summary){
			this.app_id = app_id;
			this.sender_phone_email = sender_phone_email;
			this.summary = summary;
		}
	}
}
