/*
 * Shared constants: a chat time value, text length limits for nickname, chat, account and IP
 * strings, a slot count and a mail code length.
 */
using System;



namespace CommonDll
{
	public class CommonDefine
	{
        public const Byte ChatTime = 5;
        public const Byte NickNameLen = 20;
        public const Byte ChatTextLen = 100;
        public const byte AccountLen = 100;
        public const byte IpLen = 15;

        public const byte positionCount = 10;       //坑位数量
        public const byte contentCodeLength = 10;     //邮件内容编号
    }
}
