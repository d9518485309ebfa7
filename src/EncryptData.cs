/*
 * Turns level map XML files into encrypted text files for Resources, and provides matching DES
 * encrypt and decrypt helpers. The output of EncryptString is exactly the input format that
 * DecryptString expects.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public class EncryptData : MonoBehaviour {
	// Use this for initialization
	void Start() {
		// Levels are numbered from 1 and padded to three digits, so 7 becomes Level007, 42 becomes
		// Level042 and 108 becomes Level108.
		for (int i = 1; i <= LevelButtonManager.levelCount; i++) {
			string name = i.ToString();
			if (name.Length == 1) {
				name = "Level00" + name;
			} else if (name.Length == 2) {
				name = "Level0" + name;
			} else {
				name = "Level" + name;
			}
			FileStream fs = new FileStream("E:/android/work20150526/108StoneAgeSolitaire/Map/" + name + ".xml", FileMode.Open, FileAccess.Read);
			StreamReader sr = new StreamReader(fs);
			string str = sr.ReadToEnd();

			FileStream fs1 = new FileStream("E:/android/work20150526/108StoneAgeSolitaire/Assets/Resources/Map/" + name + ".txt", FileMode.Create, FileAccess.Write);
			StreamWriter sw = new StreamWriter(fs1);
			sw.Write(EncryptString(str, "YOUR_KEY"));
			sw.Close();
			fs1.Close();
		}
	}

	/// <summary>
	/// The key string must give exactly 8 ASCII bytes, because DES uses that size for both the Key
	/// and the IV, and the same bytes are used for both.
	/// </summary>
	public static string EncryptString(string input, string sKey) {
		byte[] data = Encoding.UTF8.GetBytes(input);
		using (DESCryptoServiceProvider des = new DESCryptoServiceProvider()) {
			des.Key = Encoding.ASCII.GetBytes(sKey);
			des.IV = Encoding.ASCII.GetBytes(sKey);
			ICryptoTransform desencrypt = des.CreateEncryptor();
			byte[] result = desencrypt.TransformFinalBlock(data, 0, data.Length);
			// The result is upper-case hex pairs joined by dashes; for example, bytes 0x1A and
			// 0xFF become "1A-FF".
			return System.BitConverter.ToString(result);
		}
	}
	public static string DecryptString(string input, string sKey) {
		// This reverses the dash-separated hex from EncryptString, so "1A-FF" parses back into the
		// bytes 26 and 255 before decryption.
		string[] sInput = input.Split("-".ToCharArray());
		byte[] data = new byte[sInput.Length];
		for (int i = 0; i < sInput.Length; i++) {
			data[i] = byte.Parse(sInput[i], System.Globalization.NumberStyles.HexNumber);
		}
		using (DESCryptoServiceProvider des = new DESCryptoServiceProvider()) {
			des.Key = Encoding.ASCII.GetBytes(sKey);
			des.IV = Encoding.ASCII.GetBytes(sKey);
			ICryptoTransform desencrypt = des.CreateDecryptor();
			byte[] result = desencrypt.TransformFinalBlock(data, 0, data.Length);
			return Encoding.UTF8.GetString(result);
		}
	}
}
