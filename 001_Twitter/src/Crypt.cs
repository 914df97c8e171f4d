/*
 * Stores strings, ints and floats in PlayerPrefs with both the preference name and the value
 * encrypted. Every accessor runs the caller's key through Encrypt and uses the Base64 result as
 * the real PlayerPrefs name; because key and IV are fixed, the same key always maps to the same
 * name. Values are always saved as encrypted text, and the typed getters decrypt and then parse,
 * falling back to 0 or a caller-given default.
 */
using System;
using System.Security.Cryptography;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// Holds no instance state; every member is static and is called as Crypt.X.
/// </summary>
class Crypt : MonoBehaviour {

	//暗号の為のキー値
	static string sKy = "REPLACE_WITH_32_CHAR_SECRET_KEY_";

	//暗号の為の初期化ベクトル
	static string sIV = "REPLACE_WITH_32_CHAR_SECRET_IV__";




	/// <summary>
	/// 指定したキーに対応する値を取得する
	/// </summary>
	/// <param name="key">キー値</param>
	/// <param name="def">キーが存在しない場合の値</param>
	/// <returns>キーに対する値。キーが存在しない場合は、defを返却します。</returns>
	public static string GetString(string key, string def)
	{
		// 引数のキー文字列を暗号化して、
		// 応答が存在する場合はデータを復号化して、返却値に設定する
		string cryptKey = Encrypt(key);
		// Example: GetString("partyname", "") looks up the encrypted form of "partyname"; if that
		// entry is missing the default is returned without decrypting anything.
		return PlayerPrefs.HasKey(cryptKey) ? Decrypt(PlayerPrefs.GetString(cryptKey)) : def;
	}

	/// <summary>
	/// Unlike the overload with def, no HasKey check is made, so a missing entry's empty
	/// PlayerPrefs string goes straight to Decrypt.
	/// </summary>
	public static string GetString(string key )
	{
		string cryptKey = Encrypt( key );
		return Decrypt( PlayerPrefs.GetString( cryptKey) );
	}

	/// <summary>
	/// 指定したキーに対応する値(int)を取得する
	/// </summary>
	/// <param name="key">キー値</param>
	/// <returns>キーに対する値</returns>
	public static int GetInt( string key )
	{
		string cryptKey = Encrypt( key );
		if( !PlayerPrefs.HasKey( cryptKey ) ) return 0;

		int ret;
		// Text that does not parse as an int also yields 0, so a stored zero cannot be told apart
		// from a missing or bad entry; the overload below returns def in both cases.
		if(Int32.TryParse(Decrypt(PlayerPrefs.GetString(cryptKey)), out ret))
		{
			return ret;
		}else{
			return 0;
		}
	}

	public static int GetInt(string key, int def)
	{
		string cryptKey = Encrypt(key);
		if (!PlayerPrefs.HasKey(cryptKey)) return def;
		int ret;
		if(Int32.TryParse(Decrypt(PlayerPrefs.GetString(cryptKey)), out ret) ){
			return ret;
		}else{
			return def;
		}
	}


	/// <summary>
	/// 指定したキーに対応する値(float)を取得する
	/// </summary>
	/// <param name="key">キー値</param>
	/// <returns>キーに対する値</returns>
	public static float GetFloat( string key )
	{
		string cryptKey = Encrypt( key );
		if( !PlayerPrefs.HasKey( cryptKey ) ) return 0f;

		float ret;
		// Same fallbacks as GetInt: 0f for a missing key or for text that Single.TryParse rejects.
		if(Single.TryParse(Decrypt(PlayerPrefs.GetString(cryptKey)), out ret))
		{
			return ret;
		}else{
			return 0f;
		}
	}

	public static float GetFloat(string key, float def)
	{
		string cryptKey = Encrypt(key);
		if (!PlayerPrefs.HasKey(cryptKey)) return def;

		float ret;
		if(Single.TryParse(Decrypt(PlayerPrefs.GetString(cryptKey)), out ret) ){
			return ret;
		}else{
			return def;
		}
	}

	/// <summary>
	/// [Debug用]暗号化された状態のデータを取得する
	/// </summary>
	/// <param name="key">キー値</param>
	/// <returns>暗号化された状態のデータ</returns>
	public static string GetRaw(  string key )
	{
		string cryptKey = Encrypt( key );
		// Returns the stored Base64 ciphertext as is, or an empty string when the encrypted name
		// is absent.
		return PlayerPrefs.HasKey( cryptKey ) ? PlayerPrefs.GetString( cryptKey ) : string.Empty;
	}

	/// <summary>
	/// キーに対応するデータを暗号化して設定します。
	/// </summary>
	/// <param name="key">キー値</param>
	/// <param name="val">設定するデータ</param>
	public static void SetString( string key, string val )
	{
		string cryptKey = Encrypt( key );
		PlayerPrefs.SetString( cryptKey, Encrypt( val ) );
	}

	/// <summary>
	/// キーに対応するデータを暗号化して設定します。
	/// </summary>
	/// <param name="key">キー値</param>
	/// <param name="val">設定するデータ</param>
	public static void SetInt( string key, int val )
	{
		string cryptKey = Encrypt( key );
		// Numbers go in as encrypted decimal text through SetString, never as PlayerPrefs ints, so
		// the typed getters parse them back from that text.
		PlayerPrefs.SetString( cryptKey, Encrypt( val.ToString() ) );
	}

	/// <summary>
	/// キーに対応するデータを暗号化して設定します。
	/// </summary>
	/// <param name="key">キー値</param>
	/// <param name="val">設定するデータ</param>
	public static void SetFloat( string key, float val )
	{
		string cryptKey = Encrypt( key );
		PlayerPrefs.SetString( cryptKey, Encrypt( val.ToString() ) );
	}


	/// <summary>
	/// 指定したキーが存在するかチェックします
	/// </summary>
	/// <param name="key">キー値</param>
	/// <returns>true:存在する、false:存在しない</returns>
	public static bool HasKey( string key )
	{
		string cryptKey = Encrypt( key );
		return PlayerPrefs.HasKey( cryptKey );
	}


	/// <summary>
	/// Because key and IV never change, equal input always gives equal Base64 output, which is what
	/// lets an encrypted key serve as a stable PlayerPrefs name.
	/// </summary>
	public static String Encrypt(String prm_text_to_encrypt) {
		//文字列→暗号化
		string sSourceData =prm_text_to_encrypt;
		
		RijndaelManaged Rijndael = new RijndaelManaged();
		
		Rijndael.Padding = PaddingMode.PKCS7;
		Rijndael.Mode = CipherMode.CFB;
		Rijndael.KeySize = 256;
		// With a 256-bit key and block, the UTF-8 bytes of sKy and sIV must each be 32 bytes long
		// to be accepted.
		Rijndael.BlockSize = 256;
		
		byte[] key =new byte[0];
		byte[] IV =new byte[0];
		
		byte[] encrypted;
		byte[] toEncrypt;
		
		//Key and IV
		key = System.Text.Encoding.UTF8.GetBytes(sKy);
		IV = System.Text.Encoding.UTF8.GetBytes(sIV);
		
		ICryptoTransform encryptor = Rijndael.CreateEncryptor(key, IV);
		
		MemoryStream msEncrypt = new MemoryStream();
		CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write);
		
		toEncrypt = System.Text.Encoding.UTF8.GetBytes(sSourceData);
		
		csEncrypt.Write(toEncrypt, 0, toEncrypt.Length);
		// Writes the padded final block; without it the tail of the ciphertext would be missing
		// from msEncrypt.
		csEncrypt.FlushFinalBlock();
		
		encrypted = msEncrypt.ToArray();
		
		return System.Convert.ToBase64String(encrypted);
	}

	public static String Decrypt(String prm_text_to_decrypt) {
		//復号化
		string sSourceData =prm_text_to_decrypt;
		
		RijndaelManaged Rijndael = new RijndaelManaged();
		Rijndael.Padding = PaddingMode.PKCS7;
		Rijndael.Mode = CipherMode.CFB;
		Rijndael.KeySize = 256;
		Rijndael.BlockSize = 256;
		
		
		byte[] key = new byte[0];
		byte[] IV = new byte[0];
		
		byte[] toEncryptArray;
		
		//Key and IV
		key = System.Text.Encoding.UTF8.GetBytes(sKy);
		IV = System.Text.Encoding.UTF8.GetBytes(sIV);
		
		ICryptoTransform desdecrypt = Rijndael.CreateDecryptor(key, IV);
		
		toEncryptArray = Convert.FromBase64String(sSourceData);
		//CryptoStream使用してdecrypted配列に複合済みデータを格納する
		byte[] decrypted = new byte[toEncryptArray.Length];
		MemoryStream msDecrypt = new MemoryStream(toEncryptArray);
		CryptoStream csDecrypt = new CryptoStream(msDecrypt, desdecrypt, CryptoStreamMode.Read);
		
		// The buffer is as long as the ciphertext, which is at least the plaintext length, so
		// bytes the read leaves unfilled stay zero.
		csDecrypt.Read(decrypted, 0, decrypted.Length);
		
		// TrimEnd drops those zero bytes, and with them any NUL characters that really ended the
		// stored text.
		return System.Text.Encoding.UTF8.GetString(decrypted).TrimEnd('\0');
	}





}
