using System;
using CommonDll;

// The library's example: random draws and the encryption round trip that client and server share.
string secret = CommonFunction.EnCrypt("moto", "key");
Console.WriteLine("RandomInt(1, 10): " + CommonFunction.RandomInt(1, 10));
Console.WriteLine("RandomWeightHit(1, 3): " + CommonFunction.RandomWeightHit(1, 3));
Console.WriteLine("EnCrypt(moto): " + secret);
Console.WriteLine("DeCrypt: " + CommonFunction.DeCrypt(secret, "key"));
Console.WriteLine("C2SOperationCode.Logon = " + (byte)C2SOperationCode.Logon);
