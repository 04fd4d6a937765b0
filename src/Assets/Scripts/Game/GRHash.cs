using System;
using System.Security.Cryptography;
using System.Text;

public class GRHash {
	// A stable hex digest of the string, used as a PlayerPrefs key.
	public static string GetHash(string input){
		return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input))).ToLowerInvariant();
	}
}
