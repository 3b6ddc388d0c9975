/*
 * Checks that Assert.isBlanks is true when one of its string arguments is empty and false when
 * none is.
 */
using Xunit;

namespace Tests
{
    public class AssertTest
    {
        [Fact]
        public void isBlanksTakesSeparateStrings()
        {
            Assert.True(ToolsCommon.escort.util.Assert.isBlanks("a", ""));
            Assert.False(ToolsCommon.escort.util.Assert.isBlanks("a", "b"));
        }
    }
}
