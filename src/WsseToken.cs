/*
 * Builds WSSE UsernameToken header values. The constructor sets the UTC timestamp and a fresh
 * nonce before the digest, because the digest is the Base64 SHA-1 of nonce + createdAt + password.
 * getWsseHeader formats the username, digest, nonce and timestamp into the X-WSSE value.
 * getAuthorizationHeader returns the fixed profile string.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public class WsseToken
{
	public const string HEADER_AUTHORIZATION = "Authorization";
	public const string HEADER_WSSE = "X-WSSE";
	private const string dateFormat = "yyyy-MM-dd'T'HH:mm:ss'Z'";
	private string username;
	private string password;
	private string nonce;
	private string createdAt;
	private string digest;


	public WsseToken(string username, string password) 
	{
		this.username = username;
		this.password = password;
		createdAt = generateTimestamp();
		nonce = generateNonce();
		digest = generateDigest();
	}
	
	public string getWsseHeader() 
	{
		string wsseData = string.Empty;
		wsseData += "UsernameToken Username=\"";
		wsseData += username;
		wsseData += "\", PasswordDigest=\"";
		wsseData += digest;
		wsseData += "\", Nonce=\"";
		// The header carries the Base64 of the nonce's hex text, while the digest hashes the hex
		// text itself.
		wsseData += Convert.ToBase64String(Encoding.UTF8.GetBytes(nonce));
		wsseData += "\", Created=\"";
		wsseData += createdAt;
		wsseData += "\"";
				
		return wsseData;
	}
	
	public string getAuthorizationHeader() 
	{
		return "WSSE profile=\"UsernameToken\"";
	}
	
	private string generateNonce() 
	{
		string nonce = string.Empty;

		byte[] randomBytes = new byte[10];
		using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider()) {
			rng.GetBytes(randomBytes);
		}

		// Ten random bytes become 20 uppercase hex characters.
		for (var i = 0; i < 10; i++) {
			nonce += randomBytes[i].ToString("X2");
		}
		
		return nonce;
	}
	
	private string generateTimestamp() 
	{
		return DateTime.UtcNow.ToString(dateFormat, System.Globalization.CultureInfo.InvariantCulture);
	}
	
	private string generateDigest() 
	{
		string digest = null;
		
		try {
			SHA1Managed sha1 = new SHA1Managed();
			byte[] hash = sha1.ComputeHash(Encoding.UTF8.GetBytes(nonce + createdAt + password));
			digest = Convert.ToBase64String(hash);
		}
		catch (Exception e) {
			// If hashing throws, the digest stays null.
			Debug.Log(e.StackTrace);
		}
		
		return digest;
	}
}
