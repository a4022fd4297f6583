/*
 * Cuts one sprite out of a texture atlas. It loads the atlas texture and a text asset at the same
 * resource path, parses that text as XML, and finds the TextureAtlas child whose n attribute
 * matches. It then copies that rectangle pixel by pixel into a new texture and wraps the result in
 * a centre-pivoted sprite.
 */
using UnityEngine;
using System.Xml;
//截图
public class LoadClipSprite : MonoBehaviour
{
    Texture2D newTexture;
    Texture2D resTexture;
    Color color;
    string picName;
    int picPos_x;
    int picPos_y;
    int picWidth;
    int picHeight;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public Sprite LoadClipSpr(string strSpriteName, string strTextureAtlas)
    {
        resTexture = Resources.Load<Texture2D>(strTextureAtlas);
        // This empty sprite is returned when no entry matches the requested name.
        Sprite clipSprite = new Sprite();
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;
        #region 在iOS等设备上打包运行却找不到文件的解决办法
        // Reading the XML through Resources as a TextAsset means the same resource path serves
        // both the texture and its layout.
        string strText = Resources.Load<TextAsset>(strTextureAtlas).ToString();
        xmlDoc.LoadXml(strText);
        #endregion
        XmlNode xmlNode = xmlDoc.SelectSingleNode("TextureAtlas");
        XmlNodeList nodeList = xmlNode.ChildNodes;
        foreach (XmlNode item in nodeList)
        {
            // The cast requires every child of TextureAtlas to be an element.
            XmlElement xmlElement = (XmlElement)item;
            picName = xmlElement.GetAttribute("n");
            // There is no break, so if the name appears twice the later entry wins.
            if (picName == strSpriteName)
            {
                Debug.Log("Name=" + xmlElement.GetAttribute("n"));

                picPos_x = System.Convert.ToInt32(xmlElement.GetAttribute("x"));
                picPos_y = System.Convert.ToInt32(xmlElement.GetAttribute("y"));
                picWidth = System.Convert.ToInt32(xmlElement.GetAttribute("w"));
                picHeight = System.Convert.ToInt32(xmlElement.GetAttribute("h"));

                newTexture = new Texture2D(picWidth, picHeight);

                // The atlas coordinates count y from the top, while GetPixel counts from the
                // bottom. GetPixel also needs the atlas texture to be readable.
                for (int i = picPos_y; i < picPos_y + picHeight; i++)
                {
                    for (int j = picPos_x; j < picPos_x + picWidth; j++)
                    {
                        // For example, with a 256-pixel-high atlas, an entry at y = 0 reads
                        // texture row 255.
                        color = resTexture.GetPixel(j, resTexture.height - 1 - i);

                        // Writes the rows flipped within the cut as well, so with a height of 32
                        // the first atlas row lands at row 31.
                        newTexture.SetPixel(j - picPos_x, picHeight - 1 - (i - picPos_y), color);

                    }
                }
                newTexture.Apply();
                clipSprite = Sprite.Create(newTexture, new Rect(0.0f, 0.0f, newTexture.width, newTexture.height), new Vector2(0.5f, 0.5f));
            }

        }


        return clipSprite;
    }


}
