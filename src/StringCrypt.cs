/*
 * Encrypts and decrypts strings with Rijndael, using the UTF-8 bytes of a string as the key and
 * returning ciphertext as Base64.
 */
using System.Text;
using System.Security.Cryptography;

public class StringCrypt {
    private RijndaelManaged _rijndaelManaged;

    public StringCrypt (string key) {
        //Convert the key string into it's Byte[] counterpart.
        byte[] keyBytes = Encoding.UTF8.GetBytes(key);

        //Instantiate the cipher.
        _rijndaelManaged = new RijndaelManaged();
        // Rijndael accepts only 16, 24 or 32 byte keys, so a key string of any other byte length
        // throws here.
        _rijndaelManaged.Key = keyBytes;
        // ECB takes no IV, so one instance can decrypt what it encrypted without storing one, and
        // equal inputs give equal outputs.
        _rijndaelManaged.Mode = CipherMode.ECB;
        _rijndaelManaged.Padding = PaddingMode.PKCS7;
    }

    public string Encrypt (string input) {
        //Convert the input string into it's Byte[] counterpart.
        byte[] inputBytes = Encoding.UTF8.GetBytes(input);
        //Instantiate the encryptor
        ICryptoTransform encryptor = _rijndaelManaged.CreateEncryptor();
        //Run the algorithm.
        byte[] outputBytes = encryptor.TransformFinalBlock(inputBytes, 0, inputBytes.Length);

        //Return the output as a Base64 string.
        return System.Convert.ToBase64String(outputBytes, 0, outputBytes.Length);
    }

    public string Decrypt (string input) {
        // The input must be Base64 produced by Encrypt with the same key, or decoding or padding
        // removal throws.
        byte[] inputBytes = System.Convert.FromBase64String(input);
        //Instantiate the decryptor
        ICryptoTransform decryptor = _rijndaelManaged.CreateDecryptor();
        //Run the algorithm
        byte[] outputBytes = decryptor.TransformFinalBlock(inputBytes, 0, inputBytes.Length);
        return Encoding.UTF8.GetString(outputBytes);
    }
}
