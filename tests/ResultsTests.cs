/*
 * Measures the example recording and checks each scalar result. Every result has a distinct Id and
 * the same selector, and shows its recorded value with its unit. Availability depends on the slot
 * type and on whether the measurement is enabled.
 */
using Example;
using System.Linq;
using Xunit;

namespace ModAcc.Tests
{
    public class ResultsTests
    {
        /// <summary>
        /// Results available only for Pilot slots.
        /// </summary>
        private static readonly string[] PilotResults = { "RMS Pilot EVM", "Peak Pilot EVM", "RMS Pilot Magnitude Error", "RMS Pilot Phase Error", "Pilot Rho" };
        /// <summary>
        /// Results available for both slot types.
        /// </summary>
        private static readonly string[] BothSlotTypesResults = { "I/Q Origin Offset", "I/Q Gain Imbalance", "I/Q Quadrature Error", "Frequency Error" };

        [Fact]
        public void EachResultReadsItsOwnValueAndShowsItFormatted()
        {
            var host = Measured.Measure();

            // Ids are distinct when deduplication leaves the count unchanged.
            Assert.Equal(host.Results.Count, host.Results.Select(result => result.Id).Distinct().Count());
            Assert.All(host.Results, result => Assert.Equal("TDSCDMASignal::0/TDSCDMAResult::0", result.SelectorString));
            Assert.Equal("2.51 %", host.Result("RMS Composite EVM").Text);
            Assert.Equal("1.23 deg", host.Result("RMS Composite Phase Error").Text);
            Assert.Equal("0.06 ppm", host.Result("Chip Rate Error").Text);
            Assert.Equal("0.998765", host.Result("Composite Rho").Text);
            Assert.Equal("-10.21 dBm", host.Result("Midamble Power").Text);
            Assert.Equal("8 chips", host.Result("Midamble Shift").Text);
            Assert.Equal("-38.41 dB", host.Result("Peak Data CDE").Text);
            Assert.Equal("16", host.Result("Peak Data RCDE Spreading Factor").Text);
            Assert.Equal("0.12 deg", host.Result("I/Q Quadrature Error").Text);
            Assert.Equal("1.250 kHz", host.Result("Frequency Error").Text);
        }

        [Theory]
        [InlineData("Traffic")]
        [InlineData("Pilot")]
        public void EachResultIsAvailableOnlyForItsSlotType(string slotType)
        {
            var host = Measured.Measure("ModAccSlotType=" + slotType);

            foreach (var result in host.Results)
            {
                // Traced for Traffic: "Frequency Error" is in both lists and is available; "Pilot
                // Rho" gives true == false, so it is not; "RMS Composite EVM" gives false ==
                // false, so it is. For Pilot the last two swap.
                var available = BothSlotTypesResults.Contains(result.DisplayName) || PilotResults.Contains(result.DisplayName) == (slotType == "Pilot");
                Assert.True(available == result.IsAvailable, result.DisplayName);
            }
        }

        [Fact]
        public void NoResultIsAvailableWhileTheMeasurementIsDisabled()
        {
            // Disabling the measurement overrides the slot-type rule, so even the both-slot-type
            // results are unavailable.
            var host = Measured.Measure("ModAccMeasurementEnabled=false");

            Assert.DoesNotContain(host.Results, result => result.IsAvailable);
        }
    }
}
