using Xunit;

namespace AssemblyCSharp.Tests
{
    // J27: the scripts' own AES helper, as the gateway login and callers use it
    public class UtilityTests
    {
        [Fact]
        public void AesEncryptsToHexAndDecryptsBack()
        {
            string hex = AESUtils.AesEncryptor_Hex("13800138000", "1234567890123456");
            Assert.Matches("^[0-9A-F]+$", hex);
            Assert.Equal(32, hex.Length);
            Assert.Equal("13800138000", AESUtils.AesDecryptor_Hex(hex, "1234567890123456"));
            Assert.Null(AESUtils.AesDecryptor_Hex("", "1234567890123456"));
        }
    }
}
