/*
 * Tests, with xUnit, how SpecializedEnum treats a derived class's int fields as members it looks
 * up by name or value, how AuthZGlobals splits "domain\account" names, and how it maps RDN
 * prefixes. The tests use only static lookups, so they need no call order.
 */
using Xunit;

namespace Microsoft.ElvoTra.CISF.Security.AuthZServices.Tests
{
    /// <summary>
    /// A number-valued enum: const and static readonly fields, a shared value, and a field of
    /// another type that is not a member.
    /// </summary>
    public class Level : SpecializedEnum<Level, int>
    {
        public const int Low = 1;
        public static readonly int High = 3;
        /// <summary>
        /// Shares the value 3 with High, and GetName(3) returns "High".
        /// </summary>
        public static readonly int Maximum = 3;
        /// <summary>
        /// Not an int field, so looking up its name yields 0, as for unknown names.
        /// </summary>
        public static readonly string Label = "not a member";
    }

    public class AuthZGlobalsTests
    {
        [Fact]
        public void SpecializedEnumLooksUpNamesAndValues()
        {
            Assert.Equal(3, Level.Parse("High"));
            Assert.Equal(1, Level.GetValue("Low"));
            Assert.Equal(0, Level.Parse("Unknown"));
            Assert.Equal(0, Level.GetValue("Label"));
            Assert.Equal("High", Level.GetName(3));
            Assert.Null(Level.GetName(2));
            Assert.True(Level.IsDefined(1));
            Assert.False(Level.IsDefined(2));
            // Values follow the name order High, Low, Maximum, so 3 appears twice.
            Assert.Equal(new[] { 3, 1, 3 }, Level.GetValues());

            string[] names = Level.GetNames();
            Assert.Equal(new[] { "High", "Low", "Maximum" }, names);
            // Changing the returned array must not change what a later GetNames call returns.
            names[0] = "Changed";
            Assert.Equal("High", Level.GetNames()[0]);
        }

        [Theory]
        [InlineData("CORP\\bob", "CORP", "bob")]
        [InlineData("bob", "", "bob")]
        [InlineData("a\\b\\c", "a", "b")]
        public void ParseNameSplitsDomainAndAccount(string name, string domain, string account)
        {
            string[] parts = AuthZGlobals.ParseName(name);

            Assert.Equal(domain, parts[(int)AuthZGlobals.NamePart.Domain]);
            Assert.Equal(account, parts[(int)AuthZGlobals.NamePart.sAMAccountName]);
        }

        [Fact]
        public void RDNPrefixMapsLdapPrefixes()
        {
            Assert.Equal("OrganizationUnitName", AuthZGlobals.RDNPrefix.GetName("OU="));
            Assert.Equal("CN=", AuthZGlobals.RDNPrefix.Parse("CommonName"));
            Assert.Equal(
                new[] { "CommonName", "DomainComponent", "Organization", "OrganizationUnitName", "UserId" },
                AuthZGlobals.RDNPrefix.GetNames());
        }
    }
}
