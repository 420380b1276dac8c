/*
 * The random helpers draw a number from 1 to 999999 and compare it with a probability scaled by
 * one million; the array form walks cumulative bands, and the weighted form builds those bands.
 * The text helpers XOR bytes with a repeating UTF-16 key and write each byte as three decimal
 * digits, which DeCrypt parses back before XORing again.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.Runtime.InteropServices;


namespace CommonDll
{
	public class CommonFunction
	{
        #region 随机数
        //取边界随机整数
        public static int RandomInt(int min, int max)
        {
            // Each call creates a new generator seeded from a GUID; Next excludes max.
            System.Random rand = new System.Random(Guid.NewGuid().GetHashCode());
            return rand.Next(min, max);
        }
        //判定是否随机命中给定概率(1.00f = 100% )
        public static bool RandomHit(float rate)
        {
            int int_range = 1000000;    //1,000,000;
            int n = RandomInt(1, int_range);

            // Rate 0.25 hits for n up to 250000; rate 1.0 always hits.
            if (n <= rate * int_range)
                return true;
            else
                return false;
        }
        //判定是否随机命中给定概率组(1.00f = 100% )
        public static int RandomHit(double[] rates)
        {
            int int_range = 1000000;    //1,000,000;
            int n = RandomInt(1, int_range);
            int _nStepTotle = 0;
            for (int i = 0; i < rates.Length; i++)
            {
                // Bands are cumulative: for {0.2, 0.3}, n up to 200000 gives 0, up to 500000 gives
                // 1, and any higher n falls through to 0.
                if (n <= (rates[i] * int_range + _nStepTotle))
                    return i;
                else
                    _nStepTotle = (int)(_nStepTotle + rates[i] * int_range);
            }
            return 0;
        }
        //权重随机
        public static int RandomWeightHit(int min, int max, float weight = 1.0f)
        {
            //权重算法取得总值
            long iWeightTotle = 0;
            for (int i = min; i <= max; i++)
            {
                iWeightTotle += (long)Math.Pow(i, weight);
            }

            //把命中概率分置在数组中,按数组长度 0至n命中概率递减
            double[] dRates = new double[max - min + 1];

            for (int i = min; i <= max; i++)
            {
                // The reversed index plus min favours small values: min 1, max 3, weight 1 gives a
                // total of 6 and returns 1, 2, 3 with about 3/6, 2/6, 1/6.
                dRates[max - i] = Math.Pow(i, weight) / iWeightTotle;
            }

            //执行一次RandomHit,取得命中的等级下标
            return RandomHit(dRates) + min;

        }
        #endregion
        #region  加密

        private static byte[] XOR( byte[] source_byte, string key)
		 {
		      byte[] key_byte = Encoding.Unicode.GetBytes(key);
			for (int i = 0; i < source_byte.Length; i++)
			{
		           // Modifies the caller's array in place.
		           source_byte[i] = (byte)(source_byte[i] ^ key_byte[i % key_byte.Length]);
				}
			return source_byte;
		}



		public static string EnCrypt( string strSource, string key)
		{

			byte[] bt = XOR(Encoding.Default.GetBytes(strSource), key);
			string result = string.Empty;
			foreach (byte b in bt)
			{
				// Byte 7 becomes "007", so the output has three characters per byte.
				result += string.Format("{0:D3}", b);
			}
			return result;
		}



		public static string DeCrypt( string strDest, string key)
		{
			// A length that is not a multiple of three gives an empty string.
			if (0 == strDest.Length % 3)
			{

                int byteArrayLength = strDest.Length / 3;
                byte[] bytStrDest = new byte[byteArrayLength];
                for (int j = 0; j < byteArrayLength; j++)
				{
					bytStrDest[j] = Convert.ToByte(strDest.Substring(j * 3, 3));
				}
				return Encoding.Default.GetString(XOR(bytStrDest, key));
			}
			return string.Empty;
		}

		/*
		* 0：加密
		* 1：解密
		*/
		public static string GameCtrol2( byte op, string strDest, string key)
		{
			if (op == 0)
			{
				return EnCrypt(strDest, key);
			}
			if (op == 1)
			{
				return DeCrypt(strDest, key);
			}
			return strDest;
		}

		public static string GameCtrol2( ref string result)
		{
			// The key depends on the current second, so callers must keep the returned key and
			// decrypt twice; the second pass yields nine characters per original byte.
			string key = "moto" + DateTime.Now.Second.ToString();
			result = EnCrypt(EnCrypt(result, key), key);
			return key;
		}
		#endregion 

        public static string MD5Code(string text)
        {
            return text;
           
        }
    }
}
