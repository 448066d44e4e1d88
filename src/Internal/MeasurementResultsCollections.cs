/*
 * Builds the read-only attributes for detected-channel results as one repeated collection.
 * CreateResultsCollections pairs a count attribute and a channel-index attribute with
 * CreateChannelResultsInstance, which is handed over as the factory that builds one group for a
 * given index. Each group comes from CreateChannelResults, which adds a ChannelResult entry
 * holding that index to the selector dictionary, so every group addresses its own channel. All
 * attributes share one folder hint and a freshly built visibility checker tied to the ModAcc
 * measurement-enabled tag and the traffic slot type.
 */
using NationalInstruments.InstrumentFramework.RFSigAn;
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFmx.Tdscdma.ModAcc.Internal
{
    internal static class MeasurementResultsCollections
    {
        #region Constants
        /// <summary>
        /// Folder hint given to every attribute built here, so the count, the index and the
        /// per-channel results are grouped under one folder.
        /// </summary>
        private const string ChannelMeasurementFolder = "Detected Channel";
        #endregion

        #region Public Static Methods
        /// <summary>
        /// This function creates the attributes collections for this mode.
        /// </summary>
        public static IEnumerable<IRepeatedAttributesCollection> CreateResultsCollections()
        {
            // Ends up holding a single entry, the detected-channel collection, and is returned as
            // an enumerable.
            List<IRepeatedAttributesCollection> resultsCollectionList = new List<IRepeatedAttributesCollection>();

            #region Channel
            // Count attribute for the whole result, so its selector has only the signal and result
            // keys and no ChannelResult key; the range of 0 to int.MaxValue leaves negative counts
            // out of range.
            IRFmxAttribute channelsDetectedAttribute = AttributeFactory.CreateIntegerCoercibleAttribute(
                AttributeAccess.ReadOnly,
                UpdateBehavior.Committed,
                7409827,
                new Dictionary<string, int> { { "TDSCDMASignal", 0 }, { "TDSCDMAResult", 0 } },
                true,
                true,
                "Number of Detected Channels",
                AttributeTag.ChannelResultChannelsDetected.ToString(),
                ChannelMeasurementFolder,
                TrafficSlotTypeResultStateChecker(),
                0,
                new DefaultMetricUnitsChecker(Units.Unitless),
                new Range(0, int.MaxValue),
                true);

            // The collection ties the count attribute to an index enum attribute whose only listed
            // value is 0, and to the delegate that builds a group per index; the index attribute
            // uses Immediate update and tag 0, unlike the committed result attributes.
            resultsCollectionList.Add(RepeatedAttributesCollectionFactory.CreateRepeatedAttributesCollection(
                 channelsDetectedAttribute,
                AttributeFactory.CreateEnumAttribute<long>(
                    AttributeAccess.ReadOnly,
                    UpdateBehavior.Immediate,
                    0,
                    new Dictionary<string, int> { { "TDSCDMASignal", 0 }, { "TDSCDMAResult", 0 } },
                    false,
                    true,
                    "Channel Index",
                    AttributeTag.ChannelIndex.ToString(),
                    ChannelMeasurementFolder,
                    TrafficSlotTypeResultStateChecker(),
                    new Dictionary<long, string> { { 0, "0" } },
                    0,
                    true,
                    false),
                CreateChannelResultsInstance));
            #endregion

            return resultsCollectionList;
        }

        /// <summary>
        /// Wraps the channel attributes for index into a group; the nested collection list is
        /// empty, with capacity 0, because a channel group holds no repeated sub-collections of its
        /// own.
        /// </summary>
        public static IRepeatedAttributeGroup CreateChannelResultsInstance(IRepeatedAttributesCollection parent, int index)
        {
            List<IDriverAttribute> resultsAttributes = CreateChannelResults(index);
            List<IRepeatedAttributesCollection> repeatedAttributesCollection = new List<IRepeatedAttributesCollection>(0);
            return RepeatedAttributeGroupFactory.CreateRepeatedAttributeGroup(resultsAttributes, repeatedAttributesCollection);
        }
        #endregion

        #region Private Static Methods

        /// <summary>
        /// Each selector extends the two shared keys with ChannelResult set to index, so index 3
        /// gives TDSCDMASignal 0, TDSCDMAResult 0, ChannelResult 3; a new dictionary is built for
        /// every attribute.
        /// </summary>
        private static List<IDriverAttribute> CreateChannelResults(int index)
        {
            List<IDriverAttribute> detectedChannelAttributes = new List<IDriverAttribute>();

            // Integer results use a range checker that spans all of int, so no fetched value is
            // out of range; they are unitless with a default of 0.
            detectedChannelAttributes.Add(AttributeFactory.CreateIntegerAttribute(
                AttributeAccess.ReadOnly,
                UpdateBehavior.Committed,
                7409828,
                new Dictionary<string, int> { { "TDSCDMASignal", 0 }, { "TDSCDMAResult", 0 }, { "ChannelResult", index } },
                true,
                true,
                "Slot Index",
                AttributeTag.ChannelResultSlotIndex.ToString(),
                ChannelMeasurementFolder,
                TrafficSlotTypeResultStateChecker(),
                0,
                new DefaultMetricUnitsChecker(Units.Unitless),
                new DefaultIntegerRangeChecker(int.MinValue, int.MaxValue),
                true));

            detectedChannelAttributes.Add(AttributeFactory.CreateIntegerAttribute(
                AttributeAccess.ReadOnly,
                UpdateBehavior.Committed,
                7409829,
                new Dictionary<string, int> { { "TDSCDMASignal", 0 }, { "TDSCDMAResult", 0 }, { "ChannelResult", index } },
                true,
                true,
                "Spreading Factor",
                AttributeTag.ChannelResultSpreadingFactor.ToString(),
                ChannelMeasurementFolder,
                TrafficSlotTypeResultStateChecker(),
                0,
                new DefaultMetricUnitsChecker(Units.Unitless),
                new DefaultIntegerRangeChecker(int.MinValue, int.MaxValue),
                true));

            // Modulation type is read as a long and shown through the map 0 to QPSK, 1 to 8PSK and
            // 2 to 16QAM, with 0 as the default.
            detectedChannelAttributes.Add(AttributeFactory.CreateEnumAttribute<long>(
                AttributeAccess.ReadOnly,
                UpdateBehavior.Committed,
                7409830,
                new Dictionary<string, int> { { "TDSCDMASignal", 0 }, { "TDSCDMAResult", 0 }, { "ChannelResult", index } },
                true,
                true,
                "Modulation Type",
                AttributeTag.ChannelResultModType.ToString(),
                ChannelMeasurementFolder,
                TrafficSlotTypeResultStateChecker(),
                new Dictionary<long, string> { { 0, "QPSK" },
                                               { 1, "8PSK" },
                                               { 2, "16QAM" } },
                0,
                true,
                false));

            detectedChannelAttributes.Add(AttributeFactory.CreateIntegerAttribute(
                AttributeAccess.ReadOnly,
                UpdateBehavior.Committed,
                7409831,
                new Dictionary<string, int> { { "TDSCDMASignal", 0 }, { "TDSCDMAResult", 0 }, { "ChannelResult", index } },
                true,
                true,
                "Channelization Code",
                AttributeTag.ChannelResultChannelizationCode.ToString(),
                ChannelMeasurementFolder,
                TrafficSlotTypeResultStateChecker(),
                0,
                new DefaultMetricUnitsChecker(Units.Unitless),
                new DefaultIntegerRangeChecker(int.MinValue, int.MaxValue),
                true));

            return detectedChannelAttributes;
        }

        /// <summary>
        /// Built anew on each call, so no two attributes share a checker instance; it combines a
        /// result-state check on the measurement-enabled tag with a check for the traffic slot
        /// type.
        /// </summary>
        private static VisibilityStateChecker TrafficSlotTypeResultStateChecker()
        {
            return new VisibilityStateChecker(new List<IStateChecker>
            {
                new MeasurementResultStateChecker(MeasurementEnabledTag),
                new ModAccSlotTypeStateChecker(ModAccSlotType.Traffic),
            });
        }
        #endregion

        #region Fields
        /// <summary>
        /// Tag string taken from the enum name; it is read only inside methods, so placing it after
        /// them does not affect its initialization.
        /// </summary>
        private static readonly string MeasurementEnabledTag = AttributeTag.ModAccMeasurementEnabled.ToString();
        #endregion
    }
}
