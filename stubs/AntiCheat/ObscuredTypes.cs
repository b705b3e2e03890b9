// Stand-in for Anti-Cheat Toolkit's obscured types (CodeStage.AntiCheat.ObscuredTypes): values kept
// XOR-encoded with the current crypto key, implicit conversions both ways, and the static
// Encrypt/Decrypt helpers in ACTk's forms. No product key is known or added.
using System;
using System.Text;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public struct ObscuredInt
    {
        private static int _cryptoKey = 444444;

        private int _currentCryptoKey;
        private int _hiddenValue;

        private ObscuredInt(int value)
        {
            _currentCryptoKey = _cryptoKey;
            _hiddenValue = value ^ _cryptoKey;
        }

        public static void SetNewCryptoKey(int newKey)
        {
            _cryptoKey = newKey;
        }

        public static implicit operator ObscuredInt(int value)
        {
            return new ObscuredInt(value);
        }

        /// <summary>
        /// Unlike ACTk, which also keeps a fake copy of the value and reports a mismatch to
        /// ObscuredCheatingDetector while that detector runs, this stub only XORs the value back,
        /// so reading an obscured value never raises a detection by itself.
        /// </summary>
        public static implicit operator int(ObscuredInt value)
        {
            return value._hiddenValue ^ value._currentCryptoKey;
        }

        public override string ToString()
        {
            return ((int)this).ToString();
        }
    }

    public struct ObscuredFloat
    {
        private static int _cryptoKey = 230887;

        private int _currentCryptoKey;
        private int _hiddenValue;

        private ObscuredFloat(float value)
        {
            _currentCryptoKey = _cryptoKey;
            _hiddenValue = Encrypt(value, _cryptoKey);
        }

        public static void SetNewCryptoKey(int newKey)
        {
            _cryptoKey = newKey;
        }

        /// <summary>The float's bits XOR the current key, as ACTk 1.x does.</summary>
        public static int Encrypt(float value)
        {
            return Encrypt(value, _cryptoKey);
        }

        public static float Decrypt(int value)
        {
            return Decrypt(value, _cryptoKey);
        }

        private static int Encrypt(float value, int key)
        {
            return BitConverter.SingleToInt32Bits(value) ^ key;
        }

        private static float Decrypt(int value, int key)
        {
            return BitConverter.Int32BitsToSingle(value ^ key);
        }

        public static implicit operator ObscuredFloat(float value)
        {
            return new ObscuredFloat(value);
        }

        public static implicit operator float(ObscuredFloat value)
        {
            return Decrypt(value._hiddenValue, value._currentCryptoKey);
        }

        public override string ToString()
        {
            return ((float)this).ToString();
        }
    }

    public sealed class ObscuredString
    {
        private static string _cryptoKey = "4441";

        private readonly string _currentCryptoKey;
        private readonly byte[] _hiddenValue;

        private ObscuredString(string value)
        {
            _currentCryptoKey = _cryptoKey;
            _hiddenValue = EncryptDecrypt(Encoding.UTF8.GetBytes(value), _cryptoKey);
        }

        public static void SetNewCryptoKey(string newKey)
        {
            _cryptoKey = newKey;
        }

        /// <summary>XOR of the bytes with the key's characters (the current key when it is empty); its own inverse.</summary>
        public static byte[] EncryptDecrypt(byte[] value, string key)
        {
            if (value == null)
            {
                return null;
            }
            if (string.IsNullOrEmpty(key))
            {
                key = _cryptoKey;
            }
            byte[] result = new byte[value.Length];
            for (int i = 0; i < value.Length; ++i)
            {
                result[i] = (byte)(value[i] ^ key[i % key.Length]);
            }
            return result;
        }

        public static implicit operator ObscuredString(string value)
        {
            return value == null ? null : new ObscuredString(value);
        }

        public static implicit operator string(ObscuredString value)
        {
            return value == null ? null : Encoding.UTF8.GetString(EncryptDecrypt(value._hiddenValue, value._currentCryptoKey));
        }

        public override string ToString()
        {
            return this;
        }
    }
}
