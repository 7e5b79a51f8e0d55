/*
 * Tests that adding usage time carries overflow from seconds through minutes, hours and days into
 * weeks.
 */
using Xunit;

namespace Roboreader.Tests
{
    public class UsageTimeTests
    {
        [Fact]
        public void AddedSecondsCarryIntoMinutesHoursDaysAndWeeks()
        {
            Roboreader.Properties.Settings settings = new Roboreader.Properties.Settings();
            settings.seconds = 59;
            settings.minutes = 59;
            settings.hours = 23;
            settings.days = 6;
            // 59 + 62 seconds is 121, so one second remains and two minutes carry, giving 61
            // minutes; each larger unit then wraps to 0 in turn, up to one week.
            settings.AddUsageTime(62);
            Assert.Equal(new[] { 1.0, 1, 0, 0, 1 }, new[] { settings.seconds, settings.minutes, settings.hours, settings.days, settings.weeks });
        }
    }
}
