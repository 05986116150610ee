/*
 * Tests how CommandLineParameters reads start switches from one space-joined string: flag switches
 * set their properties, a longer switch such as "/hx" does not match, and /w with a number sets
 * the startup wait.
 */
using Xunit;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Tests
{
    /// <summary>
    /// The start switches as Main hands them to the parser: the arguments joined with spaces.
    /// </summary>
    public class CommandLineParametersTests
    {
        private static CommandLineParameters parse(params string[] args)
        {
            CommandLineParameters p = new CommandLineParameters();
            // The padding puts a space before the first switch and after the last one, as around
            // all the others.
            p.ParseCommandLineString(" " + string.Join(" ", args) + " ");
            return p;
        }

        [Fact]
        public void SwitchesAndWaitSeconds()
        {
            CommandLineParameters p = parse("/H", "/p", "/v", "/useradmin", "/systemadmin");
            Assert.True(p.Hidden);
            Assert.True(p.DPMProtected);
            Assert.True(p.ViewProtected);
            Assert.True(p.UserAdmin);
            Assert.True(p.SysAdmin);
            Assert.False(p.WaitAtStartup);

            p = parse();
            Assert.False(p.Hidden || p.DPMProtected || p.ViewProtected || p.UserAdmin || p.SysAdmin || p.WaitAtStartup);
            // "/hx" is not "/h"
            Assert.False(parse("/hx").Hidden);

            p = parse("/w30");
            Assert.True(p.WaitAtStartup);
            Assert.Equal(30, p.WaitAtStartupSeconds);

            p = parse("/h", "/w90");
            Assert.True(p.Hidden);
            // Expects /w90 to be capped at 60 seconds, while /w30 stays 30.
            Assert.Equal(60, p.WaitAtStartupSeconds);

            // A non-numeric, zero or missing number after /w leaves the wait off.
            Assert.False(parse("/wabc").WaitAtStartup);
            Assert.False(parse("/w0").WaitAtStartup);
            Assert.False(parse("/w").WaitAtStartup);
        }
    }
}
