/*
 * Assembles nine ModAcc traces and returns them as a list: one constellation trace, six
 * float-waveform traces plotted against seconds on a linear axis, and two code-domain-error point
 * traces plotted against channel code. Each trace wraps a read-only attribute whose data comes
 * from a StaticModeOperations fetch delegate, together with a list of mode attributes, looked up
 * by tag, that decides when the trace is available. The private helpers differ mainly in the kind
 * of attribute and the units they build, and they share the static selector dictionary and tag
 * strings. The code-domain traces also depend on the slot type attribute and use a checker that
 * adds a traffic slot type test.
 */
using System.Collections.Generic;
using NationalInstruments.InstrumentFramework.RFSigAn;
using System.Linq;
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
using NationalInstruments.InstrumentFramework.RFmx.Tdscdma.Resources;
using RFSigAnStrings = NationalInstruments.InstrumentFramework.RFSigAn.Resources.Strings;

namespace NationalInstruments.InstrumentFramework.RFmx.Tdscdma.ModAcc.Internal
{
    /// <summary>
    /// Holds no instance state; every member is static, and callers use CreateMeasurementTraces
    /// directly.
    /// </summary>
    internal sealed class MeasurementTraces
    {
        #region Public Static Methods

        /// <summary>
        /// modeAttributes is searched by tag to build the availability list for every trace; the
        /// whole list is created on each call, so callers get fresh trace objects every time.
        /// </summary>
        public static IEnumerable<ITrace> CreateMeasurementTraces(IEnumerable<IDriverAttribute> modeAttributes, IEnumerable<IRepeatedAttributesCollection> measurementResultCollections, IMarkerCollection modeMarkerCollection)
        {
            // Combined checker shared only by the two code-domain traces; the six float-waveform
            // traces each get a plain MeasurementTraceStateChecker, and the constellation
            // attribute builds its own, so those traces are not gated by slot type.
            var traceStateChecker = new VisibilityStateChecker(new List<IStateChecker>
             {
                 new MeasurementTraceStateChecker(MeasurementEnabledTag, MeasurementTraceEnabledTag),
                 new ModAccSlotTypeStateChecker(ModAccSlotType.Traffic),
             });

            // Entries appear in the order written: the constellation trace, then EVM, magnitude
            // error and phase error, each followed by its maximum, and then the two code-domain
            // traces.
            return new List<ITrace>
            {
                TraceFactory.CreateConstellationTrace(
                CreateComplexSingleArrayAttribute(
                    Strings.ConstellationTraceLabel,
                    AttributeTag.ConstellationTrace.ToString(),
                    StaticModeOperations.FetchModAccConstellationTrace),
                CreateAttributesDeterminingTraceAvailability(modeAttributes),
                Strings.ConstellationTraceLabel,
                ConfigurationLexicon.ModAccConstellationTrace),

                TraceFactory.CreateModAccTrace(CreateFloatWaveFormTraceAttribute(
                    Strings.EVMTraceLabel,
                    AttributeTag.EVMTrace.ToString(),
                    new MeasurementTraceStateChecker(MeasurementEnabledTag, MeasurementTraceEnabledTag),
                    StaticModeOperations.FetchEvmTrace,
                    PercentUnitsChecker),
                CreateAttributesDeterminingTraceAvailability(modeAttributes),
                RFSigAnStrings.SecondsAxisLabel,
                Strings.EVMTraceLabel,
                ConfigurationLexicon.ModAccEVMTrace,
                AxisType.Linear),

                TraceFactory.CreateModAccTrace(CreateFloatWaveFormTraceAttribute(
                    Strings.MaximumEVMTraceLabel,
                    AttributeTag.MaximumEVMTrace.ToString(),
                    new MeasurementTraceStateChecker(MeasurementEnabledTag, MeasurementTraceEnabledTag),
                    StaticModeOperations.FetchMaximumEvmTrace,
                    PercentUnitsChecker),
                CreateAttributesDeterminingTraceAvailability(modeAttributes),
                RFSigAnStrings.SecondsAxisLabel,
                Strings.MaximumEVMTraceLabel,
                ConfigurationLexicon.ModAccMaximumEVMTrace,
                AxisType.Linear),

                TraceFactory.CreateModAccTrace(CreateFloatWaveFormTraceAttribute(
                    Strings.MagnitudeErrorTraceLabel,
                    AttributeTag.MagnitudeErrorTrace.ToString(),
                    new MeasurementTraceStateChecker(MeasurementEnabledTag, MeasurementTraceEnabledTag),
                    StaticModeOperations.FetchMagnitudeErrorTrace,
                    PercentUnitsChecker),
                CreateAttributesDeterminingTraceAvailability(modeAttributes),
                RFSigAnStrings.SecondsAxisLabel,
                Strings.MagnitudeErrorTraceLabel,
                ConfigurationLexicon.ModAccMagnitudeErrorTrace,
                AxisType.Linear),

                TraceFactory.CreateModAccTrace(CreateFloatWaveFormTraceAttribute(
                    Strings.MaximumMagnitudeErrorTraceLabel,
                    AttributeTag.MaximumMagnitudeErrorTrace.ToString(),
                    new MeasurementTraceStateChecker(MeasurementEnabledTag, MeasurementTraceEnabledTag),
                    StaticModeOperations.FetchMaximumMagnitudeErrorTrace,
                    PercentUnitsChecker),
                CreateAttributesDeterminingTraceAvailability(modeAttributes),
                RFSigAnStrings.SecondsAxisLabel,
                Strings.MaximumMagnitudeErrorTraceLabel,
                ConfigurationLexicon.ModAccMaximumMagnitudeErrorTrace,
                AxisType.Linear),

                TraceFactory.CreateModAccTrace(CreateFloatWaveFormTraceAttribute(
                    Strings.PhaseErrorTraceLabel,
                    AttributeTag.PhaseErrorTrace.ToString(),
                    new MeasurementTraceStateChecker(MeasurementEnabledTag, MeasurementTraceEnabledTag),
                    StaticModeOperations.FetchPhaseErrorTrace,
                    PhaseUnitsChecker),
                CreateAttributesDeterminingTraceAvailability(modeAttributes),
                RFSigAnStrings.SecondsAxisLabel,
                Strings.PhaseErrorTraceLabel,
                ConfigurationLexicon.ModAccPhaseErrorTrace,
                AxisType.Linear),

                TraceFactory.CreateModAccTrace(CreateFloatWaveFormTraceAttribute(
                    Strings.MaximumPhaseErrorTraceLabel,
                    AttributeTag.MaximumPhaseErrorTrace.ToString(),
                    new MeasurementTraceStateChecker(MeasurementEnabledTag, MeasurementTraceEnabledTag),
                    StaticModeOperations.FetchMaximumPhaseErrorTrace,
                    PhaseUnitsChecker),
                CreateAttributesDeterminingTraceAvailability(modeAttributes),
                RFSigAnStrings.SecondsAxisLabel,
                Strings.MaximumPhaseErrorTraceLabel,
                ConfigurationLexicon.ModAccMaximumPhaseErrorTrace,
                AxisType.Linear),

                TraceFactory.CreateCDETrace(CreatePointWaveformAttribute(
                    Strings.CodeDomainError,
                    AttributeTag.CDE.ToString(),
                    traceStateChecker,
                    StaticModeOperations.FetchCodeDomainErrorTrace),
                CreateAttributesDeterminingCDETraceAvailability(modeAttributes),
                RFSigAnStrings.ChannelCode,
                Strings.CodeDomainError,
                ConfigurationLexicon.ModAccCodeDomainErrorTrace),

                TraceFactory.CreateCDETrace(CreatePointWaveformAttribute(
                    Strings.MaximumCodeDomainError,
                    AttributeTag.MaximumCDE.ToString(),
                    traceStateChecker,
                    StaticModeOperations.FetchMaximumCodeDomainErrorTrace),
                CreateAttributesDeterminingCDETraceAvailability(modeAttributes),
                RFSigAnStrings.ChannelCode,
                Strings.MaximumCodeDomainError,
                ConfigurationLexicon.ModAccMaximumCodeDomainErrorTrace),
            };
        }

        /// <summary>
        /// Builds the constellation attribute with tag 0 and an empty folder hint. Unlike the other
        /// helpers, it creates its own state checker and wraps the shared selector in a
        /// single-element selector strings builder, with unitless values and no polar names.
        /// </summary>
        private static IDriverAttribute CreateComplexSingleArrayAttribute(string label, string traceTag, AttributeFactory.FetchComplexTraceArrayDelegate fetchComplexTraceArrayDelegate)
        {
            return
                AttributeFactory.CreateComplexSingleArrayAttribute(
                    AttributeAccess.ReadOnly,
                    UpdateBehavior.Committed,
                    tag: 0,
                    selectorString: SelectorString,
                    isMeasurementAttribute: true,
                    attributeDisplayName: label,
                    attributeTag: traceTag,
                    folderHintsString: string.Empty,
                    stateChecker: new MeasurementTraceStateChecker(MeasurementEnabledTag, MeasurementTraceEnabledTag),
                    selectorStringsBuilder: new SingleElementSelectorStringsBuilder(SelectorString),
                    fetchArrayDelegate: fetchComplexTraceArrayDelegate,
                    unitsChecker: new DefaultMetricUnitsChecker(Units.Unitless),
                    polarNames: Enumerable.Empty<string>());
        }

        /// <summary>
        /// Point waveform for code-domain error: x values are unitless channel codes, y values are
        /// checked against decibels, and the caller supplies the state checker.
        /// </summary>
        private static IDriverAttribute CreatePointWaveformAttribute(string label, string traceTag, IStateChecker stateChecker, AttributeFactory.FetchPointTraceDelegate fetchPointTraceDelegate)
        {
            return
                    AttributeFactory.CreatePointWaveformAttribute(
                        AttributeAccess.ReadOnly,
                        UpdateBehavior.Committed,
                        tag: 0,
                        selectorString: SelectorString,
                        isMeasurementAttribute: true,
                        attributeDisplayName: label,
                        attributeTag: traceTag,
                        folderHintsString: string.Empty,
                        stateChecker: stateChecker,
                        fetchPointTraceDelegate: fetchPointTraceDelegate,
                        xUnits: Units.Unitless,
                        yUnitsChecker: new DefaultMetricUnitsChecker(Units.Decibel));
        }

        /// <summary>
        /// Float waveform with x in seconds. xIncrement is passed as NaN rather than as a numeric
        /// step, and the caller supplies the units checker: percent for EVM and magnitude error,
        /// degrees for phase error.
        /// </summary>
        private static IDriverAttribute CreateFloatWaveFormTraceAttribute(string label, string traceTag, IStateChecker stateChecker, AttributeFactory.FetchAnalogWaveformDelegate fetchAnalogWaveformDelegate, IUnitsChecker unitsChecker)
        {
            return
                     AttributeFactory.CreateFloatWaveformAttribute(
                         AttributeAccess.ReadOnly,
                         UpdateBehavior.Committed,
                         tag: 0,
                         selectorString: SelectorString,
                         isMeasurementAttribute: true,
                         attributeDisplayName: label,
                         attributeTag: traceTag,
                         folderHintsString: string.Empty,
                         stateChecker: stateChecker,
                         fetchAnalogWaveformDelegate: fetchAnalogWaveformDelegate,
                         unitsChecker: unitsChecker,
                         xUnits: Units.Seconds,
                         xIncrement: double.NaN);
        }

        /// <summary>
        /// Returns two attributes in a fixed order, measurement enabled and then all traces
        /// enabled, looked up in modeAttributes by their tag strings.
        /// </summary>
        private static IEnumerable<IDriverAttribute> CreateAttributesDeterminingTraceAvailability(IEnumerable<IDriverAttribute> modeAttributes)
        {
            // A new list is built per call, so each trace gets its own availability list object.
            return new List<IDriverAttribute>
            {
                AttributeUtility.GetAttributeFromTag(modeAttributes, MeasurementEnabledTag),
                AttributeUtility.GetAttributeFromTag(modeAttributes, MeasurementTraceEnabledTag)
            };
        }

        /// <summary>
        /// Slot type comes first, followed by the two attributes from the general helper, giving
        /// three entries: slot type, measurement enabled and all traces enabled.
        /// </summary>
        private static IEnumerable<IDriverAttribute> CreateAttributesDeterminingCDETraceAvailability(IEnumerable<IDriverAttribute> modeAttributes)
        {
            var cdeAttributes = new List<IDriverAttribute>
            {
                AttributeUtility.GetAttributeFromTag(modeAttributes, SlotTypeTag),
            };
            // Reusing the general helper keeps the code-domain list in step with the other traces
            // if their availability attributes change.
            cdeAttributes.AddRange(CreateAttributesDeterminingTraceAvailability(modeAttributes));
            return cdeAttributes;
        }
        #endregion

        #region Fields
        /// <summary>
        /// Tag strings are produced by calling ToString on the enum values, the same form used for
        /// every attributeTag argument here.
        /// </summary>
        private static readonly string MeasurementTraceEnabledTag = AttributeTag.ModAccAllTracesEnabled.ToString();
        private static readonly string MeasurementEnabledTag = AttributeTag.ModAccMeasurementEnabled.ToString();
        /// <summary>
        /// Slot type tag, used only by the code-domain availability list.
        /// </summary>
        private static readonly string SlotTypeTag = AttributeTag.ModAccSlotType.ToString();
        /// <summary>
        /// One dictionary instance is passed to every trace attribute and to the constellation
        /// selector builder; it selects signal 0 and result 0 and has no per-channel key.
        /// </summary>
        private static readonly Dictionary<string, int> SelectorString = new Dictionary<string, int> { { "TDSCDMASignal", 0 }, { "TDSCDMAResult", 0 } };
        /// <summary>
        /// Percent checker shared by the EVM and magnitude error traces and their maximum versions.
        /// </summary>
        private static readonly DefaultMetricUnitsChecker PercentUnitsChecker = new DefaultMetricUnitsChecker(Units.Percent);
        /// <summary>
        /// Degree checker shared by the phase error and maximum phase error traces.
        /// </summary>
        private static readonly DefaultMetricUnitsChecker PhaseUnitsChecker = new DefaultMetricUnitsChecker(Units.Degree);
        #endregion
    }
}
