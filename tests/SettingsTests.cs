/*
 * Checks the settings panel. It lists thirteen settings in a fixed order with their defaults, and
 * offset and length values are shown with "slots". Applied choices and range ends are accepted.
 * Out-of-range or unknown values throw an ArgumentException whose message starts with the
 * setting's display name, and the setting's previous value is kept.
 */
using System;
using System.Linq;
using Xunit;

namespace ModAcc.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void TheSettingsPanelListsTheThirteenSettingsWithTheirDefaultsAndTakesTheirChoicesAndRangeEnds()
        {
            var host = Measured.NewHost();
            var panel = host.Measurement.SettingsPanel;

            // The order matters: the later Take(6) relies on the first six entries being enabled,
            // synchronization mode, slot type, offset, length and spectrum inverted.
            Assert.Equal(new[]
            {
                ("ModAccMeasurementEnabled", "Modulation Accuracy", "True"),
                ("ModAccSynchronizationMode", "Synchronization Mode", "Slot"),
                ("ModAccSlotType", "Slot Type", "Traffic"),
                ("ModAccMeasurementOffset", "Meas Offset", "0 slots"),
                ("ModAccMeasurementLength", "Meas Length", "1 slots"),
                ("ModAccSpectrumInverted", "Spectrum Inverted", "False"),
                ("ModAccIQOriginOffsetRemovalEnabled", "I/Q Offset Removal Enabled", "False"),
                ("ModAccIQGainImbalanceRemovalEnabled", "I/Q Gain Imbalance Removal Enabled", "False"),
                ("ModAccIQQuadratureErrorRemovalEnabled", "I/Q Quadrature Error Removal Enabled", "False"),
                ("ModAccRRCFilterEnabled", "RRC Filter Enabled", "True"),
                ("ModAccAveragingEnabled", "Averaging Enabled", "False"),
                ("ModAccAveragingCount", "Averaging Count", "10"),
                ("ModAccAllTracesEnabled", "All Traces Enabled", "True"),
            }, panel.GetSettings(host.ModeAttributes).Select(setting => (setting.Tag, setting.DisplayName, setting.Text)));
            // The panel's enabled setting must be the same instance as the measurement's enabled
            // attribute, not just an equal one.
            Assert.Same(host.Setting("ModAccMeasurementEnabled"), host.Measurement.MeasurementEnabledAttribute);
            Assert.Equal(7409664, host.Measurement.MeasurementEnabledAttribute.Id);
            // Assert.All only checks that host.Setting does not throw for each data capture tag,
            // so every tag must name an existing setting.
            Assert.All(host.Measurement.GetDataCaptureConfigurationAttributesTag(), tag => host.Setting(tag));

            // These are accepted values at or near the range ends: offset 6 and length 7 are the
            // largest accepted, and averaging count 1 is the smallest, as the refusals below show.
            foreach (var setting in new[] { "ModAccSynchronizationMode=Subframe", "ModAccSlotType=Pilot", "ModAccMeasurementOffset=6", "ModAccMeasurementLength=7", "ModAccAveragingCount=1", "ModAccSpectrumInverted=true" })
                host.Apply(setting);
            // Offset and length are displayed with their unit, so "6" reads back as "6 slots".
            Assert.Equal(new[] { "True", "Subframe", "Pilot", "6 slots", "7 slots", "True" }, panel.GetSettings(host.ModeAttributes).Take(6).Select(setting => setting.Text));
            Assert.Equal("1", host.Setting("ModAccAveragingCount").Text);
        }

        [Fact]
        public void AValueOutsideItsRangeOrNotAChoiceIsRefusedNamingTheSettingWhichKeepsItsValue()
        {
            // Starting the offset at 3 lets the last assertion show that neither refused offset, 7
            // nor -1, changed it.
            var host = Measured.NewHost("ModAccMeasurementOffset=3");
            // Each row is one value just past a range end or outside the choices: offset accepts 0
            // to 6, length 1 to 7, and averaging count starts at 1.
            foreach (var (tag, value, name) in new[]
            {
                ("ModAccMeasurementOffset", "7", "Meas Offset"),
                ("ModAccMeasurementOffset", "-1", "Meas Offset"),
                ("ModAccMeasurementLength", "0", "Meas Length"),
                ("ModAccMeasurementLength", "8", "Meas Length"),
                ("ModAccAveragingCount", "0", "Averaging Count"),
                ("ModAccSlotType", "Downlink", "Slot Type"),
                ("ModAccSynchronizationMode", "2", "Synchronization Mode"),
            })
            {
                var before = host.Setting(tag).Text;
                var refused = Assert.Throws<ArgumentException>(() => host.Apply(tag + "=" + value));
                // The message must open with the display name and a colon, for example "Meas
                // Offset:".
                Assert.StartsWith(name + ":", refused.Message);
                Assert.Equal(before, host.Setting(tag).Text);
            }
            Assert.Equal("3 slots", host.Setting("ModAccMeasurementOffset").Text);
        }
    }
}
