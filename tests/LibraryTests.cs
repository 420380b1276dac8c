/*
 * Tests the static helpers of CommonDll's CommonFunction and CommonMethod by calling them
 * directly, with no Game or server. Random draws are checked for range and for the direction of
 * their weighting. Encryption is checked by round trips, including Chinese text. The rest covers
 * ids and digit splitting.
 */
using System;
using System.Linq;
using CommonDll;
using Xunit;

public class LibraryTests
{
    [Fact]
    public void CommonFunctionRandomStaysInBoundsAndFollowsRatesAndWeights()
    {
        int[] draws = Enumerable.Range(0, 3000).Select(_ => CommonFunction.RandomWeightHit(1, 3)).ToArray();
        Assert.All(draws, d => Assert.InRange(d, 1, 3));
        // Over 3000 weighted draws between 1 and 3, this only requires 1 to come up more often
        // than 3, so it checks which way the weighting leans, not exact shares.
        Assert.True(draws.Count(d => d == 1) > draws.Count(d => d == 3));
        // Here the upper bound is excluded: RandomInt(1, 3) must stay within 1 and 2.
        Assert.All(Enumerable.Range(0, 200), _ => Assert.InRange(CommonFunction.RandomInt(1, 3), 1, 2));
        Assert.False(CommonFunction.RandomHit(0f));
        Assert.True(CommonFunction.RandomHit(1f));
        // With rates {0, 1} the index with zero chance can never win, so the hit is index 1.
        Assert.Equal(1, CommonFunction.RandomHit(new double[] { 0, 1 }));
    }

    [Fact]
    public void CommonFunctionEnCryptDeCryptAndGameCtrol2RoundTrip()
    {
        string secret = CommonFunction.EnCrypt("moto 1234", "key");
        // The cipher text is made of digits only.
        Assert.Matches("^[0-9]+$", secret);
        Assert.Equal("moto 1234", CommonFunction.DeCrypt(secret, "key"));
        Assert.Equal("玩家", CommonFunction.DeCrypt(CommonFunction.EnCrypt("玩家", "key"), "key"));
        // A digit string that EnCrypt did not produce under this key decrypts to an empty string.
        Assert.Equal(string.Empty, CommonFunction.DeCrypt("1234", "key"));
        // Mode 1 undoes mode 0 under the same key, and mode 2 hands the text back unchanged.
        Assert.Equal("moto", CommonFunction.GameCtrol2(1, CommonFunction.GameCtrol2(0, "moto", "k"), "k"));
        Assert.Equal("moto", CommonFunction.GameCtrol2(2, "moto", "k"));

        string result = "record 88";
        // The ref overload rewrites result in place and returns a key beginning with "moto";
        // recovering the text takes two DeCrypt passes with that key.
        string key = CommonFunction.GameCtrol2(ref result);
        Assert.StartsWith("moto", key);
        Assert.Equal("record 88", CommonFunction.DeCrypt(CommonFunction.DeCrypt(result, key), key));
    }

    [Fact]
    public void CommonMethodRandomIncludesMaxAndFollowsChances()
    {
        // Unlike CommonFunction.RandomInt, the max is included: 300 draws of (1, 2) must show both
        // values.
        int[] draws = Enumerable.Range(0, 300).Select(_ => CommonMethod.RandomInt(1, 2)).ToArray();
        Assert.Contains(1, draws);
        Assert.Contains(2, draws);
        Assert.All(draws, d => Assert.InRange(d, 1, 2));
        Assert.False(CommonMethod.RandomHit(0f));
        Assert.True(CommonMethod.RandomHit(1f));
        Assert.Equal(1, CommonMethod.RandomHit(new float[] { 0, 1 }));
        Assert.All(Enumerable.Range(0, 100), _ => Assert.InRange(CommonMethod.RandomWeightHit(2, 4, 2), 2, 4));
    }

    [Fact]
    public void CommonMethodEnCryptGetIdAndDigits()
    {
        // This EnCrypt takes no key, yet it still round-trips.
        Assert.Equal("order 7", CommonMethod.DeCrypt(CommonMethod.EnCrypt("order 7")));
        Assert.Equal("玩家", CommonMethod.DeCrypt(CommonMethod.EnCrypt("玩家")));
        Assert.Equal(string.Empty, CommonMethod.DeCrypt("12"));
        string id = CommonMethod.GetID();
        // Ids begin with the current year, and two calls in a row give different ids.
        Assert.StartsWith(DateTime.Now.Year.ToString(), id);
        Assert.NotEqual(id, CommonMethod.GetID());
        // 125 is split into its digit characters in order.
        Assert.Equal(new[] { '1', '2', '5' }, CommonMethod.NumberToSingleChar(125f));
    }
}
