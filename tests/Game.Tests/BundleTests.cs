/*
 * Checks that Md5Help's two hashers agree on the MD5 of "abc": Md5Sum gives lowercase hex from a
 * string, Md5Buffer uppercase from bytes.
 */
using Bundle;
using Xunit;

namespace Game.Tests
{
    public class BundleTests
    {
        [Fact]
        public void Md5SumAndMd5BufferGiveTheSameHashInTheirOwnCase()
        {
            string lower = Md5Help.Md5Sum("abc");
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", lower);
            Assert.Equal(lower.ToUpperInvariant(), Md5Help.Md5Buffer(System.Text.Encoding.ASCII.GetBytes("abc")));
        }
    }
}
