/*
 * Static helpers for random draws, time-based ID strings, and a reversible XOR with a fixed key,
 * written out as decimal digits. The weighted draw builds a probability array for the array form
 * of RandomHit, which uses RandomInt. EnCrypt and DeCrypt both pass bytes through the same XOR.
 */
using System;
using System.Text;

public class CommonMethod
{
	static readonly string encryptKey = "<ENCRYPT_KEY>";

	/// <summary>
	/// 随机产生一个数字
	/// </summary>
	/// <param name="min"></param>
	/// <param name="max"></param>
	/// <returns></returns>
	public static int RandomInt(int min,int max)
	{
		// Seeded from a new Guid hash on each call; max+1 makes max inclusive, since Random.Next
		// excludes its upper bound.
		Random random = new Random(Guid.NewGuid().GetHashCode());
		return random.Next(min,max+1);
	}

	/// <summary>
	/// 已概率产生布尔变量
	/// </summary>
	/// <param name="per"></param>
	/// <returns></returns>
	public static bool RandomHit(float per)
	{
		int i = RandomInt(1,100);
		if(i<=per*100)
		return true;
		return false;	
	}

	/// <summary>
	///  已概率产生数组下标值
	/// </summary>
	/// <param name="per"></param>
	/// <returns></returns>
	public static int RandomHit(float[] per)
	{
		int i = RandomInt(1,10000);
		
		int tmp = 0 ;
		for(int j = 0 ; j < per.Length ;j++)
		{
			// Cumulative thresholds out of 10000: for {0.2,0.5,0.3}, draws 1-2000 give 0,
			// 2001-7000 give 1 and the rest give 2. If the array sums below 1, the leftover draws
			// fall to 0.
			if(i <= per[j]*10000 + tmp)
				return j;
			tmp= (int)(tmp+per[j]*10000);
		}
		return 0;
	}

	/// <summary>
	/// 随机产生一个数字，概率与数字成一定的比例(权重)
	/// </summary>
	/// <param name="min"></param>
	/// <param name="max"></param>
	/// <returns></returns>
	public static int RandomWeightHit(int min, int max, int weight = 1)
	{
		int total = 0;
		for (int i = min; i<=max;i++)
		{
			total+= (int)System.Math.Pow(i,weight);
		}

		float[] per = new float[max-min+1];
		for (int i = min; i<=max;i++)
		{
			// Stored at max-i, so index j holds the weight of max-j, yet min+j is returned. For
			// 1..3 with weight 1, 1 comes back half the time and 3 one sixth.
			per[max-i]= (float)System.Math.Pow(i,weight) / total;
		}

		return RandomHit(per) + min;
	}

	/// <summary>
	/// 得到一个唯一的订单号
	/// </summary>
	/// <returns></returns>
	public static string GetID()
	{
		return	DateTime.Now.Year.ToString()+
				DateTime.Now.Month.ToString()+
				DateTime.Now.Day.ToString()+
				DateTime.Now.Hour.ToString()+
				DateTime.Now.Minute.ToString()+	
				DateTime.Now.Second.ToString()+
				DateTime.Now.Millisecond.ToString()+
				Guid.NewGuid().GetHashCode();
	}


	/// <summary>
	/// 产生一个加密的字符串
	/// </summary>
	/// <param name="temp"></param>
	/// <returns></returns>
	public static string EnCrypt(string temp)
	{
		byte[] sor = XOR(Encoding.Default.GetBytes(temp));

		string result =string.Empty ;
		foreach (byte s in sor)
		{
			// Every byte becomes exactly three digits (000-255), which DeCrypt relies on.
			result +=string.Format("{0:D3}",s);
		}

		return result;
	}

	public static string DeCrypt(string temp)
	{
		if(temp.Length%3 != 0)
			return string.Empty;
		int len = temp.Length/3;
		byte[] sor = new byte[len];
		
		for(int j = 0 ; j< len ;j++)
		{
			sor[j] = Convert.ToByte(temp.Substring(j*3,3));
		}
		
		return Encoding.Default.GetString(XOR(sor));
	}
	
	/// <summary>
    /// 异或函数
    /// </summary>
    /// <param name="mMsgBytes">要处理的字节</param>
    /// <returns></returns>
	private static byte[] XOR(byte[] mMsgBytes)
	{
		byte[] mPasswordBytes = Encoding.Unicode.GetBytes(encryptKey);
		for (int i = 0; i < mMsgBytes.Length; i++)
		{
		    // XOR with the same key undoes itself, so one function serves both directions; the
		    // input array is changed in place.
		    mMsgBytes[i] = (byte)(mMsgBytes[i] ^ mPasswordBytes[i % mPasswordBytes.Length]);
		}
		return mMsgBytes;
	}

	public static char[] NumberToSingleChar(float number)
	{
		return number.ToString().ToCharArray();
	}
}
