/*
 * Shows a random tip on start. It parses the Tip text resource as XML and shows the showmatter
 * attribute of the matching t<index> child of any tip element.
 */
using Mono.Xml;
using System.Security;
using UnityEngine;

public class UIShowTip : MonoBehaviour
{
    public int nTipMax;
	// Use this for initialization
	void Start () {
        SecurityParser securityParser = new SecurityParser();
        securityParser.LoadXml(Resources.Load("Tip").ToString());
        SecurityElement root = securityParser.ToXml();
        // The integer Random.Range excludes its upper bound, hence the +1. With nTipMax = 4, the
        // index is 0 to 4.
        int nTipIndex = Random.Range(0, nTipMax+1);
	    foreach (SecurityElement Child in root.Children)
	    {
	        if (Child.Tag=="tip")
	        {
	            foreach (SecurityElement Chichild in Child.Children)
	            {
	                if (Chichild.Tag == "t"+nTipIndex.ToString())
	                {
                        GetComponent<UILabel>().text = Chichild.Attribute("showmatter");
                    }
	            }
	        }
	    }
	}

    // Update is called once per frame
    void Update()
    {

    }
}
