/*
 * Hashes a password with an optional salt appended as password{salt}. It hashes the salted UTF-8
 * bytes once with SHA-512, then hashes the previous digest followed by the salted bytes again and
 * again, and returns the result as Base64. Any exception is logged and the empty string is
 * returned.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public class WSSEUtil
{
	public WSSEUtil ()
	{
	}

	public static string HashPassword (string clearPassword, string salt) 
	{
		string hashedpassword = string.Empty;

		try {
			string saltedClearPassword = null;
			if (string.IsNullOrEmpty(salt)) {
				saltedClearPassword = clearPassword;
			} else {
				saltedClearPassword = clearPassword + "{" + salt + "}";
			}
			SHA512Managed sha512 = new SHA512Managed();
			byte[] clearnberPasswordBytes = Encoding.UTF8.GetBytes(saltedClearPassword);
			byte[] dataHashed = sha512.ComputeHash(clearnberPasswordBytes);

			// Starts at 1 because the first hash already ran above, giving 5000 hashes in total.
			for (int i = 1; i < 5000; i++) {
				byte[] to_be_hashed = new byte[dataHashed.Length + clearnberPasswordBytes.Length];
				Array.Copy(dataHashed,0,to_be_hashed,0,dataHashed.Length);
				Array.Copy(clearnberPasswordBytes,0,to_be_hashed,dataHashed.Length,clearnberPasswordBytes.Length);
				dataHashed = sha512.ComputeHash(to_be_hashed);
			}

			hashedpassword = Convert.ToBase64String(dataHashed);
		}
		catch (Exception e) {
			Debug.Log(e.StackTrace);
		}
		
		return hashedpassword;
	}
}
