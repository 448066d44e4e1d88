/*
 * Describes the TD-SCDMA modulation-accuracy measurement to the shared measurement framework: its
 * names, settings panel, attribute set, result collections and traces. The Create methods also
 * fill instance state that other members read later. CreateAttributes stores the enabled
 * attribute, CreateResultCollections stores the channel-indexed result collections, and
 * CreateTraces stores the default-visible traces. MeasurementEnabledAttribute and
 * DefaultVisibleTraces stay null until their Create call has run. UpdateResultsAvailability needs
 * CreateResultCollections to have run first, because it enumerates the stored collections.
 */
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
using NationalInstruments.InstrumentFramework.RFSigAn;
using NationalInstruments.InstrumentFramework.RFSigAn.Resources;
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.InstrumentFramework.RFmx.Tdscdma.ModAcc.Internal
{
    internal class Measurement : BaseMeasurement
    {
        /// <summary>
        /// Tags reported for data-capture configuration. The list covers the ModAcc settings from
        /// MeasurementAttributes except AllTracesEnabled, so changing that flag is not listed here.
        /// </summary>
        static readonly AttributeTag[] AttributesForDataCaptureConfiguration = new[] { AttributeTag.ModAccMeasurementEnabled, AttributeTag.ModAccSpectrumInverted, AttributeTag.ModAccSynchronizationMode, AttributeTag.ModAccIQOriginOffsetRemovalEnabled, AttributeTag.ModAccIQGainImbalanceRemovalEnabled, AttributeTag.ModAccIQQuadratureErrorRemovalEnabled, AttributeTag.ModAccRRCFilterEnabled, AttributeTag.ModAccMeasurementOffset, AttributeTag.ModAccMeasurementLength, AttributeTag.ModAccSlotType, AttributeTag.ModAccAveragingEnabled, AttributeTag.ModAccAveragingCount };
        readonly IMeasurementSettingsPanel settingsPanel;
        /// <summary>
        /// ChannelIndex is the only index tag, so CreateResultCollections stores exactly one lookup
        /// result.
        /// </summary>
        readonly IEnumerable<string> resultBasedCheckStateCollectionIndexTags = new List<string> { AttributeTag.ChannelIndex.ToString() };
        /// <summary>
        /// Converted to a string once and matched against the tags of the created attributes in
        /// CreateAttributes.
        /// </summary>
        readonly string measurementEnabledTag = AttributeTag.ModAccMeasurementEnabled.ToString();
        IEnumerable<ITrace> defaultVisibleTraces;
        IDriverAttribute measurementEnabledAttribute;
        IEnumerable<IRepeatedAttributesCollection> resultBasedCheckStateCollection;


        public Measurement(IEnumerable<IDriverAttribute> modeAttributes, IMarkerCollection modeMarkerCollection, IColorManager colorManager)
            : base(modeAttributes, modeMarkerCollection, colorManager)
        {
            settingsPanel = new SettingsPanel();
        }

        public static string MeasurementName { get { return Strings.ModulationAccuracy; } }

        /// <summary>
        /// MeasurementAttributes and MeasurementFactory both read this property, so the enabled
        /// attribute and the factory always report the same identifier.
        /// </summary>
        public static int MeasurementEnabledAttributeIdentifier { get { return 7409664; } }

        public override string Name { get { return MeasurementName; } }

        public override string ShortName { get { return Strings.ModAcc; } }

        public override bool SupportsCompositeMeasurement { get { return true; } }

        public override IDriverAttribute MeasurementEnabledAttribute { get { return measurementEnabledAttribute; } }

        public override IMeasurementSettingsPanel SettingsPanel { get { return settingsPanel; } }

        public override IEnumerable<ITrace> DefaultVisibleTraces { get { return defaultVisibleTraces; } }

        public override IEnumerable<IDriverAttribute> PrimaryResultsAttributes
        {
            // Returns an empty sequence rather than null, so callers can enumerate it without a
            // check.
            get { return Enumerable.Empty<IDriverAttribute>(); }
        }

        public override IEnumerable<IDriverAttribute> CreateAttributes()
        {
            var attributes = MeasurementAttributes.CreateMeasurementAttributes();
            // MeasurementAttributes creates the enabled attribute with this same tag, so this
            // lookup finds the attribute inside the list returned below.
            measurementEnabledAttribute = AttributeUtility.GetAttributeFromTag(attributes, measurementEnabledTag);

            return attributes;
        }

        public override IEnumerable<IDriverAttribute> CreateResults()
        {
            return MeasurementResults.CreateMeasurementResults();
        }

        public override IEnumerable<string> GetDataCaptureConfigurationAttributesTag()
        {
            // Deferred projection: each enumeration converts the enum tags to strings again.
            return AttributesForDataCaptureConfiguration.Select(x => x.ToString());
        }

        public override IMeasurementResultsFormatter CreateResultsFormatter()
        {
            // Returns the shared empty formatter, so no per-measurement formatting state is
            // created.
            return BaseMeasurementResultsFormatter.Empty;
        }

        public override IEnumerable<IRepeatedAttributesCollection> CreateAttributeCollections()
        {
            // Attribute based repeated collections are unsupported for Tdscdma measurements
            return Enumerable.Empty<IRepeatedAttributesCollection>();
        }

        public override IEnumerable<IRepeatedAttributesCollection> CreateResultCollections()
        {
            // Keeps the collection found for each index tag (only ChannelIndex here) so
            // UpdateResultsAvailability can refresh those collections later.
            var resultCollections = MeasurementResultsCollections.CreateResultsCollections();
            // ToArray runs the tag lookups once. Without it, each loop in
            // UpdateResultsAvailability would repeat the search over resultCollections.
            resultBasedCheckStateCollection = resultBasedCheckStateCollectionIndexTags
                .Select(tag => AttributeUtility.GetRepeatedAttributesCollectionFromIndexTag(resultCollections, tag))
                .ToArray();

            return resultCollections;
        }

        public override IEnumerable<ITrace> CreateTraces(IEnumerable<IDriverAttribute> modeAttributes, IEnumerable<IRepeatedAttributesCollection> measurementResultCollections, IMarkerCollection markerCollection)
        {
            var traces = MeasurementTraces.CreateMeasurementTraces(modeAttributes, measurementResultCollections, markerCollection);
            // Take is deferred over traces. It yields the first two traces in the order
            // MeasurementTraces produced them, or fewer if fewer exist.
            defaultVisibleTraces = traces.Take(2);

            return traces;
        }

        protected override void UpdateResultsAvailability(IDriverOperations driverOperations, IDeviceCapabilities deviceCapabilities, IEnumerable<IDriverAttribute> modeAttributes, IRepeatedAttributeSourceManager collectionManager)
        {
            // All counts are queried before any state is checked, so every CheckState call sees
            // freshly queried counts.
            foreach (var collection in resultBasedCheckStateCollection)
                collection.QueryCountAttributes(driverOperations, collectionManager);
            foreach (var collection in resultBasedCheckStateCollection)
                collection.CheckState(modeAttributes, collectionManager, deviceCapabilities);
        }
    }
}
