/*
 * Checks the per-channel result collection. Measuring the example recording yields a count
 * attribute and one group per reported channel. Each group shows its channel's slot, spreading
 * factor, modulation and code. The groups are rebuilt whenever the host updates from an
 * instrument.
 */
using Example;
using NationalInstruments.InstrumentFramework.RFSigAn;
using System.Linq;
using Xunit;

namespace ModAcc.Tests
{
    public class ChannelResultsTests
    {
        /// <summary>
        /// A recording line for the channel count, with its value left off; a test appends a digit
        /// and passes the line as a replacement, so the instrument reports that many channels
        /// instead of the recorded two.
        /// </summary>
        private const string ChannelCountLine = "attribute TDSCDMASignal::0/TDSCDMAResult::0 7409827 ";

        [Fact]
        public void EachDetectedChannelGetsAGroupReadingItsOwnResults()
        {
            // The unmodified recording reports two channels, so two groups are expected, each with
            // four attributes in a fixed order.
            var host = Measured.Measure();

            var channels = Assert.Single(host.ResultCollections);
            Assert.Equal("2", channels.CountAttribute.Text);
            Assert.True(channels.CountAttribute.IsAvailable);
            Assert.Equal(new[]
            {
                new[] { "Slot Index 2", "Spreading Factor 16", "Modulation Type QPSK", "Channelization Code 1" },
                new[] { "Slot Index 2", "Spreading Factor 8", "Modulation Type 16QAM", "Channelization Code 3" },
            }, channels.Groups.Select(group => group.Attributes.Select(attribute => attribute.DisplayName + " " + attribute.Text).ToArray()));
            Assert.All(channels.Groups.SelectMany(group => group.Attributes), attribute => Assert.True(attribute.IsAvailable));
        }

        [Fact]
        public void EachUpdateBuildsAsManyGroupsAsTheInstrumentReportsChannels()
        {
            var host = Measured.NewHost();

            // Each Update queries the count again and replaces the groups, so a count of 0 leaves
            // none and a following count of 1 leaves exactly one.
            host.Update(Measured.Recording(ChannelCountLine + "0"));
            Assert.Empty(host.ResultCollections.Single().Groups);
            host.Update(Measured.Recording(ChannelCountLine + "1"));
            Assert.Single(host.ResultCollections.Single().Groups);
        }

        [Fact]
        public void ForPilotSlotsNoChannelResultIsAvailable()
        {
            // With a Pilot slot, neither the count nor any group attribute may be available, even
            // though the recording still holds their values.
            var host = Measured.Measure("ModAccSlotType=Pilot");

            var channels = host.ResultCollections.Single();
            Assert.False(channels.CountAttribute.IsAvailable);
            Assert.DoesNotContain(channels.Groups.SelectMany(group => group.Attributes), attribute => attribute.IsAvailable);
        }
    }
}
