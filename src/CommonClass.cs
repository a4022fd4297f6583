using UnityEngine;
using System.Collections;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Shared helpers for iTween tweens and the symmetric string cipher.
/// </summary>
public class CommonClass : MonoBehaviour
{

    System.Text.StringBuilder builder = new System.Text.StringBuilder();
    MD5 md5 = MD5.Create();

	void Start()
	{
	}

    // Update is called once per frame
    void Update()
    {
    }

    //找场景上拥有AI脚本的物体然后加入到指定列表
    public void FindSimNameOBJToList()
    {
    }

    /// <summary>
    /// Only waits; a caller gets the delay by yielding on this coroutine.
    /// </summary>
    public IEnumerator WaitRunEmpty(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
    }

    public void ITWMoveBox(GameObject box, Vector3 vecTagetPos,float speed)
    {
        Hashtable itwParms = new Hashtable();
        itwParms.Add("easeType", iTween.EaseType.linear);
        itwParms.Add("speed", speed);
        // Completion callbacks go to this helper's object, but no oncomplete name is given here.
        itwParms.Add("oncompletetarget", this.gameObject);
        itwParms.Add("position", vecTagetPos);
        iTween.MoveTo(box, itwParms);

    }

    //解密
    public static string DecryptString(string Message)
    {
        byte[] Results;
        UTF8Encoding UTF8 = new UTF8Encoding();

        // Step 1. We hash the passphrase using MD5
        // We use the MD5 hash generator as the result is a 128 bit byte array
        // which is a valid length for the TripleDES encoder we use below

        MD5CryptoServiceProvider HashProvider = new MD5CryptoServiceProvider();
        // The key is an MD5 digest of a fixed passphrase, which gives 16 bytes, a valid two-key
        // TripleDES length; EncryptString must use the same passphrase or decrypting fails.
        byte[] TDESKey = HashProvider.ComputeHash(UTF8.GetBytes("PASSPHRASE_PLACEHOLDER"));

        // Step 2. Create a new TripleDESCryptoServiceProvider object
        TripleDESCryptoServiceProvider TDESAlgorithm = new TripleDESCryptoServiceProvider();

        // Step 3. Setup the decoder
        TDESAlgorithm.Key = TDESKey;
        // ECB with PKCS7 must match EncryptString exactly; with ECB, equal plaintext blocks give
        // equal ciphertext blocks.
        TDESAlgorithm.Mode = CipherMode.ECB;
        TDESAlgorithm.Padding = PaddingMode.PKCS7;

        // Step 4. Convert the input string to a byte[]
        byte[] DataToDecrypt = System.Convert.FromBase64String(Message);

        // Step 5. Attempt to decrypt the string
        try
        {
            // A wrong key or corrupt padding throws here, and the exception still passes through
            // the cleanup in finally.
            ICryptoTransform Decryptor = TDESAlgorithm.CreateDecryptor();
            Results = Decryptor.TransformFinalBlock(DataToDecrypt, 0, DataToDecrypt.Length);
        }
        finally
        {
            // Clear the TripleDes and Hashprovider services of any sensitive information
            TDESAlgorithm.Clear();
            HashProvider.Clear();
        }

        // Step 6. Return the decrypted string in UTF8 format
        return UTF8.GetString(Results);
    }

    //加密
    public static string EncryptString(string Message)
    {
        byte[] Results;
        UTF8Encoding UTF8 = new UTF8Encoding();

        // Step 1. We hash the passphrase using MD5
        // We use the MD5 hash generator as the result is a 128 bit byte array
        // which is a valid length for the TripleDES encoder we use below

        MD5CryptoServiceProvider HashProvider = new MD5CryptoServiceProvider();
        // Must hash to the same key as DecryptString for strings to round-trip.
        byte[] TDESKey = HashProvider.ComputeHash(UTF8.GetBytes("PASSPHRASE_PLACEHOLDER"));

        // Step 2. Create a new TripleDESCryptoServiceProvider object
        TripleDESCryptoServiceProvider TDESAlgorithm = new TripleDESCryptoServiceProvider();

        // Step 3. Setup the encoder
        TDESAlgorithm.Key = TDESKey;
        TDESAlgorithm.Mode = CipherMode.ECB;
        TDESAlgorithm.Padding = PaddingMode.PKCS7;

        // Step 4. Convert the input string to a byte[]
        byte[] DataToEncrypt = UTF8.GetBytes(Message);

        // Step 5. Attempt to encrypt the string
        try
        {
            ICryptoTransform Encryptor = TDESAlgorithm.CreateEncryptor();
            // PKCS7 always adds padding, so 8 input bytes become 16 output bytes before Base64.
            Results = Encryptor.TransformFinalBlock(DataToEncrypt, 0, DataToEncrypt.Length);
        }
        finally
        {
            // Clear the TripleDes and Hashprovider services of any sensitive information
            TDESAlgorithm.Clear();
            HashProvider.Clear();
        }

        // Step 6. Return the encrypted string as a base64 encoded string
        return System.Convert.ToBase64String(Results);
    }

    //缩放
    public void ITWZoomInBox(GameObject box, Vector3 vecScaleTo, float speed)
    {
        Hashtable itwParms = new Hashtable();
        itwParms.Add("easeType", iTween.EaseType.linear);
        itwParms.Add("speed", speed);
        itwParms.Add("oncompletetarget", this.gameObject);
        itwParms.Add("scale", vecScaleTo);
        iTween.ScaleTo(box, itwParms);

    }

    public void ITWMoveTo(GameObject objThis,Vector3 vecTagetPos,float speed,string completeFunction)
    {
        Hashtable itwParms = new Hashtable();
        itwParms.Add("easeType", iTween.EaseType.linear);
        itwParms.Add("speed", speed);
        // The completion method is looked up by name on the tweened object.
        itwParms.Add("oncomplete", completeFunction);  //调用下一个
        itwParms.Add("position", vecTagetPos);
        iTween.MoveTo(objThis, itwParms); 
    }
    public void ITWMoveBy(GameObject objThis, float x, float speed, string completeFunction)
    {
        Hashtable itwParms = new Hashtable();
        itwParms.Add("easeType", iTween.EaseType.linear);
        itwParms.Add("speed", speed);
        itwParms.Add("oncomplete", completeFunction);  //调用下一个
        itwParms.Add("x", x);
        // Moves along x only, relative to the current position.
        iTween.MoveBy(objThis, itwParms);
    }

    public void ITScaleTo(GameObject objThis, Vector3 scaleTo, float speed, string completeFunction)
    {
        Hashtable itwParms = new Hashtable();
        itwParms.Add("easeType", iTween.EaseType.linear);
        itwParms.Add("speed", speed);
        itwParms.Add("oncomplete", completeFunction);  //调用下一个
        itwParms.Add("scale", scaleTo);
        iTween.ScaleTo(objThis, itwParms);
    }

}
