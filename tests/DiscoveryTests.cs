/*
 * Loads the measurement factory by its names and checks that the factory and the measurement it
 * creates report the Modulation Accuracy names, and that the created enabled attribute carries the
 * factory's identifier.
 */
using NationalInstruments.InstrumentFramework.RFSigAn;
using System.Collections.Generic;
using Xunit;

namespace ModAcc.Tests
{
    public class DiscoveryTests
    {
        [Fact]
        public void TheHostFindsTheFactoryByItsNamesAndTheMeasurementItCreatesIsModAcc()
        {
            var factory = Measured.Factory();
            Assert.NotNull(factory);

            // The measurement is created with no mode attributes and null for the other two
            // arguments, which is enough to read its names.
            var measurement = factory.CreateMeasurement(new List<IDriverAttribute>(), null, null);
            Assert.Equal("Modulation Accuracy", factory.MeasurementName);
            Assert.Equal("Modulation Accuracy", measurement.Name);
            Assert.Equal("ModAcc", measurement.ShortName);
            // Attributes are created before MeasurementEnabledAttribute is read, since the test
            // compares its Id with the factory's.
            measurement.CreateAttributes();
            Assert.Equal(factory.MeasurementEnabledAttributeIdentifier, measurement.MeasurementEnabledAttribute.Id);
        }
    }
}
