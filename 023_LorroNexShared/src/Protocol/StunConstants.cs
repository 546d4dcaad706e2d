/*
 * Holds STUN wire-format values: header size, magic cookie and transaction ID length, plus message
 * types, attribute codes, address family bytes and error codes.
 */
namespace LorroNex.Shared.Protocol;

/// <summary>
/// STUN协议常量
/// </summary>
public static class StunConstants
{
    /// <summary>
    /// STUN魔数 - 固定值0x2112A442
    /// </summary>
    public const uint MagicCookie = 0x2112A442;

    /// <summary>
    /// STUN消息头长度
    /// </summary>
    public const int HeaderSize = 20;

    /// <summary>
    /// 事务ID长度
    /// </summary>
    public const int TransactionIdSize = 12;

    /// <summary>
    /// STUN消息类型
    /// </summary>
    public static class MessageTypes
    {
        /// <summary>
        /// Requests have the class bits clear. Adding 0x0100 marks a success response and 0x0110 an
        /// error response, so 0x0001 becomes 0x0101 and 0x0111.
        /// </summary>
        public const ushort BindingRequest = 0x0001;
        public const ushort BindingResponse = 0x0101;
        public const ushort BindingErrorResponse = 0x0111;
        public const ushort SharedSecretRequest = 0x0002;
        public const ushort SharedSecretResponse = 0x0102;
        public const ushort SharedSecretErrorResponse = 0x0112;
    }

    /// <summary>
    /// STUN属性类型
    /// </summary>
    public static class AttributeTypes
    {
        public const ushort MappedAddress = 0x0001;
        /// <summary>
        /// This attribute carries the address XORed with MagicCookie, so a parser must undo the
        /// XOR, which MappedAddress does not need.
        /// </summary>
        public const ushort XorMappedAddress = 0x0020;
        public const ushort ChangeRequest = 0x0003;
        public const ushort SourceAddress = 0x0004;
        public const ushort ChangedAddress = 0x0005;
        public const ushort Username = 0x0006;
        public const ushort Password = 0x0007;
        public const ushort MessageIntegrity = 0x0008;
        public const ushort ErrorCode = 0x0009;
        public const ushort UnknownAttributes = 0x000A;
        public const ushort ReflectedFrom = 0x000B;
        public const ushort Realm = 0x0014;
        public const ushort Nonce = 0x0015;
        public const ushort XorPeerAddress = 0x0012;
        public const ushort XorRelayedAddress = 0x0016;
        /// <summary>
        /// Codes from 0x8000 up are comprehension-optional, so a receiver may ignore them rather
        /// than reject the message.
        /// </summary>
        public const ushort Software = 0x8022;
        public const ushort AlternateServer = 0x8023;
        public const ushort Fingerprint = 0x8028;
        public const ushort ResponseOrigin = 0x802B;
        public const ushort OtherAddress = 0x802C;
    }

    /// <summary>
    /// 地址族
    /// </summary>
    public static class AddressFamily
    {
        /// <summary>
        /// The family byte sets the address length that follows the port: 0x01 means 4 bytes and
        /// 0x02 means 16.
        /// </summary>
        public const byte IPv4 = 0x01;
        public const byte IPv6 = 0x02;
    }

    /// <summary>
    /// 错误码
    /// </summary>
    public static class ErrorCodes
    {
        /// <summary>
        /// An ERROR-CODE attribute splits each code into class and number, so 438 is sent as class
        /// 4, number 38.
        /// </summary>
        public const int TryAlternate = 300;
        public const int BadRequest = 400;
        public const int Unauthorized = 401;
        public const int UnknownAttribute = 420;
        public const int StaleNonce = 438;
        public const int ServerError = 500;
    }
}
