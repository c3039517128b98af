/*
 * Checks Identity logins against the system account store for a domain-qualified name, stored
 * credentials, an empty password, and ENABLE_SYS_LOGIN turned off.
 */
using Xunit;

namespace CatChecker.Library.Tests
{
    public class IdentityTests
    {
        [Fact]
        public void domainUserWithTheRightPasswordIsLoggedIn()
        {
            Identity identity = new Identity();

            Assert.True(identity.loginUser(@"CORP\jdoe", "Sommer2026"));
            Assert.True(identity.isLoggedIn);
            Assert.NotEqual(0L, identity.logonToken.ToInt64());
            LoginItem item = identity.getLoginItem();
            Assert.Equal("jdoe", item.user);
            Assert.Equal("Sommer2026", item.pass);
            Assert.Equal("CORP", item.domain);
        }

        [Fact]
        public void wrongOrMissingPasswordIsRefusedAndTheStoredUserIsReused()
        {
            Identity identity = new Identity("admin", "falsch");
            // The parameterless loginUser uses the credentials from the constructor; after a
            // refusal the login item has no user.
            Assert.False(identity.loginUser());
            Assert.Null(identity.getLoginItem().user);
            // An empty user name makes loginUser fall back to the stored "admin" with the new
            // password.
            Assert.True(identity.loginUser("", "geheim"));

            Assert.False(new Identity().loginUser("admin", ""));
        }

        [Fact]
        public void withoutSystemLoginAnyUserIsTaken()
        {
            Identity identity = new Identity();
            // With the system check off, any name and password are accepted and stored.
            identity.ENABLE_SYS_LOGIN = false;

            Assert.True(identity.loginUser("someone", "anything"));
            Assert.Equal("someone", identity.getLoginItem().user);
        }
    }
}
