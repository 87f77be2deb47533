/*
 * Builds and checks serial strings tied to a base string: the MD5 of the base string is split into
 * four 32-bit numbers, which are mixed with the numeric id into four values and appended as hex
 * after the six-digit id. Check rebuilds the serial from the id at its front and compares.
 */
using System;
using System.Security.Cryptography;
using System.Globalization;

public class Serial {
	private string _baseString;
	public Serial(string baseString) {
		_baseString = baseString;
	}
	public string Generate(int id) {
		string sum = Md5Sum(_baseString);
		long part0 = Int64.Parse(sum.Substring(0, 8), NumberStyles.HexNumber);
		long part1 = Int64.Parse(sum.Substring(8, 8), NumberStyles.HexNumber);
		long part2 = Int64.Parse(sum.Substring(16, 8), NumberStyles.HexNumber);
		long part3 = Int64.Parse(sum.Substring(24, 8), NumberStyles.HexNumber);
		long sNum0 = ((part0/(part2 + 1)) % 24572) ^ id;
		long sNum1 = (((part1/(sNum0 + 1))*2) % 31847) ^ id + sNum0;
		// Divides by id, so an id of 0 throws, and Check then returns false; + and * bind tighter
		// than ^ in these lines.
		long sNum2 = (((part2/id)*2) % 32714) ^ id * sNum0;
		long sNum3 = (((part3/(sNum2 + 1))*3) % 29472) ^ (id ^ sNum1);
		sNum0 = (((part0/(sNum3 + 1))*2) % 31594) ^ (id ^ sNum2);
		string s0 = sNum0.ToString("X4");
		string s1 = sNum1.ToString("X4");
		string s2 = sNum2.ToString("X4");
		string s3 = sNum3.ToString("X4");
		string base10 = id.ToString("000000") + s0 + s1 + s2 + s3;
		base10 = base10.Insert(7, "-");
		base10 = base10.Insert(15, "-");
		return base10;
	}
	public bool Check(string serial) {
		try {
			string sNum = serial.Replace("-", string.Empty);
			int id = Int32.Parse(sNum.Substring(0, 6));
			string checkSerial = Generate(id);
			return string.Equals(checkSerial.Replace("-", string.Empty), sNum, StringComparison.OrdinalIgnoreCase);
		} catch {
			return false;
		}
	}
	public string Md5Sum(string strToEncrypt) {
		byte[] hashBytes = MD5.Create().ComputeHash(System.Text.Encoding.UTF8.GetBytes(strToEncrypt));
		string computedHash = "";
		foreach (byte b in hashBytes)
			computedHash += b.ToString("x2");
		return computedHash;
	}
}
