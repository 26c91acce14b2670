/*
 * Hashes a file's contents with MD5 and returns the digest as hex text. A missing file returns
 * null, and any other failure is rethrown with its message prefixed.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

/// <summary>   
/// MD5加密   
/// </summary>   
public class MD5Util  {


	public MD5Util ()
	{
	}

	 public static string GetMD5HashFromFile(string fileName)   
	{   
		try  
		{   
			if(!File.Exists(fileName))   
			{   
				return null;   
			}

			FileStream file = new FileStream(fileName, FileMode.Open);   
			MD5 md5 = new MD5CryptoServiceProvider();   
			byte[] retVal = md5.ComputeHash(file);   
			file.Close();


			StringBuilder sb = new StringBuilder();   
			for (int i = 0; i < retVal.Length; i++)   
			{   
				// "x2" writes each byte as two lowercase hex digits, so a 16-byte digest becomes
				// 32 characters.
				sb.Append(retVal[i].ToString("x2"));   
			}   
			return sb.ToString();   
		}   
		catch (Exception ex)   
		{   
			throw new Exception("GetMD5HashFromFile() fail,error:" + ex.Message);   
		}   
	}
}
