/*
 * Stores an int in scrambled form: Set adds a random offset and negates the sum when it is even,
 * and Get reverses both steps.
 */
using UnityEngine;

public class IntSwith {
	public int TempValue;
	public int RandomValue;
	public IntSwith ()
	{
	}

	public IntSwith (int v)
	{
		Set(v);
	}
	/// <summary>
	/// Field initializers run before the constructor body, so a Set call from IntSwith(int) already
	/// sees 2.
	/// </summary>
	private int MOD = 2;
	public void SetTempValue(int tempValue ,int randomValue)
	{
		TempValue = tempValue;
		RandomValue = randomValue;
	}

	public void Set(int mValue)
	{
		RandomValue = UnityEngine.Random.Range(9 , 9999);
		int a =  mValue + RandomValue;
		bool isEven = a % MOD == 0;
		TempValue =   a * (isEven ? -1 : 1) ;// (真的值+随机数)的基础上 在随机做乘以-1      TempValue 等于随机数(正负都有可能)
	}

	public int Get()
	{
		int a = 0;
		if (TempValue !=0 || RandomValue !=0)
		{
			bool isEven = TempValue % 2 == 0;
			// Negation keeps parity, so an even TempValue was negated. Example: value 5 with
			// random 11 gives 16, stored as -16, and Get returns 16 - 11 = 5.
			a = TempValue * (isEven ? -1 : 1) - RandomValue;
		}
		return a;
	}
}
