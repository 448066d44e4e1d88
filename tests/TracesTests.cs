/*
 * Checks the nine ModAcc traces: their labels, x-axis labels and configuration keys, and which
 * attributes decide their availability. It checks the first points each one fetches from the
 * recording. Slot type affects only the two code domain error traces, and disabling either traces
 * or the measurement makes every trace unavailable.
 */
using System.Linq;
using Xunit;

namespace ModAcc.Tests
{
    public class TracesTests
    {
        [Fact]
        public void TheNineTracesFetchTheirOwnDataFromTheInstrument()
        {
            var host = Measured.Measure();
            // A separate recording instance to fetch from; each trace reads its data attribute
            // from it during Fetch.
            var instrument = Measured.Recording();

            Assert.Equal(new[]
            {
                ("Constellation", null, "Tdscdma.ModAccConstellationTrace"),
                ("EVM", "Time (s)", "Tdscdma.ModAccEVMTrace"),
                ("Maximum EVM", "Time (s)", "Tdscdma.ModAccMaximumEVMTrace"),
                ("Magnitude Error", "Time (s)", "Tdscdma.ModAccMagnitudeErrorTrace"),
                ("Maximum Magnitude Error", "Time (s)", "Tdscdma.ModAccMaximumMagnitudeErrorTrace"),
                ("Phase Error", "Time (s)", "Tdscdma.ModAccPhaseErrorTrace"),
                ("Maximum Phase Error", "Time (s)", "Tdscdma.ModAccMaximumPhaseErrorTrace"),
                ("Code Domain Error", "Channel Code", "Tdscdma.ModAccCodeDomainErrorTrace"),
                ("Maximum Code Domain Error", "Channel Code", "Tdscdma.ModAccMaximumCodeDomainErrorTrace"),
            }, host.Traces.Select(trace => (trace.Label, trace.XAxisLabel, trace.ConfigurationKey)));
            Assert.Equal(new[] { "Constellation", "EVM" }, host.Measurement.DefaultVisibleTraces.Select(trace => trace.Label));
            // The first seven traces depend on the measurement and all-traces switches, in that
            // order.
            Assert.All(host.Traces.Take(7), trace => Assert.Equal(new[] { "ModAccMeasurementEnabled", "ModAccAllTracesEnabled" }, trace.AttributesDeterminingAvailability.Select(attribute => attribute.Tag)));
            // The two code domain error traces also depend on the slot type, listed first.
            Assert.All(host.Traces.Skip(7), trace => Assert.Equal(new[] { "ModAccSlotType", "ModAccMeasurementEnabled", "ModAccAllTracesEnabled" }, trace.AttributesDeterminingAvailability.Select(attribute => attribute.Tag)));
            Assert.All(host.Traces, trace => Assert.True(trace.IsAvailable));

            // Only the first two points of each trace are kept, in trace order, so index 7 and
            // index 8 are the code domain error traces.
            var firstTwoPoints = host.Traces.Select(trace => trace.Fetch(instrument).Take(2).ToArray()).ToArray();
            Assert.Equal(new[] { (0.707, 0.707), (-0.702, 0.711) }, firstTwoPoints[0]);
            // The EVM waveform's x0 is 0 and its dx is 7.8125e-7, so point 1 lies at 0 + 1 ×
            // 7.8125e-7 seconds.
            Assert.Equal(new[] { (0.0, 2.41), (7.8125e-7, 2.63) }, firstTwoPoints[1]);
            // For the five traces from Maximum EVM to Maximum Phase Error, only the Y of the first
            // point is checked.
            Assert.Equal(new[] { 3.02, 1.62, 2.12, 1.18, 1.54 }, firstTwoPoints.Skip(2).Take(5).Select(points => points[0].Y));
            // Code domain error points are returned as stored, with channel codes 0 and 1 as X.
            Assert.Equal(new[] { (0.0, -41.2), (1.0, -38.4) }, firstTwoPoints[7]);
            Assert.Equal(new[] { (0.0, -39.6), (1.0, -36.9) }, firstTwoPoints[8]);
        }

        [Fact]
        public void ForPilotSlotsOnlyTheCodeDomainErrorTracesAreUnavailable()
        {
            var host = Measured.Measure("ModAccSlotType=Pilot");

            // Pilot slots make only the last two traces, those depending on slot type,
            // unavailable.
            Assert.Equal(Enumerable.Repeat(true, 7).Concat(new[] { false, false }), host.Traces.Select(trace => trace.IsAvailable));
        }

        [Theory]
        [InlineData("ModAccAllTracesEnabled=false")]
        [InlineData("ModAccMeasurementEnabled=false")]
        public void NoTraceIsAvailableWhileTracesOrTheMeasurementAreDisabled(string setting)
        {
            var host = Measured.Measure(setting);

            Assert.DoesNotContain(host.Traces, trace => trace.IsAvailable);
        }
    }
}
